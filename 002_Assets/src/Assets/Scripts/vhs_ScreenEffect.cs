/*
 * Spawns status-change icons and flash effects on a UI panel, and chains NGUI tweens through them.
 * UpdateParam creates one or more icons through SetParamIcon, and each icon enters
 * OnPlayAnimation. That method calls itself again from tween onFinished callbacks: it counts down
 * an optional wait, then runs phase 1 and phase 2, where the status value is applied and the icon
 * destroyed. Target points come from the main status in world space; they are converted into
 * _mPanel local space and shifted by UpdateMiniStatusPos when the main status is hidden. Separate
 * methods play tinted stress flashes and fade a white overlay, reporting completion through
 * callbacks.
 */
using UnityEngine;

public class vhs_ScreenEffect : MonoBehaviour
{
    public GameObject[]	_paramPrefab;
    public GameObject	_valuePrefab;
    public GameObject	_flashPrefab;
    public GameObject	_mPanel;
    public GameObject	_whitemask;
	private GameObject	_paramicon;

    private const float _MINISTATUS_OFFSET_X	= -51.0f;
	private const float _MINISTATUS_OFFSET_Y	= 124.0f;
	private const int _MAX_POPUP_NUM			= 10;
			
	private const int _PARAM_POPUP_VALUE		= 1;
	private const float _MOVE_FRAME				= 0.6f;

    public void UpdateParam(int paramid, int value, Vector3 posv)
    {
		// Param 6 shows one icon per 5 points, with at least one: value 12 gives 2 icons and value
		// 3 gives 1. A negative value such as -10 gives -2, so only the final icon is made. Every
		// other param spawns 10.
		int maxnum = _MAX_POPUP_NUM;
		if(paramid == 6)
		{
			maxnum = value / 5;
			if(maxnum == 0)
			{
				maxnum = 1;		
			}
		}
		
		// Extra icons carry value 0 and staggered waits from 1 to maxnum-1, so they only animate.
		// The last call carries the real value.
		for(int i=1; i<maxnum; i++)
		{
			SetParamIcon(paramid, 0, posv, i);
		}
		SetParamIcon(paramid, value, posv, 0);
    }
	
	public void SetParamIcon(int paramid, int value, Vector3 posv, int wait)
    {
        GameObject prefab;
        GameObject param_obj;

        // 通常用のIconを配置
        prefab = _paramPrefab[paramid];
        param_obj = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
        param_obj.transform.parent = _mPanel.transform;
        param_obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        param_obj.transform.localPosition = posv;
		
		// Param 7 uses its own prefab but animates toward, and updates, status slot 6.
		if(paramid == 7)
		{
			paramid = 6;
		}
		
        // Starts at phase 1, so the bounce in phase 0 is not reached from here.
        OnPlayAnimation(param_obj, paramid, value, _PARAM_POPUP_VALUE, wait);
    }
	
	public void OnPlayAnimation(GameObject icon, int paramid, int value, int phase, int wait = 0)
	{
		// Each wait step is a 0.05 s fade to transparent. An icon with wait 3 stays hidden for
		// about 0.15 s before phase 1 makes it visible.
		if(wait > 0)
		{
			TweenAlpha tweenalpha;
			tweenalpha = TweenAlpha.Begin(icon, 0.05f, 0.0f);
			tweenalpha.onFinished = delegate
			{
				OnPlayAnimation(icon, paramid, value, phase, wait-1);
			};
			return;
		}
		switch(phase) {
			case 0:// SE用Iconを大きく表示
			{
				TweenScale tweenscale;
				TweenPosition tweenposition;
				tweenscale = TweenScale.Begin(icon, 0.3f, new Vector3(2f, 2f, 1f));
				tweenscale.method = UITweener.Method.BounceIn;
				
				// イベント時の位置取得
				tweenposition = TweenPosition.Begin(icon, 0.5f, icon.transform.localPosition);
				tweenposition.onFinished = delegate
				{
					OnPlayAnimation(icon, paramid, value, phase+1);
				};
			}
			break;
			
			case 1:// 通常用Iconを表示
			{
				Vector3 tpos;
				TweenScale tweenscale;
				TweenAlpha tweenalpha;
				TweenPosition tweenposition1, tweenposition2;
				GameObject sprite;
				float movex;
				
				// The zero-duration Begin calls snap the icon to full alpha and double size. The
				// later scale Begin then shrinks it to 1 over _MOVE_FRAME.
				tweenalpha = TweenAlpha.Begin(icon, 0.0f,1.0f);
				tweenscale = TweenScale.Begin(icon, 0.0f, new Vector3(2f, 2f, 1f));
				
				tpos = vhs_Controller.root.mainStatus.GetParamPosition(paramid);
				Matrix4x4 pmat;
				pmat = _mPanel.transform.worldToLocalMatrix;
				// Status positions are in world space; the panel matrix turns them into the local
				// space that localPosition uses.
				tpos = pmat.MultiplyPoint(tpos);
				tpos = UpdateMiniStatusPos(tpos);
				tweenscale = TweenScale.Begin(icon, _MOVE_FRAME, new Vector3(1f, 1f, 1f));
				tweenposition1 = TweenPosition.Begin(icon, _MOVE_FRAME, tpos);
				tweenposition1.method = UITweener.Method.EaseIn;
				tweenposition1.onFinished = delegate
				{
					OnPlayAnimation(icon, paramid, value, phase+1);
				};
				// ステータスの位置までTween実行！
				
				sprite = icon.transform.Find("Sprite").gameObject;
	            // The child sprite sways sideways by up to 100 units in ping-pong while the icon
	            // itself flies to the status.
	            movex = Random.Range(-100.0f, 100.0f);
            	tweenposition2 = TweenPosition.Begin(sprite, 0.3f, new Vector3(movex, 0.0f, 0.0f));
				tweenposition2.style = UITweener.Style.PingPong;
				tweenposition2.method = UITweener.Method.EaseOut;
			}
			break;

		case 2:// ステータスの値を更新 + 更新エフェクト
			{
				Vector3 tpos;
				TweenPosition tweenposition;
				TweenAlpha tweenalpha;
				TweenScale tweenscale;
				
				GameObject sprite;
				GameObject flash;
				
				// The ping-pong sway never finishes on its own, so it is removed before the icon
				// is destroyed.
				Destroy(icon.transform.Find("Sprite").gameObject.GetComponent<TweenPosition>());
				
				tweenalpha = TweenAlpha.Begin(icon, 0.2f, 0.0f);
				tweenscale = TweenScale.Begin(icon, 0.2f, new Vector3(0.0f, 0.0f, 1.0f));
				
				// アイコンの位置取得
				tpos = vhs_Controller.root.mainStatus.GetParamPosition(paramid);
				tpos = _mPanel.transform.worldToLocalMatrix.MultiplyPoint(tpos);
				tpos = UpdateMiniStatusPos(tpos);
				
				// フラッシュエフェクトを再生
				flash = (GameObject)Instantiate(_flashPrefab, Vector3.zero, Quaternion.identity);
			    flash.transform.parent = _mPanel.transform;
			    flash.transform.localScale = Vector3.one;
			    flash.transform.localPosition = tpos;
			    // The zero-duration call sets alpha to 1 at once; the next call then fades the
			    // flash to 0.5 over 0.1 s.
			    TweenAlpha.Begin(flash, 0.0f, 1.0f);
			    TweenAlpha.Begin(flash, 0.1f, 0.5f);
			    TweenScale.Begin(flash, 0.0f, new Vector3(0f, 0f, 1f));
			    tweenscale = TweenScale.Begin(flash, 0.1f, new Vector3(1f, 1f, 1f));
			    tweenscale.onFinished = delegate
				{
					OnFlashFinish(flash);
				};
				
				// アイコンの位置取得
				tpos = vhs_Controller.root.mainStatus.GetParamValuePosition(paramid);
				tpos = _mPanel.transform.worldToLocalMatrix.MultiplyPoint(tpos);
				tpos = UpdateMiniStatusPos(tpos);
				
				// ステータス更新
				Debug.Log("vhs_Controller.root.mainStatus.UpdateParamValue" + value);
				// Staggered extra icons carry 0, so only the icon holding a nonzero value updates
				// and redraws the status.
				if(value != 0)
				{
					vhs_Controller.root.mainStatus.UpdateParamValue(paramid, value);
					vhs_Controller.root.mainStatus.UpdateParamView();
				}
				
				OnFinish(icon);
			}
			break;
		}
	}
    
	private Vector3 UpdateMiniStatusPos(Vector3 pos)
	{
		if(vhs_Controller.root.goMainStatus.activeSelf)
		{
			return pos;
		}
		else
		{
			// Example: (10, 20, 0) with the main status hidden becomes (-41, 144, 0).
			return new Vector3(pos.x +_MINISTATUS_OFFSET_X, pos.y +_MINISTATUS_OFFSET_Y, pos.z);
		}
	}
	
	/// <summary>
	/// label is optional and is destroyed only when it is passed.
	/// </summary>
	public void OnFinish(GameObject icon, GameObject label=null)
	{
        Destroy(icon);
		icon = null;
		
		if(label != null)
		{
	        Destroy(label);
			label = null;
		}
	}

	public void OnFlashFinish(GameObject flash)
	{
        Destroy(flash);
		flash = null;
	}

	
	public void SetStressFlashFromWorldPos(Vector3 worldpos, Color32 color)
	{
		Vector3 tpos;
		tpos = _mPanel.transform.worldToLocalMatrix.MultiplyPoint(worldpos);
		SetStressFlash(tpos, color);
	}
	
	/// <summary>
	/// Plays sound 0, then shrinks a tinted flash from scale 5 to 0 while fading it in over 0.2 s.
	/// The flash is destroyed when the scale tween ends.
	/// </summary>
	public void SetStressFlash(Vector3 tpos, Color32 color)
	{
		TweenScale tweenscale;
		TweenAlpha tweenalpha;
		
		GameObject flash;
		
		// SE
		vhs_Controller.root.soundController.PlaySE(0, false, 1.0f);
		
		// フラッシュエフェクトを再生CrashEffect
		flash = (GameObject)Instantiate(_flashPrefab);
	    flash.transform.parent = _mPanel.transform;
	    flash.transform.localScale = Vector3.one;
	    flash.transform.localPosition = tpos;
        flash.transform.Find("Sprite").gameObject.GetComponent<UISprite>().color = color;
	    TweenAlpha.Begin(flash, 0.0f, 0.0f);
	    TweenAlpha.Begin(flash, 0.2f, 1.0f);
	    TweenScale.Begin(flash, 0.0f, new Vector3(5f, 5f, 1f));
	    tweenscale = TweenScale.Begin(flash, 0.2f, new Vector3(0f, 0f, 1.5f));
	    tweenscale.onFinished = delegate
		{
			OnFlashFinish(flash);
		};
	}
	public void SetStressDeleteFlashFromWorldPos(Vector3 worldpos, Color32 color)
	{
		Vector3 tpos;
		tpos = _mPanel.transform.worldToLocalMatrix.MultiplyPoint(worldpos);
		SetStressDeleteFlash(tpos, color);
	}
	
	
	/// <summary>
	/// Works in reverse of SetStressFlash and plays no sound: the flash grows from 0 to scale 5
	/// while fading out, then is destroyed.
	/// </summary>
	public void SetStressDeleteFlash(Vector3 tpos, Color32 color)
	{
		TweenScale tweenscale;
		TweenAlpha tweenalpha;
		
		GameObject flash;
		
		// フラッシュエフェクトを再生CrashEffect
		flash = (GameObject)Instantiate(_flashPrefab);
	    flash.transform.parent = _mPanel.transform;
	    flash.transform.localScale = Vector3.one;
	    flash.transform.localPosition = tpos;
	    flash.transform.Find("Sprite").gameObject.GetComponent<UISprite>().color = color;
	    TweenAlpha.Begin(flash, 0.0f, 1.0f);
	    TweenAlpha.Begin(flash, 0.2f, 0f);
	    TweenScale.Begin(flash, 0.0f, new Vector3(0f, 0f, 1f));
	    tweenscale = TweenScale.Begin(flash, 0.2f, new Vector3(5f, 5f, 1f));
	    tweenscale.onFinished = delegate
		{
			OnFlashFinish(flash);
		};
	}
	
	/// <summary>
	/// Shows the overlay fully opaque at once, without a tween.
	/// </summary>
	public void SetWhiteMask()
	{
		_whitemask.GetComponent<UIPanel>().alpha = 1.0f;
		_whitemask.SetActive(true);
	}
	
	public void FadeInWhiteMask(System.Action<string> listener)
	{
		_whitemask.SetActive(true);
		TweenAlpha.Begin(_whitemask, 0.0f, 0.0f);
		TweenAlpha alpha = TweenAlpha.Begin(_whitemask, 2.0f, 1.0f);
		// listener is called without a null check, so FadeInWhiteMask needs a non-null listener.
		alpha.onFinished = delegate
		{
			listener.Invoke("complete");
		};
	}

	public void FadeOutWhiteMask(System.Action<string> listener)
	{
		TweenAlpha.Begin(_whitemask, 0.0f, 1.0f);
		TweenAlpha alpha = TweenAlpha.Begin(_whitemask, 2.0f, 0.0f);
		// The overlay is deactivated only after the 2 s fade ends; here listener may be null.
		alpha.onFinished = delegate
		{
			_whitemask.SetActive(false);
			if(listener != null)
			{
				listener.Invoke("complete");
			}
		};
		
	}
}
