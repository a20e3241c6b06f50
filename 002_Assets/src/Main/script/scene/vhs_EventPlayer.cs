/*
 * Runs an effect by timing. Initialize creates a root child under the parent and applies the
 * stored replacement images, mini characters and combo label. Setters called before Initialize are
 * kept and applied then; setters called after it apply at once. Play turns a label into a list of
 * event names, divides the play time evenly among them, and chains vhs_Wait components on the root
 * so the listener gets each name in order. _playid goes up on every start and on Release, so waits
 * left from an earlier play drop their callbacks. Play needs the root, because NextEvent adds
 * components to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント演出プレイヤー
/// 演出（LWF）の置き場オブジェクトを作って差し替え画像・ミニキャラを置き、
/// ラベルを再生すると再生時間の後に演出のイベント名をリスナーに返す
/// </summary>
public class vhs_EventPlayer
{
	private const int MINICHARA_NUM = 2;
	private const float FRAME_PLAY = 1.0f;			// ラベル１つの再生時間
	private const float FRAME_GACHA_ITEM = 0.5f;	// ガチャ１個の演出時間
	private const float FRAME_COMBO = 0.2f;			// コンボ１つ分の演出時間
	private const int GACHA_RARE_GRADE = 4;			// 演出が長くなるレア度
	private const float PARAM_POS_Y = 160.0f;		// パラメータを出す高さ（ミニキャラの頭の上）
	/// <summary>
	/// Index 0 sits at +188 and index 1 at -188, the same slots used by GetBattleParamPosition.
	/// </summary>
	private static readonly float[] MINICHARA_POS_X = { 188.0f, -188.0f };	// 0:自分(右) 1:相手(左)

	// 再生途中で結果演出を呼ぶ（PLAY_EFFECT）ラベル
	private static readonly string[] EFFECT_LABELS = { "_great", "_success", "_failed" };

	private GameObject _root = null;
	private Dictionary<string, string> _replaceimages = new Dictionary<string, string>();
	private string[] _minicharaid = new string[MINICHARA_NUM];
	/// <summary>
	/// A non-null entry marks a slot as set; Initialize creates mini characters only for those
	/// slots.
	/// </summary>
	private string[][] _miniparts = new string[MINICHARA_NUM][];
	private vhs_Avatar[] _minicharacters = new vhs_Avatar[MINICHARA_NUM];
	private float _avatarscale = 1.0f;
	private int[] _gachararity = null;
	private int _gachanumber = 0;
	private int _combo = 0;
	/// <summary>
	/// Each wait callback carries the id it was started with and acts only while that id is still
	/// current.
	/// </summary>
	private int _playid = 0;
	private vhs_Wait _wait = null;

	/// <summary>
	/// 演出の読み込み
	/// </summary>
	public void Initialize( GameObject parent, string id, Action<string> listener )
	{
		_root = NGUITools.AddChild( parent );
		_root.name = id;
		foreach( KeyValuePair<string, string> entry in _replaceimages ){
			SetImage( entry.Key, entry.Value );
		}
		for( int i = 0; i < MINICHARA_NUM; i++ ){
			if( _miniparts[i] != null ){
				CreateMiniCharacter( i );
			}
		}
		if( _combo > 0 ){
			SetComboLabel();
		}
		if( listener != null ){
			// The listener is called synchronously with the effect id, before Initialize returns.
			listener( id );
		}
	}

	/// <summary>
	/// ラベルの再生
	/// </summary>
	public void Play( Action<string> listener, string label )
	{
		string[] events = GetEvents( label );
		float playtime = FRAME_PLAY;
		if( label == "_intro" && _gachararity != null ){
			for( int i = 0; i < _gachanumber && i < _gachararity.Length; i++ ){
				// Extends the intro for each drawn item. For example, rarity {3, 5} with number 2
				// gives 1.0 + 0.5 + 1.0 = 2.5 seconds, which is 1.25 seconds for each of the two
				// intro events.
				playtime += ( _gachararity[i] >= GACHA_RARE_GRADE ) ? FRAME_GACHA_ITEM * 2 : FRAME_GACHA_ITEM;
			}
		}
		// The total time is split evenly, so "_great" with its two events gets 0.5 seconds per
		// event.
		StartEvents( listener, events, playtime / events.Length );
	}

	/// <summary>
	/// コンボ演出の再生
	/// </summary>
	public void PlayCombo( int combo, Action<string> listener )
	{
		SetCombo( combo );
		// The combo count lengthens the single FINISH wait; combo 3 gives 1.0 + 0.6 = 1.6 seconds.
		StartEvents( listener, new string[]{ "FINISH" }, FRAME_PLAY + FRAME_COMBO * combo );
	}

	public void Release()
	{
		// Raising the id makes any pending wait ignore its callback. Replacement images and mini
		// character parts are kept, so a later Initialize rebuilds them.
		_playid++;
		_wait = null;
		if( _root != null ){
			UnityEngine.Object.Destroy( _root );
			_root = null;
		}
		_minicharacters = new vhs_Avatar[MINICHARA_NUM];
	}

	public void SetReplaceImage( string key, string image )
	{
		_replaceimages[key] = image;
		if( _root != null ){
			SetImage( key, image );
		}
	}

	public void SetMiniCharacter( int index, string charaid, string[] parts )
	{
		_minicharaid[index] = charaid;
		_miniparts[index] = parts;
		if( _root == null ){
			return;
		}
		if( _minicharacters[index] != null ){
			_minicharacters[index].UpdateParts( parts );
		}else{
			CreateMiniCharacter( index );
		}
	}

	public void SetAvatarScale( float scale )
	{
		_avatarscale = scale;
		for( int i = 0; i < MINICHARA_NUM; i++ ){
			if( _minicharacters[i] != null ){
				_minicharacters[i].SetScale( scale, scale );
			}
		}
	}

	/// <summary>
	/// バトルのパラメータを出す位置（演出の親の座標系）
	/// </summary>
	public Vector3 GetBattleParamPosition( int index )
	{
		// With no root, the raw slot position is returned. Otherwise it is mapped through the
		// root's parent; for example, a parent at (10, 20) with scale 0.5 gives (104, 100) for
		// index 0.
		Vector3 pos = new Vector3( MINICHARA_POS_X[index], PARAM_POS_Y, 0 );
		if( _root == null ){
			return pos;
		}
		Transform parent = _root.transform.parent;
		return new Vector3( parent.localPosition.x + pos.x * parent.localScale.x,
							parent.localPosition.y + pos.y * parent.localScale.y,
							parent.localPosition.z );
	}

	public void SetGachaRarity( int[] rarity )
	{
		_gachararity = rarity;
	}

	public void SetGachaNumber( int number )
	{
		_gachanumber = number;
	}

	public void SetCombo( int combo )
	{
		_combo = combo;
		if( _root != null ){
			SetComboLabel();
		}
	}

	// ラベルの中で起きるイベント（最後のイベントがラベルの終わり）
	private string[] GetEvents( string label )
	{
		// The checks run in order, so "_result_play" matches the "_result" prefix and gets
		// PLAY_EFFECT and STOP, not FINISH. Labels that match nothing get STOP.
		if( label == "_intro" ){
			return new string[]{ "SKIP_AVAILABLE", "SKIP_TO_PAUSE" };
		}
		if( Array.IndexOf( EFFECT_LABELS, label ) >= 0 || label.StartsWith( "_result" ) ){
			return new string[]{ "PLAY_EFFECT", "STOP" };
		}
		if( label.StartsWith( "_end" ) || label.Contains( "_play" ) ){
			return new string[]{ "FINISH" };
		}
		return new string[]{ "STOP" };
	}

	private void StartEvents( Action<string> listener, string[] events, float steptime )
	{
		_playid++;
		// The current wait is destroyed, and the raised id also silences any callback that is
		// already queued.
		if( _wait != null ){
			UnityEngine.Object.Destroy( _wait );
		}
		NextEvent( _playid, listener, events, 0, steptime );
	}

	private void NextEvent( int playid, Action<string> listener, string[] events, int index, float steptime )
	{
		// The next wait is queued before the listener runs. If the listener starts a new play,
		// StartEvents destroys that queued wait and raises the id, so the old chain stops.
		_wait = _root.AddComponent<vhs_Wait>();
		_wait.SetWait( steptime, delegate( string result ){
			if( playid != _playid ){
				return;
			}
			_wait = null;
			if( index + 1 < events.Length ){
				NextEvent( playid, listener, events, index + 1, steptime );
			}
			if( listener != null ){
				listener( events[index] );
			}
		});
	}

	private GameObject GetChild( string name )
	{
		// Reuses a child of the same name, or creates an empty one, so repeated image, combo or
		// character setters update the same object.
		Transform child = _root.transform.Find( name );
		if( child != null ){
			return child.gameObject;
		}
		GameObject go = NGUITools.AddChild( _root );
		go.name = name;
		return go;
	}

	private void SetImage( string key, string image )
	{
		GameObject go = GetChild( key );
		UISprite sprite = go.GetComponent<UISprite>();
		if( sprite == null ){
			sprite = go.AddComponent<UISprite>();
		}
		sprite.spriteName = image;
	}

	private void SetComboLabel()
	{
		GameObject go = GetChild( "combo" );
		UILabel label = go.GetComponent<UILabel>();
		if( label == null ){
			label = go.AddComponent<UILabel>();
		}
		label.text = _combo.ToString();
	}

	private void CreateMiniCharacter( int index )
	{
		// The mini character is placed at its slot's x position at height 0 and gets the current
		// avatar scale.
		GameObject go = GetChild( "minichara_" + index );
		go.transform.localPosition = new Vector3( MINICHARA_POS_X[index], 0, 0 );
		_minicharacters[index] = go.AddComponent<vhs_Avatar>();
		_minicharacters[index].Initialize( _minicharaid[index], _miniparts[index], null, true );
		_minicharacters[index].SetScale( _avatarscale, _avatarscale );
	}
}
