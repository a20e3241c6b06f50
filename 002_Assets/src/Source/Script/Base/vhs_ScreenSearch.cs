#define jp
using LitJson;

using UnityEngine;
using Mobage;

/*スクリプトの開始*/
public class vhs_ScreenSearch : vhs_ScreenBase
{
}
/*スクリプトの終わり*/
