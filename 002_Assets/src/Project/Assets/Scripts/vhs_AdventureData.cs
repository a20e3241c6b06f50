/// <summary>
/// 会話スクリプト１行（サーバーの adventuredata_t をクライアント用に変換したもの）
/// </summary>
public class vhs_AdventureData
{
	/// <summary>
	/// 会話message
	/// </summary>
	public class Message
	{
		public int		_postion;		// 話しているキャラの位置 1:L 2:C 3:R
		public string	_name;
		public string	_message;
		public string	_voice;
	}

	/// <summary>
	/// 会話select
	/// </summary>
	public class Select
	{
		public string[]	_message;		// 選択肢の文言
		public string[]	_jumplabel;		// 選択肢ごとのジャンプ先ラベル
	}

	public int		_id;				// コマンド
	public string	_param;
	public string	_jumplabel;			// この行のラベル
	public Message	_message;
	public Select	_select;

	/// <summary>
	/// Copies the server row field by field. _message and _select stay null when the row has none,
	/// so readers must check them.
	/// </summary>
	public vhs_AdventureData( adventuredata_t data )
	{
		_id			= data.cmd;
		_param		= data.param;
		_jumplabel	= data.label;
		if( data.message != null ){
			_message			= new Message();
			_message._postion	= data.message.position;
			_message._name		= data.message.name;
			_message._message	= data.message.message;
			_message._voice		= data.message.voice;
		}
		if( data.select != null ){
			_select				= new Select();
			_select._message	= data.select.msg;
			// The row's num array becomes the jump labels; entry i goes with choice text i.
			_select._jumplabel	= data.select.num;
		}
	}
}
