/*
 * Plays background music, sound effects and voice through AudioSource components that Start adds
 * to one object kept across scene loads: two for music, ten for effects and one for voice. A music
 * track is an intro clip and a loop clip. The intro plays once on the first music source, and the
 * loop is scheduled on the second to start when the intro ends. Music changes run in a coroutine
 * that fades out the old track; _requestBgm marks a change in progress and _lastBgm records the
 * track now set. Effects are cached as vhs_DataSe entries keyed by their index into the name
 * table, loaded on first use, and played on a free source found round-robin. Stored settings in
 * vhs_LocalData can switch off playback of each kind of sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class vhs_SoundController : MonoBehaviour
{
    //BGMとSEで使うAudioSourceの最大数
    private const int _MAX_SE_NUM		= 10;
    private const int _MAX_BGM_NUM		= 2;
    private const int _MAX_VOICE_NUM    = 1;
    
    private const int _ID_SE_OK			= 1;
    private const int _ID_SE_BACK		= 3;

    private const string _SE_LABEL		= "VHS_SE";

    // BGM名称
    string[,] _BGM_NAME =
    {
    	// 通常BGM	
        {"VHS_BGM01_MST_IN",	"VHS_BGM01_MST_LP"},
        {"VHS_BGM02_MST_IN",	"VHS_BGM02_MST_LP"},
        {"VHS_BGM03_MST_IN",	"VHS_BGM03_MST_LP"},
        {"VHS_BGM04_MST_IN",	"VHS_BGM04_MST_LP"},
        {"VHS_BGM05_MST_IN",	"VHS_BGM05_MST_LP"},
        {"VHS_BGM06_MST_IN",	"VHS_BGM06_MST_LP"},
    };
    // SE名称
    public const int _SE_NUM = 58;
    /// <summary>
    /// Index 0 is empty, so effect IDs start at 1. SE01 to SE58 sit at indexes 1 to 58, and the
    /// jingles JGL01 to JGL16 sit at 59 to 74. That layout is why jingle number n is played as
    /// effect 58 + n.
    /// </summary>
    string[] _SE_NAME =
    {
    	string.Empty,
		"SE01", 
    	"SE02", 
    	"SE03", 
    	"SE04", 
    	"SE05", 
    	"SE06", 
    	"SE07", 
    	"SE08", 
    	"SE09", 
    	"SE10", 
    	"SE11", 
    	"SE12", 
    	"SE13", 
    	"SE14", 
    	"SE15", 
    	"SE16", 
    	"SE17", 
    	"SE18", 
    	"SE19", 
		"SE20", 
    	"SE21", 
    	"SE22", 
    	"SE23", 
    	"SE24", 
    	"SE25", 
    	"SE26", 
    	"SE27", 
    	"SE28", 
    	"SE29", 
    	"SE30", 
    	"SE31", 
    	"SE32", 
    	"SE33", 
    	"SE34", 
    	"SE35", 
    	"SE36", 
    	"SE37", 
    	"SE38", 
		"SE39", 
    	"SE40", 
    	"SE41", 
    	"SE42", 
    	"SE43", 
    	"SE44", 
    	"SE45", 
    	"SE46", 
    	"SE47", 
    	"SE48", 
    	"SE49", 
    	"SE50", 
    	"SE51", 
    	"SE52", 
		"SE53", 
    	"SE54", 
    	"SE55", 
    	"SE56", 
    	"SE57", 
    	"SE58",
    	
    	"JGL01",
    	"JGL02",
    	"JGL03", 
    	"JGL04", 
    	"JGL05", 
    	"JGL06", 
    	"JGL07", 
    	"JGL08", 
    	"JGL09", 
    	"JGL10", 
		"JGL11", 
    	"JGL12", 
    	"JGL13", 
    	"JGL14", 
    	"JGL15", 
    	"JGL16", 
    	
    };

	private const int JINGLE_TOP = _SE_NUM;
	public const int _JINGLE_NUM = 16;
	// 呼び出し側の効果音ID (PlaySE の番号 = _SE_NAME の添字). SE_ID/SEPlayId/SOUND_SE/DefineSoundID.ID は同じ一組
	public class SEID { public const int A = vhs_DataSe.SE_OK, E = vhs_DataSe.SE_ERROR, DIALOGOPEN = vhs_DataSe.SE_WINDOW_IN, SE_REF_131107 = DIALOGOPEN, SE_REF_130828_2 = A, SYSTEM_19 = 19, SE_UP = 8, SE_ABILITY_UP = SE_UP, SE_DOWN = vhs_DataSe.SE_CANCEL, KAMOME = 9; }
	/// <summary>
	/// Each empty subclass inherits the SEID constants, so SE_ID.A, SEPlayId.A and SOUND_SE.A all
	/// give the same ID.
	/// </summary>
	public class SE_ID : SEID {} public class SEPlayId : SEID {} public class SOUND_SE : SEID {}
	public class JINGLE_ID { public const int JINGLE_EVENT_SUN = 1; }	// PlayJINGLE の番号 (JGLnn)
    
    public const float _BGM_VOLUME_MAX = 0.5f;// BGMのデフォルト音量値(MAXが1.0f)
    public const float _BGM_VOLUME_MIN = 0.1f;// BGMのデフォルト音量値(MAXが1.0f)

    private const float _SE_VOLUME = 0.5f;      // SEのデフォルト音量値(MAXが1.0f)
    private const float _VOICE_VOLUME = 1.0f;   // VOICEのデフォルト音量値(MAXが1.0f)

    // 使用するBGM用のAudioSourceコンポーネント
    private AudioSource[] _audioSouceBgm = new AudioSource[_MAX_BGM_NUM];
    // 使用するSE用のAudioSourceコンポーネント
    private AudioSource[] _audioSouceSe = new AudioSource[_MAX_SE_NUM];
    // 使用するVOICE用のAudioSourceコンポーネント
    private AudioSource[] _audioSouceVoice = new AudioSource[_MAX_VOICE_NUM];

    // 最後にリクエストされたBGM（実際に再生されているものとは限らない）
    private int _lastBgm = -1;
    public int lastBgm
    {
        set { _lastBgm = value; }
        get { return _lastBgm; }
    }
    /// <summary>
    /// Holds the requested track while a change is pending. PlayBGM refuses new requests until
    /// ChangeBgm resets this to -1, and ChangeBgm reads the track to load from here.
    /// </summary>
    private int _requestBgm = -1;
    public int requestBgm
    {
        set { _requestBgm = value; }
        get { return _requestBgm; }
    }

    // PAUSE時に再生していたBGM
    private int _pauseBgm = -1;
    public int pauseBgm
    {
        set { _pauseBgm = value; }
        get { return _pauseBgm; }
    }
    
    /// <summary>
    /// Cache of loaded effect clips keyed by ID. LordSE adds at most one entry per ID, and ClearSE
    /// removes every entry except protected ones.
    /// </summary>
    private List<vhs_DataSe> _listSeData = new List<vhs_DataSe>();

	// 最後に再生したSEのindex(次の呼び出し時の空き検索の開始地点にするため記憶)
    private int _lastindex;
	/// <summary>
	/// The fade component currently driving the music volume, if any. UpdateBgmVolume destroys it
	/// before adding a new one.
	/// </summary>
	private vhs_Counter _counter;
    
	/// <summary>
	/// All sources are added to this object, so they persist with it across scene loads. Volumes
	/// are set after the sources exist; otherwise the setters would add sources of their own.
	/// </summary>
	private void Start()
	{
		// Managerを子にもつPrefabなので、DeleteしないためのDontDestroyOnLoad
		DontDestroyOnLoad(gameObject);
		
		// BGM用のAudioSourceを必要な数よせする
		int i;
		for(i=0; i<_MAX_BGM_NUM; i++) {
		    _audioSouceBgm[i] = gameObject.AddComponent<AudioSource>();
		}
		
		// SE用のAudioSourceを必要な数よせする
		for(i=0; i<_MAX_SE_NUM; i++) {
		    _audioSouceSe[i] = gameObject.AddComponent<AudioSource>();
		}
		
		for(i=0; i<_MAX_VOICE_NUM; i++) {
		    _audioSouceVoice[i] = gameObject.AddComponent<AudioSource>();
		}
		
		SetBgmVolume(_BGM_VOLUME_MAX);
		SetSeVolume(_SE_VOLUME);
		SetVoiceVolume(_VOICE_VOLUME);
	}
	
	
	public void Initialize()
	{

	}
	
	/// <summary>
	/// Loads the clip for each listed ID through the downloader's SE loader and caches it. IDs
	/// already cached are skipped, including repeats within the same list, because each search runs
	/// against the list as it grows. Each ID indexes _SE_NAME directly, so it must be in the range
	/// 0 to 74.
	/// </summary>
	public void LordSE(int[] loadlist = null)
	{
		if(loadlist == null)
			return;
		
		foreach(int a in loadlist)
		{
			int id;
			id = a;
			Debug.Log("ID:" + id);
			int i = _listSeData.FindIndex(datase => datase.ID == id);
			if(i == -1)
			{
		    	string filename;
				AudioClip audioclip;
		    	filename = _SE_NAME[id];
		    	audioclip = VGDownloader.DownloadManager.GetAudioClipLoaderForSE()(filename);
				
				_listSeData.Add(new vhs_DataSe(id, filename, audioclip));// 登録
			}
		}
	}

	// LordSEされてるもの全部解放
	public void ClearSE()
	{
		// Entries flagged protect stay cached through a clear, so they need not be loaded again.
		_listSeData.RemoveAll(datase => datase.protect==false);
	}

	// Bgmの再生
	// Bgm曲名指定して再生
	public void PlayBGMFromLabel(string bgmlabel)
	{
		int bgmindex = -1;
		
		// Matches the label as a substring of each intro name and takes the first row found. For
		// example, "BGM03" selects row 2. A label with no match does nothing.
		for(int i=0; i<_BGM_NAME.GetLength(0); i+=1)
		{
			if(_BGM_NAME[i,0].IndexOf(bgmlabel) != -1)
			{
				bgmindex = i;
				break;
			}
		}
		
		if(bgmindex != -1)
		{
			PlayBGM(bgmindex);
		}
	}
	
	// Bgm番号指定して再生
	public void PlayBGM(int bgm)
	{
		// A request for the track already set is ignored, so repeated calls do not restart the
		// music. After StopBGM, _lastBgm is -1, which lets the same track start again.
		if(bgm == _lastBgm)// 前回再生されていたBGMをリクエストした場合
        {
			return;
		}
		
		if(bgm == -1)
		{
			return;
		}
		
		if(_requestBgm != -1)
        {
			// コルーチン内で処理中の場合もーあかん
			return;
		}
		
		// リクエスト値記憶
		_requestBgm = bgm;
		
		// A request made while ChangeBgm is still running is dropped, not queued.
		StartCoroutine(ChangeBgm());
	}
	
	IEnumerator ChangeBgm()
	{
		if(_audioSouceBgm != null)
		{
			// 前回再生されていたBGMがある場合
			if(_lastBgm != -1)
		    {
				// Fades the current music to zero, waits half a second for the fade to finish,
				// then stops both sources before the new clips are assigned.
				UpdateBgmVolume(0.0f, 0.5f);
				yield return new WaitForSeconds(0.5f);
				
				// 現在再生中のBGM停止
                StopBGM();
            }
        }

        // With music switched off in the settings, nothing is loaded and _lastBgm becomes -1. A
        // later request for the same track is therefore not ignored.
        if (vhs_LocalData.root.GetBGM() != 0)
        {
            // 音量指定(直接再生中のBGMいじっても良いかもだけど毎回呼ばれるメソッドではないので)
            SetBgmVolume(_BGM_VOLUME_MAX);

            AudioClip[] bgm_clip = new AudioClip[2];

            bgm_clip[0] = VGDownloader.DownloadManager.GetAudioClipLoaderForBGM()(_BGM_NAME[_requestBgm, 0]);
            bgm_clip[1] = VGDownloader.DownloadManager.GetAudioClipLoaderForBGM()(_BGM_NAME[_requestBgm, 1]);

            _audioSouceBgm[0].clip = bgm_clip[0];
            _audioSouceBgm[0].loop = false;
            _audioSouceBgm[1].clip = bgm_clip[1];
            _audioSouceBgm[1].loop = true;
            _audioSouceBgm[0].Play();
            // The loop is scheduled on the audio DSP clock for the exact end of the intro, so it
            // follows without a gap. For a 12.5 s intro started at dspTime 100.0, the loop begins
            // at 112.5.
            double nextEventTime = AudioSettings.dspTime + bgm_clip[0].length;
            _audioSouceBgm[1].PlayScheduled(nextEventTime);

            bgm_clip[0] = null;
            bgm_clip[1] = null;
            bgm_clip = null;

            // 最後にリクエストしたBGMを記録
            _lastBgm = _requestBgm;
        }
        else
        {
            // 最後にリクエストしたBGMを記録
            _lastBgm = -1;
        }
        
        // リクエスト値開放
		_requestBgm = -1;
    }

    /// <summary>
    /// Starts the same intro-then-loop pair as ChangeBgm, but at once and without a fade, loading
    /// both clips from the Resources BGM folder. _requestBgm is overwritten only during the call
    /// and restored before it returns, so the pending-change state seen by PlayBGM is unchanged.
    /// </summary>
    public void PlayBGMFromResources(int bgm)
	{
		if(bgm == _lastBgm)// 前回再生されていたBGMをリクエストした場合
        {
			return;
		}
		
		if(bgm == -1)
		{
			return;
		}

		int prevRequestBgm = _requestBgm;
		_requestBgm = bgm;
		
        // 現在再生中のBGM停止
        StopBGM();

        if (vhs_LocalData.root.GetBGM() != 0)
        {

            AudioClip[] bgm_clip = new AudioClip[2];

            bgm_clip[0] = Resources.Load("BGM/" + _BGM_NAME[bgm, 0]) as AudioClip;
            bgm_clip[1] = Resources.Load("BGM/" + _BGM_NAME[bgm, 1]) as AudioClip;

            _audioSouceBgm[0].clip = bgm_clip[0];
            _audioSouceBgm[0].loop = false;
            _audioSouceBgm[1].clip = bgm_clip[1];
            _audioSouceBgm[1].loop = true;
            _audioSouceBgm[0].Play();
            double nextEventTime = AudioSettings.dspTime + bgm_clip[0].length;
            _audioSouceBgm[1].PlayScheduled(nextEventTime);

            bgm_clip[0] = null;
            bgm_clip[1] = null;
            bgm_clip = null;

            // 最後にリクエストしたBGMを記録
            _lastBgm = _requestBgm;
        }

        _requestBgm = prevRequestBgm;

    }

    // BGM停止
    public void StopBGM()
    {
        if (_audioSouceBgm == null)// すでに再生が終わっていた場合（効果音として短い音楽を使ってる場合は終わってることが多い）
        {
			return;
        }
            
        for (int i = 0; i < _MAX_BGM_NUM; i += 1)
        {
            if(_audioSouceBgm[i] == null)// すでに再生が終わっていた場合（効果音として短い音楽を使ってる場合は終わってることが多い）
            {
				continue;
            }
            
			// 停止
        	_audioSouceBgm[i].Stop();
        }
        
        // Clearing _lastBgm lets the next PlayBGM for the same track go through. It also tells
        // ChangeBgm there is nothing to fade out.
        _lastBgm = -1;
    }

    public void PauseBGM()
    {
        // _lastBgm must be saved before StopBGM, because StopBGM resets it to -1.
        _pauseBgm = _lastBgm;
        StopBGM();
    }

//////////////////////////////////////////// SE /////////////////////////////////////////////

	public void PlayJINGLE(int jingle)
	{
		// Jingle 1 becomes effect 59, which is JGL01. Jingles always play unlooped at normal
		// pitch.
		PlaySE(_SE_NUM + jingle, false, 1.0f);
	}
	
	/// <summary>
	/// Scans all ten effect sources once, starting just after the last one used. The first pass
	/// takes a silent source. Failing that, the second pass takes one playing a non-looping sound,
	/// which gets cut off. Looping sounds are never replaced, and -1 means all ten are looping.
	/// Example: with _lastindex 9, start is 10 and the scan visits sources 0 through 9.
	/// </summary>
	private int getseindex()
	{
		// 数を増やすのは再生するのに空いてるもの検索して開放してあげなければならない
		
		// 最後にPLAYをしたインデックスから検索をして
		// 開始インデックスを決めます
		int start = _lastindex + 1;

		// 終了は一周したところとします
		int END = start + _MAX_SE_NUM;
		
		// インデックス
		int index = 0;
		// 今再生しているSEで鳴っていないところをみつける
		for(int i = start; i<END; i += 1)
		{
			index = i % _MAX_SE_NUM;
			if(_audioSouceSe[index].isPlaying == false)
			{
				// PlaySEの処理へ
				return index;
			}
		}

		// それでも無ければループしてるSE書き換え
		for(int i = start; i<END; i += 1)
		{
			index = i % _MAX_SE_NUM;
			if(_audioSouceSe[index].loop == false)
			{
				// PlaySEの処理へ
				return index;
			}
		}

		return -1;
	}
	// SE再生
	public void PlaySE(int se, bool isloop = false, float pitch=1.0f)
	{
        if (vhs_LocalData.root.GetSE() == 0)
        {
            return;
        }

		int index = getseindex();

		// 処理しない
		if(index == -1)
		{
			return;
		}
		
		// Recording the chosen source makes the next search start after it, which spreads sounds
		// across the sources.
		_lastindex = index;
		
		vhs_DataSe ddata;
		
		ddata = _listSeData.Find(datase => datase.ID == se);
		
		// An effect not yet cached is loaded here on demand, so callers do not have to call LordSE
		// first.
		if(ddata == null)
		{
			Debug.Log("vhs_SoundController.PlaySE( _listSeData[ " + se + " ] = NULL )");
			LordSE(new int[]{se});
			ddata = _listSeData.Find(datase => datase.ID == se);
		}
		
		AudioClip audioclip;
		audioclip = ddata.audioClip;
		
		_audioSouceSe[index].clip = audioclip;
		// Loop and pitch are set on every play because the reused source may still hold values
		// from an earlier sound.
		_audioSouceSe[index].loop = isloop;
		_audioSouceSe[index].pitch = pitch;
		_audioSouceSe[index].Play();
		
		audioclip = null;
	
	}

    // ループSE関連停止
    public void StopLoopSE()
    {
        // Only looping sources are stopped; one-shot effects play to their end.
        for (int i = 0; i < _MAX_SE_NUM; i += 1)
        {
            if (_audioSouceSe[i] == null)
            {
                continue;
            }

            if (_audioSouceSe[i].loop == true)
            {
                _audioSouceSe[i].Stop();
            }
        }
    }

//////////////////////////////////////////// VOICE //////////////////////////////////////////////
    public void PlayVoice(int voiceid)
    {
      // The numeric ID is turned into its decimal text to form the clip name, and the returned
      // length is discarded.
      PlayVoice(voiceid.ToString());
    }

	/// <summary>
	/// Returns the clip length in seconds, or 0 when voice is switched off or no clip is found.
	/// With only one voice source, a new voice cuts off the one playing.
	/// </summary>
	public float PlayVoice(string voicename)
	{
        if (vhs_LocalData.root.GetVoice() == 0)
        {
            return 0;
        }
        
	   	string filename;
	   	AudioClip audioclip;
	   	
	   	filename = voicename;
		audioclip = VGDownloader.DownloadManager.GetAudioClipLoaderForVOICE()(filename);
		
		if(audioclip == null)
		{
			return 0;
		}
		
		_audioSouceVoice[0].clip = audioclip;
		_audioSouceVoice[0].Play();
		
		audioclip = null;
		
		return _audioSouceVoice[0].clip.length;
	}

    /// <summary>
    /// Loads the clip from the Resources VOICE folder instead of through the downloader. It uses
    /// the same single source and returns nothing.
    /// </summary>
    public void PlayVoiceFromResources(string voicename)
    {
        if (vhs_LocalData.root.GetVoice() == 0)
        {
            return;
        }
        
	   	string filename;
	   	AudioClip audioclip;
	   	
	   	filename = voicename;
		audioclip = Resources.Load("VOICE/" + voicename) as AudioClip;
		if(audioclip == null)
		{
			return;
		}
		
		_audioSouceVoice[0].clip = audioclip;
		_audioSouceVoice[0].Play();
		
		audioclip = null;
	
	}

    // ボイス関連停止
	public void StopVoice()
    {
        if (vhs_LocalData.root.GetVoice() == 0)
        {
            return;
        }
        
		if(_audioSouceVoice[0] == null)
		{
			return;
		}

		_audioSouceVoice[0].Stop();
	}
	
	
//////////////////////////////////////////// 共通処理 //////////////////////////////////////////////

	// BGMの音量変更
	private void SetBgmVolume(double volume)
	{
        // Applies one volume to both music sources, adding a source if one is missing. This method
        // is also the callback handed to vhs_Counter in UpdateBgmVolume.
        for (int i = 0; i < _MAX_BGM_NUM; i++) {
            if (_audioSouceBgm[i] == null) {
				Debug.Log("vhs_SoundController.SetBgmVolume( _audioSouceBgm[ " + i + " ] = NULL )");
            	_audioSouceBgm[i] = gameObject.AddComponent<AudioSource>();
			}
            
            _audioSouceBgm[i].volume = (float)volume;
        }
    }
    /// <summary>
    /// Starts a fade of the music from the first source's current volume toward volumeT, replacing
    /// any fade still running. Source 0 can stand for both sources because every volume setter
    /// writes the same value to each of them.
    /// </summary>
    public void UpdateBgmVolume(float volumeT, float framenum=0.2f)
    {
		if(_counter != null)
        {
			Destroy(_counter);
			_counter = null;
        }
		float volume = _audioSouceBgm[0].volume;
    	_counter = gameObject.AddComponent<vhs_Counter>();
    	
    	_counter.SetCounter(volume, volumeT, 0.2f, SetBgmVolume);
    }

	private void SetSeVolume(float volume)
	{
        // Re-creates any missing effect source before setting its volume, so the ten sources exist
        // even if this runs first.
        for (int i = 0; i < _MAX_SE_NUM; i++) {
            if (_audioSouceSe[i] == null) {
				Debug.Log("vhs_SoundController.SetSeVolume( _audioSouceSe[ " + i + " ] = NULL )");
            	_audioSouceSe[i] = gameObject.AddComponent<AudioSource>();
			}
            
            _audioSouceSe[i].volume = volume;
        }
    }
	private void SetVoiceVolume(float volume)
	{
        for (int i = 0; i < _MAX_VOICE_NUM; i++) {
            if (_audioSouceVoice[i] == null) {
				Debug.Log("vhs_SoundController.SetVoiceVolume( _audioSouceVoice[ " + i + " ] = NULL )");
            	_audioSouceVoice[i] = gameObject.AddComponent<AudioSource>();
			}
            
            _audioSouceVoice[i].volume = volume;
        }
    }
	/// <summary>
	/// Unmuting restores the fixed default of 0.5, not the level a fade may have set.
	/// </summary>
	public void SetBgmMute(bool mute)
    {
        if (mute) {
        	SetBgmVolume(0);
        } else {
            SetBgmVolume(_BGM_VOLUME_MAX);
        }
    }
	/// <summary>
	/// Unmuting restores the fixed effect volume of 0.5 on all ten sources.
	/// </summary>
	public void SetSeMute(bool mute)
    {
      	if (mute) {
        	SetSeVolume(0);
		} else {
            SetSeVolume(_SE_VOLUME);
        }
    }
	/// <summary>
	/// Unmuting restores the full voice volume of 1.0.
	/// </summary>
	public void SetVoiceMute(bool mute)
    {
    	if (mute) {
        	SetVoiceVolume(0);
		} else {
            SetVoiceVolume(_VOICE_VOLUME);
        }
    }
	/// <summary>
	/// Applies the same mute state to music, effects and voice, in that order.
	/// </summary>
	public void SetSoundMute(bool mute)
    {
        SetBgmMute(mute);
        SetSeMute(mute);
        SetVoiceMute(mute);
    }
}
