/*
 * Exposes one public static, non-readonly string of feed post text.
 */
using UnityEngine;

public class vhs_DialogBattlePrepareTextUTF16
{
	public static string _TEXT_BATTLE_FEED = "（投稿する定型文）";
}
