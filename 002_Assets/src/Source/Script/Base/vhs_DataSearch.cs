/*
 * Holds the shared outing status and part-time job data that both search dialogs read.
 */
#define jp
using LitJson;


/*スクリプトの開始*/
public class vhs_DataSearch
{
	//利用者が入手できるデータ
	public static readonly vhs_DataSearch root = new vhs_DataSearch();

	/// <summary>
	/// 0 none, 1 started, 2 returned with reward, matching the dialog constants.
	/// </summary>
	public int status;				// 外出状態
	public staticdata.parttimejob data;	// バイトデータ
	
	public vhs_DataSearch()
	{
		status = 0;
		data = null;
	}
};
/*スクリプトの終わり*/
