/*
 * Reveals a label's text one character at a time, timed by realTime from the base class.
 * SetMessage must be called first, because Update does nothing until it sets mLabel. Once every
 * character is shown, or Skip is called directly, the full text is written, the listener receives
 * "FINISH", and the component destroys itself.
 */
using System;
using UnityEngine;

public class vhs_TypewriterEffect : IgnoreTimeScale {
	public int charsPerSecond = 32;
    public float startDelay = 0.1f;

	UILabel mLabel;
	string mText;
	int mOffset;
    float mNextChar;
    private Action<string> mlistener;

    public void SetMessage( string message ){
        mText = message;
        mLabel = GetComponent<UILabel>();
        mLabel.text = string.Empty;
        float delta = UpdateRealTimeDelta();
        mNextChar = realTime + startDelay;
    }
    public void SetListener( Action<string> listener ){
        mlistener = listener;
    }

	void Update ()
    {
		if (mLabel == null) return;
        float delta = UpdateRealTimeDelta();

		if (mOffset < mText.Length) {
            if(mNextChar <= realTime){
                // The rate is clamped to at least 1, so the division cannot be by zero.
                charsPerSecond = Mathf.Max(1, charsPerSecond);
                float delay = 1f / charsPerSecond;
                char c = mText[mOffset];
                
                // Punctuation and line breaks wait four times longer; at 32 chars/s, 1/32 ≈ 0.031
                // s becomes 0.125 s.
                if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;
                // An eight-character sequence from '[' to ']' is revealed in one step, so it never
                // appears partly shown.
                if (c == '[' && mOffset + 7 < mText.Length && mText[mOffset + 7] == ']') mOffset += 7;

                mNextChar = realTime + delay;
                // The offset is advanced before taking the substring, so the character just
                // reached is included.
                mLabel.text = mText.Substring(0, ++mOffset);
            }
        } else {
			Skip();
		}
	}
    public void Skip(){
        mLabel.text = mText;
        if( mlistener != null ){
            mlistener("FINISH");
        }
        Destroy(this);
    }
}
