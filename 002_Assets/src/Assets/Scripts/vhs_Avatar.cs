/*
 * Shows a character as a single NGUI sprite on a child object: the motion label becomes the sprite
 * name, and visibility and alpha decide whether the child is active. Initialize has to run first,
 * since every other method uses _body and _sprite. SetMapWalk fixes a walk box around the current
 * position, and UpdateMapWalk, called each frame, alternates a 60-frame pause with a straight walk
 * to a random point in that box.
 */
using System;
using UnityEngine;

/// <summary>
/// アバター（ミニキャラ）
/// パーツ・モーションラベル・アルファ・表示を持ち、マップでは基準位置のまわりを歩く
/// </summary>
public class vhs_Avatar : MonoBehaviour
{
	private const string LABEL_WAIT = "_wait";
	private const string LABEL_WALK = "_walk";
	private const float WALK_RANGE = 40.0f;			// 基準位置から歩ける距離
	private const float WALK_SPEED = 1.0f;			// 1フレームで歩く距離
	private const int WALK_WAIT_FRAME = 60;			// 立ち止まるフレーム数

	private string[] _parts;
	private string _defaultlabel = LABEL_WAIT;
	private string _label = string.Empty;
	private float _alpha = 1.0f;
	private bool _visible = true;
	private GameObject _body = null;
	private UISprite _sprite = null;

	private bool _iswalk = false;
	private Vector3 _walkmin;
	private Vector3 _walkmax;
	private Vector3 _walktarget;
	private int _walkcounter = 0;

	/// <summary>
	/// 作成
	/// </summary>
	/// <param name="charaid">キャラID（空なら自分の娘）</param>
	/// <param name="parts">パーツ</param>
	/// <param name="listener">作成完了</param>
	/// <param name="isplay">作成後にデフォルトラベルを再生する</param>
	public void Initialize( string charaid, string[] parts, Action<string> listener, bool isplay )
	{
		_parts = parts;
		_body = NGUITools.AddChild( gameObject );
		_body.name = string.IsNullOrEmpty( charaid ) ? "avatar" : charaid;
		_sprite = _body.AddComponent<UISprite>();
		UpdateView();
		if( isplay ){
			GotoAndPlay( _defaultlabel );
		}
		if( listener != null ){
			listener( _body.name );
		}
	}

	public void SetDefaultLabel( string label )
	{
		_defaultlabel = label;
	}

	public void GotoAndPlay( string label )
	{
		_label = label;
		_sprite.spriteName = label;
	}

	public void ChangeMotion( int motion )
	{
		GotoAndPlay( vhs_AvatarDefine._MOTION_LABEL[motion] );
	}

	public void UpdateParts( string[] parts )
	{
		_parts = parts;
		GotoAndPlay( _label );
	}

	public void SetScale( float x, float y )
	{
		_body.transform.localScale = new Vector3( x, y, 1.0f );
	}

	public void SetVisible( bool visible )
	{
		_visible = visible;
		UpdateView();
	}

	/// <summary>
	/// アルファを加算する（-1でそのまま消す）
	/// </summary>
	public void UpdateAlpha( float add )
	{
		// Clamped to 0..1: 0.3 plus -1 gives 0, which hides the body; 0.8 plus 0.5 gives 1.
		_alpha = Math.Max( 0.0f, Math.Min( 1.0f, _alpha + add ) );
		UpdateView();
	}

	/// <summary>
	/// マップ歩き設定（歩ける方向 左 右 上 下 : 1で歩ける）
	/// </summary>
	public void SetMapWalk( int left, int right, int up, int down )
	{
		Vector3 pos = transform.localPosition;
		// Example: at (100, 50) with left 1, right 0, up 1, down 0, the box is x 60..100 and y
		// 50..90. Values other than 0 or 1 scale the range.
		_walkmin = new Vector3( pos.x - left * WALK_RANGE, pos.y - down * WALK_RANGE, pos.z );
		_walkmax = new Vector3( pos.x + right * WALK_RANGE, pos.y + up * WALK_RANGE, pos.z );
		_walktarget = pos;
		_walkcounter = WALK_WAIT_FRAME;
		_iswalk = true;
		GotoAndPlay( _defaultlabel );
	}

	/// <summary>
	/// マップ歩き（毎フレーム）
	/// </summary>
	public void UpdateMapWalk()
	{
		if( !_iswalk ){
			return;
		}
		if( _walkcounter > 0 ){
			_walkcounter--;
			if( _walkcounter == 0 ){
				// The new target keeps the z of the box, and the walk label plays only once the
				// pause has run out.
				_walktarget = new Vector3( UnityEngine.Random.Range( _walkmin.x, _walkmax.x ), UnityEngine.Random.Range( _walkmin.y, _walkmax.y ), _walkmin.z );
				GotoAndPlay( LABEL_WALK );
			}
			return;
		}
		Vector3 pos = transform.localPosition;
		float distance = Vector3.Distance( pos, _walktarget );
		// Within one step of the target it snaps there and pauses again, so it never overshoots.
		if( distance <= WALK_SPEED ){
			transform.localPosition = _walktarget;
			_walkcounter = WALK_WAIT_FRAME;
			GotoAndPlay( _defaultlabel );
			return;
		}
		// Moves exactly WALK_SPEED along the line each frame. At a distance of 20 the rate is
		// 0.05, giving a step of 1 unit, and z is unchanged.
		float rate = WALK_SPEED / distance;
		transform.localPosition = new Vector3( pos.x + ( _walktarget.x - pos.x ) * rate, pos.y + ( _walktarget.y - pos.y ) * rate, pos.z );
	}

	// アバターを消したら表示も消す
	private void OnDestroy()
	{
		if( _body != null ){
			Destroy( _body );
		}
	}

	private void UpdateView()
	{
		_sprite.color = new Color( 1.0f, 1.0f, 1.0f, _alpha );
		// The body is active only when visible and alpha is above zero, so an alpha of 0 hides it
		// even while _visible is true.
		_body.SetActive( _visible && _alpha > 0.0f );
	}
}
