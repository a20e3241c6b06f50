/*
 * Shows every job with a nonzero jobnumber as an icon grid of rows of five, marks the ones
 * registered in library data and counts them. CreateScreen fetches library data when
 * updateCollection is set, otherwise it goes straight to OnGetLibraryData, which builds the list
 * and calls base.CreateScreen. Jobs are sorted by jobnumber, and whenever consecutive entries
 * switch character_id the current row is padded with dummy buttons so the next character starts a
 * fresh row. Each button name carries its job id, and a click decodes it, saves the scroll
 * position and opens the job detail screen.
 */
using UnityEngine;

public class vhs_ScreenCollectionJob : vhs_ScreenBase 
{
	/// <summary>
	/// Row width of the grid; dummy padding fills rows up to this count.
	/// </summary>
	private const int	_MAX_LINEITEM_NUM	= 5;

	public GameObject 	_prefabButton;
	/// <summary>
	/// Filler prefab used only to pad rows between characters.
	/// </summary>
	public GameObject 	_prefabDummy;

	private GameObject 	_panelMenu;
	private GameObject[]	_button;
	private vhs_IconImage[]	_icon;
		
	/// <summary>
	/// Sorted jobs that _button and _icon follow index for index; dummy buttons are not in these
	/// arrays.
	/// </summary>
	System.Collections.Generic.List<staticdata.job>	_collectionlist;

	private int		_BUTTON_VIEW_NUM= 20;
	private string	_BUTTON_LABEL	= "MENU_";


	//--------------------------------------------------------------------------------------
	/*  初期化します.
	*/
	//--------------------------------------------------------------------------------------
	public override	void	CreateScreen()
	{
		_returnScreen	= vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_MENU;
	

		// Set by other code; the collection menu's job button does not set it, so the cached data
		// is normally used.
		if(vhs_DataCommon.root.updateCollection)
		{
			vhs_Controller.root.networkController.GetLibraryData(OnGetLibraryData);
			return;
		}
		
		OnGetLibraryData();
	}
	private void OnGetLibraryData(string result = "rc_normal")
	{
		if(CheckNetworkError(result, ReturnScreen))
		{
			base.CreateScreen();
			return;
		}
		vhs_DataCommon.root.updateCollection = false;

		CreateCollectionList();

		base.CreateScreen();
	}

	//--------------------------------------------------------------------------------------
	/*  表示リストの作成
	*/
	//--------------------------------------------------------------------------------------
	private void	CreateCollectionList()
	{
		//ジョブリストから表示する物だけを抽出
		_collectionlist	 = new System.Collections.Generic.List<staticdata.job>( );

		staticdata.job[]	job	= DATAPOOL.root.sd_job;
		for(int i=0; i<job.Length; i++ )
		{
			// Jobs with jobnumber 0 are never listed.
			if(job[i].jobnumber==0) continue;

			_collectionlist.Add(job[i]);
		}
		// Grouping by character depends on this sort keeping each character's jobs adjacent;
		// padding only happens where consecutive entries differ in character_id.
		_collectionlist.Sort( SortForJobnumber );


		int		collectnum	= 0;
		// Counts every grid cell, real and dummy, so dummynum % 5 gives the position within the
		// current row.
		int		dummynum	= 0;
		int		num			= _collectionlist.Count;

		_button		= new GameObject[num];		
		_icon		= new vhs_IconImage[num];		


		int		befbuttonindex		= 0;
		int		befcharacterid		= 0;

		if(num>0)
		{
			befcharacterid	= _collectionlist[0].character_id;
		}


		_panelMenu	= this.transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		// Restores the scroll position saved by BackupScrollPosition when the player left for a
		// job detail.
		vhs_DataCommon.root.UpdateScrollPosition( vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_JOB, _panelMenu );

		for( int i = 0; i < num; i++ )
		{
			//次の娘に変わるタイミングで、行が埋まっていない場合は、ダミーを生成
			if( _collectionlist[i].character_id != befcharacterid )
			{				
				// E.g. after 3 cells of one character, 5 - 3 % 5 = 2 dummies finish the row; after
				// 5 cells the result is 5, which fails the next test, so no padding is added.
				int		overnum	= _MAX_LINEITEM_NUM-dummynum%_MAX_LINEITEM_NUM;

				if( overnum < _MAX_LINEITEM_NUM )
				{
					for( int j = 0; j < overnum; j++ )
					{
						GameObject button	= NGUITools.AddChild( _panelMenu, _prefabDummy );
						NGUITools.SetLayer( button, _panelMenu.layer );
						// Named MENU_, the previous job id padded to eight digits, then 1, 2 and
						// so on, e.g. "MENU_000000121" after job 12.
						button.name 		= _BUTTON_LABEL + befbuttonindex.ToString("D8") + (j+1).ToString();
						dummynum++;
					}
				}
			}

			
			_button[i]		= NGUITools.AddChild( _panelMenu, _prefabButton );
			NGUITools.SetLayer( _button[i], _panelMenu.layer );
			
			int	jobid			= _collectionlist[i].ID;
			// Real buttons end in 0, e.g. job 12 becomes "MENU_000000120".
			_button[i].name = _BUTTON_LABEL + jobid.ToString("D8") + "0" ;

			_icon[i]		= _button[i].GetComponent<vhs_IconImage>();
			_icon[i].Initialize( vhs_IconImage.TYPE.JOB );

			if( CheckJob( jobid ) ) 
			{
				collectnum++;

				_icon[i].SetImage( _collectionlist[i].jobicon, 0 );
			}

			befbuttonindex	= jobid;
			befcharacterid	= _collectionlist[i].character_id;
			// Counted after the padding so that the next character change sees the full row
			// position.
			dummynum++;
		}

		_panelMenu.GetComponent<UIGrid>().Reposition();
		this.transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Now").gameObject.GetComponent<vhs_Number>().UpdateNumber( collectnum.ToString(), vhs_Number.NumberColor.BASECOLOR );
		// Max uses num, so dummy cells do not inflate the total.
		this.transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Max").gameObject.GetComponent<vhs_Number>().UpdateNumber( num.ToString(), vhs_Number.NumberColor.BASECOLOR );
	
		// The drag limit is checked against all cells including padding, so dummies can make the
		// list scrollable.
		if( dummynum <= _BUTTON_VIEW_NUM )
		{
			Destroy(_panelMenu.GetComponent<UIDraggablePanel>());
		}

	}
				
	private int	SortForJobnumber( staticdata.job a, staticdata.job b )
	{
		return a.jobnumber.CompareTo( b.jobnumber ) ;
	}
		
	private bool	CheckJob(int jobid)
	{
		// Missing or empty library data counts every job as unregistered.
		if(DATAPOOL.root.library_enum_result==null) return false;
		if(DATAPOOL.root.library_enum_result.register_job==null) return false;
		if(DATAPOOL.root.library_enum_result.register_job.Length==0) return false;
				
		for(int i=0; i<DATAPOOL.root.library_enum_result.register_job.Length; i++)
		{
			if(DATAPOOL.root.library_enum_result.register_job[i]==null) continue;
			
			if(DATAPOOL.root.library_enum_result.register_job[i].id == jobid) return true;
		}
		return false;
	}

	
	public void	ButtonClicked(string btnname)
	{
		switch( btnname )
		{
		case "Button_Back"	:
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_MENU );
			return;

		default				:
			// Parses the digits after MENU_ and divides by 10 to drop the trailing slot digit,
			// e.g. "000000120" gives 120, then 12.
			int	jobid	= int.Parse( btnname.Substring( _BUTTON_LABEL.Length  ) )/10;
			
			// Clicks on unregistered jobs are ignored.
			if(!CheckJob(jobid)) return;
			
			vhs_DataCommon.root.BackupScrollPosition(vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_JOB, _panelMenu);
			// Detail-screen state: return here on back, show the job itself with no specific
			// character instance and no player name.
			vhs_DataCharacter.root._jobdetailScreen	= vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_COLLECTION_MUSUME;
		
			vhs_DataCharacter.root._jobdetailBack		= vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_JOB;
			vhs_DataCharacter.root._musume				= null;
			vhs_DataCharacter.root._musumejob			= vhs_DataPool.root.GetJobFromID( jobid );
			vhs_DataCharacter.root._playername			= string.Empty;
			
			vhs_Controller.root.screenController.SetScreen(vhs_DataCharacter.root._jobdetailScreen);
			break;
		}
	}
}
