/*
 * Holds gacha state that screens share through the static root instance. SetNextStepGachaId looks
 * up the master data for a gacha id. It sets lastGachaID to the first enumerated gacha with the
 * same list value, or to -1 when either lookup fails.
 */
using UnityEngine;

/// <summary>
/// ガチャ情報を管理するクラス
/// </summary>
public class vhs_DataGacha
{
	// -- パブリック情報 ------------
	public staticdata.gacha data;
	
	public staticdata.eventtheme data_event;

	// フェス情報を元にガチャ情報をリクエストした場合はtrueにする
	public bool isFesInfo;

	/** ガチャ引いた後、リストに戻って再び戻ったときに表示する為の情報です。 */
	public int lastGachaID = -1;

	/** シングルトン */
	public static readonly vhs_DataGacha root = new vhs_DataGacha();

	public vhs_DataGacha()
	{
		data_event = new staticdata.eventtheme();
	}

	/** 次のステップのガチャIDを設定する */
	public void SetNextStepGachaId(int lastId)
	{
		staticdata.gacha lastGachaData =
			vhs_DataPool.root.GetGachaDataFromID(lastId);
		if (lastGachaData == null) {
			lastGachaID = -1;
			return;
		}

		staticdata.gacha[] gachaList =
			DATAPOOL.root.gacha_enum_result.gacha_found;
		for (int idx = 0; idx < gachaList.Length; ++idx) {
			if (lastGachaData.list == gachaList[idx].list) {
				lastGachaID = gachaList[idx].ID;
				return;
			}
		}
		lastGachaID = -1;
	}
}
