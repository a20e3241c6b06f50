/*
 * Drives the scrolling main map screen. InitializeMap looks up the child UI objects once.
 * UpdateMap then refreshes the building textures and the usable buttons from the data pools. Each
 * frame, Update spawns up to five mini-character avatars one at a time, but only after the panel
 * has stayed still. It moves the avatars to new spots whenever the snapped center anchor changes,
 * and fades them with scrolling. ScaleUp and NewBuilding zoom the map into a button or a building.
 * The single _listener callback is shared by UpdateMap, ScaleUp, NewBuilding and SetWait, so
 * whichever of them was called last receives the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class vhs_Map : MonoBehaviour {

    /// <summary>
    /// Index i here matches index i in _buildings, _buildingbutton and _buildingimagename. The
    /// button path pads the ID to three digits, so 1 looks up "Button_Building_001" and 101 looks
    /// up "Button_Building_101".
    /// </summary>
    private readonly int[] BUILDING_ID = new int[] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 101 };

    #region LocalData

    private readonly int _MAX_MINICHARA_NUM = 5;

    /// <summary>
    /// Rows are the center index from GetCenterPosition and columns are the avatar slots. A false
    /// entry makes SetAvatarView hide that slot: for example, center 1 hides slots 0 and 2.
    /// </summary>
    private readonly bool[,] _USE_MINICHARA = new bool[,] 
    {
        { true, true, true, false, false },
        { false, true, false, true, true },
        { false, false, true, true, true }
    };
    /// <summary>
    /// The panel's x must stay unchanged for more than this many frames before avatars are faded
    /// back in.
    /// </summary>
    private readonly int _PANEL_STOP_FRAME = 25;
    /// <summary>
    /// The next avatar is created only when both _createcounter and _stopcounter exceed this value.
    /// </summary>
    private readonly int _CREATE_FRAME = 100;

    /// <summary>
    /// Holds 15 rows, three centers times five slots, with row = 5 * center + slot. Columns 0 and 1
    /// are the avatar's local x and y, and columns 2 to 5 go to SetMapWalk as given. For example,
    /// center 2 and slot 3 use row 13, which is position (661, -124).
    /// </summary>
    private readonly int[,] _BASE_POSITION = new int[,] 
    {
        { 138,  80,     0,  1,  1,  0 },
        {-84,  -252,    1,  1,  1,  1 },
        { 70,  -159,    0,  0,  0,  1 },
        {-250,  188,    1,  1,  1,  1 },
        { 0,    30,     1,  1,  0,  1 },

        {-494,  -45,    1,  1,  1,  1 },
        {-626, -254,    1,  1,  1,  1 },
        {-940,  -44,    1,  1,  1,  1 },
        {-538,    6,    1,  1,  1,  1 },
        {-910,  142,    1,  1,  1,  1 },

        {  652, -108,    1,  1,  1,  1 },
        {  338, -275,    1,  1,  1,  1 },
        { 800,  -193,    1,  1,  1,  1 },
        { 661,  -124,    1,  1,  1,  1 },
        { 512,  -100,    1,  1,  1,  1 }
    };

    #endregion

    /// <summary>
    /// Holds the panel x from the previous frame, which Update compares against to tell scrolling
    /// from standing still.
    /// </summary>
    private float _posx = -1.0f;
    /// <summary>
    /// Starts true, so Update stays idle until FinishMap runs with updatebutton set. ScaleUp and
    /// SetMask set it back to true.
    /// </summary>
    private bool _isChangeScreen = true;

    /// <summary>
    /// Describes the avatar in slot i+1. Index points into the friend list when isfriend is true
    /// and into job_musume otherwise. Randomvalue is the sort key.
    /// </summary>
    [System.Serializable]
    public class view_friend {
        public int index;
        public bool isfriend;
        public int randomvalue;
    }
    /// <summary>
    /// Entry i-1 here describes avatar slot i; slot 0 always shows the player's own musume.
    /// </summary>
    private List<view_friend> _friends = new List<view_friend>();

    #region SetupObject

    public GameObject[] _buildings = null;
    private GameObject _panel = null;
    private GameObject _mapposition = null;
    private GameObject _mask = null;
    private GameObject _panelbg = null;
    private GameObject _bggo = null;
    private UITexture _bgtx = null;
    private GameObject[] _centerpos = null;
    private GameObject[] _button = null;
    private GameObject[] _buildingbutton = null;
    private GameObject[] _eventbutton = null;
    /// <summary>
    /// Holds the buttons allowed by the last UpdateUseButton. SetButtonActive keeps every button
    /// outside this list hidden.
    /// </summary>
    private List<GameObject> _usebutton = new List<GameObject>();
    
    private GameObject _speciallesson = null;

    private GameObject[] _avatarpos = null;
    private vhs_Avatar[] _avatar = null;
    /// <summary>
    /// Counts the avatars created so far and is also the slot the next avatar goes into.
    /// </summary>
    private int _createnum = 0;
    private int _stopcounter = 0;
    /// <summary>
    /// A value of -1 means an avatar is being created, and counting stays paused until
    /// OnCreateAvatar resets it to 0.
    /// </summary>
    private int _createcounter = 0;
    /// <summary>
    /// Holds the center index used for avatar positions, which UpdateAvatar updates each frame.
    /// </summary>
    private int _lastcenter = 0;

    /// <summary>
    /// Set while PlayKamome runs, so that the coroutine never overlaps itself.
    /// </summary>
    private bool _kamome;

    private string[] _buildingimagename = null;
    private int[] NPC_ID = new int[] { 0, 1, 2, 3, 4 };

    private bool _isInitialize = false;
    private bool _isUpdate = false;
    
    private UICenterOnChild _center = null;
    #endregion

    private bool _stopMap = false;
    private string _lastbg;
    private vhs_ScreenController.SCREEN_ID _nextScreen;
    private System.Action<string> _listener;

    #region Common

    /// <summary>
    /// With isReset, the existing avatar components and objects are destroyed and the counters and
    /// friend list are cleared, even on a map that is already initialized. The child lookups after
    /// the guard run only on the first call.
    /// </summary>
    public void InitializeMap(bool isReset = false)
    {
        if(isReset)
        {
            if(_avatarpos != null && _avatar != null)
            {
                for(int i=0; i<_avatarpos.Length; ++i)
                {
                    if(_avatar[i] != null)
                    {
                        Destroy(_avatar[i]);
                        _avatar[i] = null;
                    }
                    if(_avatarpos[i] != null)
                    {
                        Destroy(_avatarpos[i]);
                        _avatarpos[i] = null;
                    }
                }
            }
            _avatarpos = new GameObject[_MAX_MINICHARA_NUM];
            _avatar = new vhs_Avatar[_MAX_MINICHARA_NUM];
            _createnum = 0;
            _stopcounter = 0;
            _createcounter = 0;
            _lastcenter = 0;
            _friends = new List<view_friend>();
        }

        if(_isInitialize)
        {
            return;
        }

        // Every one of these paths must exist, because calling .gameObject on a failed Find
        // throws.
        _panel = this.transform.Find("Camera/Anchor/Panel").gameObject;
        _mapposition = this.transform.Find("Camera/Anchor/Panel/Map").gameObject;
        _mask = this.transform.Find("Camera/Anchor/Panel_Mask").gameObject;
        _mask.SetActive(false);
        _center = this.transform.Find("Camera/Anchor/Panel/Map/Background").GetComponent<UICenterOnChild>();
        _panelbg = this.transform.Find("Camera/Anchor/Panel_Bg").gameObject;
        _speciallesson = this.transform.Find("Camera/Anchor/Panel/Map/Button_Trainning/Bonus").gameObject;
        _speciallesson.SetActive(false);

        _centerpos = new GameObject [] 
        {
            this.transform.Find("Camera/Anchor/Panel/Map/Background/Pos_C").gameObject,
            this.transform.Find("Camera/Anchor/Panel/Map/Background/Pos_L").gameObject,
            this.transform.Find("Camera/Anchor/Panel/Map/Background/Pos_R").gameObject
        };

        _bggo = this.transform.Find("Camera/Anchor/Panel_Bg/Texture").gameObject;
        _bgtx = _bggo.GetComponent<UITexture>();
        _bggo.SetActive(false);

        _button = new GameObject[] 
        {
            this.transform.Find("Camera/Anchor/Panel/Map/Button_Trainning").gameObject,
            this.transform.Find("Camera/Anchor/Panel/Map/Button_Battle").gameObject
        };

        _eventbutton = new GameObject[]
        {
            this.transform.Find("Camera/Anchor/Panel/Map/Button_Event_0").gameObject,
            this.transform.Find("Camera/Anchor/Panel/Map/Button_Event_1").gameObject,
            this.transform.Find("Camera/Anchor/Panel/Map/Button_Event_2").gameObject
        };

        _buildingbutton = new GameObject[BUILDING_ID.Length];
        _buildingimagename = new string[BUILDING_ID.Length];
        // A building button that is not found leaves a null slot, and SetButtonActive skips null
        // slots.
        for(int i=0;i<BUILDING_ID.Length;++i)
        {
            _buildingimagename[i] = string.Empty;
            Transform buildingItem = this.transform.Find("Camera/Anchor/Panel/Map/Button_Building_"+BUILDING_ID[i].ToString("D3"));
            if (buildingItem != null)
                _buildingbutton[i] = buildingItem.gameObject ;
        }

        _avatarpos = new GameObject[_MAX_MINICHARA_NUM];    
        _avatar = new vhs_Avatar[_MAX_MINICHARA_NUM];
        _createnum = 0;
        _stopcounter = 0;
        _createcounter = 0;
        _lastcenter = 0;
        
        // _usebutton is still empty at this point, so this hides every button.
        SetButtonActive(false);

        _isInitialize = true;
    }

    /// <summary>
    /// Returns "NEED_INITIALIZE" before InitializeMap has run. Otherwise it locks map dragging
    /// until the tutorial reaches FREEFIELD, refreshes the buildings and drops the background.
    /// After a zoom it also tweens the map back to scale 1 at the origin before calling FinishMap.
    /// </summary>
    public void UpdateMap(bool updatebutton, System.Action<string> listener = null)
    {
        if(!_isInitialize)
        {
            if(listener != null)
                listener("NEED_INITIALIZE");
            return;
        }

        _listener = listener;
    
        if(vhs_Controller.root.tutorialController.GetPhase() < (int)TutorialController.PHASE.FREEFIELD)
        {
            _panel.GetComponent<UIDraggablePanel>().enabled = false;
        }
        else
        {
            _panel.GetComponent<UIDraggablePanel>().enabled = true;
        }

        // Resetting both counters means the next avatar waits at least another _CREATE_FRAME
        // frames.
        _stopcounter = 0;
        _createcounter = 0;
        
        UpdateBuilding();
        ReleaseBg();

        if (_isChangeScreen)
        {
            TweenScale.Begin(_mapposition, 0.2f, Vector3.one);
            TweenPosition.Begin(_mapposition, 0.2f, Vector3.zero);
            // Skips the fade when the mask is already at 0.01 and finishes right away instead.
            if(_mask.GetComponent<UIPanel>().alpha != 0.01f)
            {
                TweenAlpha tw = TweenAlpha.Begin(_mask , 0.2f, 0.01f);
                tw.onFinished = (t) => { FinishMap(updatebutton); } ;
            }
            else
            {
                FinishMap(updatebutton);
            }
            
        }
        else
        {
            FinishMap(updatebutton);
        }
    }

    /// <summary>
    /// Hides the mask and turns center snapping back on. With updatebutton it also rebuilds and
    /// shows the buttons, clears _isChangeScreen so Update resumes, and refreshes the parts of
    /// avatars that already exist. Finally it reports "Complete".
    /// </summary>
    private void FinishMap(bool updatebutton)
    {
        _mask.SetActive(false);

        SetMapCenterEnabled(true);

        if (updatebutton)
        {
            UpdateUseButton();
            SetButtonActive(true);

            _isChangeScreen = false;

            if(_createnum > 0)
            {
                string[] parts = vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume(vhs_DataPool.root.GetMusume());
                _avatar[0].UpdateParts(parts);
                // Only slot 0 and the job_musume avatars get new parts here; friend avatars keep
                // the parts they were created with.
                for (int i=1; i<_createnum; ++i)
                {
                    if(!_friends[i-1].isfriend)
                    {
                        int index = _friends[i-1].index ;
                        if(DATAPOOL.root.userdata.job_musume == null)
                            continue;
                        if(DATAPOOL.root.userdata.job_musume.Length <= index)
                            continue;
                        if(DATAPOOL.root.userdata.job_musume[index] == null)
                            continue;

                        string[] mparts = vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume(DATAPOOL.root.userdata.job_musume[index]);
                        _avatar[i].UpdateParts(mparts);
                    }
                }
            }
        }
        

        if(_listener != null)
            _listener("Complete");
    }

    /// <summary>
    /// Returns true when the panel x, cut to an int, is within 10 of one of the snap positions 0,
    /// -640 or 640. For example, -635 gives true and -300 gives false.
    /// </summary>
    public bool CheckMapPosition()
    {
        int x = (int)_panel.transform.localPosition.x;
        if(-10 <= x && x <= 10)
        {
            return true;
        }
        else if(-650 <= x && x <= -630)
        {
            return true;
        }
        else if(630 <= x && x <= 650)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// For each building with data, the image index chosen by its level selects an entry of
    /// building_gra. The texture is loaded only when the resulting name differs from the cached
    /// one. A building with no data is hidden, and so is the one GetNewBuilding returns.
    /// </summary>
    public void UpdateBuilding()
    {
        for(int i=0; i<_buildings.Length; ++i) 
        {
            if(_buildings[i] == null)
                continue;

            int id = BUILDING_ID[i] ;
            BuildingData data = vhs_DataPool.root.GetBuildingDataFromID(id);
            if(data == null)
            {
                _buildings[i].SetActive(false);
            }
            else
            {
                int imageid = vhs_DataPool.root.GetBuildingImageFromLevel(data._level) ;
                
                string name = "store_"+data._data.building_gra[imageid];
                if(_buildingimagename[i] != name)
                {
                    _buildings[i].GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(name, string.Empty);
                    _buildingimagename[i] = name;
                }

                if(vhs_EventController.root.GetNewBuilding() == id)
                {
                    _buildings[i].SetActive(false);
                }
                else
                {
                    _buildings[i].SetActive(true);
                }
            }
        }
    }
    
    /// <summary>
    /// Each frame, in this order: it plays the seagull sound when anchor 2 is centered, moves the
    /// avatars, fades them by scroll state, then counts toward creating the next avatar.
    /// </summary>
    private void Update()
    {
        if(!_isInitialize) 
        {                
            return;
        }

        if(_isChangeScreen) 
        {
            return;
        }

        if(_stopMap)
            return;

        int centerpos = GetCenterPosition();

        if(!_kamome && 2 == centerpos)
        {
            StartCoroutine("PlayKamome");
        }

        UpdateAvatar(centerpos);

        // While the panel moves, -0.1 is passed to UpdateAlpha and the still counter restarts.
        // Once the panel has been still for more than 25 frames, 0.1 is passed instead.
        if(_panel.transform.localPosition.x != _posx)
        {
            SetAvatarView(-0.1f);
            _stopcounter = 0;
        }

        if(_panel.transform.localPosition.x == _posx)
        {
            _stopcounter ++;

            if(_stopcounter > _PANEL_STOP_FRAME)
            {
                SetAvatarView(0.1f);
            }
        }

        _posx = _panel.transform.localPosition.x;
        
        // -1 means a creation is in flight, so no new one starts.
        if(-1 == _createcounter)
        {
            return ;
        }

        SetFriendMusume();

        // Stops when no entry exists for the next slot. With two entries, slot 2 uses entry 1, and
        // at _createnum 3 spawning stops.
        if(_createnum > _friends.Count)
        {
            return;
        }
        
        _createcounter ++;
        // Both counters must exceed 100, which means at least 101 frames since the last creation
        // and 101 frames with the panel still.
        if(_createcounter > _CREATE_FRAME)
        {
            if(_stopcounter > _CREATE_FRAME)
            {
                _createcounter = -1;
                    
                CreateAvatar();
            }
        }
    }

    /// <summary>
    /// Waits 1 s, plays the sound, then waits another 2 to 12 s before the sound can be triggered
    /// again.
    /// </summary>
    IEnumerator PlayKamome()
    {
        _kamome = true;
        
        yield return new WaitForSeconds(1.0f);

        vhs_Controller.root.soundController.PlaySE((int)DefineSoundID.ID.KAMOME, false, 1.0f);
        
        float waitframe = 2.0f + UnityEngine.Random.Range(0.0f, 10.0f);
        yield return new WaitForSeconds(waitframe);

        _kamome = false;
    }

    /// <summary>
    /// Builds the list only once slot 0 exists and only while the list is still empty. Friends get
    /// keys from 0 to 9999 and job entries get keys from 10000 to 19999, so after the sort every
    /// friend comes first in random order and the jobs follow. If there are no friends and no jobs,
    /// the list stays empty and this is tried again every frame.
    /// </summary>
    private void SetFriendMusume()
    {
        if(_createnum == 0)
            return ;

        if(_friends.Count > 0)
            return ;

        if(DATAPOOL.root.friend_enum_result != null && 
            (DATAPOOL.root.friend_enum_result.friend_userdata != null && 
             DATAPOOL.root.friend_enum_result.friend_userdata.Length > 0))
        {
            for (int i = 0; i < DATAPOOL.root.friend_enum_result.friend_userdata.Length ; i++)
            {
                view_friend v = new view_friend();
                v.index = i ;
                v.isfriend = true;
                v.randomvalue = UnityEngine.Random.Range(0, 10000);

                _friends.Add(v);
            }
        } 

        // Job entries are added only when there are fewer than four friends, and then every job is
        // added.
        if(_friends.Count < 4)
        {
            int jobnum = vhs_DataPool.root.GetJobNum();
            for (int i = 0; i < jobnum ; i++)
            {
                view_friend v = new view_friend();
                v.index = i;
                v.isfriend = false;
                v.randomvalue = 10000 + UnityEngine.Random.Range(0, 10000);

                _friends.Add(v);
            }
        }

        _friends.Sort(FriendsSort);
    }

    private int FriendsSort(view_friend a , view_friend b)
    {
        return a.randomvalue.CompareTo(b.randomvalue);
    }

    /// <summary>
    /// Adds a child object and a vhs_Avatar for the slot and picks its parts. It starts
    /// initialization with OnCreateAvatar as the callback. On an early return the callback is never
    /// reached, so _createnum does not advance and _createcounter stays at -1.
    /// </summary>
    private void CreateAvatar(string result = "")
    {
        if(_createnum >= _MAX_MINICHARA_NUM)
        {
            return ;
        }

        _avatarpos[_createnum] = NGUITools.AddChild(_mapposition);
        // For example, center 1 and slot 2 give row 5 * 1 + 2 = 7.
        int postype = _MAX_MINICHARA_NUM * _lastcenter + _createnum ;
        _avatarpos[_createnum].transform.localPosition = new Vector3(_BASE_POSITION[postype,0], _BASE_POSITION[postype,1], 0);
        _avatarpos[_createnum].transform.localScale = new Vector3(0.375f, 0.375f, 1.0f);
		_avatarpos[_createnum].name = "MINICHARA_" + _createnum ;

        _avatar[_createnum] = _avatarpos[_createnum].AddComponent<vhs_Avatar>();
        
        string[] parts = new string[(int)vhs_DataMiniChara.MINICHARA_ORDER.NUM] ;

        if(_createnum == 0)
        {
            parts = vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume(vhs_DataPool.root.GetMusume());
        }
        else
        {
            if(_friends[_createnum -1].isfriend)
            {
                int index =  _friends[_createnum -1].index;
                
                if(DATAPOOL.root.friend_enum_result == null)
                    return ;
                if(DATAPOOL.root.friend_enum_result.friend_userdata == null)
                    return ;
                if(DATAPOOL.root.friend_enum_result.friend_userdata.Length <= index)
                    return ;
                if(DATAPOOL.root.friend_enum_result.friend_userdata[index] == null)
                    return ;

                int jobid = DATAPOOL.root.friend_enum_result.friend_userdata[index].job_id;
                int[] costume = DATAPOOL.root.friend_enum_result.friend_userdata[index].costume_ids;
                parts = vhs_DataMiniChara.root.GetMiniCharaPartsFromEquipIDs(jobid,costume) ;
            }
            else
            {
                int index =  _friends[_createnum -1].index;
                if(DATAPOOL.root.userdata.job_musume == null)
                    return ;
                if(DATAPOOL.root.userdata.job_musume.Length <= index)
                    return ;
                if(DATAPOOL.root.userdata.job_musume[index] == null)
                    return ;

                parts = vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume(DATAPOOL.root.userdata.job_musume[index]);
            }
        }


        // Slot 0 passes an empty first argument, and every other slot passes the same fixed
        // string.
        if(_createnum == 0)
        {
            _avatar[_createnum].Initialize(string.Empty, parts, OnCreateAvatar, true);
        }
        else
        {
            _avatar[_createnum].Initialize("pc1100012", parts, OnCreateAvatar, true);
        }
    }

    /// <summary>
    /// Uses the same table row as CreateAvatar, passes -1 to UpdateAlpha, then moves to the next
    /// slot and restarts the creation wait.
    /// </summary>
    private void OnCreateAvatar(string result = "")
    {
        int postype = _MAX_MINICHARA_NUM * _lastcenter + _createnum ;
        _avatar[_createnum].SetMapWalk(_BASE_POSITION[postype,2], _BASE_POSITION[postype,3], _BASE_POSITION[postype,4], _BASE_POSITION[postype,5]);

        _avatar[_createnum].UpdateAlpha(-1.0f);

        _createnum++;

        _createcounter = 0;
    }

    /// <summary>
    /// When the center has changed since the last frame, every avatar is moved to its row for the
    /// new center and its walk is reset. Each avatar then advances its walk.
    /// </summary>
    private void UpdateAvatar(int center)
    { 
        for(int i=0; i<_createnum; ++i) 
        {
            if(_avatar[i] == null)
                continue;

            if(center != _lastcenter)
            {
                int postype = _MAX_MINICHARA_NUM * center + i ;
                _avatarpos[i].transform.localPosition = new Vector3(_BASE_POSITION[postype,0], _BASE_POSITION[postype,1], 0);
                _avatar[i].SetMapWalk(_BASE_POSITION[postype,2], _BASE_POSITION[postype,3], _BASE_POSITION[postype,4], _BASE_POSITION[postype,5]); 
            }

            _avatar[i].UpdateMapWalk();
        }

        _lastcenter = center;
    }

    /// <summary>
    /// Visibility uses the _USE_MINICHARA row for _lastcenter. Slot 0 also gets -1 whenever a
    /// musume adventure ID is set.
    /// </summary>
    private void SetAvatarView(float alpha)
    {
        for(int i=0; i<_createnum; ++i) 
        {
            if(_avatar[i] == null)
                continue;

            bool visible = _USE_MINICHARA[_lastcenter, i];
            if(!visible)
            {
                _avatar[i].UpdateAlpha(-1.0f);
            }
            else
            {
                if(i == 0 && vhs_DataAdventure.root._musumeAdventureID != 0)
                {
                    _avatar[i].UpdateAlpha(-1.0f);
                }
                else
                {
                    _avatar[i].UpdateAlpha(alpha);
                }
            }
        }
    }

    /// <summary>
    /// Computes the map offset that brings the button, plus its "Target" child, to the screen
    /// center at 3x zoom. The y value is negated and scaled by 3. An x beyond ±320 is also shifted
    /// by the 640 screen width. For example, a button at x -400 with the target at 0 gives 400 * 3
    /// - 640 = 560, while a button at x 100 gives -300.
    /// </summary>
    private Vector3 GetMovePosition(string btnname)
    {
        GameObject go = _mapposition.transform.Find(btnname).gameObject;
        GameObject target = go.transform.Find("Target").gameObject;

        float posx = go.transform.localPosition.x ;
        float posy = -go.transform.localPosition.y;
        if(target != null)
        {
            posx += target.transform.localPosition.x;
            posy += -target.transform.localPosition.y;
        }
        posy *= 3.0f;
        float posz = go.transform.localPosition.z;

        if (posx < -320.0f)
        {
            posx = -posx * 3.0f - _SCREEN_WIDTH;
        }
        else if (posx > 320.0f)
        {
            posx = -posx * 3.0f + _SCREEN_WIDTH;
        }
        else
        {
            posx = -posx * 3.0f;
        }

        return new Vector3(posx,posy,posz);
    }

    /// <summary>
    /// Zooms the map to 3x over 0.2 s. It puts the map into the screen-change state, shows the
    /// mask, and hides the avatars and buttons first. A later UpdateMap reverses the zoom.
    /// </summary>
    private readonly float _SCALEUP_RATE = 3.0f;
    private readonly float _SCALEUP_FRAME = 0.2f;
    public void ScaleUp(string btnname, System.Action<string> listener)
    {
        _isChangeScreen = true;

        _mask.SetActive(true);
        TweenAlpha.Begin(_mask , 0.0f, 0.01f);
        SetAvatarView(-1);
        SetButtonActive(false);

        _listener = listener;

        Vector3 movepos = GetMovePosition(btnname);

        TweenScale.Begin(_mapposition, _SCALEUP_FRAME, new Vector3(_SCALEUP_RATE,_SCALEUP_RATE,1.0f));
        TweenPosition tp = TweenPosition.Begin(_mapposition , _SCALEUP_FRAME , movepos);
        tp.onFinished = (t) => {OnScaleUp();} ;
    }

    /// <summary>
    /// Calls _listener without a null check, so a listener must have been set.
    /// </summary>
    public void OnScaleUp()
    {
        _listener("Complete");
    }

    private GameObject GetBuildingImage(int buildingid)
    {
        for(int i=0; i<BUILDING_ID.Length; ++i) 
        {
            if(buildingid == BUILDING_ID[i])
            {
                return _buildings[i];
            }
        }
        return null;
    }

    private readonly float _NEWBUILDING_RATE = 3.0f;
    private readonly float _NEWBUILDING_FRAME = 0.2f;

    /// <summary>
    /// Like GetMovePosition but without the ±320 branch. It lowers y by 20, subtracts the current
    /// panel x, and hides the building image. For example, a building at (200, 100) with the panel
    /// at 0 gives (-600, -360).
    /// </summary>
    private Vector3 GetNewBuildingMovePosition(int buildingid)
    {
        GameObject go = GetBuildingImage(buildingid);
        float posx = go.transform.localPosition.x ;
        float posy = -go.transform.localPosition.y - 20.0f ;
        posy *= 3.0f;
        float posz = go.transform.localPosition.z;
        posx = -posx * 3.0f;
        posx -= _panel.transform.localPosition.x;
        go.SetActive(false);
        return new Vector3(posx, posy, posz);
    }

    /// <summary>
    /// Zooms onto a building the same way as ScaleUp, but leaves _isChangeScreen alone and reports
    /// "complete" in lower case.
    /// </summary>
    public void NewBuilding(int buildingid, System.Action<string> listener)
    {
        _mask.SetActive(true);
        TweenAlpha.Begin(_mask , 0.0f, 0.01f);
        SetAvatarView(-1);
        SetButtonActive(false);

        _listener = listener;
        
        Vector3 movepos = GetNewBuildingMovePosition(buildingid);

        TweenScale.Begin(_mapposition, _NEWBUILDING_FRAME, new Vector3(_NEWBUILDING_RATE, _NEWBUILDING_RATE, 1.0f));
        TweenPosition tp = TweenPosition.Begin(_mapposition , _NEWBUILDING_FRAME , movepos);
        tp.onFinished = (t) => {_listener("complete");} ; 
    }

    /// <summary>
    /// Darkens the mask to 0.6 over 0.5 s and enters the screen-change state, so Update stays idle.
    /// </summary>
    public void SetMask()
    {
        _isChangeScreen = true;
        SetAvatarView(-1);
        SetButtonActive(false);

        if(_mask != null)
        {
            _mask.SetActive(true);
            TweenAlpha.Begin(_mask , 0.5f, 0.6f);
        }
    }

    public void SetWait(System.Action<string> listener)
    {
        _listener = listener;
        // Adds a new vhs_Wait on every call, which calls the listener after 0.5 s.
        vhs_Wait wait = this.gameObject.AddComponent<vhs_Wait>();
        wait.SetWait(0.5f , _listener);
    }

    public void SetMapCenterEnabled(bool enabled)
    {
        _center.enabled = enabled;
    }

    /// <summary>
    /// Rebuilds the allowed button list. When CheckBattleStatus returns 2, only the battle button
    /// is allowed, with its number hidden. Otherwise the training button and every building with
    /// data are allowed, and each of those buildings is initialized. The battle button is then
    /// added with a day count unless that count is -1 or 0, and each event button is added when its
    /// adventure ID is nonzero.
    /// </summary>
    public void UpdateUseButton()
    {
        _usebutton = new List<GameObject>();
    
        if(vhs_DataPool.root.CheckBattleStatus() == 2)
        {
            _button[1].transform.Find("Icon/Numbers").gameObject.SetActive(false);
            _button[1].transform.Find("Icon/Background").GetComponent<UISprite>().spriteName
                = "button_hukidasi_test02";

            _usebutton.Add(_button[1]);
        }
        else
        {
            _usebutton.Add(_button[0]);
            if(vhs_DataPool.root.GetSpecialLessonId() == 0)
            {
                _speciallesson.SetActive(false);
            }
            else
            {
                _speciallesson.SetActive(true);
            }

            for(int i=0; i<_buildingbutton.Length; ++i) 
            {
                int id = BUILDING_ID[i] ;
                BuildingData data = vhs_DataPool.root.GetBuildingDataFromID(id);
                if(data == null)
                    continue;

                _buildingbutton[i].GetComponent<vhs_Building>().Initialize(data);
                _usebutton.Add(_buildingbutton[i]);
            }
        }
        
        int timestar = vhs_DataPool.root.GetDateFromTodayToBattle();
        if(timestar != -1 && timestar != 0)
        {
            _button[1].transform.Find("Icon/Numbers").gameObject.SetActive(true);
            _button[1].transform.Find("Icon/Numbers").GetComponent<vhs_Number>().UpdateNumber(timestar.ToString(),vhs_Number.NumberColor.BASECOLOR);
            _button[1].transform.Find("Icon/Background").GetComponent<UISprite>().spriteName
                = "button_hukidasi_test01";

            _usebutton.Add(_button[1]);
        }

        if(vhs_DataAdventure.root._musumeAdventureID != 0)
        {
            _usebutton.Add(_eventbutton[0]);
        }

        if(vhs_DataAdventure.root._mapAdventureID != 0)
        {
            _usebutton.Add(_eventbutton[1]);
        }

        if(vhs_DataAdventure.root._jobDiagnoseID != 0)
        {
            _usebutton.Add(_eventbutton[2]);
        }
    }

    /// <summary>
    /// Buttons in _usebutton take the given state and all others are hidden, so calling this with
    /// true needs a current list from UpdateUseButton.
    /// </summary>
    public void SetButtonActive(bool active)
    {
        for(int i=0; i<_button.Length; ++i) 
        {
            if(_button[i] != null)
            {
                if(_usebutton.Contains(_button[i]))
                {
                    _button[i].SetActive(active);
                }
                else
                {
                    _button[i].SetActive(false);
                }
            }
        }

        for(int i=0; i<_buildingbutton.Length; ++i) 
        {
            if(_buildingbutton[i] != null)
            {
                if(_usebutton.Contains(_buildingbutton[i]))
                {
                    _buildingbutton[i].SetActive(active);
                }
                else
                {
                    _buildingbutton[i].SetActive(false);
                }
            }
        }

        for(int i=0; i<_eventbutton.Length; ++i) 
        {
            if(_eventbutton[i] != null)
            {
                if(_usebutton.Contains(_eventbutton[i]))
                {
                    _eventbutton[i].SetActive(active);
                }
                else
                {
                    _eventbutton[i].SetActive(false);
                }
            }
        }
    }

    
    /// <summary>
    /// GetMovePosition uses this to shift zoom targets in the side sections.
    /// </summary>
    private readonly float _SCREEN_WIDTH = 640 ;

    #endregion

    #region Background

    /// <summary>
    /// Loads "bg_" + bg only when the name differs from the last one, and then starts the new
    /// texture at alpha 0. In every case it fades to 1 over 0.5 s, so the same name passed twice
    /// only fades from the current alpha.
    /// </summary>
    public void SetBg(string bg, float posy = 0.0f)
    {
        string name = "bg_"+bg;

        bool initialize = false;
        if(_lastbg != name)
        {
            _bgtx.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(name, "Background");
            _bgtx.MakePixelPerfect();
            initialize = true;
        }
        
        _lastbg = name;
        _bggo.SetActive(true);
        _bggo.transform.localPosition = new Vector3(0.0f,posy,0.0f);

        if(initialize)
        {
            TweenAlpha.Begin(_bggo,0.0f,0.0f);
        }
        
        TweenAlpha.Begin(_bggo,0.5f,1.0f);
    }

    public void ReleaseBg()
    {
        if(_bggo != null)
        {
            // Clearing the name makes the next SetBg reload the texture, even for the same
            // background.
            _lastbg = string.Empty;
            _bggo.SetActive(false);
        }
    }

    /// <summary>
    /// Only the z depth of the background panel changes, between -15 for true and -5 for false.
    /// </summary>
    public void SetBgActvie(bool active)
    {
        if(_panelbg == null)
            return;
        
        if(active)
        {
            _panelbg.transform.localPosition = new Vector3(0.0f,0.0f,-15.0f);
        }
        else
        {
            _panelbg.transform.localPosition = new Vector3(0.0f,0.0f,-5.0f);
        }
    }

    #endregion

    #region
    
    /// <summary>
    /// Returns the index of the anchor that is centered now. It returns 0 when none is centered,
    /// the same as the first anchor.
    /// </summary>
    public int GetCenterPosition()
    {
        for(int i=0; i<_centerpos.Length; ++i) 
        {
            if(_center.centeredObject == _centerpos[i])
            {
                return i;
            }
        }

        return 0;
    }
    #endregion
    
    /// <summary>
    /// Hides the avatars and stops Update's per-frame work. StartMap resumes it and also resets
    /// Time.timeScale to 1.
    /// </summary>
    public void StopMap()
    {
        SetAvatarView(-1.0f);
        _stopMap = true;
    }

    public void StartMap()
    {
        Time.timeScale = 1.0f;
        _stopMap = false;
    }
}
