/*
 * Shows the shared download manager's progress as a full-width slider with a LOADING/LOADED label.
 * Start caches the manager, and OnGUI draws nothing while it is null.
 */
using UnityEngine;


public class vhs_debugDownLoader : MonoBehaviour
{
    private EVVELIA.DownloadManager mMgr;

    void Start()
    {
        mMgr = VGDownloader.DownloadManager;
    }

    void OnGUI()
    {
        if (mMgr != null)
        {
            // Layout uses fractions of the screen size, so it scales with resolution.
            float progress = GUI.HorizontalSlider(new Rect(0, Screen.height / 2, Screen.width, Screen.height / 20), mMgr.Progress, 0f, 1f);
            if (IsDone)
            {
                GUI.Label(new Rect(Screen.width / 4, Screen.height / 2 + Screen.height / 10, Screen.width / 2, Screen.height / 10), "LOADED");
            }
            else
            {
                GUI.Label(new Rect(Screen.width / 4, Screen.height / 2 + Screen.height / 10, Screen.width / 2, Screen.height / 10), "LOADING....");
            }
        }
    }

    public bool IsDone
    {
        get
        {
            if (mMgr == null)
            {
                return false;
            }

            // Exact float comparison: true only when Progress equals 1.
            return mMgr.Progress == 1;
        }
    }
}
