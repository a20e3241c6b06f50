/*
 * Opens the detail dialog for an item ID after storing the looked-up data in static fields.
 * Equipment (item_type 10) also gets its equip data and an EquipData built from the per-instance
 * parameters whose costume_unique matches uniqueID; other items go straight to the item dialog.
 */
using UnityEngine;


	public class vhs_OpenDetail : MonoBehaviour
	{
		public static staticdata.item data;

		public static staticdata.equip edata;

		public static EquipData equipdata;

		private const int _TYPE_EQUIP = 10;

		public static string uniqueid = string.Empty;

		public static void OpenItemDetail(int ID, string uniqueID = "")
		{
			data = vhs_DataPool.root.GetSDItemID(ID);
			uniqueid = uniqueID;
			if (data.item_type == _TYPE_EQUIP)
			{
				edata = vhs_DataPool.root.GetEquipFromID(ID);
				if (uniqueID != string.Empty)
				{
					costume_t[] equipParams = vhs_DataPool.root.GetEquipParams();
					if (equipParams != null)
					{
						// The loop has no break, so if several entries share the unique ID the
						// last one wins. With no match, equipdata keeps whatever it held before.
						for (int i = 0; i < equipParams.Length; i++)
						{
							if (!(edata == null))
							{
								if (equipParams[i].costume_unique == uniqueid)
								{
									equipdata = new EquipData(equipParams[i], edata);
								}
							}
						}
					}
				}
				else
				{
					equipdata = new EquipData(null, edata);
				}
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EQUIP_DETAIL, null);
				return;
			}
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_ITEM_DETAIL, null);
		}
	}
