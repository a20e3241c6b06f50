/*
 * Shows a parameter icon and a number, and animates the number toward a target with a vhs_Counter
 * component whose callback reports the values in between. _value holds what is on screen and
 * _target where counting ends. SetNumber jumps at once, CountUp counts to an absolute value over 1
 * second, UpdateCounter adds to the target over 0.3 seconds, and CountStop jumps to the target.
 * Only one counter is current: each new count or stop removes the previous one, and callbacks from
 * a replaced counter are ignored. Initialize must run first, because it finds the Icon and Number
 * children.
 */
using System;
using UnityEngine;

/// <summary>
/// カウントアップする数値（バトルのパラメータ表示：アイコン + 数字）
/// </summary>
public class vhs_CountUpNumber : MonoBehaviour
{
	private const float FRAME_COUNTUP = 1.0f;		// カウントアップの時間
	private const float FRAME_UPDATE = 0.3f;		// 加算の時間
	private const float FRAME_SCALEUP = 0.2f;
	private const float SCALE_UP = 1.5f;

	private UISprite _icon;
	private vhs_Number _number;
	private vhs_Number.NumberColor _color;
	private int _value = 0;			// 表示している値
	private int _target = 0;		// カウント先の値
	private vhs_Counter _counter = null;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="iconlabel">パラメータアイコン</param>
	/// <param name="ismine">true:自分 false:相手</param>
	public void Initialize( string iconlabel, bool ismine )
	{
		_icon = transform.Find( "Icon" ).GetComponent<UISprite>();
		_icon.spriteName = iconlabel;
		_number = transform.Find( "Number" ).GetComponent<vhs_Number>();
		_color = ismine ? vhs_Number.NumberColor.BLUE : vhs_Number.NumberColor.RED;
		SetNumber( 0 );
	}

	public void SetNumber( int value )
	{
		StopCounter();
		_target = value;
		ShowNumber( value );
	}

	public void CountUp( int value )
	{
		CountTo( value, FRAME_COUNTUP );
	}

	public void UpdateCounter( int add )
	{
		// The addition is made to _target, not to the shown value, so calls during a count add up;
		// with target 10, two UpdateCounter(5) calls end at 20.
		CountTo( _target + add, FRAME_UPDATE );
	}

	// カウントを止めて最終値を出す
	public void CountStop()
	{
		StopCounter();
		ShowNumber( _target );
	}

	public void ScaleUp()
	{
		TweenScale.Begin( gameObject, FRAME_SCALEUP, new Vector3( SCALE_UP, SCALE_UP, 1.0f ) );
	}

	// 結果の位置へ移動
	public void Remove( int x, float y, float time )
	{
		TweenPosition.Begin( gameObject, time, new Vector3( x, y, transform.localPosition.z ) );
		TweenScale.Begin( gameObject, time, Vector3.one );
	}

	private void CountTo( int value, float time )
	{
		StopCounter();
		_target = value;
		vhs_Counter counter = gameObject.AddComponent<vhs_Counter>();
		_counter = counter;
		// Counting starts from the value on screen, so an interrupted count carries on from where
		// it stopped.
		counter.SetCounter( (float)_value, (float)value, time, delegate( double v ){
			// The captured counter is compared with the current one so that a replaced counter
			// cannot overwrite the display.
			if( counter != _counter ){
				return;
			}
			ShowNumber( (int)Math.Round( v ) );
			// Once the final value arrives, _counter is cleared and counting is treated as
			// finished.
			if( v == value ){
				_counter = null;
			}
		});
	}

	private void StopCounter()
	{
		if( _counter != null ){
			Destroy( _counter );
			_counter = null;
		}
	}

	private void ShowNumber( int value )
	{
		_value = value;
		_number.UpdateNumber( value.ToString(), _color );
	}
}
