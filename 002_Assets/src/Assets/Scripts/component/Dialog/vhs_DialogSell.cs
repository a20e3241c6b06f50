/*
 * Builds a sell-confirmation dialog. CreateScreen collects owned job and equipment records, then
 * splits the common dialog message on commas into a mode word and optional values. It creates one
 * icon button per entry in vhs_DataCommon.root._selectitem and fills each icon by mode ("SKILL",
 * "EQUIP" or "JOB"), showing caution text for high-grade entries and working out coin and point
 * totals. Those totals decide which reward windows appear. CreateItemButton must run before
 * UpdateItems, because UpdateItems indexes _itemicon by the same selection index.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_DialogSell : vhs_DialogBase
{
	private const int ITME_MAX_NUM = 10;///最大個数

	private const string _ITEM_PASS  = "Anchor/Panel_Menu";
	private const string _ITEM_LABEL = "Item_";
	private const float  ITEM_LEFT_PADDING = 114f;

	/// <summary>
	/// -1 means no filtering by equipment type; the shown code never changes it, so all equipment
	/// with static data is kept.
	/// </summary>
	private int _equiptype = -1;
	private List<vhs_DataTraining.PuzzleItem>	_PuzzleItemData;

	private List<EquipData> _equipdata;
	protected List<JobData> _jobdata;
	
	private List<GameObject> _itembutton;
	private List<vhs_IconImage> _itemicon;

	private GameObject Coution_Text_Equip;
	private GameObject Coution_Text_Skill;
	private GameObject Coution_Text_Job;
	private GameObject Coution_Window;
	private GameObject Coin_Window;
	private GameObject Point_Window;
	private GameObject Coin_Number;
	private GameObject Point_Number;

	private UISprite Sell_Title;

	/// <summary>
	/// Taken from the first comma-separated field of the dialog message and compared against
	/// "SKILL", "EQUIP" and "JOB" to choose how each selected entry is shown.
	/// </summary>
	string ParentName;//親の名前によって切り替える

	int Total_Point_Value = 0;
	int Total_Coin_Value = 0;
	/// <summary>
	/// Index 0 holds the mode word; in SKILL mode index 1 is parsed as the coin total, so the
	/// message must then carry a second field.
	/// </summary>
	private System.String[] values;//表示するメッセージを","区切りで格納しておく

	/// <summary>
	/// Equipment and job entries whose grade is at or above this value turn on the caution text and
	/// window.
	/// </summary>
	private const int _RARITY_SELL_ALERT = 3;

	// 売却時の納品メッセージのアラートをアイテムの個数が変わるごとに表示を変えたいので追加
	private const float _OFFSET_WINDOW_Y = 50.0f;
	private System.String Screen_Message;//表示するメッセージ

	private vhs_DataDialogCommon.ReplaceTable[] rep;

	public GameObject _prefabButton;
	
	public override void CreateScreen ( System.Action<string> listener = null ) 
	{	
		Total_Point_Value = 0;
		Total_Coin_Value = 0;
		
		Coution_Text_Equip = transform.Find("Anchor/Panel_Label/Coution_Text_Equip").gameObject;
		Coution_Text_Skill = transform.Find("Anchor/Panel_Label/Coution_Text_Skill").gameObject;
		Coution_Text_Job = transform.Find("Anchor/Panel_Label/Coution_Text_Job").gameObject;
		Coution_Text_Equip.SetActive( false );
		Coution_Text_Skill.SetActive( false );	
		Coution_Text_Job.SetActive( false );
		
		Coution_Window = transform.Find("Anchor/Panel_Window/Coution_Window").gameObject;
		Coin_Window = transform.Find("Anchor/Panel_Window/Get_Coin_Window").gameObject;
		Point_Window = transform.Find("Anchor/Panel_Window/Get_Point_Window").gameObject;
		
		
		Coin_Number = transform.Find("Anchor/Panel_Number/Numbers_Coin").gameObject;
		Point_Number = transform.Find("Anchor/Panel_Number/Numbers_Point").gameObject;
		
		Sell_Title = transform.Find("Anchor/Panel_Window/Sell_Title").GetComponent<UISprite>();
		
		// Job records whose static job data is not found are skipped, so FindJobItem returns 0 for
		// their unique ids.
		_jobdata = new List<JobData>();
		musume_t[] jobs = vhs_DataPool.root.GetJobList();
		
		if( jobs != null ){
			for( int i = 0; i < jobs.Length; i++ ){
				staticdata.job sd = vhs_DataPool.root.GetJobFromID( jobs[i].job_id );
				if( sd == null ){
					continue;
				}
				
				_jobdata.Add( new JobData( jobs[i], sd, vhs_DataPool.root.GetMusumeParams( jobs[i].musume_unique, -1, -1, 1 ) ) );
			}
		}
		
		_equipdata = new List<EquipData>();
		costume_t[] eparams = vhs_DataPool.root.GetEquipParams();
		
		if( eparams != null ){
			for( int i = 0; i < eparams.Length; i++ ){
				staticdata.equip sd = vhs_DataEquip.root.GetEquipDataFromID( eparams[i].item_id );
				if( sd == null ){
					continue;
				}
				// Keeps only equipment of the requested type when _equiptype is set.
				if( _equiptype != -1 && sd.equiptype != _equiptype ){
					continue;
				}
				
				_equipdata.Add( new EquipData( eparams[i], sd ) );
			}
		}
		
		vhs_DataDialogCommon.DialogCommonParam dparam = vhs_DataDialogCommon.GetParam();


		char[] delimiter = {','};
		
		// For example, "SKILL,1200" gives values {"SKILL","1200"}, so ParentName becomes "SKILL"
		// and the coin total becomes 1200.
		values        = dparam._message.Split(delimiter);
		
		ParentName = values[0];
		
		
		//表示するアイテムのボタン生成
		CreateItemButton();
		
		//ボタン内に中身を詰める
		UpdateItems();
		
		
		// Set when the point window is shown, so that the coin window and its number are moved up
		// by _OFFSET_WINDOW_Y when both are visible.
		bool flg = false;
		
		//総ポイント計算
		if(  0 == Total_Point_Value)
		{
			Point_Window.SetActive( false );
			Point_Number.SetActive( false );
		}
		else
		{
			Point_Window.SetActive(true);
			Point_Number.SetActive(true);
			
			
			flg = true;
			Point_Number.GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(Total_Point_Value),vhs_Number.NumberColor.BASECOLOR);
		}
		
		
		//総コイン計算
		if( 0 == Total_Coin_Value )
		{
			Coin_Window.SetActive( false );
			Coin_Number.SetActive( false );
		}
		else
		{
			Coin_Window.SetActive(true);
			Coin_Number.SetActive(true);
			
			Coin_Number.GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(Total_Coin_Value),vhs_Number.NumberColor.BASECOLOR);

			// オフセットが必要な場合だけオフセット
			if(flg){
				Vector3 pos = Coin_Window.transform.localPosition;
				Coin_Window.transform.localPosition = new Vector3(pos.x,pos.y+_OFFSET_WINDOW_Y,pos.z);

				pos = Coin_Number.transform.localPosition;
				Coin_Number.transform.localPosition = new Vector3(pos.x,pos.y+_OFFSET_WINDOW_Y,pos.z);
			}
		}
		
		
		// Called only after all labels, windows and totals are set up.
		base.CreateScreen( listener );
	}
	
	
	
	/**
 	 * @fn		CreateItemButton
 	 * @brief	ボタンの見た目を作り、アイテム名と空の値を付与する
 	 */
	private void CreateItemButton()
	{

		GameObject parent = transform.Find(_ITEM_PASS).gameObject;

		_PuzzleItemData = vhs_DataPool.root.GetPuzzleItem();

		
		//アイテムのIDでsort
		_PuzzleItemData.Sort( ( vhs_DataTraining.PuzzleItem a, vhs_DataTraining.PuzzleItem b ) =>
			{
				// Compares the unique ids as integers, so "5" sorts before "12" (5 - 12 = -7); an
				// id that is not numeric makes int.Parse throw.
				return (int.Parse( a._uniqueid ) - int.Parse( b._uniqueid ));
			}
		);
		
		_itembutton = new List<GameObject>();
		_itemicon   = new List<vhs_IconImage>();
		
		//選択しているアイテムの数だけ作る。
		for(int i = 0; i < vhs_DataCommon.root._selectitem.Count; i++)
		{

			GameObject wk = NGUITools.AddChild( parent, _prefabButton );
			NGUITools.SetLayer( wk, parent.layer );
			// The "D2" format gives names Item_00, Item_01 and so on, in selection order.
			wk.name = _ITEM_LABEL + i.ToString("D2");
		
			vhs_IconImage image = wk.GetComponent<vhs_IconImage>();
			image.Initialize( vhs_IconImage.TYPE.ITEM );
			// Long press is turned off on every created icon.
			image.SetLongPress(false);
			
			_itembutton.Add( wk );
			_itemicon.Add( image );
		}//for

		
	}
	
	private void UpdateItems()
	{
		for(int i = 0, max = vhs_DataCommon.root._selectitem.Count; i < max; i++)
		{
			int itemID;
			staticdata.item ItemStaticData;
			
			
			if( (ParentName == "SKILL")){
				itemID = int.Parse(vhs_DataCommon.root._selectitem[i]);
				ItemStaticData = vhs_DataPool.root.GetSDItemID( itemID );
				
				_itemicon[i].SetImage( ItemStaticData.gra_id, 0 );
				
				// Assigned rather than added, so every iteration writes the same value from the
				// message.
				Total_Coin_Value = int.Parse(values[1]);
				
				
				// Uses the item's puzzlerare field with the same threshold of 3 as
				// _RARITY_SELL_ALERT.
				if( 3 <= ItemStaticData.puzzlerare )
				{
					Coution_Text_Skill.SetActive( true );
					Coution_Window.SetActive( true );
				}
			} else if( ( ParentName == "EQUIP")) {
				// The selection holds costume unique ids; FindEquipItem maps them to the static
				// equipment ID, or to 0 if none matches.
				itemID = FindEquipItem( vhs_DataCommon.root._selectitem[i] );
				ItemStaticData = vhs_DataPool.root.GetSDItemID( itemID );
				
				staticdata.equip equip = vhs_DataPool.root.GetEquipFromID( itemID );
				
				_itemicon[i].SetImage( ItemStaticData.itemicon, 0 );
				
				if( equip.grade >= _RARITY_SELL_ALERT ){
					Coution_Text_Equip.SetActive( true );
					Coution_Window.SetActive( true );
				}
		
			}
			else if( ( ParentName == "JOB")) {
				itemID = FindJobItem( vhs_DataCommon.root._selectitem[i] );
				staticdata.job job = vhs_DataPool.root.GetJobFromID( itemID );
				
				// The icon was created as an ITEM icon, so it is re-initialized as JOB before the
				// job icon is set.
				_itemicon[i].Initialize( vhs_IconImage.TYPE.JOB );
				_itemicon[i].SetImage( job.jobicon, 0 );
				
				// Points add up per job; for example, two jobs with sellpoint 100 and 250 give
				// 350.
				Total_Point_Value += job.sellpoint;
	
				if( job.grade >= _RARITY_SELL_ALERT ){
					Coution_Text_Job.SetActive( true );
					Coution_Window.SetActive( true );
				}
			}
			else
			{
				// Any other mode leaves the icon without an image and adds nothing to the totals.
				itemID = 0;
			}
		
		}
		
		//ScreenTitle
		if(ParentName  == "SKILL")
		{
			Sell_Title.spriteName = "title_skill";
			
			// The total is stored as text in helpTitle for use outside this dialog.
			vhs_DataCommon.root.helpTitle = "" + Total_Coin_Value;
		}
		else if(ParentName  == "EQUIP")
		{
			Sell_Title.spriteName = "title_equipment";
			
			// EQUIP mode does not add up values itself; it copies both totals already stored in
			// vhs_DataCommon.root.
			Total_Point_Value = vhs_DataCommon.root.totalPointValue;
			Total_Coin_Value = vhs_DataCommon.root.totalCoinValue;
			
			vhs_DataCommon.root.helpTitle = "" + Total_Coin_Value;
		}
		else if(ParentName  == "JOB")
		{
			Sell_Title.spriteName = "title_job";
			
			vhs_DataCommon.root.helpTitle = "" + Total_Point_Value;
		}
	}
	
	
	/// <summary>
	/// Linear search by unique id; returns 0 when nothing matches.
	/// </summary>
	private int FindPuzzleItem(string unique)
	{
		
		for(int i = 0,max = _PuzzleItemData.Count; i < max; i++)
		{
			if( _PuzzleItemData[i]._uniqueid == unique )
			{
				return _PuzzleItemData[i]._data.ID;	
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same search over _equipdata, matching on costume_unique.
	/// </summary>
	private int FindEquipItem(string unique)
	{
		for(int i = 0, max = _equipdata.Count; i < max; i++)
		{
			if( _equipdata[i]._param.costume_unique == unique )
			{
				return _equipdata[i]._data.ID;
			}
		}
		return 0;
	}

	private int FindJobItem(string unique)
	{
		for(int i = 0, max = _jobdata.Count; i < max; i++)
		{
			if( _jobdata[i]._param.musume_unique == unique )
			{
				return _jobdata[i]._data.ID;
			}
		}
		return 0;
	}
	
	private void FindPuzzleItemData()
	{
		for(int i = 0; i < vhs_DataCommon.root._selectitem.Count; i++)
		{
		}
	}
	
	/// <summary>
	/// Closing hands this game object to the dialog controller through OnCloseScreen.
	/// </summary>
	public override void CloseScreen ()
	{
		OnCloseScreen();
	}
		
	protected override void OnCloseScreen()
	{
		vhs_Controller.root.dialogController.OnCloseScreen( gameObject );
	}
	
	protected override void ButtonClicked( string buttonname )
	{
		switch(buttonname)
		{
			// Only "Button_No" releases the dialog here.
			case "Button_No":
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_SELL );
				break;
		}
		
		// Every button name, "Button_No" included, is passed on to the listener if one was given.
		if( _listener != null ){
			_listener( buttonname );
		}
	  		
	}
}
