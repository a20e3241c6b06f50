/*
 * Tracks drag distance from each press. Once the distance passes _SWIPE_MOVE in an enabled
 * direction, it sends one swipe message, naming the root object and the direction, to the button
 * controller. OnPress resets the totals and arms tracking, OnDrag accumulates and checks, and
 * SwipeEvent disarms until the next press.
 */
using UnityEngine;

public class vhs_Swipe : MonoBehaviour
{
    public float   _SWIPE_MOVE = 300.0f;
    
    public bool _SWIPE_RIGHT;
    public bool _SWIPE_LEFT;
    public bool _SWIPE_UP;
    public bool _SWIPE_DOWN;
    
    float _movex;
    float _movey;
    
    bool  _isDown;    

	void Start()
	{
		_movex = 0;
		_movey = 0;
	}
	
    void OnPress(bool isDown)
    {
		if(isDown)
		{
		    _movex = 0;
			_movey = 0;

			_isDown = true;
		}
		else
		{
			_isDown = false;

		}
    }

    void OnDrag(Vector2 delta)
    {
    	if(_isDown == false)
    		return;
    	
    	// Drag deltas are divided by the screen ratio; a ratio of zero or below falls back to 1.
    	float ratio = vhs_Controller.root.screenController.GetScreenRatio();
    	if( ratio <= 0.0f )
    	{
    		ratio = 1.0f;
    	}
    	
		_movex += delta.x / ratio;
		_movey += delta.y / ratio;
		
		
        // X
        if (_SWIPE_RIGHT && _movex > _SWIPE_MOVE)
        {
            SwipeEvent("SwipeRight");
            return;
        }
        if (_SWIPE_LEFT && _movex < -_SWIPE_MOVE)
        {
            SwipeEvent("SwipeLeft");
            return;
        }
        
        if (_SWIPE_UP && _movey > _SWIPE_MOVE)
        {
            SwipeEvent("SwipeUp");
            return;
        }
        if (_SWIPE_DOWN && _movey < -_SWIPE_MOVE)
        {
            SwipeEvent("SwipeDown");
            return;
        }
        
    }

    void SwipeEvent(string eventname)
    {
		// Disarming here means each press fires at most one swipe.
		_isDown = false;
		
        string[] argment = { transform.root.name, eventname };
        if(vhs_Controller.root.goButtonController)
        {
        	vhs_Controller.root.goButtonController.SendMessage("ButtonClicked", argment, SendMessageOptions.DontRequireReceiver);
        }
    }
}
