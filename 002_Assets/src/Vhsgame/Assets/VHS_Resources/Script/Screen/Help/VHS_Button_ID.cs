using UnityEngine;

/// <summary>
/// ボタンに持たせるID（ヘルプメニューの項目ID）
/// </summary>
public class VHS_Button_ID : MonoBehaviour
{
	public int id;
}
