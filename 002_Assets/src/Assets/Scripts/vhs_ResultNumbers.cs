/*
 * Manages three vhs_Number displays, left, center and right, addressed by the integer constants
 * below. Initialize finds the three children, writes the given values into them and then hides all
 * three, so callers reveal each one later with setActivity. setNumber formats a value with a sign
 * and padding before handing it to the child's vhs_Number. setColor only changes the stored color,
 * which shows on the next setNumber because that passes BASECOLOR.
 */
using UnityEngine;


public class vhs_ResultNumbers : MonoBehaviour {

	//------------------------------------
	// public
	//------------------------------------

	public const int _TYPE_NUM_LEFT		= 0;
	public const int _TYPE_NUM_CENTER	= 1;
	public const int _TYPE_NUM_RIGHT	= 2;

	//------------------------------------
	// private
	//------------------------------------
	private int					_numLeft;
	private int					_numCenter;
	private int					_numRight;

	private GameObject			_goNumLeft;
	private GameObject			_goNumCenter;
	private GameObject			_goNumRight;

	//*************************************
	// プロパティ
	//*************************************
	public GameObject goNumLeft{
		get { return _goNumLeft; }
	}

	public GameObject goNumCenter{
		get { return _goNumCenter; }
	}

	public GameObject goNumRight{
		get { return _goNumRight; }
	}

	//*************************************
	// 初期化
	//*************************************
	public void Initialize(int numleft, int numcenter, int numright)
	{
		_numLeft = numleft;
		_numCenter = numcenter;
		_numRight = numright;
		// These three children must exist, or reading .gameObject on a null result throws.
		_goNumLeft		= transform.Find("Numbers_Left"		).gameObject;
		_goNumCenter	= transform.Find("Numbers_Center"	).gameObject;
		_goNumRight		= transform.Find("Numbers_Right"	).gameObject;
		setNumber(_TYPE_NUM_LEFT, _numLeft);
		setNumber(_TYPE_NUM_CENTER, _numCenter);
		setNumber(_TYPE_NUM_RIGHT, _numRight);
		setActivity(_TYPE_NUM_LEFT, false);
		setActivity(_TYPE_NUM_CENTER, false);
		setActivity(_TYPE_NUM_RIGHT, false);
	}

	//*************************************
	// Activityの変更
	//*************************************
	public void setActivity(int type, bool active)
	{
		switch(type){
		case _TYPE_NUM_LEFT:
			_goNumLeft.SetActive(active);
			break;
		case _TYPE_NUM_CENTER:
			_goNumCenter.SetActive(active);
			break;
		case _TYPE_NUM_RIGHT:
			_goNumRight.SetActive(active);
			break;
		}
	}

	//*************************************
	// 数値変更
	//*************************************
	public void setNumber(int type, int num, bool plus = true)
	{
		// The leading space becomes a plus sign for positive values when plus is set, and
		// one-digit positives get one more space: 5 gives "+ 5", 12 gives "+12", 0 gives " 0", -3
		// gives " -3", and 5 without plus gives "  5".
		string num_str = " ";
		if ( plus && 0 < num ) num_str = "+";
		if( 0 < num && num < 10 ) num_str += " ";
		num_str += num.ToString();
		switch(type){
		case _TYPE_NUM_LEFT:
			_goNumLeft.GetComponent<vhs_Number>().UpdateNumber(num_str, vhs_Number.NumberColor.BASECOLOR);
			break;
		case _TYPE_NUM_CENTER:
			_goNumCenter.GetComponent<vhs_Number>().UpdateNumber(num_str, vhs_Number.NumberColor.BASECOLOR);
			break;
		case _TYPE_NUM_RIGHT:
			_goNumRight.GetComponent<vhs_Number>().UpdateNumber(num_str, vhs_Number.NumberColor.BASECOLOR);
			break;
		}
	}


	//*************************************
	// 数値変更
	//*************************************
	public void setColor(int type, vhs_Number.NumberColor color)
	{
		// Only the field changes; digits already drawn keep their old color until they are
		// redrawn.
		switch(type){
		case _TYPE_NUM_LEFT:
			_goNumLeft.GetComponent<vhs_Number>().color = color;
			break;
		case _TYPE_NUM_CENTER:
			_goNumCenter.GetComponent<vhs_Number>().color = color;
			break;
		case _TYPE_NUM_RIGHT:
			_goNumRight.GetComponent<vhs_Number>().color = color;
			break;
		}
	}


	//*************************************
	// 王冠用のナンバー
	//*************************************
	public GameObject getNumGameObject(int type)
	{
		// Starts with the left object so that unknown type values fall back to it.
		GameObject go = _goNumLeft;
		switch(type){
		case _TYPE_NUM_LEFT:
			go = _goNumLeft;
			break;
		case _TYPE_NUM_CENTER:
			go = _goNumCenter;
			break;
		case _TYPE_NUM_RIGHT:
			go = _goNumRight;
			break;
		}
		return go;
	}

}
