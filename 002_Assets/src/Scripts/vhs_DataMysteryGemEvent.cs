/**
 * わがまま娘の宝石
 */
public class vhs_DataMysteryGemEvent
{
	public staticdata.mysteryGemEvent data;			// わがまま娘情報

	public vhs_DataMysteryGemEvent()
	{
		data = null;
	}

    /// <summary>
    /// Shared instance; data stays null until SetData.
    /// </summary>
    public static readonly vhs_DataMysteryGemEvent root = new vhs_DataMysteryGemEvent();

    /**
	 * 設定
	 */
    public void SetData(staticdata.mysteryGemEvent setdata)
    {
        data = null;
        data = setdata;
    }
}
