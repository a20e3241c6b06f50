/*
 * Plays the daily event dialog: a night-to-morning sky change, a countdown window whose day number
 * changes from GetDay()+1 to GetDay(), then a character with a speech bubble and a typewriter
 * message. CreateScreen finds and hides the child objects, records their start positions and picks
 * the step count from the days left until battle. Each step starts tweens and adds a vhs_Wait
 * whose callback, OnAnimationWait, advances _step and re-enters AnimationStep until _max_step,
 * where everything fades and the dialog is released. A button press mid-sequence jumps to the
 * final visual state.
 */
using UnityEngine;
using LitJson;

public class vhs_DialogEventDaily : vhs_DialogBase {
	
	private GameObject _panel_Window;
	private GameObject _panel_Bat;
	private GameObject _panel_Character;
	private GameObject _panel_Mask;
	private GameObject _bat_night;
	private GameObject _bat_morning;
	private GameObject _moon;
	private GameObject _sun;
	private GameObject _chara;
	private GameObject _fukidashi;
	private GameObject _label_message;
	private GameObject _label_Limit;
	private vhs_Number _number_Limit;
	private vhs_TypewriterEffect _typewriter;
	
	/// <summary>
	/// -1 during the opening wait, then 0 upward; reaching _max_step starts the closing fade.
	/// </summary>
	private int _step;
	/// <summary>
	/// 5 plays every step through the message; 3 closes after the window step, so the character and
	/// message steps never run.
	/// </summary>
	private int _max_step;
	private float _malpha;
	/// <summary>
	/// Sun alpha, recomputed every frame in Update from the sun's x position.
	/// </summary>
	private float _salpha;
	/// <summary>
	/// _cpos, _fpos, _mpos and _spos hold layout positions captured in CreateScreen; tweens offset
	/// objects from them or return objects to them.
	/// </summary>
	private Vector3 _cpos;
	private Vector3 _fpos;
	private Vector3 _fscale;
	private Vector3 _mpos;
	private Vector3 _spos;
	/// <summary>
	/// Set once the sun jingle has played, so a skip after step 1 does not play it a second time.
	/// </summary>
	private bool _playjingle;
	
	public override void CreateScreen(System.Action<string> listener = null) {
		_bat_night = this.transform.Find("Anchor/Panel_Bat/Sprite_Night").gameObject;
		_bat_morning = this.transform.Find("Anchor/Panel_Bat/Sprite_Morning").gameObject;
		_moon = this.transform.Find("Anchor/Panel_Bat/Sprite_Moon").gameObject;
		_sun = this.transform.Find("Anchor/Panel_Bat/Sprite_Sun").gameObject;
		
		_chara = this.transform.Find("Anchor/Panel_Character/Sprite_Chara").gameObject;
		_fukidashi = this.transform.Find("Anchor/Panel_Character/Sprite_Fukidashi").gameObject;
		_label_message = this.transform.Find("Anchor/Panel_Character/Message/Label").gameObject;
		
		_panel_Window = this.transform.Find("Anchor/Panel_Window").gameObject;
		_panel_Bat = this.transform.Find("Anchor/Panel_Bat").gameObject;
		_panel_Character = this.transform.Find("Anchor/Panel_Character").gameObject;
		_panel_Mask = this.transform.Find("Anchor/Button_Skip/Sprite_Mask").gameObject;
		_label_Limit = this.transform.Find("Anchor/Panel_Window/Limit").gameObject;
		_number_Limit = this.transform.Find("Anchor/Panel_Window/Limit/Numbers").GetComponent<vhs_Number>();
		// Starts at tomorrow's value; UpdateLimit later swaps in GetDay(), e.g. 4 then 3, which
		// the window shows as a countdown.
		_number_Limit.UpdateNumber((vhs_DataPool.root.GetDay() + 1).ToString(), vhs_Number.NumberColor.BASECOLOR);
		
		_typewriter = _label_message.AddComponent<vhs_TypewriterEffect>();
		_typewriter.startDelay = 0.0f;
		_typewriter.charsPerSecond = 64;
		// Seeds the typewriter with the label's own text; the branches below replace it except
		// when diff is -1.
		_typewriter.SetMessage(_label_message.GetComponent<UILabel>().text);
		
		_bat_night.SetActive(false);
		_bat_morning.SetActive(false);
		_moon.SetActive(false);
		_sun.SetActive(false);
		_chara.SetActive(false);
		_fukidashi.SetActive(false);
		_label_message.SetActive(false);
		_panel_Window.SetActive(false);
		_panel_Mask.SetActive(false);
		_step = 0;
		
		_cpos = _chara.transform.localPosition;
		_fpos = _fukidashi.transform.localPosition;
		_mpos = _moon.transform.localPosition;
		_spos = _sun.transform.localPosition;
		
		// Days from today to the battle: 0 shows the exam-start text, -1 keeps the label text and
		// plays 3 steps, anything else shows the count, e.g. 2 gives "2 days left".
		int diff = vhs_DataPool.root.GetDateFromTodayToBattle();
		Debug.Log(diff.ToString());
		
		if(diff == 0) {
			_max_step = 5;
			_typewriter.SetMessage("プリンセス選定試験開始!!");
		} else if(diff == -1) {
			_max_step = 3;
		} else {
			_max_step = 5;
			_typewriter.SetMessage("プリンセス選定試験まで、あと" + diff.ToString() + "日");
		}
		
		base.CreateScreen(listener);
	}
	
	protected override void OnOpenScreen() {
		AnimationStep(-1);
		base.OnOpenScreen();
	}
	
	private void OnWait() {
		_panel_Mask.SetActive(true);
		_bat_night.SetActive(true);
		_moon.SetActive(true);
		// A zero-duration Begin sets a starting alpha at once, and a later Begin tweens from
		// there; the mask goes to 0.5, then toward 0.8 over half a second.
		TweenAlpha.Begin(_bat_night, 0.0f, 0.0f);
		TweenAlpha.Begin(_moon, 0.0f, 0.0f);
		TweenAlpha.Begin(_panel_Mask, 0.0f, 0.5f);
		TweenAlpha.Begin(_panel_Mask, 0.5f, 0.8f);
	}
	
	private void AnimationStep(int step) {
		_step = step;
		vhs_Wait wait;
		// Closing branch: fades the three panels to 0.2 and the mask to 0.8 over one second, then
		// waits one more second before releasing the dialog.
		if(_step >= _max_step) {
			TweenAlpha.Begin(_panel_Window, 1.0f, 0.2f);
			TweenAlpha.Begin(_panel_Bat, 1.0f, 0.2f);
			TweenAlpha.Begin(_panel_Character, 1.0f, 0.2f);
			TweenAlpha.Begin(_panel_Mask, 1.0f, 0.8f);
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(1.0f, OnMoveScreenWait);
			return;
		}
		// Each case adds a fresh vhs_Wait sized to cover its tweens, and every wait calls back
		// into OnAnimationWait to run the next step.
		switch(step) {
		case -1:
			OnWait();
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(0.5f, OnAnimationWait);
			break;
		case 0:
			AnimMoonrise();
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(1.0f, OnAnimationWait);
			break;
		case 1:
			_playjingle = true;
			vhs_Controller.root.soundController.PlayJINGLE((int)vhs_SoundController.JINGLE_ID.JINGLE_EVENT_SUN);
			AnimSunrise();
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(1.0f, OnAnimationWait);
			break;
		case 2:
			AnimWindow();
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(1.4f, OnAnimationWait);
			break;
		case 3:
			AnimChara();
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(1.0f, OnAnimationWait);
			break;
		case 4:
			AnimMessage();
			wait = gameObject.AddComponent<vhs_Wait >();
			wait.SetWait(1.0f, OnAnimationWait);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Increments only below _max_step, so the value passed on is at most _max_step, which always
	/// reaches the closing branch.
	/// </summary>
	private void OnAnimationWait(string result) {
		if(_step < _max_step) {
			_step++;
		}
		AnimationStep(_step);
	}
	
	private void OnMoveScreenWait(string result) {
		// Runs one second after the closing fade begins; releasing the dialog ends the sequence.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_DAILY);
	}
	
	private void AnimMoonrise() {
		TweenAlpha.Begin(_bat_night, 0.5f, 1.0f);
		TweenAlpha.Begin(_moon, 0.5f, 1.0f);
		TweenAlpha.Begin(_panel_Mask, 0.9f, 1.0f);
	}
	
	private void AnimSunrise() {
		_sun.SetActive(true);
		_bat_morning.SetActive(true);
		TweenAlpha.Begin(_bat_morning, 0.0f, 0.0f);
		TweenAlpha.Begin(_sun, 0.0f, 0.0f);
		TweenAlpha.Begin(_bat_morning, 1.0f, 1.0f);
		// The sun slides 300 units right over one second while Update ties its alpha to its x
		// position.
		TweenPosition.Begin(_sun, 1.0f, new Vector3(_spos.x + 300.0f, _spos.y, _spos.z));
		
		// The night sky fades over one second, but the moon vanishes in 0.3 seconds while sliding
		// the same 300 units right.
		TweenAlpha.Begin(_bat_night, 1.0f, 0.0f);
		TweenAlpha.Begin(_moon, 0.3f, 0.0f);
		TweenPosition.Begin(_moon, 1.0f, new Vector3(_mpos.x + 300.0f, _mpos.y, _mpos.z));
		
	}
	
	private void AnimWindow() {
		_panel_Window.SetActive(true);
		TweenAlpha.Begin(_panel_Window, 0.0f, 0.0f);
		TweenAlpha.Begin(_panel_Window, 0.3f, 1.0f);
		
		// Number pulse chain: after 0.5s it grows to 1.3 over 0.2s, 0.1s later shows GetDay(), and
		// 0.2s later shrinks back to 1 over 0.2s, about 1.0s in all, inside the 1.4s wait for this
		// step.
		vhs_Wait wait = gameObject.AddComponent<vhs_Wait >();
		wait.SetWait(0.5f, UpdateScaleEnlarge);
	}
	
	private void UpdateScaleEnlarge(string result) {
		TweenScale.Begin(_number_Limit.gameObject, 0.2f, new Vector3(1.3f,1.3f,1.0f));
		
		vhs_Wait wait = gameObject.AddComponent<vhs_Wait >();
		wait.SetWait(0.1f, UpdateLimit);
	}
	
	private void UpdateLimit(string result) {
		_number_Limit.UpdateNumber(vhs_DataPool.root.GetDay().ToString(), vhs_Number.NumberColor.BASECOLOR);
		vhs_Wait wait = gameObject.AddComponent<vhs_Wait >();
		wait.SetWait(0.2f, UpdateScaleDefault);
	}
	
	private void UpdateScaleDefault(string result) {
		TweenScale.Begin(_number_Limit.gameObject, 0.2f, new Vector3(1.0f,1.0f,1.0f));
	}
	
	private void AnimChara() {
		_chara.SetActive(true);
		_fukidashi.SetActive(true);
		// Captured before the bubble is flattened so UpdateFukidashi can restore its full width.
		_fscale = _fukidashi.transform.localScale;
		TweenScale.Begin(_fukidashi, 0.0f, new Vector3(0.0f, _fscale.y, _fscale.z));
		// Character starts 960 units and bubble 640 units left of their layout positions, then
		// both slide back over 0.3 seconds.
		TweenPosition.Begin(_chara, 0.0f, new Vector3(_cpos.x - 960.0f, _cpos.y, _cpos.z));
		TweenPosition.Begin(_fukidashi, 0.0f, new Vector3(_fpos.x - 640.0f, _fpos.y, _fpos.z));
		TweenPosition.Begin(_chara, 0.3f, _cpos);
		TweenPosition.Begin(_fukidashi, 0.3f, _fpos);
		
		vhs_Wait wait = gameObject.AddComponent<vhs_Wait >();
		// After 0.4 seconds, once the slide has ended, the zero-width bubble widens back to its
		// captured scale.
		wait.SetWait(0.4f, UpdateFukidashi);
	}
	
	private void UpdateFukidashi(string result) {
		TweenScale.Begin(_fukidashi, 0.2f, new Vector3(_fscale.x, _fscale.y, _fscale.z));
	}
	
	private void AnimMessage() {
		_label_message.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha is 1 - |x|/130, measured from the parent origin, not from _spos: x 0 gives 1, x 65
		// gives 0.5, and |x| above 130 gives a negative value; it is reapplied every frame.
		_salpha = System.Math.Abs(_sun.transform.localPosition.x) / 130 * -1 + 1;
		TweenAlpha.Begin(_sun, 0.0f, _salpha);
	}
	
	public void ButtonClicked(string btnname) {
		// A skip is accepted only while the steps run: not during the opening -1 wait, and not
		// once the closing branch has begun.
		if(_step < _max_step && _step >= 0) {
			AnimSkip();
		}
	}
	
	private void AnimSkip() {
		if(!_playjingle) {
			_playjingle = true;
			vhs_Controller.root.soundController.PlayJINGLE((int)vhs_SoundController.JINGLE_ID.JINGLE_EVENT_SUN);
		}
		// The next pending OnAnimationWait sees _step at _max_step and runs the closing branch, so
		// the skip still ends with fade-out and release.
		_step = _max_step;
		_panel_Mask.SetActive(true);
		_bat_night.SetActive(true);
		_bat_morning.SetActive(true);
		_moon.SetActive(true);
		_sun.SetActive(true);
		_panel_Window.SetActive(true);
		TweenAlpha.Begin(_panel_Mask, 0.0f, 1.0f);
		TweenAlpha.Begin(_bat_night, 0.0f, 0.0f);
		TweenAlpha.Begin(_moon, 0.0f, 0.0f);
		TweenPosition.Begin(_moon, 0.0f, new Vector3(_mpos.x + 300.0f, _mpos.y, _mpos.z));
		TweenAlpha.Begin(_bat_morning, 0.0f, 1.0f);
		TweenAlpha.Begin(_sun, 0.0f, 1.0f);
		TweenPosition.Begin(_sun, 0.0f, new Vector3(_spos.x + 300.0f, _spos.y, _spos.z));
		
		TweenAlpha.Begin(_panel_Window, 0.0f, 1.0f);
		TweenScale.Begin(_number_Limit.gameObject, 0.2f, new Vector3(1.0f,1.0f,1.0f));
		_number_Limit.UpdateNumber(vhs_DataPool.root.GetDay().ToString(), vhs_Number.NumberColor.BASECOLOR);
		// Character, bubble and message are shown only for 5-step sequences, the ones that would
		// have reached those steps.
		if(_max_step == 5) {
			_chara.SetActive(true);
			_fukidashi.SetActive(true);
			_label_message.SetActive(true);
		}
		TweenPosition.Begin(_chara, 0.0f, _cpos);
		TweenPosition.Begin(_fukidashi, 0.0f, _fpos);
		_typewriter.Skip();
	}
}
