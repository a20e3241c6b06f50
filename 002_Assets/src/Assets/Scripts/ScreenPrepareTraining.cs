/*
 * Prepares a lesson from the record in vhs_DataTraining.root.data by showing its costs, target
 * score and parameter changes, and filling up to four puzzle item slots. Items are picked again on
 * each visit unless select_item_flag is set: a fixed tutorial set in phase 13, otherwise a random
 * set. Accept checks AP and money, sends StartLesson with the slot item IDs, and on "rc_normal"
 * copies the server's start info into vhs_DataTraining before opening the puzzle. Item icons are
 * named "item_NN" so a click can be traced back to its slot.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class vhs_ScreenPrepareTraining : vhs_ScreenBase
{
	const int _ITEM_LIST_X_MAX = 4;
	const int _ITEM_LIST_Y_MAX = 2;
    /// <summary>
    /// Number of item slots; it sizes both the icon loop and the setskill array, so puzzle_item
    /// needs at least this many entries.
    /// </summary>
    const int _ITEM_USE_MAX = 4;

	private static readonly ReadOnlyCollection<float> _ITEM_POS_X
		= Array.AsReadOnly(new float[]{-180,-60,60,180});
	private static readonly ReadOnlyCollection<float> _ITEM_POS_Y
		= Array.AsReadOnly(new float[]{0,0});

	private staticdata.training _data;

	private const int _PARAM_STRESS_ID	= 1003;//1003はストレスID

    GameObject _panelItemSelect;

    List<vhs_PuzzleItem> _item_list	= new List<vhs_PuzzleItem>();
	public GameObject _prefabItem;

	/// <summary>
	/// Icon name prefix; ButtonClicked strips it to find the slot index.
	/// </summary>
	public const string _ITEM_NAME = "item_";

	public override void CreateScreen()
	{
		_data = vhs_DataTraining.root.data;

		transform.Find("Camera/Anchor/Panel_Label/Label_Name").gameObject.GetComponent<UILabel>().text = _data.name;
		transform.Find("Camera/Anchor/Panel_Label/Label_Money").gameObject.GetComponent<UILabel>().text = string.Empty;
		transform.Find("Camera/Anchor/Panel_Label/Label_Ap").gameObject.GetComponent<UILabel>().text = string.Empty;
		transform.Find("Camera/Anchor/Panel_Label/Label_Detail").gameObject.GetComponent<UILabel>().text = string.Empty;

		// Money always gets a minus sign. AP gets one only when it is positive, so an AP cost of
		// 10 shows "-10" and 0 shows "0".
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Money").gameObject.GetComponent<vhs_Number>().UpdateNumber("-" + vhs_TextFunction.AddComma(_data.consume_num), vhs_Number.NumberColor.BASECOLOR);
		string currentapnum = string.Empty;
		if (0<_data.consume_ap)
		{
			currentapnum = "-";
		}
		currentapnum += _data.consume_ap.ToString();
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Ap").gameObject.GetComponent<vhs_Number>().UpdateNumber(currentapnum, vhs_Number.NumberColor.BASECOLOR);
		// The first clear_num entry is shown as the score.
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Score").gameObject.GetComponent<vhs_Number>().UpdateNumber(_data.clear_num[0].ToString(), vhs_Number.NumberColor.BASECOLOR);

        bool checkFail = true;
		int[] paramnums = vhs_DataPool.root.GetMusumeParams(vhs_DataPool.root.GetMusumeUniqueID(),-1,-1,1);
		// Labels Numbers_Param0 to Numbers_Param4 show _data.param[0..4], so param needs five
		// entries. Positive values gain a "+": 3 shows "+3", -2 shows "-2" and 0 shows "0".
		for (int i = 0; i < 5; i++)
		{
			vhs_Number paraml = transform.Find("Camera/Anchor/" +
				                 "Panel_Numbers/" +
				                 "Numbers_Param" + i.ToString()).gameObject.GetComponent<vhs_Number>();
			int valn = _data.param[i].num;
			string valnum = valn.ToString();
			if (0<valn)
			{
				valnum = "+" + valn;
			}
			paraml.UpdateNumber(valnum, vhs_Number.NumberColor.BASECOLOR);
		}
        // The special lesson marker stays visible only for the lesson whose ID matches
        // GetSpecialLessonId.
        if (_data.ID != vhs_DataPool.root.GetSpecialLessonId())
        {
            transform.Find("Camera/Anchor/Panel_Window/SpecialLesson").gameObject.SetActive(false);
        }

        GameObject create = transform.Find("Camera/Anchor/Common_Button/Button_Accept").gameObject;
        GameObject notplay = transform.Find("Camera/Anchor/Panel_Label/Label_NotPlay").gameObject;
        if (checkFail)
        {
            notplay.SetActive(false);
        }
        else
        {
            create.SetActive(false);
        }

		_panelItemSelect = transform.Find("Camera/Anchor/Panel_ItemSelect/Button_ItemSelect").gameObject;

        // When the flag is set, the existing puzzle_item choice is kept instead of being picked
        // again.
        if (!vhs_DataTraining.root.select_item_flag)
        {
            if (vhs_Controller.root.tutorialController.GetPhase() == 13)
            {
                vhs_DataTraining.root.SetTutorialPuzzleItem();
            }
            else
            {
                vhs_DataTraining.root.SetRandomPuzzleItem();
            }
        }

        for (int i = 0; i < _ITEM_USE_MAX; i++)
        {
            vhs_DataTraining.PuzzleItem pitem = vhs_DataTraining.root.puzzle_item[i];
            // Empty slots are skipped, which leaves their Item_NN holder with no icon.
            if (pitem == null || pitem._data == null)
            {
                continue;
            }
            GameObject parentgo = transform.Find("Camera/Anchor/" +
                                 "Panel_ItemSelect/" +
                                                  "Item_" + i.ToString("D2")).gameObject;
            GameObject chargo = NGUITools.AddChild(parentgo, _prefabItem);
            // The new icon takes the item-select button's layer.
            NGUITools.SetLayer(chargo, _panelItemSelect.layer);

            // Naming by slot lets the default branch of ButtonClicked find the slot; slot 1
            // becomes "item_01".
            chargo.name = _ITEM_NAME + i.ToString("D2");

            vhs_IconImage iconparam = chargo.GetComponent<vhs_IconImage>();
            iconparam.Initialize(vhs_IconImage.TYPE.ITEM);
            iconparam.SetLongPress(true);
            iconparam.SetImage(pitem._data.gra_id);
        }

		base.CreateScreen();
	}

	private int GetIndexX(int index)
	{
		return index%_ITEM_LIST_X_MAX;
	}
	private int GetIndexY(int index)
	{
		return index/_ITEM_LIST_X_MAX;
	}

	public void ButtonClicked(string btnname)
	{
		switch(btnname){
		case "Button_Back":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SELECTLESSON);
            break;
		case "Button_Accept":
            // Nothing is sent when CheckAP reports false.
            if (!vhs_DialogCheckAp.root.CheckAP(_data.consume_ap))
			{
				return;
			}
			if (vhs_DataPool.root.GetMoney() < _data.consume_num)
			{
				// The shortage dialog's $MONEY_NAME$ is filled with the name of item 999;
				// OnMoneyShortage only closes the dialog.
				string moneyname = vhs_DataPool.root.GetItemNameFromId(999);
				vhs_DataDialogCommon.ReplaceTable[] tables;
				tables = new vhs_DataDialogCommon.ReplaceTable[]{new vhs_DataDialogCommon.ReplaceTable("$MONEY_NAME$",moneyname)};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MONEY_SHORTAGE, tables);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnMoneyShortage);
				return;
			}
			vhs_Controller.root.mainStatus.StopAutoUpdate();
            // Cleared so that the next preparation picks items again.
            vhs_DataTraining.root.select_item_flag = false;
            puzzle_start_request_t  puzzle = new puzzle_start_request_t();

            // セットされたスキルのみ反映
            puzzle.setskill = new int[_ITEM_USE_MAX];
            // Empty slots send 0, so items in slots 0 and 2 give {id0, 0, id2, 0}.
            for (int i = 0; i < _ITEM_USE_MAX; i++)
            {
                puzzle.setskill[i] = 0;
                if (vhs_DataTraining.root.puzzle_item[i] == null || vhs_DataTraining.root.puzzle_item[i]._data == null)
                {
                    continue;
                }
                puzzle.setskill[i] = vhs_DataTraining.root.puzzle_item[i]._data.ID;
            }
            vhs_Controller.root.networkController.StartLesson(_data.ID, puzzle, OnNetworkResult);
			break;
        case "Button_ItemSelect":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLEITEMSELECT);
			break;
		case "Button_Navigate":
			// Returns without any action.
			return;
        default:

            // "item_02" gives slot 2. Icons exist only for slots with data, so pitem._data is set
            // for a clicked icon. Other unknown names make int.Parse throw.
            int index = int.Parse(btnname.Substring(_ITEM_NAME.Length));
            vhs_DataTraining.PuzzleItem pitem = vhs_DataTraining.root.puzzle_item[index];
            vhs_OpenDetail.OpenItemDetail(pitem._data.ID);
            break;
		}
	}

	private void OnNetworkResult(string result)
    {
        // Any other result is dropped here, with no message and no screen change.
        if (result != "rc_normal")
        {
            return;
        }
        SetNextScreen();
    }


    void SetNextScreen()
    {
        // The reply data is read from DATAPOOL.root.puzzle_start_info. Only the first mystery
        // entry is kept, and turns is stored as bonusCount.
        puzzle_start_info_t puzzle = DATAPOOL.root.puzzle_start_info;
        vhs_DataTraining.root.startInfo = puzzle;
        if (puzzle.mystery != null && 0 < puzzle.mystery.Length)
        {
            mystery_t wagamama = puzzle.mystery[0];
            vhs_DataTraining.root.wagamama_event = wagamama;
        }
		vhs_DataTraining.root.bonusCount = puzzle.turns;

		// The class detail dialog is released before switching to the puzzle screen.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_CLASS_DETAIL);
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE);
    }    

	/// <summary>
	/// Ok sets AP to 100 in both the data pool and the status display; any button closes the
	/// dialog.
	/// </summary>
	public void OnApShortage(string buttonname)
	{
		switch(buttonname){
		case "Button_Cancel":
			break;
		case "Button_Ok":
			vhs_DataPool.root.ap = 100;
			vhs_Controller.root.mainStatus.UpdateAp(100);
			break;
		default:
			break;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
	public void OnMoneyShortage(string buttonname)
	{
		switch(buttonname){
		case "Button_Cancel":
			break;
		case "Button_Ok":
			break;
		default:
			break;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
    /// <summary>
    /// Returns the num of the first change entry whose param is the stress ID, skipping nulls, and
    /// 0 when there is none or change is null. For {param 1001 num 5, param 1003 num 8} it returns
    /// 8.
    /// </summary>
    private int GetStress()
    {
        if (_data.change == null)
        {
            return 0;
        }
        int num = _data.change.Length;
        for (int i = 0; i < num; ++i)
        {
            if (_data.change[i] == null)
            {
                continue;
            }
            if (_data.change[i].param == _PARAM_STRESS_ID)
            {
                return _data.change[i].num;
            }
        }
        return 0;
    }

}
