/*
 * Downloads a JSON manifest from a CDN, fetches each Android asset bundle it lists through Unity's
 * cache, and then serves textures, audio clips and prefabs from those bundles, falling back to
 * Resources in most loaders. StartDownload records the URL, appends a time query, reads free
 * storage and unloads any bundles already held, then InitDictionaries starts a background thread.
 * That thread polls each WWW request by running small closures on the Unity side through Task.Exec
 * and reading their Result. It updates the progress counters, the error string and the done flag
 * that callers poll. Once every bundle finishes, assetList holds them, and the lookup methods and
 * loader delegates search it from the last entry backwards.
 */
using UnityEngine;
using System.IO;
using LitJson;
using EVVELIA.Util;

using VGThread = VGThreadUtil.VGThread;
using Task = VGThreadUtil.UnityTask;
using TaskHolder = VGThreadUtil.UnityTaskHolder;

namespace EVVELIA
{
	public class DownloadManager : System.IDisposable
	{
		protected static readonly string 	CONTENT_LIST_JSON = "list.json";
		/// <summary>
		/// Base URL followed by the bundle name, e.g. "base/" and "ui" give
		/// "base/ui.Android.unity3d".
		/// </summary>
		protected static readonly string	pathFormat = "{0}{1}.Android.unity3d";

		protected string				mCDNUrl;
		protected string				mFileName;
		/// <summary>
		/// Set only after every bundle has downloaded, and null before that and after
		/// UnloadAssetBundle; all lookups treat null as nothing found.
		/// </summary>
		protected ExternalContent[]		assetList;

		/// <summary>
		/// Overall fraction from 0 to 1, computed as (finished bundles + current bundle progress) /
		/// bundle count.
		/// </summary>
		protected float	mInProgress;
		protected bool	mIsDone;
		/// <summary>
		/// Progress of the bundle currently downloading, reset to 0 at the start of each bundle.
		/// </summary>
		protected float	mProgressOne;

		protected int	mTotalNum;
		protected int	mCurrentNum;

		public bool		isDone { get { return mIsDone; } }
		public float	Progress { get { return mInProgress; } }
		public float	ProgressOne { get { return mProgressOne; } }
		public int		TotalNumber { get { return mTotalNum; } }
		public int		CurrentNumber { get { return mCurrentNum; } }
		public string	ErrorStr { get { return mGotFatalError; } }

		/// <summary>
		/// Overwritten on every poll with the latest request error, so it becomes null once a poll
		/// succeeds; set to "NO_FREESPACE" when the space check fails.
		/// </summary>
		protected string mGotFatalError = string.Empty;

		/// <summary>
		/// The url argument is ignored; StartDownload supplies the URL that is actually used.
		/// </summary>
		public DownloadManager(string url)
		{

		}

		public void StartDownload(string url, string filename = "list.json")
		{
			mCDNUrl		= url;
			mFileName	= filename;

			mGotFatalError = string.Empty ;

			//ストレージの空容量取得
			mFreeSize = 0;

            System.DateTime dtTime = System.DateTime.Now;
            // Day, hour, minute and second, two digits each, e.g. the 5th at 09:03:07 gives
            // "05090307".
            string tmpTime = string.Format("{0}{1}{2}{3}", dtTime.Day.ToString("D2"), dtTime.Hour.ToString("D2"), dtTime.Minute.ToString("D2"), dtTime.Second.ToString("D2"));


            // The query changes from second to second, so repeated manifest requests use different
            // URLs; mFileName is only used to build the manifest URL.
            mFileName += "?time=" + tmpTime;

            // External storage is read first; internal storage is used only when the external
            // value is zero or negative.
            mFreeSize = vhs_Controller.root.goNetworkController.GetComponent<getFreeByteSize>().GetFreeSize_AndroidExternal ();
			if (mFreeSize <= 0) {
				mFreeSize = vhs_Controller.root.goNetworkController.GetComponent<getFreeByteSize>().GetFreeSize_AndroidInternal () ;
			}

            //ダウンロード開始の前に今開いてるassetbundleをFreeさせる必要がある

            UnloadAssetBundle();
            Debug.Log("mFreeSize:" + mFreeSize);

			InitDictionaries () ;
		}

		/// <summary>
		/// Resets the counters and starts the worker thread, then returns at once; callers poll
		/// isDone, Progress and ErrorStr.
		/// </summary>
		private void InitDictionaries()
		{
			mInProgress = 0.0f;
			mProgressOne = 0.0f;
			mTotalNum = 0;
			mCurrentNum = 0;

			Debug.Log ("AssetBundle Download Path: " + mCDNUrl + mFileName);

			// Created on the calling thread; inside the thread every WWW access is wrapped in a
			// UnityFuncHolder and run through Task.Exec, and its Result is read right after.
			var webrequest = new WWW(mCDNUrl + mFileName);
			VGThread.CreateThread(() =>{
				mIsDone = false;
				bool isDone = false;

				string errorStr = null;
				
				// Downloading json file
				do {
					{
						var requestContainer = new VGThreadUtil.UnityFuncHolder<string>(() => webrequest.error);
						Task.Exec(requestContainer);
						errorStr = requestContainer.Result;
					}

					// On error the request is recreated with the same URL and polling goes on
					// every 100 ms with no retry limit. The loop ends only when a poll sees no
					// error and isDone is true.
					if (errorStr != null) {
						Debug.LogError(errorStr);
						
						var requestContainer2 = new VGThreadUtil.UnityFuncHolder<WWW>(() => new WWW(mCDNUrl + mFileName));
						Task.Exec(requestContainer2);
						webrequest = requestContainer2.Result;
						
					} else {
						var requestContainer3 = new VGThreadUtil.UnityFuncHolder<bool>(() => webrequest.isDone);
						Task.Exec(requestContainer3);
						isDone = requestContainer3.Result;
					}
					mGotFatalError = errorStr ;
					System.Threading.Thread.Sleep(100);

				} while(isDone == false || errorStr != null) ;
				
				// get string array
				var textContainer = new VGThreadUtil.UnityFuncHolder<string>(() => webrequest.text);
				Task.Exec(textContainer);
				var json = textContainer.Result;

				Debug.Log("AssetBundle json:" + json);
				// JsonMapper maps the keys release_version and contents (each with name, version
				// and size) onto DecodeData and AssetFiles.
				var decoded = JsonMapper.ToObject<DecodeData>(json);
				
				Debug.Log ("AssetBundle ReleaseVersion:"+decoded.release_version);

				// 次回バージョンが変わっていたら旧バージョンのChahceを削除する
				var cleanCached = new VGThreadUtil.UnityFuncHolder<bool>(() => {
					// Also clears the cache on the first run, when no version is stored yet;
					// storing the new version means a later run with the same release_version
					// keeps the cache.
					const string cacheKey = "assetversion";
					
					bool isNeedCacheClean = false;
					if (!PlayerPrefs.HasKey(cacheKey)) {
						isNeedCacheClean = true;
						
					} else if (PlayerPrefs.GetString(cacheKey).CompareTo(decoded.release_version) != 0) {
						isNeedCacheClean = true;
					}
					
					if (isNeedCacheClean) {
						Caching.CleanCache();
						PlayerPrefs.SetString(cacheKey, decoded.release_version);
						return true;
					}
					
					return false;
					
				});
				Task.Exec(cleanCached);
				
				if (cleanCached.Result) {
					Debug.Log ("AssetBundle Cache Clean");
				}
				
				// Downloading AssetFile
				Debug.Log ("AssetBundleNum:" + decoded.contents.Length);
				// Kept as float for the progress division. An empty contents array gives a total
				// of 0, skips the loop and marks the download done.
				float bundleNum = (float)decoded.contents.Length;
				float downloadCount = 0.0f;
				
				// ExternalContent is a struct, so assigning localDeviceFiles[i].name writes
				// straight into the array element.
				var localDeviceFiles = new ExternalContent[decoded.contents.Length];
				mTotalNum = decoded.contents.Length;

				{
					// Sums the sizes of bundles not already cached at their manifest version; size
					// is text, and long.Parse throws on anything non-numeric.
					var checkFreeSpace = new VGThreadUtil.UnityFuncHolder<bool>(() => {
						long needSpace = 0;
							for (int i = 0; i < decoded.contents.Length; i++) {
							var content	= decoded.contents[i];

								string path2 = string.Format(pathFormat, mCDNUrl, content.name);
								int version2 = content.version;
								long size2 = long.Parse (content.size);	
								if (!Caching.IsVersionCached (path2, version2)) {
									needSpace += size2;
								}
								Debug.Log("needspace:" + needSpace + " size:" + size2);
							}

							// Needs twice the uncached size to be free, e.g. 300 needed requires
							// at least 600 free.
							if (mFreeSize < (needSpace * 2)) {
								//フリー容量の2倍ないときはエラー
								return false;
							}
						return true;
					});
					Task.Exec(checkFreeSpace);

					
					if (checkFreeSpace.Result) {
						for (int i = 0; i < decoded.contents.Length; i++) {
							mProgressOne = 0.0f;
							 
							var content	= decoded.contents[i];
							string path = string.Format(pathFormat, mCDNUrl, content.name);
							Debug.Log("AssetBundle path: " + path);
							// content is declared inside the loop, so each closure captures that
							// iteration's entry.
							var reqContainer = new VGThreadUtil.UnityFuncHolder<WWW>(() => WWW.LoadFromCacheOrDownload(path, content.version));
							Task.Exec(reqContainer);
							var req = reqContainer.Result;
							
							string reqError = null;
							isDone = false;

							do {
								var reqProgressContainer = new VGThreadUtil.UnityFuncHolder<float>(() => req.progress);
								Task.Exec(reqProgressContainer);
								// E.g. 4 bundles with 1 finished and the current one at 0.5 gives
								// (1 + 0.5) / 4 = 0.375.
								mInProgress = (downloadCount + reqProgressContainer.Result) / bundleNum;
								mProgressOne = reqProgressContainer.Result;

								
								var reqErrorContainer = new VGThreadUtil.UnityFuncHolder<string>(() => req.error);
								Task.Exec(reqErrorContainer);
								reqError = reqErrorContainer.Result;

								// A failed bundle request is reissued with the same URL and
								// version and polled again, with no retry limit.
								if (reqError != null) {
									Debug.LogError(reqError);
									reqContainer = new VGThreadUtil.UnityFuncHolder<WWW>(() => WWW.LoadFromCacheOrDownload(path, content.version));
									Task.Exec(reqContainer);
									req = reqContainer.Result;
								}
								mGotFatalError = reqError ;
								System.Threading.Thread.Sleep(10);
								
								var reqIsDoneContainer = new VGThreadUtil.UnityFuncHolder<bool>(() => req.isDone);
								Task.Exec(reqIsDoneContainer);
								isDone = reqIsDoneContainer.Result;
								
							} while (reqError != null || isDone == false);
							
							Debug.Log ("AssetBundle Downloaded :" + path);
							
							downloadCount++ ;
							// Snaps to the whole count once a bundle completes, e.g. 2 of 4 gives
							// 0.5.
							mInProgress = (float)downloadCount / bundleNum;
							
							localDeviceFiles[i].name = content.name;
							
							var assetBundleContainer = new VGThreadUtil.UnityFuncHolder<AssetBundle>(() => req.assetBundle);
							Task.Exec(assetBundleContainer);
							localDeviceFiles[i].assetBundle = assetBundleContainer.Result;

							mCurrentNum++ ;

						}
						// Published only after all bundles succeed, and before mIsDone is set.
						// When the space check fails, mIsDone stays false and the error string
						// carries the reason.
						assetList = localDeviceFiles;

						mIsDone = true;
					}
					else
					{
						mGotFatalError = "NO_FREESPACE";
					}


				}

			});



		}

		/// <summary>
		/// Searches from last to first, so a later bundle wins when two contain the same asset
		/// name.
		/// </summary>
		public AssetBundle FindContainsAsset(string filename)
		{
			if (this.assetList != null) {
				for (int i = this.assetList.Length - 1; i >= 0; --i) {
					if (this.assetList[i].assetBundle != null) {
						if (this.assetList[i].assetBundle.Contains(filename)) {
							return this.assetList[i].assetBundle;
						}
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Matches on bundle name, not on asset name; returns -1 when no bundles are loaded or none
        /// match.
        /// </summary>
        public int GetAssetBundleIndex(string assetfilename)
        {
            if (this.assetList != null)
            {
                for (int i = this.assetList.Length - 1; i >= 0; --i)
                {
                    if (this.assetList[i].name == assetfilename)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Same search as GetAssetBundleIndex, but skips entries whose bundle is null.
        /// </summary>
        public AssetBundle GetAssetBundle(string assetfilename)
        {
            if (this.assetList != null)
            {
                for (int i = this.assetList.Length - 1; i >= 0; --i)
                {
                    if (this.assetList[i].assetBundle != null)
                    {
                        if (this.assetList[i].name == assetfilename)
                        {
                            return this.assetList[i].assetBundle;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unload(false) frees the bundle data but keeps objects already loaded from it alive;
        /// lookups return null until a new download completes.
        /// </summary>
        public void UnloadAssetBundle()
        {
            if (this.assetList != null)
            {
                for (int i = this.assetList.Length - 1; i >= 0; --i)
                {
                    if (this.assetList[i].assetBundle != null)
                    {
                        Debug.Log("assetList[" + i + "]=" + this.assetList[i].name);
                            this.assetList[i].assetBundle.Unload(false);
                            this.assetList[i].assetBundle = null;
                    }
                }
                this.assetList = null;
            }

            assetList = null;
        }


        /// <summary>
        /// Reads only from Resources and returns the TextAsset's bytes.
        /// </summary>
        public System.Func<string, byte[]> GetLWFLoader(){
			return delegate(string filename){
                TextAsset cs = null;
                cs = (Resources.Load (filename) as TextAsset);
                //AssetBundleにあるファイルはResourcesファイルに入れるとシリアライズ化時に落ちるので。

                return cs.bytes;
			};
		}


		/// <summary>
		/// The filename is first passed through tutorialController.ReplaceImage. path is used only
		/// for the Resources fallback, which returns null with an error log when the file is
		/// missing.
		/// </summary>
		public System.Func<string, string, Texture2D> GetTextureLoader(){
			return delegate (string filename, string path) {
                filename = vhs_Controller.root.tutorialController.ReplaceImage(filename);
                AssetBundle fileBundle = FindContainsAsset(filename);
                if(fileBundle != null)
                {
                    return fileBundle.Load(filename, typeof(Texture2D)) as Texture2D;
                }
                else
                {
                    Debug.Log("DownloadManager.GetTextureLoader( Texture file falldown to Resource:" + path + "/" + filename + " )");
                    Texture2D t = Resources.Load(path + "/" + filename) as Texture2D;
                    if (t == null) { Debug.LogError("Texture file '" + filename + " does not exists."); }
                    return t;
                }
			};
		}

		/// <summary>
		/// Passes the texture to Resources.UnloadAsset whether or not a bundle contains it.
		/// </summary>
		public System.Action<Texture2D> GetTextureUnloader(){
			return delegate (Texture2D texture) {
				if (!Application.isEditor) {
					AssetBundle hndl = FindContainsAsset(texture.name);
					if (hndl != null) {
						Resources.UnloadAsset(texture);
						return;
					}
				}
				Resources.UnloadAsset(texture);
			};
		}




		/// <summary>
		/// Falls back to the Resources root with a warning when no bundle has a matching clip.
		/// </summary>
		public System.Func<string, AudioClip> GetAudioClipLoader(){
			return delegate(string filename){
				AudioClip ac = null;
				AssetBundle bundle = FindContainsAsset (filename);
				if (bundle != null) {
					ac = bundle.Load (filename, typeof(AudioClip)) as AudioClip;
					if (ac != null) {
						return ac;
					}
				}
				Debug.LogWarning ("Audio falldown to Resource:" + filename);
				return (Resources.Load (filename) as AudioClip);
			};
		}
		/// <summary>
		/// Falls back to the BGM folder in Resources without a warning.
		/// </summary>
		public System.Func<string, AudioClip> GetAudioClipLoaderForBGM(){
			return delegate(string filename){
				AudioClip ac = null;
				AssetBundle bundle = FindContainsAsset (filename);
				if (bundle != null) {
					ac = bundle.Load(filename , typeof(AudioClip)) as AudioClip;
					if (ac != null) {
						return ac;
					}
				}
				return (Resources.Load ("BGM/" + filename) as AudioClip);
			};
		}
		/// <summary>
		/// Falls back to the SE folder in Resources without a warning.
		/// </summary>
		public System.Func<string, AudioClip> GetAudioClipLoaderForSE(){
			return delegate(string filename){
				AudioClip ac = null;
				AssetBundle bundle = FindContainsAsset (filename);
				if (bundle != null) {
					ac = bundle.Load(filename , typeof(AudioClip)) as AudioClip;
					if (ac != null) {
						return ac;
					}
				}
				return (Resources.Load ("SE/" + filename) as AudioClip);
			};
		}
		/// <summary>
		/// Falls back to the VOICE folder in Resources without a warning.
		/// </summary>
		public System.Func<string, AudioClip> GetAudioClipLoaderForVOICE(){
			return delegate(string filename){
				AudioClip ac = null;
				AssetBundle bundle = FindContainsAsset (filename);
				if (bundle != null) {
					ac = bundle.Load(filename , typeof(AudioClip)) as AudioClip;
					if (ac != null) {
						return ac;
					}
				}
				return (Resources.Load ("VOICE/" + filename) as AudioClip);
			};
		}

		/// <summary>
		/// Tries the bundle first; the Resources fallback logs an error and returns null when the
		/// prefab is missing.
		/// </summary>
		public System.Func<string, GameObject> GetPrefabLoader(){
			return delegate (string filename) {
				AssetBundle bundle = FindContainsAsset (filename);
				if (bundle != null) {
					GameObject obj = bundle.Load(filename , typeof(GameObject)) as GameObject;
					if (obj != null) {
						return obj;
					}
				}
				Debug.LogWarning ("Prefab falldown to Resource:" + filename);
				GameObject go = (Resources.Load (filename) as GameObject);
				if (go == null) {
					Debug.LogError ("Prefab " + filename + " does not exists.");
				}
				return go;
			};
		}

		#region IDisposable

		/// <summary>
		/// Releases nothing; bundles are freed only through UnloadAssetBundle.
		/// </summary>
		public void Dispose()
		{
		}
		
		/// <summary>
		/// One manifest entry; version feeds the cache check and size is parsed to long for the
		/// space check.
		/// </summary>
		protected class AssetFiles
		{
			public string	name;
			public int 		version;
			public string	size ;
		}
		
		/// <summary>
		/// Root of the manifest JSON.
		/// </summary>
		protected class DecodeData
		{
			public string 	release_version;
			public AssetFiles[] contents;
		}
		/// <summary>
		/// Pairs a manifest name with the bundle loaded for it.
		/// </summary>
		protected struct ExternalContent
		{
			public string	name;
			public AssetBundle		assetBundle;
		}

		/// <summary>
		/// Filled in StartDownload and read by the free-space check in the worker thread.
		/// </summary>
		long mFreeSize;
		#endregion
		

		
	}
	
}
