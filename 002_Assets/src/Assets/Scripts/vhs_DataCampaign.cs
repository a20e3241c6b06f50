/// <summary>
/// Shared static holder for a campaign id string and a parttimejob record. They start as an empty
/// string and null.
/// </summary>
public class vhs_DataCampaign
{
	public static readonly vhs_DataCampaign root = new vhs_DataCampaign();
	
	public string campaignid;
	public staticdata.parttimejob data;
	
	public vhs_DataCampaign() { campaignid = string.Empty; data = null; }
}
