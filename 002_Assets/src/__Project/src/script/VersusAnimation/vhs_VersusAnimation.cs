/*
 * Plays a timed VS effect on two child sprites as a chain of phases driven by Update: the default
 * sprite scales in, the flash sprite fades from opaque, and the default sprite fades out. After
 * that, FINISHED sets isFinished and the phase settles on END. Within each effect phase, step 0
 * starts a tween and adds a vhs_Wait for its length; OnWaitFinish advances the step, and the wait
 * after step 1 calls SetNextPhase. initialization must run first to find the sprites and leaves
 * the phase at INIT, where Update idles until SetNextPhase is called from outside.
 */
using UnityEngine;

/// <summary>
/// Versusアニメーション.
/// </summary>
public class vhs_VersusAnimation : MonoBehaviour
{
	public const int _PHASE_ANIME_INIT					= 0;
	public const int _PHASE_ANIME_SCALE_VS				= 1;
	public const int _PHASE_ANIME_FLASH_VS				= 2;
	public const int _PHASE_ANIME_FADE_OUT_VS			= 3;
	public const int _PHASE_ANIME_FINISHED				= 4;
	public const int _PHASE_ANIME_END					= 5;
	
	private GameObject			_goDefaultVersus;
	private GameObject			_goFlashVersus;
	private int					_phase;
	private int					_step;
	private bool				_isFinished;
	private bool				_isEffect;
	private bool				_goNext;
	
	public bool isFinished
	{
		get
		{
			return _isFinished;
		}
		set
		{
			_isFinished = value;
		}
	}

	public int phase
	{
		get
		{
			return _phase;
		}
		set
		{
			_phase = value;
		}
	}
	
	/// <summary>
	/// 初期設定.
	/// </summary>
	public void initialization()
	{
		//--------------.
		// 全体初期化.
		//--------------.
		_phase		= _PHASE_ANIME_INIT;
		isFinished	= false;
		
		//--------------.
		// 立ち絵.
		//--------------.
		_goDefaultVersus	= transform.Find("Sprite_VsDefault").gameObject;
		_goFlashVersus		= transform.Find("Sprite_VsFlash").gameObject;
		_goDefaultVersus.SetActive(false);
		_goFlashVersus.SetActive(false);
	}
	
	/// <summary>
	/// 更新処理.
	/// </summary>
	private void Update()
	{
		switch(_phase)
		{
			// 初期化.
			case _PHASE_ANIME_INIT:
			break;
			
			// ニュックVS.
			case _PHASE_ANIME_SCALE_VS:
			UpdateScaleVs();
			break;
			
			// フラッシュVS.
			case _PHASE_ANIME_FLASH_VS:
			UpdateFlashVs();
			break;
			
			// フェードアウト_VS.
			case _PHASE_ANIME_FADE_OUT_VS:
			UpdateFadeOutVs();
			break;
			
			// 終わり.
			case _PHASE_ANIME_FINISHED:
			FinishAnime();
			break;
			
			// 終わったあと動かない.
			case _PHASE_ANIME_END:
			break;
		}		
	}
	
	/// <summary>
	/// ニュックVS.
	/// </summary>
	private void UpdateScaleVs()
	{
		// _isEffect stays true until OnWaitFinish, so Update starts one step per wait instead of
		// one every frame.
		if(_isEffect == true)
		{
			return;
		}
		
		_isEffect	= true;
		
		float time	= 0.0f;
		
		switch(_step)
		{
			// 0.
			case 0:
			time	= 0.2f;
			_goDefaultVersus.SetActive(true);
			Vector3 scale	= _goDefaultVersus.transform.localScale;
			Vector3 scale2	= scale * 3.0f;
			// The first Begin targets three times the current scale with zero duration and the
			// second targets the original scale over 0.2 s, so the sprite starts large and shrinks
			// back.
			TweenScale.Begin(_goDefaultVersus, 0.0f, scale2);
			TweenScale.Begin(_goDefaultVersus, time, scale);
			break;
			
			// Next.
			case 1:
			// Step 1 only flags _goNext and waits 0 seconds, so the callback of that wait moves on
			// to the next phase.
			_goNext = true;
			break;
		}
		
		vhs_Wait wait	= gameObject.AddComponent<vhs_Wait>();
		wait.SetWait(time, OnWaitFinish);
	}
	
	/// <summary>
	/// フラッシュ.
	/// </summary>
	private void UpdateFlashVs()
	{
		if(_isEffect == true)
		{
			return;
		}

		_isEffect	= true;

		float time	= 0.0f;
		
		switch(_step)
		{
			// 0.
			case 0:
			time	= 0.6f;
			_goFlashVersus.SetActive(true);
			TweenAlpha.Begin(_goFlashVersus, 0.0f, 1.0f);
			TweenAlpha.Begin(_goFlashVersus, time, 0.0f);
			break;
			
			// Next.
			case 1:
			_goNext = true;
			break;
		}
		
		vhs_Wait wait	= gameObject.AddComponent<vhs_Wait>();
		wait.SetWait(time, OnWaitFinish);
	}
	
	/// <summary>
	/// フェードアウト_VS.
	/// </summary>
	private void UpdateFadeOutVs()
	{
		if(_isEffect == true)
		{
			return;
		}
		
		_isEffect	= true;
		
		float time	= 0.0f;
		
		switch(_step)
		{
			// 0.
			case 0:
				time	= 0.4f;
			_goFlashVersus.SetActive(true);
			TweenAlpha.Begin(_goDefaultVersus, 0.0f, 1.0f);
			TweenAlpha.Begin(_goDefaultVersus, time, 0.0f);
			break;
			
			// Next.
			case 1:
			_goNext = true;
			break;
		}
		
		vhs_Wait wait	= gameObject.AddComponent<vhs_Wait>();
		wait.SetWait(time, OnWaitFinish);
	}
	
	/// <summary>
	/// 終わり.
	/// </summary>
	private void FinishAnime()
	{
		// isFinished is set before SetNextPhase moves FINISHED to END, where Update idles.
		isFinished = true;
		SetNextPhase();
	}
	
	/// <summary>
	/// 次のフェーズ.
	/// </summary>
	public void SetNextPhase()
	{
		_phase++;
		
		// Wraps past END to INIT: calling SetNextPhase at END (5) gives 6, which resets to 0.
		if(_PHASE_ANIME_END < _phase)
		{
			_phase	= _PHASE_ANIME_INIT;
		}

        // Clearing the step state lets the new phase start again at step 0.
        _isEffect                  = false;
		_step			= 0;
		_goNext			= false;
	}
	
	public virtual void OnWaitFinish(string result)
	{
		_isEffect 			= false;
		_step++;
		if(_goNext == true)
		{
			SetNextPhase();
		}
	}
}
