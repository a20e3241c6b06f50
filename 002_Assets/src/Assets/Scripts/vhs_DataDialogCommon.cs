/// <summary>
/// Holds a fixed table of common dialog definitions, each pairing a COMMON_ID with three button
/// identifiers and a message template that may contain $TOKEN$ placeholders. A caller first calls
/// SetCommonParam to store an id and an optional list of replacement pairs in two static fields.
/// GetParam then scans the table for the first entry with that id, runs its message through
/// ReplaceMessage using the stored pairs, and returns a new DialogCommonParam built from the entry.
/// Because the selection lives in shared static fields, SetCommonParam must come before GetParam,
/// and no other SetCommonParam call may fall between the two. The table entries themselves are
/// never modified.
/// </summary>
public class vhs_DataDialogCommon
{
	/// <summary>
	/// Button identifier strings for the three button slots of a table entry. These fields must
	/// stay declared above commonParam: static initializers run in textual order, so the array
	/// captures their values at type initialization, and moving it above them would fill the table
	/// with nulls. Reassigning a field later does not change entries already built.
	/// </summary>
	public static string		BUTTON_ACCEPT		= "button_enter";
	public static string		BUTTON_BACK			= "button_back";
	public static string		BUTTON_CANCEL		= "button_M_cancel";
	public static string		BUTTON_OK			= "button_M_OK";
	public static string		BUTTON_YES			= "button_M_yes";
	public static string		BUTTON_NO			= "button_M_no";
	/// <summary>
	/// Holds the same string as BUTTON_OK but is a separate field. Reassigning it before the table
	/// is built would change only the REALMONEY_SHORTAGE rows, which use this name.
	/// </summary>
	public static string		BUTTON_TO_SHOP		= "button_M_OK";
	public static string		BUTTON_GIVE_UP		= "button_M_giveup";
	public static string		BUTTON_BUY			= "button_M_buying";
	/// <summary>
	/// Filler for an unused slot. Every row in commonParam fills either the centre slot alone or
	/// the right and left slots together, and puts this value in the remaining slots.
	/// </summary>
	public static string		BUTTON_NONE			= string.Empty;
	
	/// <summary>
	/// GetParam matches rows by their _cid rather than by array index, so row order need not follow
	/// the enum. If an id appears in more than one row, only the first of those rows is ever
	/// returned, and an id with no row makes GetParam return null. A $NAME$ token in a message is
	/// only filled in when the caller supplies a ReplaceTable with exactly that token text;
	/// otherwise it stays in the message literally. The last row, COMMON_DEFAULT, has an empty
	/// message, so substitution on it always yields an empty string.
	/// </summary>
	public static DialogCommonParam[]	commonParam	= new DialogCommonParam[]
	{
		new DialogCommonParam(
			COMMON_ID.MONEY_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$MONEY_NAME$が不足しています\n\nアルバイトで$MONEY_NAME$を稼ぎましょう！"),

		new DialogCommonParam(
			COMMON_ID.AP_SHORTAGE, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"APが不足しています\n\nAP回復薬を使用して回復しますか？"),

		new DialogCommonParam(
			COMMON_ID.AP_ITEM_SHORTAGE, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"AP回復薬を持っていません\n\nAP回復薬を購入しますか？"),

		new DialogCommonParam(
			COMMON_ID.AP_ITEM_BUY, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"AP回復薬を購入しました"),

		new DialogCommonParam(
			COMMON_ID.SHOP_ITEM_CHECK_BUY_ANDROID,  BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$\n$ITEM_PRICE$モバコイン\n\n$ITEM_TEXT$\n\n購入しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.SHOP_ITEM_CHECK_BUY_IOS,  BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$\n$ITEM_PRICE$ＶＰコイン\n\n$ITEM_TEXT$\n\n購入しますか？"),

		new DialogCommonParam(
			COMMON_ID.SHOP_ITEM_COMPLETE_BUY,  BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$を購入しました！"),
		
		new DialogCommonParam(
			COMMON_ID.SHOP_SLOT_CHECK_BUY_ANDROID, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_PRICE$モバコインを消費し、\n所持枠を拡張します\n\n$BEFORE_NUM$ → $AFTER_NUM$\n\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.SHOP_SLOT_CHECK_BUY_IOS, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_PRICE$ＶＰコインを消費し、\n所持枠を拡張します\n\n$BEFORE_NUM$ → $AFTER_NUM$\n\nよろしいですか？"),

		new DialogCommonParam(
			COMMON_ID.SHOP_SLOT_COMPLETE_BUY, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$\nを購入し、枠が拡張されました\n\n所持枠：$BEFORE_NUM$ → $AFTER_NUM$"),

		new DialogCommonParam(
			COMMON_ID.ITEM_CHECK_USE,  BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$を使用しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.ITEM_CHECK_USE_AND_TEXT, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$を使用しますか？\n\n$ITEM_TEXT$"),
		
		new DialogCommonParam(
			COMMON_ID.ITEM_COMPLETE_USE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$を使用しました！"),

		new DialogCommonParam(
			COMMON_ID.ITEM_COMPLETE_USE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$を使用しました！"),

		new DialogCommonParam(
			COMMON_ID.ITEM_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$が不足しています"),
		
		new DialogCommonParam(
			COMMON_ID.ITEM_FULL, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"所持数オーバーです"),
		
		new DialogCommonParam(
			COMMON_ID.GACHA_RESULT_FULL, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"所持上限を超えてしまうため\n購入することができません"),
		
		new DialogCommonParam(
			COMMON_ID.ITEM_NOT_HAVE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"アイテムを所持していません"),

		new DialogCommonParam(
			COMMON_ID.CAMPAIGNCODE_PRESENT_GET, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"報酬をプレゼントボックスに送りました！"),
		
		new DialogCommonParam(
			COMMON_ID.CAMPAIGNCODE_INPUT_ERROR, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"コードが正しくありません"),
		
		new DialogCommonParam(
			COMMON_ID.TAKEOVERCODE_SETTINGC_ONFIRM,  BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"パスワードを設定しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.REALMONEY_SHORTAGE_ANDROID,  BUTTON_TO_SHOP, BUTTON_NONE, BUTTON_CANCEL,
			"モバコインが足りないため\n購入する事ができません\n\n購入しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.REALMONEY_SHORTAGE_iOS,  BUTTON_TO_SHOP, BUTTON_NONE, BUTTON_CANCEL,
			"ＶＰコインが足りないため\n購入する事ができません\n\n購入しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.DELETE_JOB,  BUTTON_ACCEPT, BUTTON_NONE, BUTTON_CANCEL,
			"選択したジョブと別れます\n$POINT$を獲得します\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.NETWORK_ERROR, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ERRORMSG$"),
		
		new DialogCommonParam(
			COMMON_ID.PRESENT_CHECK_RECIEVE_ALL, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"プレゼントボックス内の\nアイテムを全て受け取ります\n\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.PRESENT_COMPLETE_RECIEVE_ALL, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"プレゼントを全て受け取りました！"),
		
		new DialogCommonParam(
			COMMON_ID.PRESENT_COMPLETE_RECIEVE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME_NUM$"),
		
		new DialogCommonParam(
			COMMON_ID.SEARCH_START, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$SEARCH_NAME$に派遣しました！"),
		
		new DialogCommonParam(
			COMMON_ID.SEARCH_RETURN, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$MONEY$を消費して即座に帰還します\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.SEARCH_RETURNED, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"帰還しました"),
		
		new DialogCommonParam(
			COMMON_ID.EQUIP_CHECK_SELL, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"選択した装備品を売却します\n$POINT$ptを獲得します\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.EQUIP_COMPLETE_SELL, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$POINT$ptを獲得しました！"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLE_FEED_CONFIRM, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"次のコメントを投稿します\nよろしいですか？\n\n$FEED_MASSAGE$"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLE_FEED_RESULT, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"Facebookにコメントを投稿しました！"),
		
		new DialogCommonParam(
			COMMON_ID.FRIEND_CHECK_DELETE, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$FRIEND_NAME$のフレンド登録を解除します\n\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.FRIEND_COMPLETE_DELETE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$FRIEND_NAME$のフレンド登録を解除しました"),
		
		new DialogCommonParam(
			COMMON_ID.FRIEND_CHECK_ENTRY, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$FRIEND_NAME$をフレンド登録します\n\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.FRIEND_COMPLETE_ENTRY, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$FRIEND_NAME$をフレンド登録しました"),
		
		new DialogCommonParam(
			COMMON_ID.USE_PUZZLE_ITEM, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$を使用します\nよろしいですか？\n\n【効果】\n$ITEM_EFFECT$"),
		
		new DialogCommonParam(
			COMMON_ID.PUZZLE_CONTINUE, BUTTON_OK, BUTTON_NONE, BUTTON_GIVE_UP,
			"クリア条件に達していません\nもう少しつづけますか？\n\n$ITEM_NAME$ 1個 で、\n残り回数を $POINT$回 延長できます\n\n「$ITEM_NAME$\u3000所持：$ITEM_NUM$個」"),
		
		new DialogCommonParam(
			COMMON_ID.PUZZLE_CONTINUE_NO_ITEM,  BUTTON_BUY, BUTTON_NONE, BUTTON_GIVE_UP,
			"クリア条件に達していません\n\n$ITEM_NAME$ 1個 で、\n残り回数を $POINT$回 延長できます\n\nコンティニュークロックを購入しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.CONTINUE_ITEM_SHORTAGE, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$を持っていません\n\n$ITEM_NAME$を購入しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_FEED_CONFIRM, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"応援要請を送りますか？\n多くの人が応えてくれると能力や報酬に\nボーナスを獲得できます"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_FEED_RESULT, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$FEED_MEMBERS$人に応援要請を送りました！"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_GET_REWARD, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"大会報酬を受け取りました！"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_HELPER_RESULT, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$PLAYER_NAME$を応援！\n報酬を受け取りました！"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_BUY_HELPER_CONFIRM, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$PRICE_TEXT$を使って応援者を集めます\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_RECOMMEND_EDIT, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"おすすめ編成を設定しました"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_RECOMMEND_EQUIP, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"おすすめ装備を設定しました"),
		
		new DialogCommonParam(
			COMMON_ID.BATTLEEVENT_RESET_EQUIP, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"編成している卒業生の\n装備を全て外します\n\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.TICKET_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$が不足しています\n\n$ITEM_NAME$はバザーで入手できます"),
		
		new DialogCommonParam(
			COMMON_ID.TICKET_LIMIT_OVER, BUTTON_YES, BUTTON_NONE, BUTTON_NO,
			"$ITEM_NAME$が所持上限に達しています\n\n所持枚数\u3000$ITEM_NUM$/$MAX_NUM$\n\n所持上限を超えて入手した分は\n破棄されますがよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.CHEER_TICKET_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$が足りません\n\n$ITEM_NAME$は\n明日ログインすると、$MAX_NUM$枚もらえます\n※$ITEM_NAME$の所持上限は$MAX_NUM$枚です"),
		
		new DialogCommonParam(
			COMMON_ID.GET_CHEER_REPLY_REWARD, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"応援している人数合計：$REPLY_NUM$人\n\n$ITEM_NAME$\nをゲットしました\n\n報酬はプレゼントボックスに送られます"),
		
		new DialogCommonParam(
			COMMON_ID.GET_WIN_POINT_REWARD, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"勝利ポイント $WIN_POINT$ 達成！\n\n$REWARD_LIST$\nをゲットしました\n\n報酬はプレゼントボックスに送られます"),
		
		new DialogCommonParam(
			COMMON_ID.EM_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$ITEM_NAME$が不足しています"),
		
		new DialogCommonParam(
			COMMON_ID.GET_AP_CAMPAIGN_REWARD, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"イベント報酬獲得！\n\n$REWARD_LIST$をゲットしました\n\n報酬はプレゼントボックスに送られます"),
		
		new DialogCommonParam(
			COMMON_ID.FRIEND_CHECK_RECOMMEND, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"おすすめからフレンドを登録しよう！"),

		new DialogCommonParam(
			COMMON_ID.BUILDING_LEVELUP, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$BUILDING$の建物レベルがアップしました\n\n$BUILDINGBONUS_MONEY$$BUILDINGBONUS_DROP$$BUILDINGOPEN_ARBEIT$"),

		new DialogCommonParam(
			COMMON_ID.DEBUG_INPUT_ID_ERROR, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"ＩＤが不正です"),
		
		new DialogCommonParam(
			COMMON_ID.MOBACOIN_SHORTAGE, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"モバコインが不足しています\n\n購入しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.CODE_INPUT, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$SCREEN_NAME$コード入力"),
		
		new DialogCommonParam(
			COMMON_ID.DIALOG_HELP, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$HELP_TEXT$"),
		
		new DialogCommonParam(
			COMMON_ID.DIALOG_SELL, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$SELL_TEXT$"),
		
		new DialogCommonParam(
			COMMON_ID.DIALOG_PRESENT, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$ITEM_NAME$"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_ITEM_LIMIT_OVER, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"所持数が上限を超えてしまうため\n交換する事ができません"),

		new DialogCommonParam(
			COMMON_ID.SHOP_ITEM_LIMIT_OVER, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"所持数が上限を超えてしまうため\n購入する事ができません"),

		new DialogCommonParam(
			COMMON_ID.POINT_ITEM_LIMIT_CONFIRM,BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$POINT_NUM$を消費し、\n所持枠を拡張します\n\n$BEFORE_NUM$ → $AFTER_NUM$\n拡張上限に達します\n上限を超える分は追加されません\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.SHOP_ITEM_LIMIT_CONFIRM_ANDROID, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$COIN_NUM$モバコインを消費し、\n所持枠を拡張します\n\n$BEFORE_NUM$ → $AFTER_NUM$\n拡張上限に達します\n上限を超える分は追加されません\nよろしいですか？"),

		new DialogCommonParam(
			COMMON_ID.SHOP_ITEM_LIMIT_CONFIRM_IOS, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$COIN_NUM$ＶＰコインを消費し、\n所持枠を拡張します\n\n$BEFORE_NUM$ → $AFTER_NUM$\n拡張上限に達します\n上限を超える分は追加されません\nよろしいですか？"),

		new DialogCommonParam(
			COMMON_ID.POINT_ITEM_TRADE_CONFIRM, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$POINT_NAME$×$POINT_NUM$を\n\n$ITEM_NAME$\n$ITEM_TEXT$\n\nに交換しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_LIMIT_TRADE_CONFIRM, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"$POINT_NAME$×$POINT_NUM$を消費し、\n所持枠を拡張します\n\n$BEFORE_NUM$ → $AFTER_NUM$\n\nよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$POINT_NAME$が足りないため\n交換する事ができません\n$POINT_NAME$はフェスティバル報酬や\nジョブ売却で入手できます"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_ITEM_TRADE_COMPLETE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$POINT_NAME$×$POINT_NUM$を\n$ITEM_NAME$に交換しました"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_LIMIT_TRADE_COMPLETE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$POINT_NAME$×$POINT_NUM$を\n$ITEM_NAME$に交換しました\n\n所持枠：$BEFORE_NUM$ → $AFTER_NUM$"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_MONEY_TRADE_COMPLETE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"$POINT_NAME$×$POINT_NUM$を\n$MONEY_NUM$マネーに交換しました"),
		
		new DialogCommonParam(
			COMMON_ID.POINT_TRADE_COUNT_OVER, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"アイテム交換回数が\n上限に達しているため\n交換することができません"),
		
		new DialogCommonParam(
			COMMON_ID.SHOP_BUY_COUNT_OVER, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"アイテム購入回数が\n上限に達しているため\n購入することができません"),

		new DialogCommonParam(
			COMMON_ID.MISSION_GET_REWARD, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"報酬を獲得しました。\nプレゼントボックスをご確認ください"),

		new DialogCommonParam(
			COMMON_ID.MISSION_ADD_LESSON, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"レッスンに新しい項目が追加されました"),

		new DialogCommonParam(
			COMMON_ID.GRADUATION_NEW_STUDENT, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"新しい生徒が選べるようになりました"),
		
		new DialogCommonParam(
			COMMON_ID.GRADUATION_NEW_GAME, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"以下を次の育成に引き継ぎます\n\nマネー：$MONEY$\n★3以上のスキルアイテム"),
		
		new DialogCommonParam(
			COMMON_ID.MAP_EQUIP_OVER,BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"装備品の所持上限を超えています\n\n装備画面へ移動し合成・売却を行いますか？\n\nショップで所持上限の拡張が可能です"),
		
		new DialogCommonParam(
			COMMON_ID.MAP_SKILLITEM_OVER, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"スキルの所持上限を超えています\n\nショップで所持上限の拡張が可能です"),
		
		new DialogCommonParam(
			COMMON_ID.MAP_JOB_OVER, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"ジョブの所持数上限を超えています\n\nジョブ画面で整理をして下さい\n\nショップで所持上限の拡張が可能です"),
		
		new DialogCommonParam(
			COMMON_ID.MUSUME_NAME_CHECK, BUTTON_YES, BUTTON_NONE, BUTTON_NO,
			"$MUSUME_NAME$でよろしいですか？"),
		
		new DialogCommonParam(
			COMMON_ID.CHECK_MERGE_EQUIP, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"装備を合成しますか？\n\n$CAUTION$\n獲得ＥＸＰ $EXP$\n必要マネー $MONEY$"),
		
		new DialogCommonParam(
			COMMON_ID.FES_NO_JOIN, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"条件を満たしていないため参加できません\n\n生徒を$GRADUATE_NUM$人卒業させると\nフェスに参加することが出来ます\n\nフェスではバザーで入手できる\n$ITEM_NAME$が必要になります"),
		
		new DialogCommonParam(
			COMMON_ID.GACHA_POINT_SHORTAGE, BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"ガチャポイントが足りないため\n購入する事ができません"),
		
		new DialogCommonParam(
			COMMON_ID.MUSUME_EQUIP_OUT, BUTTON_OK, BUTTON_NONE, BUTTON_CANCEL,
			"その装備は、$MUSUME_NAME$が装備中です\n\n$MUSUME_NAME$の装備を外しますか？"),
		
		new DialogCommonParam(
			COMMON_ID.SCHOOL_LEVELUP,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"学園レベルアップの特典として下記の\n報酬を獲得しました\n[ff3a76]$ITEM$"),
		
		new DialogCommonParam(
			COMMON_ID.OPEN_BAZAAR,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"バザーが解放されました\nバザーでは装備品ガチャのために必要なガチャポイントを入手することができます"),
		
		new DialogCommonParam(
			COMMON_ID.TUTORIAL_FINISH_BONUS,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"育成開始ボーナス！\n[ff3a76]$ITEM_NAME$×5\n[502900]をプレゼント！"),
		
		new DialogCommonParam(
			COMMON_ID.NAME_NG,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"この名前は使用できません"),
		
		new DialogCommonParam(
			COMMON_ID.NAME_LENGTH_OVER,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"名前は６文字以内で\n入力してください"),
		
		new DialogCommonParam(
			COMMON_ID.SNS_MAILER_ERROR,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"メールアプリが\nインストールされていません"),
		
		new DialogCommonParam(
			COMMON_ID.NO_FREESPACE,BUTTON_NONE, BUTTON_OK, BUTTON_NONE,
			"空き容量が不足しています"),
		
		new DialogCommonParam(
			COMMON_ID.DEBUG_SKIP_TUTORIAL,BUTTON_YES, BUTTON_NONE, BUTTON_NO,
			"[ff3a76]----- デバッグ用 -----[502900]\n\nチュートリアルをスキップしますか？"),

		new DialogCommonParam(
			COMMON_ID.COMMON_DEFAULT,  BUTTON_NONE, BUTTON_OK, BUTTON_NONE,  string.Empty)
	};
	
	/// <summary>
	/// One dialog definition: the id it answers to, the identifiers for the right, centre and left
	/// buttons, the message text, and a title.
	/// </summary>
	public class DialogCommonParam
	{
		public COMMON_ID	_cid;
		/// <summary>
		/// The right-hand slot is the first button argument. Confirm-style rows put OK, YES, BUY,
		/// ACCEPT or TO_SHOP here.
		/// </summary>
		public string		_buttonR;
		public string		_buttonC;
		/// <summary>
		/// The left-hand slot is the third button argument. Confirm-style rows put CANCEL, NO or
		/// GIVE_UP here.
		/// </summary>
		public string		_buttonL;
		public string		_message;
		/// <summary>
		/// No row in commonParam passes a title, so this field is "" for every table entry and for
		/// every object GetParam returns.
		/// </summary>
		public string		_title;

		/// <summary>
		/// The parameter order is right, centre, left, which is not left-to-right. Swapping
		/// arguments in a table row moves buttons between slots without any compile error, because
		/// all three are strings.
		/// </summary>
		public DialogCommonParam(COMMON_ID cid,  string buttonR, string buttonC, string buttonL, string message, string title = "")
		{	_cid		= cid;
			_buttonR	= buttonR;
			_buttonC	= buttonC;
			_buttonL	= buttonL;
			_message	= message;
			_title		= title;
		}
	}
	
	/// <summary>
	/// Enum values are numbered from 0 in declaration order, so MONEY_SHORTAGE is 0. That matters
	/// for _commonid, which holds MONEY_SHORTAGE until SetCommonParam is first called.
	/// </summary>
	public enum COMMON_ID
	{	MONEY_SHORTAGE						// お金が不足
	,	AP_SHORTAGE							// AP不足
	,	AP_ITEM_SHORTAGE					// AP回復薬を持ってない
	,	AP_ITEM_BUY							// AP回復薬を購入
	,	SHOP_ITEM_CHECK_BUY_ANDROID			// ショップで商品を買うか（Google=モバコイン）
	,	SHOP_ITEM_CHECK_BUY_IOS				//							（Apple=VPコイン）
	,	SHOP_ITEM_COMPLETE_BUY				// ショップで商品を買った
	,	SHOP_SLOT_CHECK_BUY_ANDROID			// ショップで所持枠を拡張するか（Google=モバコイン）
	,	SHOP_SLOT_CHECK_BUY_IOS				//							（Apple=VPコイン）
	,	SHOP_SLOT_COMPLETE_BUY				// ショップで所持枠を拡張した
	,	ITEM_CHECK_USE						// アイテムを使用するか
	,	ITEM_CHECK_USE_AND_TEXT				// アイテムを使用するか + 説明文
	,	ITEM_COMPLETE_USE					// アイテムを使用した
	,	ITEM_SHORTAGE						// アイテムが不足
	,	ITEM_FULL							// アイテムの所持数オーバー
	,	GACHA_RESULT_FULL					// ガチャの獲得したアイテムが所持数オーバー
	,	ITEM_NOT_HAVE						// アイテムを所持していない
	,	CAMPAIGNCODE_PRESENT_GET			// キャンペーンコードによる報酬受け取り成功
	,	CAMPAIGNCODE_INPUT_ERROR			// キャンペーンコードの入力が間違っている
	,	TAKEOVERCODE_SETTINGC_ONFIRM			// 引き継ぎコードの設定
	,	REALMONEY_SHORTAGE_ANDROID			// 有料通貨が不足し商品が購入できない（Google=モバコイン）
	,	REALMONEY_SHORTAGE_iOS				//									（Apple=VPコイン）
	,	DELETE_JOB							// ジョブを売却するか
	,	NETWORK_ERROR						// 通信エラー
	,	PRESENT_CHECK_RECIEVE_ALL			// プレゼントを全て受け取るか
	,	PRESENT_COMPLETE_RECIEVE_ALL		// プレゼントを全て受け取った
	,	PRESENT_COMPLETE_RECIEVE			// プレゼントを受け取った
	,	SEARCH_START						// 捜索に送り出した
	,	SEARCH_RETURN						// 捜索から帰還させるか
	,	SEARCH_RETURNED						// 捜索から帰還した
	,	EQUIP_CHECK_SELL					// 装備品を売却するか
	,	EQUIP_COMPLETE_SELL					// 装備品を売却した
	,	BATTLE_FEED_CONFIRM					// 大会でFeed送信するか
	,	BATTLE_FEED_RESULT					// 大会でFeed送信した
	,	FRIEND_CHECK_DELETE					// フレンド解除するか
	,	FRIEND_COMPLETE_DELETE				// フレンド解除した
	,	FRIEND_CHECK_ENTRY					// フレンド申請をするか
	,	FRIEND_COMPLETE_ENTRY				// フレンド申請をした
	,	USE_PUZZLE_ITEM						// じゃんけんパズルで宝箱を出すアイテムを使用するか
	,	PUZZLE_CONTINUE						// じゃんけんパズルでコンティニューするか
	,	PUZZLE_CONTINUE_NO_ITEM				// じゃんけんパズルでアイテムを持っていないのでコンティニューするか
	,	CONTINUE_ITEM_SHORTAGE				// じゃんけんパズルで持っていないアイテムを選択
	,	BATTLEEVENT_FEED_CONFIRM			// バトルイベントで応援要請を送りますか？？
	,	BATTLEEVENT_FEED_RESULT				// バトルイベントでFeed送信した
	,	BATTLEEVENT_GET_REWARD				// バトルイベント報酬受け取り成功
	,	BATTLEEVENT_HELPER_RESULT			// バトルイベントで応援した結果
	,	BATTLEEVENT_BUY_HELPER_CONFIRM		// バトルイベントで応援者購入する
	,	BATTLEEVENT_RECOMMEND_EDIT			// バトルイベントでおすすめ編成をセットした
	,	BATTLEEVENT_RECOMMEND_EQUIP			// バトルイベントでおすすめ装備をセットした
	,	BATTLEEVENT_RESET_EQUIP				// バトルイベントで装備を全て外すか
	,	TICKET_SHORTAGE						// バトルチケットが不足
	,	TICKET_LIMIT_OVER					// バトルチケットが所持上限いっぱい
	,	CHEER_TICKET_SHORTAGE				// 応援しつくしたから帰ってきてね
	,	GET_CHEER_REPLY_REWARD				// 自分のイベントツイートへの返信報酬
	,	GET_WIN_POINT_REWARD				// 勝利ポイント報酬獲得
	,	EM_SHORTAGE							// EMが足りない
	,	GET_AP_CAMPAIGN_REWARD				// ミッション/イベントでのAP保持時間報酬獲得
	,	FRIEND_CHECK_RECOMMEND				// おすすめプレイヤーからのフレンド申請
	,	BUILDING_LEVELUP					// 建物レベルアップ
	,	DEBUG_INPUT_ID_ERROR				// デバッグ用ID入力が不正
	,	MOBACOIN_SHORTAGE					// モバコインチャージ画面に飛ばすか
	,	CODE_INPUT							// 引き継ぎコードまたはキャンペーンコードの入力画面
	,	DIALOG_HELP							// ヘルプを表示
	,	DIALOG_SELL							// 売却ダイアログを表示
	,	DIALOG_PRESENT						// プレゼントアイコン用にダイアログを表示
	,	POINT_ITEM_LIMIT_OVER				// ポイント交換アイテムの所持上限に達している
	,	SHOP_ITEM_LIMIT_OVER				// ショップアイテムの所持上限に達している
	,	POINT_ITEM_LIMIT_CONFIRM			// 所持上限確認（ポイントの場合）
	,	SHOP_ITEM_LIMIT_CONFIRM_ANDROID		// 所持上限確認（コインの場合・Google=モバコイン）
	,	SHOP_ITEM_LIMIT_CONFIRM_IOS			// 所持上限確認（コインの場合・Apple=VPコイン）
	,	POINT_ITEM_TRADE_CONFIRM			// 交換確認
	,	POINT_LIMIT_TRADE_CONFIRM			// 所持上限拡張確認
	,	POINT_SHORTAGE						// ポイント不足
	,	POINT_ITEM_TRADE_COMPLETE			// 交換完了
	,	POINT_LIMIT_TRADE_COMPLETE			// 所持上限拡張完了
	,	POINT_MONEY_TRADE_COMPLETE			// マネーポイント交換完了
	,	POINT_TRADE_COUNT_OVER				// アイテム交換回数が上限に達している
	,	SHOP_BUY_COUNT_OVER					// アイテム購入回数が上限に達している
	,	MISSION_GET_REWARD					// ミッション達成
	,	MISSION_ADD_LESSON					// ミッション達成に伴いレッスン開放
	,	GRADUATION_NEW_STUDENT				// 卒業によりスカウト可能な生徒増加
	,	GRADUATION_NEW_GAME					// 卒業により周回が可能となる
	,	MAP_EQUIP_OVER						// 戦闘終了時に装備所持数上限を超えてしまう
	,	MAP_SKILLITEM_OVER					// 戦闘終了時にスキル所持数上限を超えてしまう
	,	MAP_JOB_OVER						// 戦闘終了時にジョブ所持数上限を超えてしまう
	,	MUSUME_NAME_CHECK					// 名前確認
	,	CHECK_MERGE_EQUIP					// 装備を合成するか
	,	FES_NO_JOIN							// フェスに参加できない
	,	GACHA_POINT_SHORTAGE				// ガチャポイント不足
	,	MUSUME_EQUIP_OUT					// 他の娘が着ている状態
	,	SCHOOL_LEVELUP						// 学園レベルアップ
	,	OPEN_BAZAAR							// バザー解放
	,	TUTORIAL_FINISH_BONUS				// チュートリアルを終わらせたボーナス
	,	NAME_NG								// ＮＧワード
	,	NAME_LENGTH_OVER					// 長すぎるぞ
	,	SNS_MAILER_ERROR					// SNSメールエラーが発生
	,	NO_FREESPACE						// 空き容量不足
	,	DEBUG_SKIP_TUTORIAL					// チュートリアルスキップするか
	,	COMMON_DEFAULT						// 共通で使うテキスト

	};

	/// <summary>
	/// The id for the next GetParam call. Because the default value is 0, calling GetParam before
	/// any SetCommonParam returns the MONEY_SHORTAGE row.
	/// </summary>
	public static COMMON_ID		_commonid;
	/// <summary>
	/// Replacement pairs for the next GetParam call. They stay in effect across calls until
	/// SetCommonParam replaces them.
	/// </summary>
	public static ReplaceTable[] _replacetbl;

	/// <summary>
	/// 置き換えテーブル
	/// </summary>
	 public class ReplaceTable
	{
		/// <summary>
		/// Must be neither null nor empty: string.Replace throws ArgumentNullException for a null
		/// search value and ArgumentException for an empty one, and that exception surfaces out of
		/// GetParam.
		/// </summary>
		public string	_old;
		/// <summary>
		/// A null value here makes string.Replace delete each match instead of throwing.
		/// </summary>
		public string	_new;
		
		public ReplaceTable( string oldmessage, string newmessage)
		{
			_old = oldmessage;
			_new = newmessage;
		}
	}

	/// <summary>
	/// テーブルにデータをセットする
	/// </summary>
	public static void SetCommonParam( COMMON_ID commonid , ReplaceTable[] tbls = null)
	{
		_commonid = commonid;
		// Because tbls defaults to null, a call without a table clears any pairs left over from
		// the previous dialog, so earlier substitutions cannot leak into the next message.
		_replacetbl = tbls;
	}

	/// <summary>
	/// COMMON_IDからパラメータを持ってくる
	/// </summary>
	public static DialogCommonParam GetParam()
	{
		// A linear scan over the whole table, with the length read once into max. The cost grows
		// with the number of rows but not with the number of calls.
		for(int i = 0 , max = commonParam.Length ; i < max ; i++)
		{
			// A strict equality test with no fallback: an id missing from the table skips every
			// row and reaches the return of null below.
			if( _commonid == commonParam[i]._cid)
			{
				// Substitution works on the row's template and returns a new string, since strings
				// are immutable. The template text in commonParam stays unchanged for later calls.
				string message = ReplaceMessage(commonParam[i]._message);
				// Builds a new object so a caller can change its fields without touching the
				// shared row. The title argument is left out, so the copy takes the constructor's
				// default of "".
				DialogCommonParam ret = new DialogCommonParam(commonParam[i]._cid , commonParam[i]._buttonR , commonParam[i]._buttonC , commonParam[i]._buttonL , message);
				return ret;
			}
		}
		// Reached both for an id that has no row and for any cast integer outside the enum;
		// callers receive null in either case.
		return null;
	}

	/// <summary>
	/// 置き換え文字列
	/// </summary>
	/// <param name="message">Message.</param>
	private static string ReplaceMessage( string message )
	{
		// With no table, placeholders such as "$ITEM_NAME$" reach the caller as literal text.
		if (_replacetbl == null) {
			return message;
		}
		
		string ret = message;
		// Pairs are applied in array order, each working on the result of the one before. For
		// example, with pairs ("$A$","$B$") then ("$B$","x"), the message "$A$" becomes "$B$" and
		// then "x". With the pairs reversed it ends as "$B$", because the earlier pair had nothing
		// to match. A null element in the array throws NullReferenceException.
		for (int i = _replacetbl.Length, j = 0; j < i; j++) {
			// Replace changes every occurrence, so one pair for "$ITEM_NAME$" fills both places it
			// appears in the PUZZLE_CONTINUE message.
			ret = ret.Replace (_replacetbl [j]._old, _replacetbl [j]._new);
		}
		return ret;
	}

	// 注意メッセージ
	public static string CAUTION_HIGH_GRADE     = "[ff3a76]★3以上の素材を選択しています\n"+"[502900]";
	/// <summary>
	/// Unlike CAUTION_HIGH_GRADE, this string and the next one add an extra newline before the
	/// closing marker, so an extra empty line follows the warning text.
	/// </summary>
	public static string CAUTION_LIMIT_BREAK    = "[ff3a76]限界突破済みの素材を選択しています\n"+"\n[502900]";
	public static string CAUTION_SAME_MATERIAL  = "[ff3a76]限界突破可能な素材を選択しています\n"+"\n[502900]";
	/// <summary>
	/// Plain text with no bracketed markers; it is unrelated to the NETWORK_ERROR row, whose
	/// message is only the "$ERRORMSG$" placeholder.
	/// </summary>
	public static string CAUTION_NETWORK_ERROR  = "通信エラー\n\n電波の状態が悪いため、情報を取得できません\n電波状況の良い所で再度お試し下さい";
	
	// その他の文字列
	public static string STRING_NUM_TIMES_J = "×";
}
