/*
 * Wraps game server API calls as static methods that send JSON-RPC requests through
 * jsonrpc_client, each naming the MonoBehaviour that receives the reply. The session class builds
 * its own parameter arrays and calls jsonrpc_client directly. The other classes all derive from
 * request_0, and most of their calls go through its invoke overloads. Those overloads read uid,
 * sid, appver and dataver from DATAPOOL.root on every call, so that shared state must be filled
 * before such a request is sent. Each call's own arguments travel as one extra element after those
 * four values.
 */
using System;
using System.Collections;
using UnityEngine;

namespace protocol
{
	//protocolではセマンティック化クラスの紐づけをせず、MONOBEHのメソッド名を選択するだけに留める
	/// <summary>
	/// セッション管理
	/// </summary>
		public static class session
		{

		/// <summary>
		/// エンドユーザ･データを初期化
		/// </summary>
		public static void ensureuserdata( string uid, MonoBehaviour callback )		{
			// Sends the uid with the fixed string "debug_autosession" as its second parameter; the
			// callback object is handed on to jsonrpc_client so it can receive the reply.
			jsonrpc_client.request("t/session/ensureuserdata", new string[]{uid,"debug_autosession"}, callback );
		}
		public static void ensureuserdata( string uid )
		{
			// Same request as the overload above, but uses the two-argument
			// jsonrpc_client.request, so no callback object is passed.
			jsonrpc_client.request( "t/session/ensureuserdata", new string[]{ uid, "debug_autosession" } );
		}
		public static void mobage_first()
		{
			// Sends an empty parameter array; no uid or sid is included.
			jsonrpc_client.request( "session/mobage/oauth2pass1", new string[]{} );
		}
		public static void mobage_second( string verifier )
		{
			// Pairs the verifier with the session id currently held in DATAPOOL.root.sid, so that
			// sid must be set before this call.
			jsonrpc_client.request( "session/mobage/oauth2pass2" , new string[] {  verifier, DATAPOOL.root.sid } );
		}

	}
	/// <summary>
	/// Base for the API classes below; every overload here puts the four session values in front of
	/// the call's own data.
	/// </summary>
	public class request_0
	{
				
		public static void invoke(string method ,MonoBehaviour callback , object data1)
		{
			ArrayList jsonparam;
			// The parameter list always starts with uid, sid, appver and dataver, read fresh from
			// DATAPOOL.root, so changes there show up in the next request.
			jsonparam = new ArrayList(){
				DATAPOOL.root.uid ,
				DATAPOOL.root.sid ,
				DATAPOOL.root.appver ,
				DATAPOOL.root.dataver	};
			
			//ApiServer\json2.php:process() -> execute(): PARAMLISTマージの仕様上ゼロ要素データなし
			if(data1 != null)
				jsonparam.Add(data1);
			
			// data1 is added as a single element, so an array argument stays one nested entry
			// instead of being spread into the list: for example, new int[]{3, 5} gives six
			// entries, the last of which is the array.
			jsonrpc_client.request(method,jsonparam , callback );
				
			
		}
			
		public static void invoke(string method ,MonoBehaviour callback)
		{
			// The (string)null argument resolves to the string overload, which wraps it in a
			// one-element array, so the request carries a fifth element holding {null} rather than
			// only the four session values.
			invoke(method, callback, (string)null);

		}
		/// <summary>
		/// Builds the same list as the public overload but uses the callback-less
		/// jsonrpc_client.request; being protected, it can only be reached from request_0 and its
		/// subclasses.
		/// </summary>
		protected static void invoke(string method ,object data1)
		{
			ArrayList jsonparam;
			jsonparam = new ArrayList(){
				DATAPOOL.root.uid ,
				DATAPOOL.root.sid ,
				DATAPOOL.root.appver ,
				DATAPOOL.root.dataver	};
			
			//ApiServer\json2.php:process() -> execute(): PARAMLISTマージの仕様上ゼロ要素データなし
			if(data1 != null)
				jsonparam.Add(data1);
			
			jsonrpc_client.request(method,jsonparam);
				
			
		}
			
		public static void invoke(string method ,MonoBehaviour callback , string data)
		{
			// Wraps the string in a one-element array and passes it on to the object overload; a
			// null string still produces a non-null array.
			invoke(method, callback ,new string[]{data});
		}
			
		public static void invoke(string method ,MonoBehaviour callback , int data)
		{
			// Wraps the int so that, for example, invoke(m, cb, 0) sends {0} as the fifth element.
			invoke(method, callback ,new int[]{data});
		}
	
	
	}//class request_0

	//アルファデバッグのメニュー
	public class ALPHADEBUG : request_0
	{
		
		public static void get_talkdata( int talk_id, MonoBehaviour callback )
		{
			invoke( "t/talkevent/test", callback , new int[] { talk_id } );
		}
		public static void jobselect_object( musume_t musume , MonoBehaviour callback )
		{
			// A musume_t object matches only the object overload, so the whole object becomes the
			// fifth element.
			invoke( "t/musume/jobselect", callback , musume );
		}
		public static void jobselect_dp( MonoBehaviour callback )
		{
			// Reads the first entry of DATAPOOL.root.userdata.musume, so that list must be loaded
			// and non-empty before this call.
			jobselect_object( DATAPOOL.root.userdata.musume[0] , callback );
		}
		
		public static void rankingaddpoint(int theme_id, int add_point , int job_id , MonoBehaviour callback ){
			// Element order is theme, points, then job.
			invoke( "t/alpha/addpoint", callback , new int[]{theme_id , add_point , job_id} );
		}
		
		public static void rankinglist( int theme_id , MonoBehaviour callback ){
			invoke( "t/alpha/rankinglist" , callback , new int[]{theme_id} );
		}
		//クリアーデータへ
		public static void userdelete( MonoBehaviour callback ){
			// Sends a fixed {0} payload; the request carries no other argument.
			invoke( "t/user/delete" , callback , new int[] { 0 });
		}
		//デバッグ日数設定
		public static void setday( int day  , MonoBehaviour callback ){
			invoke( "t/turn/day" , callback , new int[]{ day } );
		}

	}

	public class achievement : request_0
	{
		
		//実績一覧取得
		public static void enumerate( MonoBehaviour callback )
		{
		// Passing (String)null still sends a one-element {null} array, as in
		// request_0.invoke(method, callback).
		invoke( "achievement/enum" , callback, (String)null);

		}
		//実績報酬情報取得
		public static void info( int mission_id ,  MonoBehaviour callback )
		{
		invoke( "achievement/info" , callback , new int[] {mission_id} )		;
		}
		//実績報酬受取 
		public static void get( int mission_id ,  MonoBehaviour callback )
		{
		invoke( "achievement/get" , callback , new int[] {mission_id} );
		}
		public static void appreview( MonoBehaviour callback )
		{
		invoke( "achievement/appreview" , callback, (String)null);
		}
		public static void snssubmit( MonoBehaviour callback )
		{
		invoke( "achievement/snssubmit" , callback, (String)null);
		}
	};

	 
	public class cheer : request_0
	{
		
		//エール一覧エール情報取得
		public static void enumerate( MonoBehaviour callback )		{
			// Same method as enumerate_acceptonly; only the flag differs, 0 here and 1 there.
			invoke( "cheer/enum" , callback ,new int[]{0} );
		}
		//受信直エールのみ取得
		public static void enumerate_acceptonly( MonoBehaviour callback )
		{
			invoke( "cheer/enum" , callback , new int[]{1} );
		}
		//エール受取 
		public static void accept( String tid_unique , String from_uid , MonoBehaviour callback )
		{
			// Element order is the unique id first, then the sender's uid.
			invoke( "cheer/accept" , callback ,new String[]{tid_unique , from_uid} );
		}
		
	}

	public class costume : request_0
	{

		//服コレクション一覧
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "costume/enum" , callback, (String)null);
		}
		//服コレクション破棄
		public static void delete( String costume_unique , MonoBehaviour callback )
		{
			invoke( "costume/delete" , callback  , new string[] { costume_unique });
		}
		//服売却処理
		public static void sale( String[] costume_uniques , MonoBehaviour callback )
		{
			// The whole array is sent as one nested element, whatever its length.
			invoke( "costume/sale" , callback , costume_uniques );
		}
		
};

	//装備関連
	public class equip : request_0
	{
		//装備選択(付属)
		public static void request( String musume_unique, String[] equip , MonoBehaviour callback )
		{
			// Reads equip[0] through equip[5], so the array needs at least six entries; fewer
			// throw IndexOutOfRangeException and any entries beyond six are dropped.
			invoke( "equip/set" , callback, new String[] {
				musume_unique ,
				equip[0] , equip[1] , equip[2] , equip[3] , equip[4] , equip[5] } );
		}
		
		//装備品着用
		public static void wear(String[] musume_uniques ,String[] equips , MonoBehaviour callback)
		{
			// Flattens both arrays into one, musume ids first and then equips; for example, 2 ids
			// and 3 equips give {m0, m1, e0, e1, e2}, with no count marking where one group ends.
			object[] json_option_object = new object[ musume_uniques.Length + equips.Length ];
			int json_option_object_counter=0;
			for(int cnt=0;cnt<musume_uniques.Length;cnt++)
			{ json_option_object[json_option_object_counter] = musume_uniques[cnt];json_option_object_counter++; }
			for(int cnt=0;cnt<equips.Length;cnt++)
			{ json_option_object[json_option_object_counter] = equips[cnt];json_option_object_counter++; }
			
			invoke( "equip/wear" , callback ,json_option_object );
		}
		//チュートリアル装備品着用
		public static void wear_tutorialstep(String[] musume_uniques ,String[] equips ,int tutorialstep, MonoBehaviour callback)
		{
			// The extra slot holds the tutorial step, so the layout is {step, musume ids...,
			// equips...}.
			object[] json_option_object = new object[ 1 + musume_uniques.Length + equips.Length ];
			int json_option_object_counter=0;
			{ json_option_object[json_option_object_counter] = tutorialstep;json_option_object_counter++; }
			for(int cnt=0;cnt<musume_uniques.Length;cnt++)
			{ json_option_object[json_option_object_counter] = musume_uniques[cnt];json_option_object_counter++; }
			for(int cnt=0;cnt<equips.Length;cnt++)
			{ json_option_object[json_option_object_counter] = equips[cnt];json_option_object_counter++; }
			
			invoke( "equip/wear_tutorialstep" , callback ,json_option_object );
		}


		//装備品強化
		public static void grow(String base_unique ,String[] material_uniques ,MonoBehaviour callback )
		{
			// Takes exactly five materials: material_uniques needs at least five entries, and
			// extras are ignored.
			invoke("equip/grow" , callback ,new String[] { 
				base_unique,
				material_uniques[0],
				material_uniques[1],
				material_uniques[2],
				material_uniques[3],
				material_uniques[4] } );
		}
		
		//装備品限界突破
		public static void limit(String base_unique ,String[] material_uniques , MonoBehaviour callback )
		{
			// Takes exactly four materials, at indexes 0 to 3.
			invoke("equip/limit" , callback ,new String[] { 
				base_unique,
				material_uniques[0],
				material_uniques[1],
				material_uniques[2],
				material_uniques[3]
			} )					;
		}

	}
	
	//遠征関連
	public class expedition : request_0
	{
		//遠征一覧
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "expedition/enum" , callback, (String)null);
		}

		//遠征開始
		public static void begin( int expedition_id , MonoBehaviour callback )
		{
			// begin and end send the same single-id payload to different methods.
			invoke("expedition/begin" , callback , new int[] { expedition_id } );
		}

		//遠征終了
		public static void end( int expedition_id  ,  MonoBehaviour callback )
		{
			invoke("expedition/end" , callback , new int[] { expedition_id } );
		}
		
	}

	public class friend : request_0
	{
		//フレンド一覧取得
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "friend/enum" , callback, (String)null);
		}
		
		//フレンド申請
		public static void request( String t_uid, MonoBehaviour callback )
		{
			// Each friend call here that takes a target wraps its single uid in a one-element
			// string array.
			invoke( "friend/request" , callback  , new String[] { t_uid } );
		}
		
		//フレンド削除
		public static void delete( String t_uid , MonoBehaviour callback )
		{
			invoke( "friend/delete" , callback , new String[] { t_uid } );
		}
		
		//フレンド一件検索(友達検索マスタから検索
		public static void suggestion( MonoBehaviour callback )
		{
			invoke( "friend/suggestion" , callback, (String)null);
		}

		//フレンド一件検索(全プレイヤー検索
		public static void search( String t_uid , MonoBehaviour callback )
		{
			invoke( "friend/search" , callback , new String[] { t_uid } );
		}
		
		//フレンド情報取得
		public static void info( String t_uid , MonoBehaviour callback )
		{
			invoke( "friend/info" , callback , new String[] { t_uid } );
		}
		
	}
	public class invite : request_0
	{
		//招待コード受取
		public static void request( string invite_code , MonoBehaviour callback )
		{
			// The method name sent is "invite/receive", not a name matching this method.
			invoke( "invite/receive" , callback  , new string[] { invite_code } );
		}
		
		//招待一覧取得
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "invite/enum" , callback, (String)null);
		}
		
		public static void submit_message( MonoBehaviour callback )
		{
			// Like the other null-payload calls, this sends a one-element {null} array.
			invoke( "invite/done" , callback, (String)null);
		}
		
	}
	
	
	//所持アイテム
	public class item : request_0
	{
				//所持アイテム一覧
		public static void enumerate( MonoBehaviour callback )
		{
			// The int 0 goes through the int overload and is sent as {0}.
			invoke( "item/enumerate" , callback , 0 );
		}
		
				//アイテム破棄
		public static void delete( int item_id , int item_num , MonoBehaviour callback )
		{
			invoke("item/delete" , callback, new int[]{ item_id , item_num } );
		}
		public static void consume( int item_id , int item_num , MonoBehaviour callback )
		{
			// Sends the same two values as delete, but as an object array instead of an int array.
			invoke("item/consume" , callback, new object[] {item_id , item_num} );
		}
		public static void get( int item_id , int item_num , MonoBehaviour callback )
		{
			// Uses a "t/"-prefixed method name, as the ALPHADEBUG calls do.
			invoke("t/item/get" , callback, new int[]{ item_id , item_num } );
		}
		//スキルアイテム売却
		public static void skill_sale( string[] item_ids , MonoBehaviour callback )
		{
			invoke( "item/skill/sale" , callback , item_ids );
		}
	}//public class item		
	//---- 所持アイテム

	public class library	: request_0
	{
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "library/enum" , callback, (String)null);
		}
	}	
	//ユーザ情報
	public class user : request_0
	{

		
				//Loginボーナス取得
		public static void login( MonoBehaviour callback )
		{
			// Sends {0} as the payload; the callback receives the reply.
			invoke( "user/login" , callback , new int[]{ 0
			}  );
		}
		
				//[互換向け関数用] ユーザデータ読み込みを外部で行うためにレスポンスを静的ローダへ従わせる
		public static void login()
		{
			// Sends only uid and sid, without appver, dataver or a callback object, unlike the
			// invoke-based overload above.
			jsonrpc_client.request( "user/login" , new string[]{
				DATAPOOL.root.uid,
				DATAPOOL.root.sid
			} );
		}
		
				//[アカウントリンク：互換向け] 空のユーザデータを作成する
		public static void createemptyuser()
		{
			// Sends the same uid and sid pair as the callback-less login.
			jsonrpc_client.request( "session/createuserdata" , new string[]{
				DATAPOOL.root.uid,
				DATAPOOL.root.sid
			} );
		}
		
		//初回名前入力時の移動遷移
		public static void setname( String name , MonoBehaviour callback )
		{
			// The string overload sends the name as the one-element array {name}.
			invoke( "user/setname" , callback , name );
		}
			
		//フレンドメニューから訪れる町マップ
		public static void townmap( MonoBehaviour callback )
		{
			invoke( "user/townmap" , callback ,(String)null );
		}
		
		//チュートリアル（ステップ更新）
		public static void tutorialstep( int step , MonoBehaviour callback )
		{
			// The int overload sends the step as {step}.
			invoke( "user/tutorialstep" , callback , step );
		}
		
		//特定ユーザデータ展開系に使う
		public static void loaddata(String[] table_names  , MonoBehaviour callback )
		{
			// A string array only matches the object overload, so the table names go as one nested
			// element.
			invoke( "user/loaddata" , callback , table_names );
		}
	
		//昇格のために必要な条件
				//昇格可能状態取得
		public static void grade( MonoBehaviour callback )
		{
			invoke( "user/grade" , callback , (String)null );
		}
		
	}//class user

	//サーバメンテ停止情報
	public class maintenance : request_0
	{
		
						//メンテ状態
		public static void status( MonoBehaviour callback )
		{
			invoke( "maintenance/status" , callback ,(String)null );
		}
		
	}//class maintenance

	//娘情報
	public class musume  : request_0
	{
		public static void jobdiag( MonoBehaviour callback )
		{
			invoke( "musume/jobdiag"  , callback , (String)null );
		}


		//声優名義入力時の移動遷移
		public static void setname( String name , MonoBehaviour callback )
		{
			// setname and setnamechara both call "rebirth/setname"; here the payload is {name},
			// and there it is {name, girl_id}.
			invoke( "rebirth/setname" , callback , name );
		}
		
		
		//キャラ画面表示される
		public static void charaenum( MonoBehaviour callback )
		{
			invoke( "rebirth/enum" , callback , (String)null );
		}
		
		//勧誘からの名前入力名義
		public static void setnamechara( String name , int girl_id , MonoBehaviour callback )
		{
			// Mixes a string and an int, so an object array is needed to carry both.
			invoke( "rebirth/setname" , callback ,new object[]{ name , girl_id } );
		}
				
	}//class musume
	
	public class job_musume	: request_0
		{

						//所持娘一覧
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "job/musume/enum" , callback , (String)null );
		}

						//声優外し
		public static void eject( String musume_unique , MonoBehaviour callback )
		{
			invoke( "job/musume/eject" , callback , new string[] { musume_unique });
		}

						//声優売却用API
		public static void sale( String[] musume_uniques , MonoBehaviour callback )
		{
			invoke( "job/musume/sale" , callback , musume_uniques );
		}
		
				//成長画面前提なのでセッションのフォーメーションを上書きして保存
		public static void setformation( int current_num , int save_num , String[] musume_uniques, MonoBehaviour callback)
		{
			// Layout is {current_num, save_num, ids...}: for example, current 1, save 2 and three
			// ids give five elements with the ids at indexes 2 to 4.
			object[] json_option_object = new object[2+ musume_uniques.Length ];
			json_option_object[0] = current_num;
			json_option_object[1] = save_num;
			for(int cnt=0;cnt<musume_uniques.Length;cnt++)
			{ json_option_object[2+cnt] = musume_uniques[cnt];}
			
			invoke( "job/musume/setformation" , callback , json_option_object );
		}
		
		//フレンド声優の所属フォーメーションのためにフォーメーションを上書きして保存
		public static void updateformation( String[] musume_uniques, MonoBehaviour callback)
		{
			invoke( "job/musume/updateformation" , callback , musume_uniques );
		}
		
		//声優強化
		public static void grow( String base_musume_uniques , String material_musume_uniques , MonoBehaviour callback )
		{
			// Both ids are single strings despite the plural names, sent as {base, material}.
			invoke( "job/musume/grow" , callback , new String[]{ base_musume_uniques , material_musume_uniques } );
		}

		//召喚
		public static void awake( MonoBehaviour callback )
		{
			// Uses the two-argument invoke, so the payload is a one-element {null} array.
			invoke( "musume/awake" , callback );
		}		
		//卒業
		public static void graduate( MonoBehaviour callback )
		{
			invoke( "musume/graduate" , callback );
		}
		//卒業チュートリアル
		public static void graduate_tutorialstep( int tutorialstep , MonoBehaviour callback )
		{
			// Same method as graduate, but sends {tutorialstep} in place of the {null} payload.
			invoke( "musume/graduate" , callback , new int[]{ tutorialstep } );
		}
		
	}//class job_musume

	//建物
	public class building : request_0
	{
		public static void enumerate( MonoBehaviour callback )
		{
			invoke( "building/enum", callback, (String)null);
		}	}
	//アルバイト
	public class parttimejob : request_0
	{
				//建物ｉｄ要素でアルバイトラインナップの判別が必要
		public static void enumerate( int building_id , MonoBehaviour callback )
		{
			// Clears the stored result before sending, so the field stays null until something
			// stores a new value.
			DATAPOOL.root.parttimejob_enum_result = null;
			invoke( "parttimejob/enum" , callback ,new int[]{ building_id } );
		}
		//アルバイト実行
		public static void exec( int parttimejob_id , int building_id , MonoBehaviour callback )
		{
			// exec and exec_tutorialstep share one method; the tutorial form adds the step as a
			// third element.
			invoke( "parttimejob/exec" , callback , new int[]{ parttimejob_id , building_id } );
		}
				//チュートリアル用アルバイト実行
		public static void exec_tutorialstep( int parttimejob_id , int building_id , int tutorialstep ,MonoBehaviour callback )
		{
			invoke( "parttimejob/exec" , callback , new int[]{ parttimejob_id , building_id , tutorialstep } );
		}

	}//class parttimejob
	
	//送られたプレゼント
	public class presentbox : request_0
	{
		
				//プレゼント一覧
		public static void enumerate( MonoBehaviour callback )
		{
			// Clears the previous result before sending, so the field holds null until a new value
			// is stored.
			DATAPOOL.root.presentbox_enum_result = null;
			invoke( "presentbox/enum" , callback , (String)null );
		}
		
				//プレゼント追加
		public static void add(int item_id , int num , int type , String message, MonoBehaviour callback )
		{
			// Element order is item, count, type, then message; an object array is needed because
			// the message is a string.
			invoke( "presentbox/add" , callback , new object[]{ item_id , num , type , message } );
		}
		
		//プレゼント受取
		public static void get( int item_id , String present_unique , int all_flg , MonoBehaviour callback )
		{
			// Mixes an int, a string and an int, in the order item id, present id, all flag.
			invoke( "presentbox/get" , callback , new object[]{ item_id , present_unique , all_flg } );
		}
		

		
	}//class presentbox
}//protocol
