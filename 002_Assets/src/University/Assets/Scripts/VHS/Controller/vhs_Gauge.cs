/*
 * Animates a UISlider from its current value to a target, then removes this component. SetGauge
 * picks a duration of the absolute change in seconds, at least 0.2. Update interpolates linearly
 * by Time.time.
 */
using UnityEngine;

public class vhs_Gauge : MonoBehaviour
{
	private const float CHANGE_BASE_FRAME	= 1.0f;
	private const float CHANGE_MIN_FRAME	= 0.2f;

	private UISlider mSlider;
	private float mLastValue;
	private float mNewValue;
	private int mCount;
	private float mStartTime;
	private float mChangeFrame;

	public void SetGauge( float value ) {
		this.mNewValue = value;
		this.mSlider = this.GetComponent<UISlider>();
		this.mLastValue = this.mSlider.sliderValue;
		this.mStartTime = Time.time;
		// Example: 0.3 to 0.8 takes 0.5 s. 0.3 to 0.35 would take 0.05 s and is raised to 0.2 s.
		this.mChangeFrame = Mathf.Abs( this.mNewValue - this.mLastValue ) * CHANGE_BASE_FRAME;
		if ( this.mChangeFrame < CHANGE_MIN_FRAME ) {
			this.mChangeFrame = CHANGE_MIN_FRAME;
		}
		
		if ( this.mNewValue == this.mLastValue ) {
			//値に変更がない場合は即破棄
			Destroy(this);
		}
	}
	
	void Update () {
		// Does nothing until SetGauge has fetched the slider.
		if ( this.mSlider == null ) {
			return;
		}
		
		float crnt = Time.time;
		if ( crnt < mStartTime + mChangeFrame ) {
			float rate = ( crnt - mStartTime ) / mChangeFrame;
			float value = mLastValue + ( mNewValue - mLastValue ) * rate;
			this.mSlider.sliderValue = value;
		} else {
			// 値が変わらず、ゲージも動かないので破棄してあげる
			this.mSlider.sliderValue = this.mNewValue;
			Destroy(this);
		}
		
	}
}
