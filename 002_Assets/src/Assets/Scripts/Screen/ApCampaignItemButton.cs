/*
 * Shows one of three background sprites on a campaign menu button and switches its UIButton on or
 * off. Initialization must run before SetButtonType: it finds the children named in
 * _GO_NAME_BACKGROUND, whose order matches the type constants, and hides them all. SetButtonType
 * then shows only the child whose index equals the type.
 */
using UnityEngine;
public class vhs_ApCampaignItemButton : MonoBehaviour 
{
	#region const

	public const int _BUTTON_TYPE_ARBEIT	= 0;
	public const int _BUTTON_TYPE_SELECTION	= 1;
	public const int _BUTTON_TYPE_REWARD	= 2;
	private const int _BUTTON_TYPE_MAX		= 3;

	#endregion

	#region private_member

	private string[] _GO_NAME_BACKGROUND =
	{
		"Bg_Arbeit",
		"Bg_Selection",
		"Bg_Reward",
	};
	private GameObject[] _goSpriteList;
	// ボタンの種類
	private int _buttonType;

	#endregion

	#region public_method

	public void Initialization(int type)
	{
		_goSpriteList = new GameObject[_BUTTON_TYPE_MAX];
		for(int i=0; i<_goSpriteList.Length; i++)
		{
			_goSpriteList[i] = transform.Find(_GO_NAME_BACKGROUND[i]).gameObject;
			_goSpriteList[i].SetActive(false);
		}
		SetButtonType(type);
	}

	public void SetButtonEnabled(bool isEnabled)
	{
		var button = GetComponent<UIButton>();
		button.isEnabled = isEnabled;
	}

	public void SetButtonType(int type)
	{
		_buttonType	= type;

		for(int i=0; i<_goSpriteList.Length; i++)
		{
			_goSpriteList[i].SetActive(false);
			// A type outside 0 to 2 matches no index, so every background stays hidden.
			if( _buttonType == i)
			{
				_goSpriteList[i].SetActive(true);
			}
		}
	}

	#endregion
}
