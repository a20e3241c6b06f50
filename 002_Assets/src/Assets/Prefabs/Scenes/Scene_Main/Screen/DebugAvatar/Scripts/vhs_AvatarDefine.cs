/// <summary>
/// アバターの定義
/// </summary>
public class vhs_AvatarDefine
{
	// モーションラベル（vhs_Avatar.ChangeMotion の番号順）
	public static readonly string[] _MOTION_LABEL = {
		"_wait",		// 待機
		"_walk",		// 歩き
		"_jog",			// 走り
		"_joy",			// 喜び
		"_glad",		// うれしい
		"_happy",		// しあわせ
		"_failed2",		// 失敗
		"_ready_sword",	// 構え
	};
}
