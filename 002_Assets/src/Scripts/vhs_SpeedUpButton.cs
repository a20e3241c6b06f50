/*
 * Runs game time at double speed while the button is held down.
 */
using UnityEngine;

/// <summary>
/// 高速化ボタン
/// </summary>
public class vhs_SpeedUpButton : MonoBehaviour
{
    private void OnPress(bool isDown) {
		if (isDown) {
			Time.timeScale = 2f;
		}
		else {
			Time.timeScale = 1f;
		}
    }
} // vhs_SpeedUpButton
