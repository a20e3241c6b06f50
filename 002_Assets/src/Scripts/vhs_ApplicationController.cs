/*
 * Handles the app going to the background and coming back, and forces a garbage collection every
 * 30 frames. On pause it mutes sound. On resume it re-authenticates if the data pool asks for it,
 * clears local notifications, unmutes sound, and lifts a network mask flagged on the Mobage
 * object. All of this goes through the shared vhs_Controller.root references, so those controllers
 * must already be bound in the scene.
 */
using System;
using UnityEngine;

/// <summary>
/// アプリケーションコントローラー
/// </summary>
public class vhs_ApplicationController : MonoBehaviour
{
    /// ================================================================
    /// <summary>
    /// pauseStatusが制御フラグ
    /// </summary>
    //============================================						    
    private void OnApplicationPause(bool pauseStatus)
    {
        // Unity passes true when the app goes to the background and false when it returns to the
        // foreground.
        if (pauseStatus)
        {
            Debug.Log("applicationWillResignActive or onPause");

            //バックグランドに行くと同時にサウンドを切る
            if(vhs_Controller.root.soundController != null)
            {
                vhs_Controller.root.soundController.SetSoundMute(true);
            }
        }
        else
        {
            Debug.Log("applicationDidBecomeActive or onResume");

            if (vhs_DataPool.root.CheckAuth())
            {
                vhs_Controller.root.networkController.ReAuth();
            }
            
            LocalNotificationManager.root.ClearLocalNotification();

            if (vhs_Controller.root.soundController != null)
            {
                vhs_Controller.root.soundController.SetSoundMute(false);
            }

            if (vhs_Mobage.root._isNetworkMask == true)
            {
                // The flag is cleared before the mask is removed, so a later resume without a new
                // flag leaves the mask alone.
                vhs_Mobage.root._isNetworkMask = false;
                vhs_Controller.root.networkController.SetNetworkMask(false);
            }
        }
    } // OnApplicationPause()

    /// ================================================================
    /// <summary>
    /// 端末のOSバックキー押した場合
    /// </summary>
    //============================================						    
    public void ApplicationQuit()
    {
        Application.Quit();
    } // ApplicationQuit()

    void Update() {
        // ガベージコレクタを積極的に回す
        if(Time.frameCount % 30 == 0)
        {
            GC.Collect();
        }
    }
} // vhs_ApplicationController
