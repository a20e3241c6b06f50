/*
 * Turns events on this object into ButtonClicked and ButtonLongPressed messages for
 * vhs_Controller.root.goButtonController, each carrying the root object's name and this object's
 * name. With _useLongPress set, OnPress stores the press time, Update sends the long-press message
 * once the press outlasts _LONG_PRESS_TIME, and OnDrag flags a swipe. A swipe blocks the long
 * press, and either one blocks the following click.
 */
using UnityEngine;

[AddComponentMenu("VHS/Button/MessageTransfar")]
public class vhs_MessageTransfar : MonoBehaviour
{
    // 長押しを許可する
    public bool _useLongPress;

    // メンバ
    private float _LONG_PRESS_TIME  = 1.0f;
    /// <summary>
    /// Limit for the summed absolute drag distance on either axis.
    /// </summary>
    private float _SWIPE_MOVE       = 20.0f;
    private float _pressTime;

    private bool _isDown;
    private bool _isLongPress;
    private bool _isSwipe;
    private float _movex;
    private float _movey;

    // 開始
    private void Start()
    {
        // 初期化
        _pressTime      = -1.0f;
        _movex          = 0.0f;
        _movey          = 0.0f;

        _isDown         = false;
        _isLongPress    = false;
        _isSwipe        = false;
    }

    // 更新
    private void Update()
    {
        if( _useLongPress == false )
        {
            // 長押し不可能であれば、何もしない.
            return;
        }
        // -1 means no press is pending; it is set back after the long press fires, so the message
        // goes out once per press.
        if( _pressTime == -1.0f )
        {
            return;
        }
        if( _isDown == false )
        {
            return;
        }
        if( _isSwipe == true )
        {
            // スワイプ系の処理が走っていたら、長押しは許可しない
            return;
        }

        // Example: pressed at Time.time 3.0, the message is sent on the first frame after 4.0.
        if( Time.time > _pressTime + _LONG_PRESS_TIME )
        {
            _pressTime      = -1.0f;
            _isDown         = false;
            _isLongPress    = true;

            string[] senddata = { this.transform.root.name, this.name };
            if(vhs_Controller.root.goButtonController != null)
                vhs_Controller.root.goButtonController.SendMessage( "ButtonLongPressed", senddata, SendMessageOptions.DontRequireReceiver );
        }
    }

    // クリックの処理
    private void OnClick()
    {
        // These flags stay set after release until the next press, so the click ending a long
        // press or swipe sends nothing.
        if( _isLongPress == true )
        {
            return;
        }
        if( _isSwipe == true )
        {
            return;
        }
        string[] senddata = { this.transform.root.name, this.name };
        if(vhs_Controller.root.goButtonController != null)
            vhs_Controller.root.goButtonController.SendMessage( "ButtonClicked", senddata, SendMessageOptions.DontRequireReceiver );
    }

    // 押した
    private void OnPress( bool isDown )
    {
        if( _useLongPress == false )
        {
            // 長押し不可能であれば、何もしない.
            return;
        }

        if( isDown == true )
        {
            _movex          = 0.0f;
            _movey          = 0.0f;

            _isDown         = true;
            _isLongPress    = false;
            _isSwipe        = false;
            _pressTime      = Time.time;
        } else {

            _isDown         = false;
        }
    }

    // 引っ張る
    private void OnDrag( Vector2 delta )
    {
        if( _useLongPress == false )
        {
            // 長押し不可能であれば、何もしない.
            return;
        }
        // Absolute values accumulate, so deltas of 12 and -9 on x sum to 21, which is over 20 and
        // marks a swipe.
        _movex      += (float)System.Math.Abs( (double)delta.x );
        _movey      += (float)System.Math.Abs( (double)delta.y );

        if( _movex < -_SWIPE_MOVE
         || _movex > _SWIPE_MOVE
         || _movey < -_SWIPE_MOVE
         || _movey > _SWIPE_MOVE
        ){
            _isSwipe        = true;
        }
    }
}
