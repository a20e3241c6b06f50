/*
 * Shows exactly one of six child sprites under this object, chosen by an integer type.
 * initialization finds the children "Sprite_Param0" to "Sprite_Param4" and "Sprite_Exclamation" by
 * name, caches them, hides them all and activates the one whose index equals type. setType repeats
 * that pass on the cached list, so initialization must run first.
 */
using UnityEngine;

public class vhs_ParamIcon : MonoBehaviour
{
	public const int PARAM_TYPE_PHYSICAL		= 0;	//	体力
	public const int PARAM_TYPE_FIGHTING		= 1;	//	闘力
	public const int PARAM_TYPE_INTELLIGENCE	= 2;	//	知力
	public const int PARAM_TYPE_CHARMING		= 3;	//	魅力
	public const int PARAM_TYPE_ELEGANT			= 4;	//	上品力
	public const int PARAM_TYPE_EXCLAMATION		= 5;	//	みんなの期待感
	public const int PARAM_TYPE_NUM				= 6;	//	パラメータの数

	private GameObject[]	_spriteList;	//	スプライトリスト

	/*
		初期化
	*/
	public void initialization(int type)
	{
		//	リストをクリエイト
		_spriteList = new GameObject[PARAM_TYPE_NUM];

		//	リストに登録
		for( int i=0; i<_spriteList.Length; ++i )
		{
			//	名前取得
			string spritename = "Sprite_Param" + i;

			//	みんなの期待感
			if( i == PARAM_TYPE_EXCLAMATION ) spritename = "Sprite_Exclamation";

			//	オブジェクトを取得
			_spriteList[i] = this.transform.Find(spritename).gameObject;
			_spriteList[i].SetActive(false);

			if( type == i ) _spriteList[i].SetActive(true);
		}
	}

	/*
		表示変更
	*/
	public void setType(int type)
	{
		//	オールリセット
		for( int i=0; i<_spriteList.Length; ++i )
		{
			// Every sprite is hidden before the match is shown, so a type outside 0 to 5 leaves
			// all six hidden.
			_spriteList[i].SetActive(false);
			if( type == i ) _spriteList[i].SetActive(true);
		}
	}
}
