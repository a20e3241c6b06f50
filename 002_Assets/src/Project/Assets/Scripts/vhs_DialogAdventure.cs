/*
 * Runs a scripted scene from vhs_DataAdventure inside a dialog. Each call to UpdateAdventure reads
 * the command at _didx, moves the index forward and carries the command out: it shows or hides a
 * character image in one of three slots, types a message, opens a choice dialog, jumps to a label
 * or ends the scene. Commands with nothing to wait for call UpdateAdventure again straight away.
 * Animated or interactive commands resume it later from a tween-finished callback, from a click
 * once the message cursor shows, or from OnSelect. CreateScreen must run first, because it finds
 * the child objects that every other method uses.
 */
using System;
using LitJson;
using UnityEngine;
using static VGDownloader;

public class vhs_DialogAdventure : vhs_DialogBase {
    /// <summary>
    /// Frame counts for the cursor blink in Update: the small part alone from 0, both parts from
    /// 30, neither from 60, and the counter wraps after 90, so one cycle lasts 91 frames.
    /// </summary>
    private const int _CURSOR_STEP_0 = 0;
    private const int _CURSOR_STEP_1 = 30;
    private const int _CURSOR_STEP_2 = 60;
    private const int _CURSOR_STEP_3 = 90;
    public vhs_AdventureData[] _adventureData;
    private GameObject _windowpanel;
    private GameObject _labelpanel;
    private GameObject _messageLabelgo;
    private UILabel _messageLabel;
    private UILabel _dummymessageLabel;
    private UILabel _nameLabel;
    private GameObject _cursor;
    private GameObject[] _pcursor;
    private GameObject _characterPosL;
    private GameObject _characterPosC;
    private GameObject _characterPosR;
    /// <summary>
    /// Index 0 is left null so that slot indices 1 to 3 match the left, centre and right command
    /// ids and the message position used by ActiveCharacter.
    /// </summary>
    private GameObject[] _characters;

    private vhs_TypewriterEffect _typewriter;
    private vhs_Wait _wait;

    private Vector3 _initposL;
    private Vector3 _initposC;
    private Vector3 _initposR;
    /// <summary>
    /// Index of the next command to run. SetJump moves it to a label, and the value 9999 pushes it
    /// past the end of any shorter array so the scene ends.
    /// </summary>
    private int _didx;
    private vhs_AdventureData _current;
    private bool _viewCharacter;
    private string _selected;
    private GameObject[] _characterPrefabs;
    private GameObject[] _characterGo;

    private int _counter;
    private string _musumename;
    private vhs_ScreenController.SCREEN_ID _nextscreen;

    public override void CreateScreen( Action<string> listener = null ){
        _adventureData = vhs_DataAdventure.root._data;
        _windowpanel = transform.Find("Anchor/Panel_Message").gameObject;
        _labelpanel = transform.Find("Anchor/Panel_Label").gameObject;
        _messageLabelgo = transform.Find("Anchor/Panel_Label/Label_Message").gameObject;
        _messageLabel = _messageLabelgo.GetComponent<UILabel>();
        _dummymessageLabel = transform.Find("Anchor/Panel_DummyLabel/Label_Message").GetComponent<UILabel>();
        _nameLabel = transform.Find("Anchor/Panel_Label/Label_Name").GetComponent<UILabel>();
        _cursor = transform.Find("Anchor/Panel_Message/Cursor").gameObject;
        _pcursor = new GameObject[2];
        _pcursor[0] = transform.Find("Anchor/Panel_Message/Cursor/Cursor_S").gameObject;
        _pcursor[1] = transform.Find("Anchor/Panel_Message/Cursor/Cursor_L").gameObject;
        _characterPosL = transform.Find("Anchor/Panel_Image/Pos_L/Image").gameObject;
        _characterPosC = transform.Find("Anchor/Panel_Image/Pos_C/Image").gameObject;
        _characterPosR = transform.Find("Anchor/Panel_Image/Pos_R/Image").gameObject;
        // The slot table is filled before the slots are hidden and cleared, so every scene starts
        // with empty slots and labels.
        _characters = new GameObject[4];
        _characters[0] = null;
        _characters[1] = _characterPosL;
        _characters[2] = _characterPosC;
        _characters[3] = _characterPosR;
        _characterPosL.SetActive(false);
        _characterPosC.SetActive(false);
        _characterPosR.SetActive(false);
        _nameLabel.text = string.Empty;
        _messageLabel.text = string.Empty;
        _dummymessageLabel.text = string.Empty;
        _cursor.SetActive(false);

        _musumename = vhs_DataPool.root.GetMusumeName();

        vhs_DataAdventure.root.InitSelect();
        _nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_MAP;
        _selected = string.Empty;
        _didx = 0;

        GameObject skip = transform.Find("Anchor/Panel_Message/Debug_Skip").gameObject;
        skip.SetActive(false);

        base.CreateScreen( listener );
    }

    protected override void OnOpenScreen(){
        UpdateAdventure();
        base.OnOpenScreen();
    }

    /// <summary>
    /// Commands that need no waiting recurse straight back into this method, so a run of such
    /// commands nests one call per command.
    /// </summary>
    public void UpdateAdventure(){
        if( _adventureData == null ){
            Debug.Log("vhs_AdventurePlayer.UpdateAdventure()._adventureData == null");
            ReleaseAdventure();
            return;
        }
        // Running past the end, including after a failed jump, closes the dialog.
        if( _didx >= _adventureData.Length ){
            ReleaseAdventure();
            return;
        }
        _current = _adventureData[_didx];
        _didx += 1;

        switch( _current._id ){
        case 1:
            // Ids 1 to 3 place the texture named by _param in the left, centre or right slot.
            AppearCharacter(_characterPosL, _current._param);
            break;
        case 2:
            AppearCharacter(_characterPosC, _current._param);
            break;
        case 3:
            AppearCharacter(_characterPosR, _current._param);
            break;

        case 4:
        case 5:
        case 6:
        case 7:
            // Ids 4 to 6 clear a single slot. Id 7 reaches the default branch of
            // DisappearCharacter and clears all three slots.
            DisappearCharacter(_current._id);
            break;
        case 9:
            // The voice plays only when the message names one, meaning the value is neither null
            // nor empty.
            if(_current._message._voice != null && _current._message._voice != string.Empty){
                vhs_Controller.root.soundController.PlayVoice(_current._message._voice);
            }
            if( !_windowpanel.activeSelf ){
                _windowpanel.SetActive(true);
            }
            if( !_labelpanel.activeSelf ){
                _labelpanel.SetActive(true);
            }
            _cursor.SetActive(false);

            // The value shown is set by the branch below: the name with "$musume" replaced by the
            // stored name, or empty when the name is null.
            _nameLabel.text = vhs_DataAdventure.root.ReplaceText(_current._message._name);
            if(_current._message._name != null){
                _nameLabel.text = _current._message._name.Replace("$musume", _musumename);
            }else{
                _nameLabel.text = string.Empty;
            }
            string message = vhs_DataAdventure.root.ReplaceText(_current._message._message);
            // The dummy label gets the full text at once, while the typewriter writes the same
            // text onto the visible label.
            _dummymessageLabel.text = message;
            ActiveCharacter(_current._message._postion);

            // A new typewriter component is added for each message. When it finishes,
            // OnFinishMessage shows the cursor, and the scene waits for a click in ButtonClicked.
            _typewriter = _messageLabelgo.AddComponent<vhs_TypewriterEffect>();
            _typewriter.SetMessage(message);
            _typewriter.SetListener(OnFinishMessage);
            break;
        case 10:
            // Id 10 hides the message window and label panels, then continues.
            _windowpanel.SetActive(false);
            _labelpanel.SetActive(false);
            UpdateAdventure();
            break;

        case 15:    // summary: Select A, B, C
            // The choice is stored on the data root before the select dialog opens, and OnSelect
            // resumes the scene.
            vhs_DataAdventure.root._select = _current._select;
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE_SELECT, OnSelect);
            break;

        case 16:    // jump
            // Id 16 moves _didx to the matching label, and the next step runs from that index.
            SetJump(_current._param);
            UpdateAdventure();
            break;

        case 24:
            ReleaseAdventure();
            break;

        case 22:
            // Id 22 and any id not listed above are skipped.
            UpdateAdventure();
            break;

        default:
            UpdateAdventure();
            break;
        }
    }

    private void OnFinishMessage( string result ){
        if( !_cursor.activeSelf ){
            _cursor.SetActive(true);
        }
    }

    private void OnFinishResult( string result ){
        ReleaseAdventure();
    }

    /// <summary>
    /// If the slot already holds a texture, the new image is set in place at x 0 and the scene
    /// continues at once. Otherwise it slides from x 60 to 0 and fades in over 0.5 s, and the scene
    /// continues when the fade ends. "st_princess" sits at x 0, y 150, so it only fades in.
    /// </summary>
    private void AppearCharacter( GameObject characterA, string _id ){
        bool first = false;
        bool princess = false;

        if( characterA.GetComponent<UITexture>().mainTexture != null ) {
            first = true;
        }
        if(_id == "st_princess"){
            princess = true;
        }

        characterA.GetComponent<UITexture>().mainTexture = DownloadManager.GetTextureLoader().Invoke(_id, "dummy_image");
        float xpos = 60.0f;
        float ypos = 0f;
        characterA.GetComponent<UITexture>().MakePixelPerfect();
        characterA.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        characterA.SetActive(true);
        // The texture is named after its id so that DisappearCharacter can recognise "st_princess"
        // later.
        characterA.GetComponent<UITexture>().mainTexture.name = _id;

        if( princess ){
            xpos = 0;
            ypos = 150f;
        }

        if( first ){
            characterA.transform.localPosition = new Vector3(0.0f, ypos, 0.0f);
            UpdateAdventure();

        }else{
            characterA.transform.localPosition = new Vector3(xpos, ypos, 0.0f);
            TweenPosition tp = TweenPosition.Begin(characterA, 0.5f, new Vector3(0, ypos, 0));
            tp.method = UITweener.Method.EaseOut;

            // A zero-length tween first sets the alpha to 0, so the fade always starts from
            // invisible.
            TweenAlpha.Begin(characterA, 0f, 0.0f);
            TweenAlpha ta = TweenAlpha.Begin(characterA, 0.5f, 1.0f);
            ta.onFinished = delegate(UITweener t) {
                UpdateAdventure();
            };
        }
    }

    /// <summary>
    /// Slots with no texture are skipped. Every other listed slot fades out over 0.3 s while
    /// sliding 60 to the right ("st_princess" only fades). Only the first tween's callback clears
    /// the slots and continues the scene. If no slot had a texture, the scene continues at once.
    /// </summary>
    private void DisappearCharacter( int command ){
        GameObject[] characterT = null;

        switch( command ){
        case 4:
            characterT = new GameObject[]{_characterPosL};
            break;
        case 5:
            characterT = new GameObject[]{_characterPosC};
            break;
        case 6:
            characterT = new GameObject[]{_characterPosR};
            break;
        default:
            characterT = new GameObject[]{_characterPosL, _characterPosC, _characterPosR};
            break;
        }
        
        int num = characterT.Length;
        bool tweenrun = false;
        for(int i = 0; i < num; i++){
            if(characterT[i].GetComponent<UITexture>().mainTexture == null){
                continue;
            }
            Vector3 charpos = characterT[i].transform.localPosition;
            Vector3 appearpos = new Vector3(charpos.x + 60, charpos.y, -0.5f);
            if(characterT[i].GetComponent<UITexture>().mainTexture.name == "st_princess"){
                appearpos = new Vector3(charpos.x, charpos.y, -0.5f);
            }
            TweenAlpha ta = TweenAlpha.Begin(characterT[i], 0.3f, 0.0f);
            TweenPosition tp = TweenPosition.Begin(characterT[i], 0.3f, appearpos);
            tp.method = UITweener.Method.EaseOut;
            if(!tweenrun){
                tweenrun = true;
                ta.onFinished = delegate(UITweener t) {
                    OnDisappearCharacter(characterT);
                };
            }
        }
        if(!tweenrun){
            UpdateAdventure();
        }
    }
    /// <summary>
    /// Clears every listed slot, including ones that were already empty, so a later AppearCharacter
    /// on that slot takes the slide-in path.
    /// </summary>
    private void OnDisappearCharacter(GameObject[] characterT){
        int num = characterT.Length;
        for(int i = 0; i < num; i++){
            characterT[i].GetComponent<UITexture>().mainTexture = null;
            characterT[i].SetActive(false);
        }
        UpdateAdventure();
    }

    /// <summary>
    /// Brings the speaking slot forward to z -0.5 at full colour, and dims the others to half grey
    /// at z 0. For example, position 2 lights the centre slot and greys the left and right slots. A
    /// position outside 1 to 3 dims all three.
    /// </summary>
    private void ActiveCharacter( int position ){
        for(int i = 1; i <= 3; i++){
            if(i == position){
                _characters[i].transform.localPosition = new Vector3(_characters[i].transform.localPosition.x, _characters[i].transform.localPosition.y, -0.5f);
                _characters[i].GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
            }else{
                _characters[i].transform.localPosition = new Vector3(_characters[i].transform.localPosition.x, _characters[i].transform.localPosition.y, 0f);
                _characters[i].GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
        }
    }

    protected override void ButtonClicked( string buttonname ){
        if( buttonname == "Debug_Skip" ){
            ReleaseAdventure();
        }else{
            // The first click while text is still typing shows the cursor and skips to the full
            // text. The second branch runs only when _typewriter compares equal to null, which for
            // a Unity component also holds once it has been destroyed.
            if( _typewriter != null ){
                if( !_cursor.activeSelf ){
                    _cursor.SetActive(true);
                    _typewriter.Skip();
                }

            }else if( _cursor.activeSelf ){
                _cursor.SetActive(false);
                _nameLabel.text = string.Empty;
                _messageLabel.text = string.Empty;
                vhs_Controller.root.soundController.StopVoice();
                UpdateAdventure();
            }
        }
    }

    public string[] GetSelectMessage(){
        return _current._select._message;
    }

    /// <summary>
    /// The three buttons pick jump labels 0 to 2. The chosen label is also parsed as an int for
    /// SetSelect, so a label that is not numeric makes int.Parse throw. An unknown button name
    /// leaves _selected unchanged.
    /// </summary>
    public void OnSelect( string btnname ){
        switch( btnname ){
        case "Button_0":
            _selected = _current._select._jumplabel[0];
            SetJump(_selected);
            break;

        case "Button_1":
            _selected = _current._select._jumplabel[1];
            SetJump(_selected);
            break;

        case "Button_2":
            _selected = _current._select._jumplabel[2];
            SetJump(_selected);
            break;
        }
        vhs_DataAdventure.root.SetSelect(int.Parse(_selected));
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE_SELECT);
        UpdateAdventure();
    }

    /// <summary>
    /// The first command with a matching label wins. When no command matches, the index goes to
    /// 9999 and the scene ends.
    /// </summary>
    private void SetJump( string jumplabel){
        int num = _adventureData.Length;
        for(int i = 0; i < num; i++){
            if(_adventureData[i] != null && _adventureData[i]._jumplabel == jumplabel){
                _didx = i;
                return;
            }
        }
        _didx = 9999;   // End
    }

    private void Update(){
        // _pcursor is null until CreateScreen has run.
        if( _pcursor == null ){
            return;
        }
        if( !_cursor.activeSelf ){
            // The counter resets while the cursor is hidden, so each time the cursor appears, the
            // blink starts from the small-part step.
            _counter = 0;
            return;
        }
        if( _counter == _CURSOR_STEP_0 ){

            _pcursor[0].SetActive(true);
            _pcursor[1].SetActive(false);

        }else if( _counter == _CURSOR_STEP_1 ){

            _pcursor[0].SetActive(true);
            _pcursor[1].SetActive(true);

        }else if( _counter == _CURSOR_STEP_2 ){

            _pcursor[0].SetActive(false);
            _pcursor[1].SetActive(false);
        
        }
        _counter++;
        if( _counter > _CURSOR_STEP_3 ){
            _counter = 0;
        }
    }

    /// <summary>
    /// Every ending path comes through here: the voice stops and the adventure dialog is released.
    /// </summary>
    public void ReleaseAdventure(){
        _dummymessageLabel.text = string.Empty;
        vhs_Controller.root.soundController.StopVoice();
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE);
    }

    public override void CloseScreen(){
        bool tweenrun = false;

        // The loop stops at the first null entry. Only the first tween's callback calls
        // OnCloseScreen, so an array that is empty or starts with null never reaches it.
        for( int i = 0; i < _targetgo.Length; i++){
            if( _targetgo[i] == null ){
                break;
            }
            TweenAlpha.Begin( _targetgo[i], 0.0f, 1.0f );
            TweenAlpha tween = TweenAlpha.Begin( _targetgo[i], 0.5f, 0.0f );
            if( tweenrun ){
                continue;
            }
            tweenrun = true;
            tween.onFinished = (t) =>{
                OnCloseScreen();
            };
        }
    }
}
