/*
 * Keeps one persistent Unity object that owns a DownloadManager built from
 * vhs_Define.ASSETBUNDLE_PATH and hands it out through a static property. The first access finds
 * or creates that object, and destroying the object disposes the manager and clears the static
 * reference.
 */
using UnityEngine;

using EVVELIA;

public class VGDownloader : MonoBehaviour {

    DownloadManager _manager;

    static VGDownloader instance_ = null;

    void EnsureMyInstances()
    {
        if (_manager == null) {
            _manager = new DownloadManager(vhs_Define.ASSETBUNDLE_PATH);
        }
    }

    public static void EnsureInstance() {
        if(instance_ == null) {
            instance_ = FindObjectOfType(typeof(VGDownloader)) as VGDownloader;
			if (instance_ == null) {
				var obj = new GameObject("[VGDownloader]");
				DontDestroyOnLoad(obj);
				instance_ = obj.AddComponent<VGDownloader>();
				
				instance_.EnsureMyInstances();
			}
		}
	}
	static VGDownloader Instance {
		get {
			EnsureInstance();
			
			return instance_;
		}
	}

    public static DownloadManager DownloadManager {
        get { return VGDownloader.Instance._manager; }
    }

    void OnDestroy() {
        if (_manager != null) {
            _manager.Dispose();
        }

        _manager = null;

        // Clear the static reference only when this is the registered object, so destroying a
        // second copy leaves the registered one reachable.
        if (instance_ == this) {
            instance_ = null;
        }
    }

    void Update()
    {


    }
	
}
