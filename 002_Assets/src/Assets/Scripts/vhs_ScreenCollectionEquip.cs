/*
 * Shows one equipment category as a grid of icon buttons and counts how many of them the player
 * has registered. CreateScreen labels the sort button for vhs_DataCommon.root.equiptype (1 to 3).
 * It then either fetches library data over the network when updateCollection is set or reuses what
 * is cached, and both paths end in OnGetLibraryData. That callback filters and sorts the static
 * equipment table, builds one button per entry named by list index, and finishes with
 * base.CreateScreen. Button clicks map the name back to that index, and the sort button cycles the
 * category and reloads the screen.
 */
using UnityEngine;

public class vhs_ScreenCollectionEquip : vhs_ScreenBase 
{
	/// <summary>
	/// Prefab instantiated once per listed item; it must carry a vhs_IconImage component.
	/// </summary>
	public GameObject 	_prefabButton;

	private GameObject 	_panelMenu;
	private GameObject[]	_button;
	private vhs_IconImage[]	_icon;
	/// <summary>
	/// Filtered, sorted equipment that _button and _icon follow index for index; ButtonClicked
	/// looks entries up here.
	/// </summary>
	System.Collections.Generic.List<staticdata.equip>	_collectionlist;

	/// <summary>
	/// Up to this many buttons, the grid is not draggable.
	/// </summary>
	private int		_BUTTON_VIEW_NUM= 20;
	private string	_BUTTON_LABEL	= "MENU_";


	//--------------------------------------------------------------------------------------
	/*  初期化します.
	*/
	//--------------------------------------------------------------------------------------
	public override	void	CreateScreen()
	{
		// Target used when CheckNetworkError sends the player back.
		_returnScreen	= vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_MENU;

		// Any equiptype outside 1 to 3 leaves the sort button label unchanged.
		switch(vhs_DataCommon.root.equiptype)
		{
		case 1:
			vhs_Controller.root.mainStatus.SetSortButton( vhs_DefineSort.root.LABEL_CLOTH );
			break;
				
		case 2:
			vhs_Controller.root.mainStatus.SetSortButton( vhs_DefineSort.root.LABEL_WEAPON );
			break;
				
		case 3:
			vhs_Controller.root.mainStatus.SetSortButton( vhs_DefineSort.root.LABEL_ACCESSORY );
			break;
		}


		if(vhs_DataCommon.root.updateCollection)
		{
			// Asynchronous; OnGetLibraryData runs later with the request's result code.
			vhs_Controller.root.networkController.GetLibraryData(OnGetLibraryData);
			return;
		}
		
		// With no request, the default result "rc_normal" goes through the same checks as a
		// network reply.
		OnGetLibraryData();
	}
	private void OnGetLibraryData(string result = "rc_normal")
	{
		// On a network error the screen is still finished through base.CreateScreen but no buttons
		// are built.
		if(CheckNetworkError(result, ReturnScreen))
		{
			base.CreateScreen();
			return;
		}
		// Cleared so later visits reuse the cached library data until the collection menu sets the
		// flag again.
		vhs_DataCommon.root.updateCollection = false;

		CreateCollectionList( vhs_DataCommon.root.equiptype );

		base.CreateScreen();
	}


	//--------------------------------------------------------------------------------------
	/*  表示リストの作成
	*/
	//--------------------------------------------------------------------------------------
	private void	CreateCollectionList(int equiptype)
	{
		//装備リストから表示する物だけを抽出
		_collectionlist	 = new System.Collections.Generic.List<staticdata.equip>( );

		staticdata.equip[]	equip= DATAPOOL.root.sd_equip;
		for(int i=0; i<equip.Length; i++ )
		{
			if(equip[i].equiptype!=equiptype) continue;
			// Entries with sortid 0 are never shown.
			if(equip[i].sortid==0) continue;

			_collectionlist.Add(equip[i]);
		}
		// Ascending by sortid; List.Sort is not stable, so items with equal sortid may appear in
		// any order.
		_collectionlist.Sort( SortForSortId );


		int		collectnum	= 0;
		int		num			= _collectionlist.Count;

		_button		= new GameObject[num];		
		_icon		= new vhs_IconImage[num];		


		_panelMenu	= this.transform.Find("Camera/Anchor/Panel_Menu").gameObject;
				
		for( int i = 0; i < num; i++ )
		{
			_button[i]		= NGUITools.AddChild( _panelMenu, _prefabButton );
			NGUITools.SetLayer( _button[i], _panelMenu.layer );
			// Named MENU_ plus the index padded to two digits, e.g. index 7 becomes MENU_07; index
			// 100 becomes MENU_100, since D2 only sets a minimum width.
			_button[i].name = _BUTTON_LABEL + i.ToString("D2");

			_icon[i]		= _button[i].GetComponent<vhs_IconImage>();
			_icon[i].Initialize( vhs_IconImage.TYPE.ITEM );

			// Unregistered items keep the blank initialized icon and are left out of the collected
			// count.
			if( CheckEquip( _collectionlist[i].ID ) ) 
			{
				collectnum++;

				_icon[i].SetImage( _collectionlist[i].itemicon, 0 );
			}

		}

		_panelMenu.GetComponent<UIGrid>().Reposition();
		// Now shows the registered count and Max shows the total listed, e.g. 12 of 30.
		this.transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Now").gameObject.GetComponent<vhs_Number>().UpdateNumber( collectnum.ToString(), vhs_Number.NumberColor.BASECOLOR );
		this.transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Max").gameObject.GetComponent<vhs_Number>().UpdateNumber( num.ToString(), vhs_Number.NumberColor.BASECOLOR );

		if( num <= _BUTTON_VIEW_NUM )
		{
			// With 20 buttons or fewer the drag component is removed, so the list cannot scroll.
			Destroy(_panelMenu.GetComponent<UIDraggablePanel>());
		}

	}
				
	private int	SortForSortId( staticdata.equip a, staticdata.equip b )
	{
		return a.sortid.CompareTo( b.sortid ) ;
	}
		
	private bool	CheckEquip(int equipid)
	{
		// Missing or empty library data counts every item as unregistered.
		if(DATAPOOL.root.library_enum_result==null) return false;
		if(DATAPOOL.root.library_enum_result.register_costume==null) return false;
		if(DATAPOOL.root.library_enum_result.register_costume.Length==0) return false;
				
		for(int i=0; i<DATAPOOL.root.library_enum_result.register_costume.Length; i++)
		{
			// Null entries in register_costume are skipped rather than compared.
			if(DATAPOOL.root.library_enum_result.register_costume[i]==null) continue;
			
			if(DATAPOOL.root.library_enum_result.register_costume[i].id == equipid) return true;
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

		case "Button_Sort"	:

			// Cycles 1 to 2, 2 to 3, 3 to 1; any other value is left as it is.
			switch(vhs_DataCommon.root.equiptype)
			{
			case 1:
				vhs_DataCommon.root.equiptype = 2;
				
				break;
				
			case 2:
				vhs_DataCommon.root.equiptype = 3;
				
				break;
				
			case 3:
				vhs_DataCommon.root.equiptype = 1;
				
				break;
			}

			// Rebuilds this same screen; updateCollection is not set, so the cached library data
			// is reused.
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_EQUIP );
			break;

		default				:
			// Strips the MENU_ prefix and parses the rest, e.g. "MENU_07" gives index 7.
			int	index	= int.Parse( btnname.Substring( _BUTTON_LABEL.Length ) );
			
			// Clicks on unregistered items are ignored.
			if(!CheckEquip(_collectionlist[index].ID)) return;
			
			vhs_OpenDetail.OpenItemDetail( _collectionlist[index].ID, string.Empty);
			break;
		}
	}
}
