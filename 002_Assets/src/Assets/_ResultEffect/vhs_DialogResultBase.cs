/*
 * Plays a result screen as a timed series of presentation steps chosen by integer codes in
 * _effectList, which a subclass fills, along with the result values, before CreateScreen runs.
 * CreateScreen builds only the scene objects the listed steps need and picks the voice and balloon
 * text from the result board type. When an avatar object exists, it delays the base screen
 * creation until the avatar has loaded. OpenScreen fades the dialog in and then starts the series,
 * and from then on Update calls one step method per frame, chosen by _effectType. Each step method
 * runs numbered sub-steps and arms a vhs_Wait whose callback, OnWaitFinish, advances _effectStep
 * or, once _goNext is set, moves to the next list entry through SetEffect; while _isSkip is set,
 * each step jumps to its final state and advances in the same frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class vhs_DialogResultBase : vhs_DialogBase
{
	/// <summary>
	/// Child path of the slot parent that receives the item icons; InitGetItemObject shifts this
	/// parent sideways to center the icons it added.
	/// </summary>
	private const string _ITEM_SLOT = "Anchor/Panel_Item/";		//!< スロット名
	/// <summary>
	/// Prefix of each item icon's object name, followed by the list index as two digits, so index 3
	/// becomes "Item_03".
	/// </summary>
	private const string _ITEM_NAME = "Item_";					//!< アセット名
	private const int _MAX_ITEM_SLOT_NUM = 3;
	private const float _POS_START_FRAME_Y = 1200f;				//!< 画面外への移動座標
	/// <summary>
	/// Length in seconds of the slide that UpdateAvatarIn plays at sub-step 0.
	/// </summary>
	private const float _TIME_AVATAR_IN = 0.6f;					//!< 主人公・移動 時間
	private const int _STRESS_CAUTION_POINT = 30;				//!< ストレス警告 表示値
	
	/// <summary>
	/// Instantiated under Panel_Numbers once per count-up row. InitResultParamObject and
	/// InitAlignmentObject read vhs_ResultNumbers straight from each instance without adding one,
	/// so the prefab must carry that component.
	/// </summary>
	public UnityEngine.GameObject _prefabNumBlock;		//!< 結果演出の結果数値プレファブ
	public UnityEngine.GameObject _prefabItem;			//!< 結果獲得アイテムプレファブ

	public GameObject _avatarGo;			//!< アバターのゲームオブジェクト
	public GameObject _fukidashiGo;			//!< アバターの吹き出し
	public GameObject _fukidashiLabelGo;	//!< アバターの吹き出し(テキスト部分)

	/// <summary>
	/// Indexed by _typeMessage with one motion for each of the nine balloon message types, passed
	/// to SetAvatarMotion when the balloon opens; for example, _TYPE_MESSAGE_BATTLE_LOSE (8) gives
	/// "_failed2" and _TYPE_MESSAGE_TRAINING_PERFECT (2) gives "_happy".
	/// </summary>
	public static string[] _NAME_RESULT_MOTION = { "_failed2", "_glad", "_happy", "_happy", "_glad", "_failed2", "_happy", "_glad", "_failed2" };

	/// <summary>
	/// Indexed by _typeResultBoard from 0 to 12; entry 0 pairs with _TYPE_RESULT_BOARD_NONE, for
	/// which UpdateResultBoard shows no board at all. InitResultBoardObject passes the chosen name
	/// to the texture loader.
	/// </summary>
	public static string[] _NAME_RESULT_BOARD_SPRITE = {
		string.Empty,
		"font_perfectlesson",
		"font_lesson_success",
		"font_lesson_end",
		"font_bytegreatsuccess",
		"font_bytegreatsuccess_n",
		"font_bytegreatfalled",
		"font_princessbattlelose",
		"font_princessbattlewin",
		"font_princessbattle_perfect",
		"font_festivalbattlelose",
		"font_festivalbattlewin",
		"font_festivalbattle_perfect",
	};	//!< 結果ボードのイメージ名
	/// <summary>
	/// These size and position tables run in parallel with the sprite names, with 13 entries in the
	/// order of the _TYPE_RESULT_* constants, so a new board type needs an entry in each of them
	/// and in the voice and text lists in CreateScreen.
	/// </summary>
	public static float[] _RESULT_BOARD_SIZE_X = { 0f, 192f, 192f, 192f, 169f, 169f, 169f, 192f, 192f, 120f, 246f, 246f, 182f };	//!< 結果ボードの幅
	public static float[] _RESULT_BOARD_SIZE_Y = { 0f, 106f, 106f, 106f, 106f, 106f, 106f, 106f, 106f, 120f, 142f, 142f, 182f };	//!< 結果ボードの高さ
	/// <summary>
	/// Factor by which the board ends its animation: 640 × 0.34 = 217.6 wide by 580 × 0.34 = 197.2
	/// high.
	/// </summary>
	public static float _RESULT_BOARD_LAST_SCALE = 0.34f;	//!< 結果ボードの最終倍率
	/// <summary>
	/// Resting spot of the shrunken board: types 1 to 9 go to (-210, 270), and the festival types
	/// 10 to 12 go to (0, 80).
	/// </summary>
	public static float[] _RESULT_BOARD_POS_X = { 0f, -210f, -210f, -210f, -210f, -210f, -210f, -210f, -210f, -210f, 0f, 0f, 0f };	//!< 結果ボードの最終位置X
	public static float[] _RESULT_BOARD_POS_Y = { 0f, 270f, 270f, 270f, 270f, 270f, 270f, 270f, 270f, 270f, 80f, 80f, 80f };		//!< 結果ボードの最終位置Y
	/// <summary>
	/// Full-size board scale; UpdateResultBoard starts the board at twice this (1280 by 1160) and
	/// eases it down to this size before shrinking it to the final factor.
	/// </summary>
	public static Vector3 _RESTLT_BOARD_DEFAULT_SCALE = new Vector3(640f, 580f, 1f);	//!< 結果ボードの基本サイズ

	/// <summary>
	/// Pop scale given to a number while it counts up; OnUpdateCountUpEffect eases it back to 1
	/// once the target value shows.
	/// </summary>
	protected Vector3 _SCALE_COUNT_UP_NUM = new Vector3(1.5f, 1.5f, 1.5f);

	public const int	_PARAM_MAX						= 5;	//!< パラメータ値：限界値

	/// <summary>
	/// Effect codes are the values stored in _effectList and matched in Update. A code with no case
	/// in Update, _EFFECT_TYPE_NONE included, never calls SetEffect, so the series stops on it.
	/// </summary>
	public const int	_EFFECT_TYPE_NONE				= 0;	//!< 進行演出 処理内容
	public const int	_EFFECT_TYPE_RESULT_BOARD		= 1;	//!< 実行演出 処理内容:結果ボード
	public const int	_EFFECT_TYPE_COUNTUP_CLEARED_GEM= 2;	//!< 実行演出 処理内容:クリア数値更新
	public const int	_EFFECT_TYPE_COUNTUP_CLEAR_BONUS= 3;	//!< 実行演出 処理内容:クリア加算値更新
	public const int	_EFFECT_TYPE_COUNTUP_GEM_BONUS	= 4;	//!< 実行演出 処理内容:コンボ加算値更新
	public const int	_EFFECT_TYPE_COUNTUP_RESULT_PARAM= 5;	//!< 実行演出 処理内容:結果演出表示のパラメーター数値更新
	public const int	_EFFECT_TYPE_COUNTUP_POWER_UP_POINTS	= 8;	//!< 実行演出 処理内容:力の果実獲得数値更新
	public const int	_EFFECT_TYPE_COUNTUP_VICTORY_POINTS	= 9;	//!< 実行演出 処理内容:武道家ポイント獲得数値更新
	public const int	_EFFECT_TYPE_COUNTUP_MONEY		= 10;	//!< 実行演出 処理内容:所持金獲得数値更新
	public const int	_EFFECT_TYPE_COUNTUP_GACHA_POINT= 11;	//!< 実行演出 処理内容:ガチャポイント獲得数値更新
	public const int	_EFFECT_TYPE_ITEM_GET			= 12;	//!< 実行演出 処理内容:アイテム獲得演出
	public const int	_EFFECT_TYPE_AVATAR_MESSAGE		= 13;	//!< 実行演出 処理内容:吹き出しメッセージ
	public const int	_EFFECT_TYPE_UPDATE_PARAM		= 14;	//!< 実行演出 処理内容:パラメータ更新
	public const int	_EFFECT_TYPE_UPDATE_STRESS		= 15;	//!< 実行演出 処理内容:ストレス演出
	public const int	_EFFECT_TYPE_COMPLETE			= 16;	//!< 実行演出 処理内容:結果演出完了
	public const int _EFFECT_TYPE_COUNTUP_BUILDING_EXP = 17;	//!< 実行演出 処理内容:建物経験値獲得数値

	public const int _EFFECT_TYPE_COUNTUP_ALIGNMENT = 18	;	//!< 実行演出 処理内容:属性値獲得数値更新演出
	public const int _EFFECT_TYPE_SPECIAL_LESSON = 19;		//!< 実行演出 処理内容:特別レッスン
	public const int _EFFECT_TYPE_AVATAR_IN = 20;			//!< 実行演出 処理内容:レース・戦闘（出撃）

	public const int	_EFFECT_TYPE_COUNTUP_TOTAL_VICTORY_POINTS = 21;	//!< 実行演出 処理内容:プリンセス武道会ポイント獲得数値更新
	public const int	_EFFECT_TYPE_COUNTUP_EVENT_MONEY = 22;	//!< 実行演出 処理内容:イベント通貨獲得数値更新
	/// <summary>
	/// When this is the last list entry, the clamp in SetEffect parks the series here, and Update
	/// reaches this case every frame; end_flag limits FinishOpenScreen to the first time.
	/// </summary>
	public const int _EFFECT_TYPE_END				= 99;	//!< 実行演出 処理内容:最終処理

	/// <summary>
	/// Board types index the board tables and the voice and text lists in CreateScreen;
	/// UpdateResultBoard queues a jingle only for the three lesson types.
	/// </summary>
	public const int	_TYPE_RESULT_BOARD_NONE				= 0;	//!< 結果ボードの表示:none
	public const int	_TYPE_RESULT_BOARD_LESSON_PERFECT	= 1;	//!< 結果ボードの表示:レッスン・パーフェクト
	public const int	_TYPE_RESULT_BOARD_LESSON_SUCCESS	= 2;	//!< 結果ボードの表示:レッスン・成功
	public const int	_TYPE_RESULT_BOARD_LESSON_END		= 3;	//!< 結果ボードの表示:レッスン・終了
	public const int	_TYPE_RESULT_BOARD_ARBEIT_GREAT_SUCCESS		= 4;	//!< 結果ボードの表示:アルバイト・大成功
	public const int	_TYPE_RESULT_BOARD_ARBEIT_SUCCESS			= 5;	//!< 結果ボードの表示:アルバイト・成功
	public const int	_TYPE_RESULT_BOARD_ARBEIT_FAILED			= 6;	//!< 結果ボードの表示:アルバイト・失敗
	public const int	_TYPE_RESULT_SELECTION_LOSE			= 7;	//!< 結果ボードの表示:プリンセス武道会・敗北
	public const int	_TYPE_RESULT_SELECTION_WIN			= 8;	//!< 結果ボードの表示:プリンセス武道会・勝利
	public const int	_TYPE_RESULT_SELECTION_PERFECT_WIN	= 9;	//!< 結果ボードの表示:プリンセス武道会・パーフェクト
	public const int	_TYPE_RESULT_FESTIVAL_LOSE			= 10;	//!< 結果ボードの表示:プリンセスフェスティバル・敗北
	public const int	_TYPE_RESULT_FESTIVAL_WIN			= 11;	//!< 結果ボードの表示:プリンセスフェスティバル・勝利
	public const int	_TYPE_RESULT_FESTIVAL_PERFECT_WIN	= 12;	//!< 結果ボードの表示:プリンセスフェスティバル・パーフェクト

	/// <summary>
	/// Message types index _NAME_RESULT_MOTION, which maps each type to a motion.
	/// </summary>
	public const int	_TYPE_MESSAGE_TRAINING_NORMAL		= 0;	//!< 吹き出しの表示種別:レッスン・通常
	public const int	_TYPE_MESSAGE_TRAINING_SUCCESS		= 1;	//!< 吹き出しの表示種別:レッスン・成功
	public const int	_TYPE_MESSAGE_TRAINING_PERFECT		= 2;	//!< 吹き出しの表示種別:レッスン・パーフェクト
	public const int	_TYPE_MESSAGE_ALBEIT_BIG_SUCCESS	= 3;	//!< 吹き出しの表示種別:アルバイト・大成功
	public const int	_TYPE_MESSAGE_ALBEIT_SUCCESS		= 4;	//!< 吹き出しの表示種別:アルバイト・成功
	public const int	_TYPE_MESSAGE_ALBEIT_NORMAL			= 5;	//!< 吹き出しの表示種別:アルバイト・通常
	public const int	_TYPE_MESSAGE_BATTLE_PERFECT_WIN	= 6;	//!< 吹き出しの表示種別:戦闘・パーフェクト
	public const int	_TYPE_MESSAGE_BATTLE_WIN			= 7;	//!< 吹き出しの表示種別:戦闘・勝利
	public const int	_TYPE_MESSAGE_BATTLE_LOSE			= 8;	//!< 吹き出しの表示種別:戦闘・敗北

	/// <summary>
	/// Set when a step method starts a sub-step and cleared by OnWaitFinish when that sub-step's
	/// wait ends; while it is set, the step method returns at once, so each sub-step starts only
	/// once however many frames it lasts.
	/// </summary>
	protected bool	_isEffect;	//!< フレーム処理中
	/// <summary>
	/// Set by a step's last sub-step; the OnWaitFinish that follows calls SetEffect, which clears
	/// it again for the next effect.
	/// </summary>
	protected bool	_goNext;	//!< フレーム処理が終わったら次へ進める
	/// <summary>
	/// Index into _effectList. SetEffect increments it before reading the list, so starting from
	/// the default 0 the first effect played is _effectList[1].
	/// </summary>
	protected int	_currentEffect;	//!< 実行中の演出リスト位置

	/// <summary>
	/// Shared by UpdateResultBoard, which stores the full board scale here, and UpdateItemGet,
	/// which overwrites it with each icon's resting scale and uses it to reset icons when skipping
	/// mid-pop.
	/// </summary>
	protected Vector3 _baseScale = new Vector3(1, 1, 1);
	protected Vector3 _basePosition = new Vector3(1, 1, 1);
	/// <summary>
	/// Avatar root's resting local position, stored in CreateScreen before any tween moves it;
	/// UpdateAvatarIn slides the avatar back to it.
	/// </summary>
	protected Vector3 _avatarPosition = new Vector3(1, 1, 1);
	protected float _baseAlpha = 1f;

	protected vhs_Avatar _avatar;	//!< アバター
	protected GameObject _goResultBoard;		//!< 結果ボード

	protected GameObject _goLabelStress;	//!< ストレステキスト

	protected GameObject _goLabelLevelUp;	//!< レベルアップ文字

	protected GameObject _goPanelNumbers;	//!< 結果数値のパネル
	protected GameObject _goOkButton;		//!< OKボタン

	protected GameObject _goMoney;	//!< 所持金
	protected GameObject _goEventMoney;	//!< イベント通貨
	protected GameObject _goGachapoint;	//!< ガチャポイント

	protected GameObject _goClearedGemNum;		//!< クリア数値
	protected GameObject _goPowerUpPointsNum;	//!< 力の果実獲得
	protected GameObject _goVictoryPointsNum;	//!< 武道家ポイント獲得
	protected GameObject _goTotalVictoryPointsNum;	//!< プリンセス武道会ポイント獲得
	protected GameObject[] _goAlignmentNum;		//!< 属性
	protected GameObject _goSpecialLesson;		//!< 特別レッスン
	protected GameObject[] _goReusltParams;	//!< 結果パラメータ数値

	protected GameObject[] _goIcomImages;	//!< 獲得アイテム画像

	protected GameObject _goAbilityIcon;	//!< 修行アイコン
	protected GameObject _goAbilityIcon2;	//!< 修行アイコン2

	protected GameObject _goAbilityBonusMoneyBg;	//!< 修行ボーナス(所持金) 背景
	protected GameObject _goAbilityBonusMoneyText;	//!< 修行ボーナス(所持金) テキスト
	protected GameObject _goAbilityBonusMoneyNum;	//!< 修行ボーナス(所持金) 数値

	protected GameObject _goAbilityBonusPointBg;	//!< 修行ボーナス(ポイント) 背景
	protected GameObject _goAbilityBonusPointText;	//!< 修行ボーナス(ポイント) テキスト
	protected GameObject _goAbilityBonusPointNum;	//!< 修行ボーナス(ポイント) 数値

	protected vhs_ResultNumbers _clearedGemNum;		//!< クリア数値獲得表示
	protected vhs_ResultNumbers _powerUpPointsNum;	//!< 力の果実獲得表示
	protected vhs_ResultNumbers _victoryPointsNum;	//!< 武道家ポイント獲得表示
	protected vhs_ResultNumbers _totalVictoryPointsNum;	//!< プリンセス武道会ポイント獲得表示
	protected vhs_ResultNumbers[] _alignmentNum;	//!< 属性値
	protected vhs_ResultNumbers[] _resultParams;	//!< ステータス値獲得表示
	protected vhs_IconImage[] _items;				//!< 獲得アイテムアイコン

	/// <summary>
	/// Newest counter started by a count-up sub-step; each count-up adds a fresh vhs_Counter to the
	/// numbers panel, and Update calls Skip on this one every frame while _isSkip holds.
	/// </summary>
	protected vhs_Counter _counter;

	protected TweenAlpha _tweenAlpha;		//!< 演出用
	protected TweenScale _tweenScale;		//!< 演出用
	protected TweenPosition _tweenPosition;	//!< 演出用

	/// <summary>
	/// Lets the _EFFECT_TYPE_END case run FinishOpenScreen once, though Update keeps reaching that
	/// case every frame.
	/// </summary>
	private bool end_flag;

	/// <summary>
	/// Sound ids queued by step methods and count-up callbacks; Update plays each after the step
	/// dispatch and resets it to 0, the value meaning nothing queued, so at most one of each plays
	/// per frame.
	/// </summary>
	private int _seId;
	private int _jingleId;

	/// <summary>
	/// Amount actually added to the status money. InitMoneyObject clamps it so the total stays
	/// within the money item's max_possessions, while the display still counts up to the full
	/// _money.
	/// </summary>
	private int _updateMoney;
	/// <summary>
	/// While true, every step method applies its final state and moves on in the same frame;
	/// EffectComplete turns it off.
	/// </summary>
	protected bool _isSkip;		//!< レッスン結果演出のスキップ

	protected bool _isLevelUp;	//!< レベルアップフラグ
	protected bool _isSpecialLesson;	//!< 特別レッスンフラグ

	/// <summary>
	/// Effect code copied from _effectList by SetEffect and matched by the switch in Update.
	/// </summary>
	protected int _effectType;		//!< 進行演出の処理を実行する「効果: Enum」
	/// <summary>
	/// Sub-step within the current effect, reset to 0 by SetEffect and raised by OnWaitFinish. The
	/// count-up callbacks also read it to pick the row of the parameter and alignment lists they
	/// write to.
	/// </summary>
	protected int _effectStep;		//!< 進行演出のステップ進行
	
	protected int _numClearedGem;	//!< クリア数値獲得数値
	protected int _typeMessage;		//!< 吹き出しの表示種別
	protected int _stress;			//!< ストレス値
	protected int _money;			//!< 所持金
	protected int _gachapoint;		//!< ガチャポイント
	protected int _eventmoney;		//!< イベント通貨

	protected int _typeResultBoard;	//!< 結果ボードの表示

	protected int _numVictoryPoints;//!< 武道家ポイント獲得数値
	protected int _numTotalVictoryPoints;//!< プリンセス武道会ポイント獲得数値
	protected int _numPowerUpPoints;//!< 力の果実獲得数値

	/// <summary>
	/// These three lists feed the left, center and right number slots of the five parameter rows
	/// built by InitResultParamObject; row i shows entry i of each.
	/// </summary>
	protected int[] _clear_bonus_list = new int[_PARAM_MAX];	//!< ボーナス clear
	protected int[] _gem_bonus_list = new int[_PARAM_MAX];		//!< ボーナス gem
	protected int[] _param_list = new int[_PARAM_MAX];			//!< パラメータ結果

	/// <summary>
	/// Each entry's _id picks an icon pair (1001 or 1004) and the sign of _value picks the icon
	/// within it; the count-up shows only the magnitude.
	/// </summary>
	protected List<AlignmentData>	_alignment_list = new List<AlignmentData>();//!< 属性値結果
	/// <summary>
	/// Ids of the items won; an id of 0 marks an empty entry that InitGetItemObject skips.
	/// </summary>
	protected int[] _item_id_list;			//!< 獲得アイテムID退避用
	/// <summary>
	/// Icon ids read from each item's static data in InitGetItemObject and applied to the icons
	/// during UpdateItemGet.
	/// </summary>
	protected int[] _item_icon_id_list;		//!< 獲得アイテムアイコンID退避用
	/// <summary>
	/// Must be set before CreateScreen, which walks it to build objects; its order is the play
	/// order of the effects.
	/// </summary>
	protected int[] _effectList;			//!< 進行演出の処理を実行リスト

	protected string _title;	//!< 結果ボード上部タイトル
	protected string _buildingName = string.Empty;	//!< 建物名
	protected BuildingData _buildingData;
	protected int _buildingExp = 0;
	protected string _abilityIconName = string.Empty;	//!< 修行
	protected string _abilityIconName2 = string.Empty;	//!< 修行2
	protected int _abilityBonusMoney = 0;	//!< 修行値
	protected int _abilityBonusPoint = 0;	//!< 修行値

	/// <summary>
	/// Voice key chosen in CreateScreen from the board type and played each time UpdateFukidashi
	/// opens the balloon.
	/// </summary>
	protected string _voice = string.Empty;

	/// <summary>
	/// Balloon text chosen in CreateScreen from the board type, using the same index as the voice.
	/// </summary>
	private string _textMessage = string.Empty;

	/// <summary>
	/// When true, CreateScreen takes the character from the party leader and the avatar parts from
	/// the official battle data instead of the player's own.
	/// </summary>
	protected bool _isFestival = false;

	/// <summary>
	/// Builds the scene objects for the listed effects and starts the avatar load. _effectList,
	/// _typeResultBoard and the result values must already be set, since the loop and the 13-entry
	/// lookup lists read them directly and an index outside 0 to 12 throws. With an avatar,
	/// base.CreateScreen waits for OnDownloadedAvatar; without one, it runs at the end of this
	/// method.
	/// </summary>
	public override void CreateScreen(System.Action<string> listener = null)
	{
		end_flag = false;

		_seId = 0;
		_jingleId = 0;
		
		// Restores normal time scale so the tweens and waits that follow run at real speed.
		Time.timeScale = 1.0f;
		this._listener = listener;
		
		// Removes the shared status board, back button and bottom menu while the result plays;
		// CloseScreen restarts the status auto update.
		vhs_Controller.root.mainStatus.RemoveBoard();
		vhs_Controller.root.screenController.RemoveBackButton();	//戻るボタン
		vhs_Controller.root.screenController.RemoveMainMenu();		//下部メインメニュー
		
		if(_fukidashiGo != null) {
			_fukidashiGo.SetActive(false);
		}

		if(_fukidashiLabelGo != null) {
			_fukidashiLabelGo.SetActive(false);
		}

		if(transform.Find("Anchor/Panel_Label/Label_Title") != null)
		{
			transform.Find("Anchor/Panel_Label/Label_Title").gameObject.GetComponent<UILabel>().text	= _title;
		}

		// All count-up rows are added as children of this panel, and every vhs_Counter is attached
		// to it.
		_goPanelNumbers = transform.Find("Anchor/Panel_Numbers").gameObject;

		_goOkButton = transform.Find("Anchor/Common_Button/Button_Ok").gameObject;
		// Hidden until EffectComplete shows it at the end of the series.
		_goOkButton.SetActive(false);

		// Only effects that need scene objects have an init here. The clear bonus and gem bonus
		// count-ups reuse the rows built for _EFFECT_TYPE_COUNTUP_RESULT_PARAM, so that code must
		// also be in the list whenever either bonus code is.
		for(int i = 0; i < _effectList.Length; i++) {

			switch(_effectList[i]) {
				case _EFFECT_TYPE_RESULT_BOARD:
					InitResultBoardObject();
					break;
				case _EFFECT_TYPE_COUNTUP_MONEY:
					InitMoneyObject();
					break;
				case _EFFECT_TYPE_COUNTUP_EVENT_MONEY:
					InitEventMoneyObject();
					break;
				case _EFFECT_TYPE_COUNTUP_GACHA_POINT:
					InitGachaPointObject();
					break;
				case _EFFECT_TYPE_ITEM_GET:
					InitGetItemObject();
					break;
				case _EFFECT_TYPE_COUNTUP_CLEARED_GEM:
					InitClearedGemObject();
					break;
				case _EFFECT_TYPE_COUNTUP_RESULT_PARAM:
					InitResultParamObject();
					break;
				case _EFFECT_TYPE_COUNTUP_ALIGNMENT:
					InitAlignmentObject();
					break;
				case _EFFECT_TYPE_UPDATE_STRESS:
					InitStressObject();
					break;
				case _EFFECT_TYPE_COUNTUP_POWER_UP_POINTS:
					InitPowerUpPointsObject();
					break;
				case _EFFECT_TYPE_COUNTUP_VICTORY_POINTS:
					InitVictoryPointsObject();
					break;
				case _EFFECT_TYPE_COUNTUP_BUILDING_EXP:
					InitBuildingExpObject();
					break;
				case _EFFECT_TYPE_SPECIAL_LESSON:
					InitSpecialLesson();
					break;
				case _EFFECT_TYPE_COUNTUP_TOTAL_VICTORY_POINTS:
					InitTotalVictoryPointsObject();
					break;
			}
		}

		// The two ability icons are set up whenever their names are non-empty, independent of the
		// effect list.
		if(_abilityIconName != string.Empty)
		{
			InitAbilityIcon();
		}

		if(_abilityIconName2 != string.Empty)
		{
			InitAbilityIcon2();
		}
		_voice = string.Empty;

		// Character whose voice and balloon text are used; a festival result swaps in the party
		// leader's id.
		int girl_id = vhs_DataPool.root.GetMusumeBaseID();
		if( _isFestival )
		{
			musume_t leader = vhs_DataPool.root.GetLeader();
			girl_id = leader.girl_id;
		}
		staticdata.character data = vhs_DataPool.root.GetCharacterDataFromID( girl_id );
		// Voice keys ordered to match the _TYPE_RESULT_* values. Lesson and part-time run from
		// large at the best result down to small, while exam and festival run from small at a loss
		// up to large; for example, _TYPE_RESULT_SELECTION_WIN (8) selects exam_result_normal.
		string[] c_list = {
			string.Empty,
			data.lesson_result_large,
			data.lesson_result_normal,
			data.lesson_result_small,
			data.parttime_result_large,
			data.parttime_result_normal,
			data.parttime_result_small,
			data.exam_result_small,
			data.exam_result_normal,
			data.exam_result_large,
			data.festival_result_small,
			data.festival_result_normal,
			data.festival_result_large,
		};

		_voice				= c_list[_typeResultBoard];

		//吹き出しメッセージ
		_textMessage = string.Empty;
		// Balloon texts, ordered like the voice list above and chosen by the same board type.
		string[] c_list2 = {
			string.Empty,
			data.lesson_result_large_text,
			data.lesson_result_normal_text,
			data.lesson_result_small_text,
			data.parttime_result_large_text,
			data.parttime_result_normal_text,
			data.parttime_result_small_text,
			data.exam_result_small_text,
			data.exam_result_normal_text,
			data.exam_result_large_text,
			data.festival_result_small_text,
			data.festival_result_normal_text,
			data.festival_result_large_text,
		};
		_textMessage = c_list2[_typeResultBoard];

		// アバター
		if(_avatarGo != null) {

			// The avatar is built on a new child under the "Avatar" node, leaving the prefab's own
			// node untouched.
			GameObject goAvatar	= _avatarGo.transform.Find("Avatar").gameObject;

			GameObject goSummary = NGUITools.AddChild(goAvatar);
			_avatar = goSummary.AddComponent<vhs_Avatar>();
			// Stored before any tween runs so UpdateAvatarIn has a fixed spot to slide back to.
			_avatarPosition = _avatarGo.transform.localPosition;

			string[] parts = vhs_DataPool.root.GetMyAvatarParts();
			if( _isFestival )
			{
				// プリンセスフェスティバルの場合、メインキャラが違う
				parts = vhs_DataBattleOfficial.root.resultminichara;
			}
			
			// Starts loading with OnDownloadedAvatar as the completion callback, which finishes
			// the screen creation; the avatar is then hidden, so it loads now but first appears
			// when UpdateAvatarIn makes it visible.
			_avatar.Initialize( string.Empty, parts,
							   new System.Action<string>(OnDownloadedAvatar),
							   true
							   );

			// for predownload
			_avatar.SetVisible(false);

		} else {

			// There is no avatar to wait for, so the base creation runs right away.
			base.CreateScreen(null);
		}
	}

	/// <summary>
	/// Completion callback of the avatar load; the result string is ignored, and the base screen is
	/// created either way.
	/// </summary>
	private void OnDownloadedAvatar( string result )
	{
		base.CreateScreen(null);
	}

	/// <summary>
	/// Fades each _targetgo entry from alpha 0 to 1 over 0.1 s, stopping at the first null entry.
	/// Only the first entry's tween gets the finish handler, which starts the effect series and
	/// then reports the opened screen to the dialog controller.
	/// </summary>
	public override void OpenScreen()
	{
		if(_targetgo == null) {
			Debug.Log("vhs_DialogResultBase.OpenScreen( _targetgo == null )");
			return;
		}

		bool calledFirst = false;
		for(int index = 0; index < _targetgo.Length; index++) {
			if(_targetgo[index] == null) {
				break;
			}

			// 画面表示前に透明にして非表示にしておく
			TweenAlpha.Begin(_targetgo[index], 0.000f, 0.000f);
			
			// alpha
			TweenAlpha ta_t = TweenAlpha.Begin(_targetgo[index], 0.100f, 1f);

			// 表示 1回限り
			if(calledFirst == false) {
				calledFirst = true;

				// 処理終了時に呼ばれる関数を登録しておく
				ta_t.onFinished = (UITweener t) => {

					// Starts the series before the controller hears that the screen is open.
					FinishFrameIn();

					this.OnOpenScreen();
				};
			}
		}
	}
	protected override void OnOpenScreen()
	{
		vhs_Controller.root.dialogController.OnOpenScreen(this.gameObject);
	}
	

	/// <summary>
	/// フレームイン処理が終了した際に呼ばれる
	/// </summary>
	private void FinishFrameIn()
	{
		// Until this first call sets _effectType, it stays at its default _EFFECT_TYPE_NONE and
		// Update runs no step.
		SetEffect();
	}

	
	public override void CloseScreen()
	{
		// Restarts the status bar's auto update, which was paused when CreateScreen removed the
		// status board, before the base close.
		vhs_Controller.root.mainStatus.StartAutoUpdate( 1f );
		
		base.OnCloseScreen();
	}

	/// <summary>
	/// 吹き出しを更新する
	/// </summary>
	/// <param name="pose">表情名.</param>
	/// <param name="text">表示テキスト.</param>
	protected void UpdateFukidashi(string pose, string text)
	{
		// Without a balloon object this returns early and also skips the motion and voice. Each
		// call adds another vhs_TypewriterEffect to the label, which is why UpdateMessage's skip
		// path checks _isEffect before calling it.
		if(_fukidashiGo == null) {
			return;
		}

		SetAvatarMotion(pose);

		_fukidashiGo.SetActive(true);
		_fukidashiLabelGo.SetActive(true);

		GameObject goLabel = _fukidashiLabelGo.gameObject;
		vhs_TypewriterEffect effect = goLabel.AddComponent<vhs_TypewriterEffect>();
		effect.SetMessage(text);
		vhs_Controller.root.soundController.PlayVoice(_voice);	//ボイス
	}

	/// <summary>
	/// アバターの表情を設定
	/// </summary>
	/// <param name="pose">表情名</param>
	protected void SetAvatarMotion(string pose) {

		// An empty pose keeps the avatar's current motion.
		if(pose == string.Empty)
			return;

		_avatar.GotoAndPlay(pose);
	}

	#region OBJECT

	/// <summary>演出 結果表示 オブジェクトを配置</summary>
	private void InitResultBoardObject()
	{
		// The board is found here and kept hidden until UpdateResultBoard activates it; its
		// texture name comes from the sprite table by board type.
		_goResultBoard	= transform.Find("Anchor/Panel_Board/Result_Board").gameObject;	//< 結果ボード

		// イメージセット、表示
		string sprite_name = _NAME_RESULT_BOARD_SPRITE[_typeResultBoard];
		UITexture texture = _goResultBoard.GetComponent<UITexture>();
		texture.mainTexture	= VGDownloader.DownloadManager.GetTextureLoader()(sprite_name,string.Empty);

		_goResultBoard.SetActive(false);
	}

	/// <summary>演出 所持金 オブジェクトを配置</summary>
	private void InitMoneyObject()
	{
		transform.Find("Anchor/Panel_Window/Background_Coin").gameObject.SetActive(true);

		_goMoney = transform.Find("Anchor/Panel_Numbers/Numbers_Money").gameObject;

		// Clamp example: holding 9,500 with a gain of 1,000 and a cap of 10,000, the sum is over
		// the cap, so _updateMoney becomes 10,000 − 9,500 = 500.
		_updateMoney = _money;
		int now_money = vhs_Controller.root.mainStatus.GetMoney();
		staticdata.item sdItem = vhs_DataPool.root.GetSDItemID(999);// id:999 所持金
		int max = sdItem.max_possessions;
		if(max < now_money + _updateMoney) {
			_updateMoney = max - now_money;
		}
	}

	/// <summary>演出 イベント通貨 オブジェクトを配置</summary>
	private void InitEventMoneyObject()
	{
		transform.Find("Anchor/Panel_Window/Background_EventMoney").gameObject.SetActive(true);

		_goEventMoney = transform.Find("Anchor/Panel_Numbers/Numbers_Em").gameObject;

	}
	
	/// <summary>演出 ガチャポイント オブジェクトを配置</summary>
	private void InitGachaPointObject()
	{
		transform.Find("Anchor/Panel_Window/Background_Gachapoint").gameObject.SetActive(true);

		// Uses the same Numbers_Money object as _goMoney, so the gacha point count-up writes into
		// that number display.
		_goGachapoint = transform.Find("Anchor/Panel_Numbers/Numbers_Money").gameObject;

	}


	/// <summary>演出 クリア数値 オブジェクトを配置</summary>
	private void InitClearedGemObject()
	{
		// Each single-number row takes its Y from a marker object under Panel_Numbers and sits at
		// X 0.
		GameObject goPos = transform.Find("Anchor/Panel_Numbers/Pos_ClearedGem").gameObject;
		float posY = goPos.transform.localPosition.y;

		_goClearedGemNum = NGUITools.AddChild(_goPanelNumbers, _prefabNumBlock);
		_clearedGemNum = _goClearedGemNum.AddComponent<vhs_ResultNumbers>();
		_goClearedGemNum.transform.localPosition = new Vector3(0, posY, 0);
		// Reads the component back so the field holds the one GetComponent returns, then sets all
		// three slots to 0.
		_clearedGemNum = _goClearedGemNum.GetComponent<vhs_ResultNumbers>();
		_clearedGemNum.Initialize(0,0,0);
	}

	/// <summary>演出 力の果実 オブジェクトを配置</summary>
	private void InitPowerUpPointsObject()
	{
		GameObject goPos = transform.Find("Anchor/Panel_Numbers/Pos_PowerUpPoints").gameObject;
		float posY = goPos.transform.localPosition.y;

		_goPowerUpPointsNum = NGUITools.AddChild(_goPanelNumbers, _prefabNumBlock);
		_powerUpPointsNum = _goPowerUpPointsNum.AddComponent<vhs_ResultNumbers>();
		_goPowerUpPointsNum.transform.localPosition = new Vector3(0, posY, 0);
		_powerUpPointsNum = _goPowerUpPointsNum.GetComponent<vhs_ResultNumbers>();
		_powerUpPointsNum.Initialize(0,0,0);
	}

	/// <summary>演出 武道家ポイント オブジェクトを配置</summary>
	private void InitVictoryPointsObject()
	{
		GameObject goPos = transform.Find("Anchor/Panel_Numbers/Pos_VictoryPoints").gameObject;
		float posY = goPos.transform.localPosition.y;

		_goVictoryPointsNum = NGUITools.AddChild(_goPanelNumbers, _prefabNumBlock);
		_victoryPointsNum = _goVictoryPointsNum.AddComponent<vhs_ResultNumbers>();
		_goVictoryPointsNum.transform.localPosition = new Vector3(0, posY, 0);
		_victoryPointsNum = _goVictoryPointsNum.GetComponent<vhs_ResultNumbers>();
		_victoryPointsNum.Initialize(0,0,0);
	}

	/// <summary>
	/// Same row setup as the victory point row, placed at the Pos_TotalVictoryPoints marker.
	/// </summary>
	private void InitTotalVictoryPointsObject()
	{
		GameObject goPos = transform.Find("Anchor/Panel_Numbers/Pos_TotalVictoryPoints").gameObject;
		float posY = goPos.transform.localPosition.y;
		
		_goTotalVictoryPointsNum = NGUITools.AddChild(_goPanelNumbers, _prefabNumBlock);
		_totalVictoryPointsNum = _goTotalVictoryPointsNum.AddComponent<vhs_ResultNumbers>();
		_goTotalVictoryPointsNum.transform.localPosition = new Vector3(0, posY, 0);
		_totalVictoryPointsNum = _goTotalVictoryPointsNum.GetComponent<vhs_ResultNumbers>();
		_totalVictoryPointsNum.Initialize(0,0,0);
	}

	
	/// <summary>演出 パラメータ更新 オブジェクトを配置</summary>
	private void InitResultParamObject()
	{
		// Five rows (_PARAM_MAX) shared by the clear bonus, gem bonus and parameter count-ups,
		// which write the left, center and right slot of each row.
		_goReusltParams = new GameObject[_PARAM_MAX];
		_resultParams = new vhs_ResultNumbers[_PARAM_MAX];

		GameObject goPos = transform.Find("Anchor/Panel_Numbers/Pos_Params").gameObject;
		float posY = goPos.transform.localPosition.y;

		// Rows step down from the marker by 48: row i sits at posY − 48·i, so row 4 is 192 below
		// it. The literal 5 equals _PARAM_MAX, and both must agree with the arrays above.
		for(int i = 0; i < 5; i++) {
			_goReusltParams[i] = NGUITools.AddChild(_goPanelNumbers, _prefabNumBlock);
			_goReusltParams[i].transform.localPosition = new Vector3(0, posY+(-48*i), 0);
			// Reads the prefab's component without adding one, unlike the single-number rows.
			_resultParams[i] = _goReusltParams[i].GetComponent<vhs_ResultNumbers>();
			_resultParams[i].Initialize(0,0,0);
		}
	}


	/// <summary>演出 属性 オブジェクトを配置</summary>
	private void InitAlignmentObject()
	{
		// With no alignment results, the background is hidden and no rows are built;
		// CountUpAlignment advances on the same empty check.
		int max = _alignment_list.Count;
		if(max == 0) {
			transform.Find("Anchor/Panel_Window/Background_Alignment").gameObject.SetActive(false);
			return;
		}

		// オブジェクト作成
		GameObject goPos = transform.Find("Anchor/Panel_Numbers/Pos_Alignment").gameObject;
		float posY = goPos.transform.localPosition.y;

		_goAlignmentNum = new GameObject[max];
		_alignmentNum = new vhs_ResultNumbers[max];
		// One number row per alignment entry, spaced 48 apart like the parameter rows.
		for(int i = 0; i < max; i++) {

			_goAlignmentNum[i] = NGUITools.AddChild(_goPanelNumbers, _prefabNumBlock);
			_goAlignmentNum[i].transform.localPosition = new Vector3(0, posY + (-48 * i), 0);
			_alignmentNum[i] = _goAlignmentNum[i].GetComponent<vhs_ResultNumbers>();
			_alignmentNum[i].Initialize(0,0,0);
		}

		// 属性アイコン
		GameObject[] icons = new GameObject[max];
		for(int i = 0; i < max; i++) {

			string name_sprite = string.Empty;

			// 武道家ルート
			int id = _alignment_list[i]._id;
			int value = _alignment_list[i]._value;
			// Only ids 1001 and 1004 are mapped to icons. A negative value picks the second icon
			// of the pair, and zero or a positive value picks the first.
			if(id == 1001) {
				name_sprite = "Sprite_Sun";//陽
				if(value < 0) {
					name_sprite = "Sprite_Moon";//太陰
				}
			}

			// 十字軍ルート
			if(id == 1004) {
				name_sprite = "Sprite_Tomboy";//おてんば
				if(value < 0) {
					name_sprite = "Sprite_Ladylike";//淑女
				}
			}

			icons[i]	= transform.Find("Anchor/Panel_Window/Background_Alignment/"+name_sprite).gameObject;
			icons[i].SetActive(true);

 			// 位置設定
			Vector3 p = icons[i].transform.localPosition;
			// Each icon is moved down 48·i from its own current position so it lines up with
			// number row i.
			icons[i].transform.localPosition = new Vector3(p.x,p.y-48*i,p.z);
		}

	}

	/// <summary>演出 ストレス オブジェクトを配置</summary>
	private void InitStressObject()
	{
		_goLabelStress	= transform.Find("Anchor/Panel_Label/Label_Stress").gameObject;

		// Substitutes the current stress value for the $stress$ placeholder already in the label
		// text, then fades the label to alpha 0.01 at once until UpdateStress fades it in.
		string labelText	= _goLabelStress.GetComponent<UILabel>().text;
		labelText = labelText.Replace("$stress$",_stress.ToString());
		_goLabelStress.GetComponent<UILabel>().text	= labelText;

		TweenAlpha.Begin(_goLabelStress, 0f, 0.01f) ;
	}

	/// <summary>演出 建物経験値獲得 オブジェクトを配置</summary>
	private void InitBuildingExpObject()
	{
		_goLabelLevelUp	= transform.Find("Anchor/Panel_Label/Label_LevelUp").gameObject;
		TweenAlpha.Begin(_goLabelLevelUp, 0f, 0.01f) ;
	}

	/// <summary>演出 特別レッスン オブジェクトを配置</summary>
	private void InitSpecialLesson()
	{
		// イメージ表示
		_goSpecialLesson	= transform.Find("Anchor/Panel_Board/Special_Lesson").gameObject;
		_goSpecialLesson.SetActive(false);
	}

	private void InitGetItemObject()
	{
		// Builds nothing when there are no item ids; UpdateItemGet makes the same check before
		// animating.
		if(_item_id_list == null || _item_id_list.Length == 0) {
			return;
		}

		GameObject goSlot = transform.Find(_ITEM_SLOT).gameObject;

		int length = _item_id_list.Length;
		int itemCount = 0;
		_items = new vhs_IconImage[length];
		_goIcomImages = new GameObject[length];
		_item_icon_id_list = new int[length];

		// Slots whose id is 0 or has no static item data stay null in _items and _goIcomImages,
		// yet UpdateItemGet still spends a pair of sub-steps on each of them.
		for(int i = 0; i < length; i++) {

			int id = _item_id_list[i];
			if(id == 0) {
				continue;
			}

			staticdata.item sdItem = vhs_DataPool.root.GetSDItemID(id);
			if(sdItem == null) {
				continue;
			}

			itemCount++;

			GameObject go = NGUITools.AddChild( goSlot, _prefabItem );
			NGUITools.SetLayer( go, goSlot.layer );
			// Names use the list index, not the count of valid items, so gaps in the list leave
			// gaps in the names.
			go.name = _ITEM_NAME + i.ToString("D2");

			_items[i] = go.GetComponent<vhs_IconImage>();
			_items[i].Initialize(vhs_IconImage.TYPE.ITEM);
			_items[i].SetImage(_item_icon_id_list[i],0);
			_items[i].ReleaseImage();	//イメージ解放
			_items[i].SetButtonDisabled();

			_item_icon_id_list[i] = sdItem.itemicon;
			_goIcomImages[i] = go;
		}


		Vector3 defP = goSlot.transform.localPosition;// x,y,0
		// Shifts the slot parent left by 60 per valid item beyond the first; with 3 valid items it
		// moves 120 left.
		Vector3 pos = new Vector3(defP.x - ((itemCount-1) * 60), defP.y, defP.z);
		goSlot.transform.localPosition = pos;
	}

	
	/// <summary>演出 修行アイコン オブジェクトを配置</summary>
	private void InitAbilityIcon()
	{
		// The texture name is "icon_ability_" followed by _abilityIconName; the money bonus
		// background, text and number appear only when _abilityBonusMoney is non-zero.
		_goAbilityIcon = transform.Find("Anchor/Panel_Icon/Ability_Icon").gameObject;

		// 表示
		string sprite_name = "icon_ability_" + _abilityIconName;
		UITexture texture = _goAbilityIcon.GetComponent<UITexture>();
		texture.mainTexture	= VGDownloader.DownloadManager.GetTextureLoader()(sprite_name,string.Empty);

		_goAbilityIcon.SetActive(true);

		// 修行のプーラス表示
		if(_abilityBonusMoney != 0) {
			_goAbilityBonusMoneyBg   = transform.Find("Anchor/Panel_Window/Background_AbilityBonusMoney").gameObject;
			_goAbilityBonusMoneyText = transform.Find("Anchor/Panel_Label/Label_AbilityBonusMoneyText").gameObject;
			_goAbilityBonusMoneyNum  = transform.Find("Anchor/Panel_Label/Label_AbilityBonusMoneyNum").gameObject;

			_goAbilityBonusMoneyBg.SetActive(true);
			_goAbilityBonusMoneyText.SetActive(true);

			UILabel label = _goAbilityBonusMoneyNum.GetComponent<UILabel>();
			// A char plus a string concatenates, so a bonus of 120 shows as "+120"; a negative
			// bonus would show as "+-120".
			label.text = '+' + _abilityBonusMoney.ToString();
			
			_goAbilityBonusMoneyNum.SetActive(true);

		}
	}

	/// <summary>演出 修行アイコン2 オブジェクトを配置</summary>
	private void InitAbilityIcon2()
	{
		// Same steps as InitAbilityIcon, using the second name, the Ability_Icon2 node and
		// _abilityBonusPoint.
		_goAbilityIcon2 = transform.Find("Anchor/Panel_Icon/Ability_Icon2").gameObject;

		// 表示
		string sprite_name = "icon_ability_" + _abilityIconName2;
		UITexture texture = _goAbilityIcon2.GetComponent<UITexture>();
		texture.mainTexture	= VGDownloader.DownloadManager.GetTextureLoader()(sprite_name,string.Empty);

		_goAbilityIcon2.SetActive(true);

		// 修行のプーラス表示
		if(_abilityBonusPoint != 0) {
			_goAbilityBonusPointBg   = transform.Find("Anchor/Panel_Window/Background_AbilityBonusPoint").gameObject;
			_goAbilityBonusPointText = transform.Find("Anchor/Panel_Label/Label_AbilityBonusPointText").gameObject;
			_goAbilityBonusPointNum  = transform.Find("Anchor/Panel_Label/Label_AbilityBonusPointNum").gameObject;

			_goAbilityBonusPointBg.SetActive(true);
			_goAbilityBonusPointText.SetActive(true);

			UILabel label = _goAbilityBonusPointNum.GetComponent<UILabel>();
			label.text = '+' + _abilityBonusPoint.ToString();
			
			_goAbilityBonusPointNum.SetActive(true);
		}
	}


	#endregion OBJECT

	/// <summary>アップデート</summary>
	public void Update()
	{

		// スキップ操作を受付
		if(_isSkip && _counter != null) {
			// Runs before the step dispatch, on the newest counter only, each frame while
			// skipping.
			Debug.Log("_counter.Skip()");
			_counter.Skip();
		}

		// Exactly one step method runs per frame; codes without a case here leave the series idle.
		switch( _effectType )	{
			
			case _EFFECT_TYPE_NONE:				break;
			case _EFFECT_TYPE_RESULT_BOARD:		UpdateResultBoard();						break;	// 結果ボード
			case _EFFECT_TYPE_COUNTUP_RESULT_PARAM:		CountUpResultParam();				break;	// ステータス獲得数値更新
			case _EFFECT_TYPE_COUNTUP_MONEY:		CountUpMoney();							break;	// 所持金獲得数値更新
			case _EFFECT_TYPE_COUNTUP_EVENT_MONEY:		CountUpEventMoney();							break;	// イベント通貨獲得数値更新
			case _EFFECT_TYPE_COUNTUP_GACHA_POINT:		CountUpGachaPoint();							break;	// ガチャポイント獲得数値更新
			case _EFFECT_TYPE_ITEM_GET:			UpdateItemGet();							break;	// 結果獲得アイテム
			case _EFFECT_TYPE_UPDATE_PARAM:		UpdateParam();								break;	// パラメータ
			case _EFFECT_TYPE_UPDATE_STRESS:	UpdateStress();								break;	// ストレス
			case _EFFECT_TYPE_COMPLETE:			EffectComplete();							break;	// 処理終了
			// The final list entry lands here every frame once SetEffect's clamp holds the index
			// at the end.
			case _EFFECT_TYPE_END:												if(end_flag == false) { end_flag = true; FinishOpenScreen(); }	break;

			case _EFFECT_TYPE_COUNTUP_CLEARED_GEM:			CountUpClearedGem();						break;	// クリア数値獲得表示
			case _EFFECT_TYPE_COUNTUP_CLEAR_BONUS:			CountUpClearBonus();						break;	// クリア加算値
			case _EFFECT_TYPE_COUNTUP_GEM_BONUS:				CountUpGemBonus();							break;	// コンボ加算値
			case _EFFECT_TYPE_COUNTUP_ALIGNMENT:				CountUpAlignment();							break;	// 属性値
			case _EFFECT_TYPE_COUNTUP_POWER_UP_POINTS:  CountUpPowerUpPoints(); break; // 力の果実獲得表示
			case _EFFECT_TYPE_COUNTUP_VICTORY_POINTS:   CountUpVictoryPoints(); break; // 武道家ポイント獲得表示
			case _EFFECT_TYPE_COUNTUP_TOTAL_VICTORY_POINTS:CountUpTotalVictoryPoints();break; // プリンセス武道会獲得ポイント表示
			case _EFFECT_TYPE_AVATAR_MESSAGE:		UpdateMessage();				break;	// 吹き出しメッセージ
			case _EFFECT_TYPE_COUNTUP_BUILDING_EXP:	UpdateBuildingExp();			break;	// 建物獲得経験値更新
			case _EFFECT_TYPE_SPECIAL_LESSON:		UpdateSpecialLesson();			break;	// 特別レッスン
			case _EFFECT_TYPE_AVATAR_IN:			UpdateAvatarIn();				break;	// 主人公イン
		}
		
		// 効果音・ジングル再生
		if(_seId != 0) {
			// Played after the step so a value queued in this frame sounds at once; the reset
			// stops it from repeating next frame.
			vhs_Controller.root.soundController.PlaySE(_seId);
			_seId = 0;
		}

		if(_jingleId != 0) {
			vhs_Controller.root.soundController.PlayJINGLE(_jingleId);	//ウィンドウ
			_jingleId = 0;
		}
	}



	/// <summary>進行演出 状態リセット</summary>
	private void SetEffect()
	{

		// Moves to the next list entry and clamps at the last index instead of overrunning: with 5
		// entries and _currentEffect at 4, the increment gives 5, which is set back to 4, so the
		// last entry is selected again.
		_currentEffect++;

		if(_effectList.Length <= _currentEffect)
		{
			_currentEffect = _effectList.Length-1;
		}

		// Clears the per-effect state so the new step method begins at sub-step 0 with no wait
		// pending and no advance requested.
		_isEffect	= false;		//演出進行フラグ
		_effectStep	= 0;			//演出ステップ 
		_effectType	= _effectList[_currentEffect];	//演出ステップ 
		_goNext = false;	// 指定の処理が終わったら次の効果へ
	}


	/// <summary>
	/// 吹き出し：メッセージ表示
	/// </summary>
	private void UpdateMessage()
	{
		// When skipping, the balloon opens only if no sub-step is waiting, since a waiting
		// sub-step 0 has already opened it.
		if(_isSkip) {
		
			if(_isEffect == false)
			{
				//	演出中の場合とそうでない場合では、吹き出しの挙動が異なる
				UpdateFukidashi( _NAME_RESULT_MOTION[_typeMessage], _textMessage );
			}
			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち
		float time = 0f;
		// Sub-step 0 opens the balloon and holds 1.5 s; sub-step 1 sets _goNext with a 0 s wait,
		// and that wait's callback moves to the next effect.
		switch(_effectStep) {

		case 0:			
			UpdateFukidashi( _NAME_RESULT_MOTION[_typeMessage], _textMessage );
			time = 1.5f;
			break;
			
		case 1:
			_goNext = true;
			break;
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		// Every sub-step, the last included, ends by arming a vhs_Wait; its callback OnWaitFinish
		// clears _isEffect and raises the sub-step.
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>
	/// ストレス更新演出
	/// </summary>
	private void UpdateStress()
	{
		// Skip shows the label fully opaque and passes the stress value to the screen effect only
		// when no sub-step is waiting, since sub-step 0 has already passed it.
		if(_isSkip) {
			_goLabelStress.SetActive(true);
			TweenAlpha.Begin(_goLabelStress, 0f, 1.0f);	// alpha

			if(_isEffect == false)
			{
				vhs_Controller.root.screenEffect.UpdateParam(6, 
				                                             _stress,
				                                             new Vector3(228f,-218f,0));		// ステータス(ストレス)
			}
			SetEffect();

			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time = 0;
		switch(_effectStep) {

		case 0:			
			time	= 0.5f;
			_goLabelStress.SetActive(true);
			TweenAlpha.Begin(_goLabelStress, 0f, 0f);	// alpha
			_tweenAlpha	= TweenAlpha.Begin(_goLabelStress, time, 1.0f);	// alpha
			vhs_Controller.root.screenEffect.UpdateParam(6, 
			                                             _stress,
			                                             new Vector3(228f,-218f,0));		// ステータス(ストレス)
			// time is reassigned after the fade has used 0.5 s, so the label fades in over 0.5 s
			// while the sub-step holds for 2 s.
			time = 2f;
			break;
			
		case 1:
			_goNext = true;
			break;
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>
	/// 建物の経験値更新演出
	/// </summary>
	private void UpdateBuildingExp()
	{
		// 所持建物収益経験値更新

		if(_buildingExp == 0) {
			// No experience gained means nothing to show, so the step advances immediately.
			SetEffect();
			return;
		}

		// 建物の経験値更新
		if(_isSkip) {
			// Skip writes the final level and experience straight from _buildingData.
			vhs_Controller.root.mainStatus.SetBuildingLevel(_buildingData._level, _buildingData._expS, _buildingData._expT);
			vhs_Controller.root.mainStatus.SetBuildingExp(_buildingData._exp, _buildingData._expS, _buildingData._expT);
			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time = 0;
		switch(_effectStep) {
			
		case 0:			
			// Sub-step 0 plays the gain and holds 1 s, because the 0.5 is overwritten. Sub-step 1
			// writes the final level and experience from _buildingData and holds 1 s, and sub-step
			// 2 advances.
			time	= 0.5f;
			vhs_Controller.root.mainStatus.UpdateBuildingExp(_buildingExp);
			time = 1f;
			break;

		case 1:
			vhs_Controller.root.mainStatus.SetBuildingLevel(_buildingData._level, _buildingData._expS, _buildingData._expT);
			vhs_Controller.root.mainStatus.SetBuildingExp(_buildingData._exp, _buildingData._expS, _buildingData._expT);
			
			time = 1f;
			break;
			
		case 2:
			_goNext = true;
			break;
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>
	/// Advances at once when the special lesson flag is off. Otherwise the image's alpha tween runs
	/// from 0 to 1 over 1 s in Loop style, so it keeps repeating after this step ends, while the
	/// step itself holds only 0.2 s.
	/// </summary>
	private void UpdateSpecialLesson()
	{
		if(_isSpecialLesson == false) {
			SetEffect();
			return;
		}

		if(_isSkip) {
			_goSpecialLesson.SetActive(true);
			TweenAlpha.Begin(_goSpecialLesson, 0f, 0.0f);	// alpha
			TweenAlpha ta = TweenAlpha.Begin(_goSpecialLesson, 1f, 1f);	// alpha
			ta.style = UITweener.Style.Loop;

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		switch(_effectStep) {
			
		case 0:			
			time	= 0.2f;

			_goSpecialLesson.SetActive(true);
			TweenAlpha.Begin(_goSpecialLesson, 0f, 0.0f);	// alpha
			TweenAlpha ta = TweenAlpha.Begin(_goSpecialLesson, 1f, 1f);	// alpha
			ta.style = UITweener.Style.Loop;
			break;
			
		case 1:
			_goNext = true;
			break;
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);

	}

	/// <summary>演出 結果ボード</summary>
	private void UpdateResultBoard()
	{
		// Type 0 has no board, so the step advances right away.
		if(_typeResultBoard == _TYPE_RESULT_BOARD_NONE)
		{
			SetEffect();
			return;
		}

		// Skip puts the board straight at its resting spot and 0.34 scale using zero-length
		// tweens.
		if(_isSkip) {
			_goResultBoard.SetActive(true);

			Vector3 pos = new Vector3(_RESULT_BOARD_POS_X[_typeResultBoard],
			                          _RESULT_BOARD_POS_Y[_typeResultBoard],
			                          1f);

			Vector3 scale = new Vector3(_RESTLT_BOARD_DEFAULT_SCALE.x * _RESULT_BOARD_LAST_SCALE, 
			                            _RESTLT_BOARD_DEFAULT_SCALE.y * _RESULT_BOARD_LAST_SCALE, 
			                            1.0f);


			TweenScale.Begin(_goResultBoard, 0f, scale);
			TweenAlpha.Begin(_goResultBoard, 0f, 1.0f);
			TweenPosition.Begin(_goResultBoard, 0f, pos);

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち
		float time = 0f;

		// Sub-step 0 grows the board in at the origin from twice to full size over 0.5 s, 1 holds
		// 1 s, 2 moves and shrinks it to the table spot over 0.5 s, 3 holds 1 s and 4 advances,
		// about 3 s in all.
		switch(_effectStep) {

		case 0:			
			time	= 0.5f;
			_goResultBoard.SetActive(true);

			Vector3 scale = _RESTLT_BOARD_DEFAULT_SCALE;

			// 初期値
			_baseScale = scale;
			_basePosition = _goResultBoard.transform.localPosition;
			
			// サイズ調整
			Vector3 settingScale = _baseScale * 2f;

			// 値を調整
			TweenPosition.Begin(_goResultBoard, 0f, new Vector3(0, 0, 0));
			// Zero-length tweens set the start state at once (centered, transparent, double size)
			// before the 0.5 s eased tweens begin from it.
			TweenAlpha.Begin(_goResultBoard, 0f, 0f);	// alpha
			TweenScale.Begin(_goResultBoard, 0f, settingScale);
			_tweenScale = TweenScale.Begin(_goResultBoard, time, _baseScale);
			_tweenScale.method = UITweener.Method.EaseIn;
			_tweenAlpha	= TweenAlpha.Begin(_goResultBoard, time, 1.0f);	// alpha
			_tweenAlpha.method = UITweener.Method.EaseIn;
			break;
			
		case 1:
			// 演出用のウエイト
			time	= 1f;
			break;

		case 2:
			time	= 0.5f;
			
			// tween：位置
			Vector3 pos = new Vector3(_RESULT_BOARD_POS_X[_typeResultBoard],
			                          _RESULT_BOARD_POS_Y[_typeResultBoard],
			                          1f);
			
			// tween：大きさ
			Vector3 lastScale = new Vector3(_RESTLT_BOARD_DEFAULT_SCALE.x * _RESULT_BOARD_LAST_SCALE, 
			                                _RESTLT_BOARD_DEFAULT_SCALE.y * _RESULT_BOARD_LAST_SCALE, 
			                                1.0f);
			_tweenPosition	= TweenPosition.Begin(_goResultBoard, time, pos);
			_tweenPosition.method = UITweener.Method.EaseInOut;
			_tweenScale	= TweenScale.Begin(_goResultBoard, time, lastScale);
			_tweenScale.method = UITweener.Method.EaseInOut;

			// Only the lesson board types queue a jingle, 2 for perfect or success and 6 for end;
			// other types shrink without one.
			switch(_typeResultBoard) {
				case _TYPE_RESULT_BOARD_LESSON_PERFECT:
				case _TYPE_RESULT_BOARD_LESSON_SUCCESS:
					_jingleId = 2;//ジングル
					break;
				case _TYPE_RESULT_BOARD_LESSON_END:
					_jingleId = 6;//ジングル
					break;
			}

			break;
		case 3:
			// 演出用のウエイト
			time	= 1f;
			break;
		case 4:
			_goNext = true;
			break;
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>演出 クリア</summary>
	private void CountUpClearedGem()
	{
		// Skip writes the final count into slot 2, and if a counter was running, it returns the
		// popped number to scale 1.
		if(_isSkip) {
			_clearedGemNum.setActivity(2, true);
			_clearedGemNum.setNumber(2, _numClearedGem, false);

			if(_isEffect) {
				TweenScale.Begin(_clearedGemNum.goNumRight, 0f, new Vector3(1,1,1));
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		float count	= 0;

		switch(_effectStep) {
			
		case 0:			
			// The count runs for count / 20 seconds, so 40 counts up over 2 s; zero or less keeps
			// time at 0.
			count = _numClearedGem;
			
			// 進行から時間を算出
			if(0 < count) {
				time = count / 20f;
			}
			
			GameObject go = _clearedGemNum.goNumRight;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;

		case 1:
			_goNext = true;
			break;
		}

		// The counter starts only at sub-step 0; its callback OnUpdateCountUpEffect writes each
		// value into the row.
		if(_effectStep == 0) {
			_clearedGemNum.setActivity(2, true);

			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, OnUpdateCountUpEffect);
		}
		// The wait lasts 0.2 s longer than the count, so with 40 the first wait is 2.2 s and the 0
		// s final sub-step becomes 0.2 s.
		time += 0.2f;

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>演出 力の果実</summary>
	private void CountUpPowerUpPoints()
	{
		if(_isSkip) {
			_powerUpPointsNum.setActivity(2, true);
			_powerUpPointsNum.setNumber(2, _numPowerUpPoints, false);

			if(_isEffect) {
				TweenScale.Begin(_powerUpPointsNum.goNumRight, 0f, new Vector3(1,1,1));
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		float count	= 0;

		switch(_effectStep) {
			
		case 0:			
			count = _numPowerUpPoints;
			
			// 進行から時間を算出
			if(0 < count) {
				// Unlike the gem count, any positive amount here counts up over a fixed 1 s; the
				// victory point steps use the same rule.
				time = 1f;
			}
			
			GameObject go = _powerUpPointsNum.goNumRight;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;

		case 1:
			_goNext = true;
			break;
		}

		if(_effectStep == 0) {
			_powerUpPointsNum.setActivity(2, true);

			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
		}
		time += 0.2f;

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>演出 武道家ポイント</summary>
	private void CountUpVictoryPoints()
	{
		if(_isSkip) {
			_victoryPointsNum.setActivity(2, true);
			_victoryPointsNum.setNumber(2, _numVictoryPoints, false);

			if(_isEffect) {
				TweenScale.Begin(_victoryPointsNum.goNumRight, 0f, new Vector3(1,1,1));
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		float count	= 0;

		switch(_effectStep) {
			
		case 0:			
			count = _numVictoryPoints;
			
			// 進行から時間を算出
			if(0 < count) {
				time = 1f;
			}
			
			GameObject go = _victoryPointsNum.goNumRight;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;

		case 1:
			_goNext = true;
			break;
		}

		if(_effectStep == 0) {
			_victoryPointsNum.setActivity(2, true);

			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
		}
		time += 0.2f;

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>
	/// Same flow as CountUpVictoryPoints, driving the total victory point row with
	/// _numTotalVictoryPoints.
	/// </summary>
	private void CountUpTotalVictoryPoints()
	{
		if(_isSkip) {
			_totalVictoryPointsNum.setActivity(2, true);
			_totalVictoryPointsNum.setNumber(2, _numTotalVictoryPoints, false);
			
			if(_isEffect) {
				TweenScale.Begin(_totalVictoryPointsNum.goNumRight, 0f, new Vector3(1,1,1));
			}
			
			SetEffect();
			return;
		}
		
		// 演出処理待ち
		if(_isEffect) {
			return;
		}
		
		_isEffect = true;// パネルアウト待ち
		
		float time	= 0;
		float count	= 0;
		
		switch(_effectStep) {
			
		case 0:			
			count = _numTotalVictoryPoints;
			
			// 進行から時間を算出
			if(0 < count) {
				time = 1f;
			}
			
			GameObject go = _totalVictoryPointsNum.goNumRight;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;
			
		case 1:
			_goNext = true;
			break;
		}
		
		if(_effectStep == 0) {
			_totalVictoryPointsNum.setActivity(2, true);
			
			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
		}
		time += 0.2f;
		
		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>演出 クリアボーナス</summary>
	private void CountUpClearBonus()
	{
		// Skip fills the left slot of all five rows with their final clear bonus at once.
		if(_isSkip) {
			for(int i = 0; i < _PARAM_MAX ; i++) {
				_resultParams[i].setActivity(0, true);
				_resultParams[i].setNumber(0, _clear_bonus_list[i], true);
			}

			if(_isEffect) {
				for(int i = 0; i < _PARAM_MAX ; i++) {
					TweenScale.Begin(_resultParams[i].goNumLeft, 0f, new Vector3(1,1,1));
				}
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}


		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		float count	= 0;

		// Sub-steps 0 to 4 each count one row's clear bonus in its left slot, the row index being
		// the sub-step, and sub-step 5 advances; a bonus of 10 on row 2 counts over 0.5 s and then
		// holds 0.7 s.
		switch(_effectStep) {
			
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
			count = _clear_bonus_list[_effectStep];
			
			// 進行から時間を算出
			if(0 < count) {
				time = count / 20f;
			}
			
			GameObject go = _resultParams[_effectStep].goNumLeft;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;

		case 5:
			_goNext = true;
			break;
		}

		// Keeps the advancing sub-step 5 from indexing a sixth row that does not exist.
		if(_effectStep <= 4) {
			_resultParams[_effectStep].setActivity(0, true);

			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
		}
		time += 0.2f;

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>演出 コンボボーナス</summary>
	private void CountUpGemBonus()
	{

		if(_isSkip) {
			for(int i = 0; i < _PARAM_MAX ; i++) {
				_resultParams[i].setActivity(1, true);
				_resultParams[i].setNumber(1, _gem_bonus_list[i], true);
			}

			if(_isEffect) {
				for(int i = 0; i < _PARAM_MAX ; i++) {
					TweenScale.Begin(_resultParams[i].goNumCenter, 0f, new Vector3(1,1,1));
				}
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}


		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		float count	= 0;

		// Same five-row pattern as the clear bonus, writing the gem bonus into each row's center
		// slot (index 1).
		switch(_effectStep) {

		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
			count = _gem_bonus_list[_effectStep];
			
			// 進行から時間を算出
			if(0 < count) {
				time = count / 20f;
			}
			
			
			GameObject go = _resultParams[_effectStep].goNumCenter;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;

		case 5:
			_goNext = true;
			break;
		}

		if(_effectStep <= 4) {
			_resultParams[_effectStep].setActivity(1, true);
			
			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
		}
		time += 0.2f;

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
	/// <summary>演出 属性</summary>
	private void CountUpAlignment()
	{
		// 属性データが無い
		if(_alignment_list.Count == 0) {
			SetEffect();
			return;
		}

		if(_isSkip) {
			
			// Skip writes each entry's magnitude into the right slot, with negative values flipped
			// positive.
			int max = _alignment_list.Count;

			for(int i = 0; i < max; i++) {
				int idx = 2;
				GameObject go = _alignmentNum[i].goNumRight;
				int value = _alignment_list[i]._value;
				
				if(value < 0) {
					value *= -1;
				}
				_alignmentNum[i].setActivity(idx, true);
				_alignmentNum[i].setNumber(idx, value, true);
				
				if(_isEffect) {
					TweenScale.Begin(go, 0f, new Vector3(1,1,1));
				}
			}

			SetEffect();

			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}
		
		
		_isEffect = true;// パネルアウト待ち
		
		float time	= 0;
		float count	= 0;
		int index = 2;
		// Two sub-steps per entry: an even step counts entry step/2, and the odd step after it is
		// a 0.2 s pause. With two entries, steps 0 to 3 play and step 4 (4/2 = 2) advances.
		if(_effectStep/2 == _alignment_list.Count) {
			_goNext = true;
		}
		else {
		
			if(_effectStep % 2 == 0) {
				int idx = _effectStep/2;
				count = _alignment_list[idx]._value;
				
				// Negative values count as their magnitude, so −30 counts up to 30 over 1.5 s.
				if(count < 0f) {
					count *= -1f;
				}
				
				// 進行から時間を算出
				if(0 < count) {
					time = count / 20f;
				}
				
				GameObject go = _alignmentNum[idx].goNumRight;
				
				TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
				
				// 数値パネル表示
				_alignmentNum[_effectStep/2].setActivity(index, true);
				
				_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
				_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
			}
		}
		time += 0.2f;
		
		
		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}

	/// <summary>演出 ステータス更新</summary>
	private void CountUpResultParam()
	{
		// Skip also pushes each final parameter into the main status and refreshes its view.
		if(_isSkip) {
			for(int i = 0; i < _PARAM_MAX ; i++) {
				_resultParams[i].setActivity(2, true);
				_resultParams[i].setNumber(2, _param_list[i], true);
				vhs_Controller.root.mainStatus.UpdateParamValue(i, _param_list[i]);
				vhs_Controller.root.mainStatus.UpdateParamView();
			}

			if(_isEffect) {
				for(int i = 0; i < _PARAM_MAX ; i++) {
					TweenScale.Begin(_resultParams[i].goNumRight, 0f, new Vector3(1,1,1));
				}
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}
		
		_isEffect = true;// パネルアウト待ち
		
		float time	= 0;
		float count	= 0;
		
		// Rows count in the right slot; when a row's counter reaches its value,
		// OnUpdateCountUpEffect pushes just that parameter into the main status.
		switch(_effectStep) {
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
				count = _param_list[_effectStep];
			
			// 進行から時間を算出
			if(0 < count) {
				time = count / 20f;
			}
			
			
			GameObject go = _resultParams[_effectStep].goNumRight;
			TweenScale.Begin(go, 0, _SCALE_COUNT_UP_NUM);
			break;
			
		case 5:
			_goNext = true;
			break;
		}
		
		if(_effectStep <= 4) {
			_resultParams[_effectStep].setActivity(2, true);

			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEffect);
		}
		time += 0.2f;
		
		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
	
	private void OnUpdateCountUpEffect(double value)
	{
		// Shared callback of the non-money count-ups. The counter's double is truncated, so 12.9
		// displays as 12, and the finishing actions run only when a value exactly equal to the
		// target arrives.
		int num = (int)value;
		int CALC_TYPE = 0;
		int settei = 0;
		bool addComa = true;
		vhs_ResultNumbers ru = _clearedGemNum;

		// Picks the row object, slot (0 left, 1 center, 2 right) and target from the running
		// effect and sub-step. It reads _effectStep when it is called, so it relies on the counter
		// finishing within the sub-step's wait; other effect types return without writing.
		switch(_effectType) {
		case _EFFECT_TYPE_COUNTUP_CLEARED_GEM:
			CALC_TYPE = 2;
			settei = _numClearedGem;
			ru = _clearedGemNum;
			addComa = false;
			break;

		case _EFFECT_TYPE_COUNTUP_POWER_UP_POINTS:
			CALC_TYPE = 2;
			settei = _numPowerUpPoints;
			ru = _powerUpPointsNum;
			addComa = false;
			break;

		case _EFFECT_TYPE_COUNTUP_VICTORY_POINTS:
			CALC_TYPE = 2;
			settei = _numVictoryPoints;
			ru = _victoryPointsNum;
			addComa = false;
			break;

		case _EFFECT_TYPE_COUNTUP_TOTAL_VICTORY_POINTS:
			CALC_TYPE = 2;
			settei = _numTotalVictoryPoints;
			ru = _totalVictoryPointsNum;
			addComa = false;
			break;

		case _EFFECT_TYPE_COUNTUP_CLEAR_BONUS:
			CALC_TYPE = 0;
			settei = _clear_bonus_list[_effectStep];
			ru = _resultParams[_effectStep];
			break;

		case _EFFECT_TYPE_COUNTUP_GEM_BONUS:
			CALC_TYPE = 1;
			settei = _gem_bonus_list[_effectStep];
			ru = _resultParams[_effectStep];
			break;

		case _EFFECT_TYPE_COUNTUP_RESULT_PARAM:
			CALC_TYPE = 2;
			settei = _param_list[_effectStep];
			ru = _resultParams[_effectStep];
			break;
			
		case _EFFECT_TYPE_COUNTUP_ALIGNMENT:
			
			// Alignment sub-steps come in pairs, so halving the sub-step gives back the entry
			// index.
			int effStep = _effectStep/2;
			CALC_TYPE = 2;
			settei = _alignment_list[effStep]._value;
			if(settei < 0) {
				settei *= -1;
			}
			ru = _alignmentNum[effStep];
			break;
		default:
			return;
		}

		ru.setNumber( CALC_TYPE, num, addComa );
		
		
		// On reaching the target, the number eases back from its pop scale over 0.2 s and sound 8
		// is queued for Update to play.
		if(num == settei) {
			GameObject go = ru.getNumGameObject( CALC_TYPE );
			TweenScale.Begin(go, 0.2f, new Vector3(1,1,1));
			
			if(_effectType == _EFFECT_TYPE_COUNTUP_RESULT_PARAM) {
				vhs_Controller.root.mainStatus.UpdateParamValue(_effectStep, _param_list[_effectStep]);
				vhs_Controller.root.mainStatus.UpdateParamView();
			}
			
			_seId = 8;
		}
	}

	/// <summary>
	/// The parameter update step has no animation of its own and advances right away.
	/// </summary>
	private void UpdateParam()
	{
		SetEffect();
	}

	private void EffectComplete()
	{
		// Shows the OK button, ends skipping so any entries after this one animate, and advances
		// through the same callback a finished wait uses.
		_goOkButton.SetActive( true );
		
		_isSkip	= false;
		_goNext = true;
		OnWaitFinish("result");
	}

	/// <summary>
	/// 待機用の関数が呼び出された
	/// </summary>
	/// <param name="result">コールバック</param>
	public virtual void OnWaitFinish(string result)
	{
		// Called by every vhs_Wait and by EffectComplete. Clearing _isEffect lets the current step
		// method start its next sub-step on the next Update, unless _goNext was set, in which case
		// SetEffect moves to the next effect instead.
		_isEffect = false;
		_effectStep++;

		if(_goNext)
			SetEffect();
	}

	/// <summary>演出 所持金</summary>
	private void CountUpMoney()
	{
		// Skip shows the full _money and adds the clamped _updateMoney to the status.
		if(_isSkip) {
			_goMoney.GetComponent<vhs_Number>().UpdateNumber( vhs_TextFunction.AddComma( _money ), vhs_Number.NumberColor.BASECOLOR );

			if(_isEffect) {
				TweenScale.Begin(_goMoney, 0f, new Vector3(1,1,1));
			}

			vhs_Controller.root.mainStatus.UpdateMoney(_updateMoney);
			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}
		
		_isEffect = true;// パネルアウト待ち

		float time	= 0f;
		float count	= 0f;

		// The money counts up over count / 2000 seconds from a 2× pop, so 5,000 takes 2.5 s.
		// Sub-step 1 then adds the clamped amount to the status, and sub-step 2 advances.
		switch(_effectStep) {
			
		case 0:			
			count = _money;
			
			// 進行から時間を算出
			if(0f < count) {
				time = count / 2000f;
			}

			TweenScale.Begin(_goMoney, 0f, new Vector3(2,2,2));
			break;

		case 1:
			vhs_Controller.root.mainStatus.UpdateMoney(_updateMoney);
			break;
			
		case 2:
			_goNext = true;
			break;
		}

		if(_effectStep == 0) {
			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpMoney);
		}
		time += 0.2f;

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
	
	/// <summary>
	/// Writes each counted value with comma grouping; on reaching _money, it eases the number back
	/// to scale 1 and queues sound 8.
	/// </summary>
	private void OnUpdateCountUpMoney(double value)
	{
		int num = (int)value;
		_goMoney.GetComponent<vhs_Number>().UpdateNumber( vhs_TextFunction.AddComma( num), vhs_Number.NumberColor.BASECOLOR );
		
		int tmpMoney = _money;
		
		if(num == tmpMoney) {
			GameObject go = _goMoney;
			TweenScale.Begin(go, 0.2f, new Vector3(1,1,1));
			_seId = 8;
		}
	}

	/// <summary>演出 イベント通貨</summary>
	private void CountUpEventMoney()
	{
		// Same flow as CountUpMoney but with a "+" prefix and no change to the status money.
		if(_isSkip) {
			_goEventMoney.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma( _eventmoney), vhs_Number.NumberColor.BASECOLOR );

			if(_isEffect) {
				TweenScale.Begin(_goEventMoney, 0f, new Vector3(1,1,1));
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}
		
		_isEffect = true;// パネルアウト待ち
		
		float time	= 0f;
		float count	= 0f;
		
		switch(_effectStep) {
			
		case 0:			
			count = _eventmoney;
			
			// 進行から時間を算出
			if(0f < count) {
				time = count / 2000f;
			}
			
			TweenScale.Begin(_goEventMoney, 0f, new Vector3(2,2,2));
			break;
			
		case 1:
			_goNext = true;
			break;
		}
		
		if(_effectStep == 0) {
			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpEventMoney);
		}
		time += 0.2f;
		
		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
	
	private void OnUpdateCountUpEventMoney(double value)
	{
		int num = (int)value;
		_goEventMoney.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma( num), vhs_Number.NumberColor.BASECOLOR );
		
		int tmpMoney = _eventmoney;
		
		if(num == tmpMoney) {
			GameObject go = _goEventMoney;
			TweenScale.Begin(go, 0.2f, new Vector3(1,1,1));
			_seId = 8;
		}
	}

	/// <summary>演出 ガチャポイント</summary>
	private void CountUpGachaPoint()
	{
		// Same flow as the event money, writing into the display it shares with the money count.
		if(_isSkip) {
			_goGachapoint.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma( _gachapoint), vhs_Number.NumberColor.BASECOLOR );

			if(_isEffect) {
				TweenScale.Begin(_goGachapoint, 0f, new Vector3(1,1,1));
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}
		
		_isEffect = true;// パネルアウト待ち
		
		float time	= 0f;
		float count	= 0f;
		
		switch(_effectStep) {
			
		case 0:			
			count = _gachapoint;
			
			// 進行から時間を算出
			if(0f < count) {
				time = count / 2000f;
			}
			
			TweenScale.Begin(_goGachapoint, 0f, new Vector3(2,2,2));
			break;
			
		case 1:
			_goNext = true;
			break;
		}
		
		if(_effectStep == 0) {
			_counter	= _goPanelNumbers.AddComponent<vhs_Counter>();	//処理はこちらで実施する
			_counter.SetCounter(0, count, time, this.OnUpdateCountUpGachaPoint);
		}
		time += 0.2f;
		
		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
	
	private void OnUpdateCountUpGachaPoint(double value)
	{
		int num = (int)value;
		_goGachapoint.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma( num), vhs_Number.NumberColor.BASECOLOR );
		
		int tmpMoney = _gachapoint;
		
		if(num == tmpMoney) {
			GameObject go = _goGachapoint;
			TweenScale.Begin(go, 0.2f, new Vector3(1,1,1));
			_seId = 8;
		}
	}

	/// <summary>演出 獲得アイテム</summary>
	private void UpdateItemGet()
	{
		// Skip sets every non-null icon's image. If an icon was mid-pop, all icons return to
		// _baseScale, the resting scale recorded at the last item step played.
		if(_isSkip) {
			if(_item_id_list == null || _item_id_list.Length == 0) {
				SetEffect();
				return;
			}

			for(int i = 0; i < _item_id_list.Length; i++) {
				int idx	= i;
				if(_items[idx] == null) {
					continue;
				}
				int image_id	= _item_icon_id_list[ idx ];

				_items[idx].SetImage(image_id);
			}

			if(_isEffect) {
				for(int i = 0; i < _item_id_list.Length; i++) {
					int idx = i;
					if(_goIcomImages[idx] == null) {
						continue;
					}
					
					TweenScale.Begin(_goIcomImages[idx], 0f, _baseScale);
				}
			}

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect)
		{
			return;
		}

		if(_item_id_list == null || _item_id_list.Length == 0) {
			SetEffect();
			return;
		}

		_isEffect = true;// パネルアウト待ち

		float time	= 0;
		// Two sub-steps per list entry, so 3 entries finish at step 6. An even step sets the icon
		// and pops it from 1.2× back to its resting scale over 0.2 s, and the odd step is a 0.2 s
		// pause; null slots still take both steps.
		if(_effectStep == _item_id_list.Length * 2) {
			_goNext = true;
		}
		else {

			if(_effectStep % 2 == 0) {
				int idx	= _effectStep / 2;
				int image_id	= _item_icon_id_list[ idx ];

				time = 0.2f;

				if(_items[idx] != null) {
					_items[idx].SetImage(image_id);

					Vector3 defaultScale =  _goIcomImages[idx].transform.localScale;

					_baseScale = defaultScale;


					Vector3 scale = defaultScale * 1.2f;
					
					TweenScale.Begin(_goIcomImages[idx], 0f, scale);
					TweenScale.Begin(_goIcomImages[idx], time, defaultScale);
				}
			}
			else {
				time = 0.2f;
			}
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
	
	/// <summary>アバタのイン演出</summary>
	private void UpdateAvatarIn()
	{
		// Skip puts the avatar at its resting spot in the wait motion, or just advances when there
		// is no avatar.
		if(_isSkip) {
			if(_avatarGo == null) {
				SetEffect();
				return;
			}
			 
			Vector3 pos = _avatarPosition;
			TweenPosition.Begin(_avatarGo, 0f, new Vector3(pos.x, pos.y, pos.z));
			_avatar.GotoAndPlay("_wait");

			SetEffect();
			return;
		}

		// 演出処理待ち
		if(_isEffect) {
			return;
		}

		if(_avatarGo == null)
		{
			SetEffect();
			return;
		}

		_isEffect = true;// パネルアウト待ち
		
		float time = 0;
		switch(_effectStep) {
		case 0:
			// Sub-step 0 starts the jog motion, shows the avatar 200 units right of its resting
			// spot and slides it back over 0.6 s; sub-step 1 switches to the wait motion and
			// advances.
			time = _TIME_AVATAR_IN;


			_avatar.GotoAndPlay("_jog");
			_avatar.SetVisible(true);


			Vector3 pos = _avatarPosition;
			
			TweenPosition.Begin(_avatarGo, 0f, new Vector3(pos.x + 200, pos.y, pos.z));
			TweenPosition tw_t = TweenPosition.Begin(_avatarGo, time, new Vector3(pos.x, pos.y, pos.z));
			
			break;

		case 1:
			_avatar.GotoAndPlay("_wait");
			
			_goNext = true;
			break;
		}

		// 演出完了
		vhs_Wait time_wait = base.gameObject.AddComponent<vhs_Wait>();
		time_wait.SetWait(time, OnWaitFinish);
	}
}
