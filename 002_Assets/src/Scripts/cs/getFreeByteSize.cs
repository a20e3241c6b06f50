/*
 * Reports the free bytes on the drive holding the app's persistent data folder or cache folder. It
 * picks, from DriveInfo.GetDrives(), the drive whose root is the longest prefix of the folder's
 * full path, and returns 0 when no drive matches.
 */
using System.IO;
using UnityEngine;

namespace EVVELIA.Util
{
	/// <summary>
	/// ストレージの空き容量（バイト）を取得する
	/// </summary>
	public class getFreeByteSize : MonoBehaviour
	{
		// 外部ストレージ（アプリの保存フォルダ）の空き容量
		public long GetFreeSize_AndroidExternal()
		{
			return GetFreeSize(Application.persistentDataPath);
		}

		// 内部ストレージ（キャッシュフォルダ）の空き容量
		public long GetFreeSize_AndroidInternal()
		{
			return GetFreeSize(Application.temporaryCachePath);
		}

		// フォルダを含むドライブ（一番長く一致するルート）の空き容量
		private long GetFreeSize(string folder)
		{
			char sep = Path.DirectorySeparatorChar;
			string path = Path.GetFullPath(folder).TrimEnd(sep) + sep;
			DriveInfo found = null;
			int foundlength = 0;
			foreach (DriveInfo drive in DriveInfo.GetDrives()) {
				string rootpath = drive.RootDirectory.FullName.TrimEnd(sep) + sep;
				// Both paths end with a separator, so a root "/data/" cannot match "/database/";
				// among matching roots such as "/" and "/storage/", the longer one wins.
				if (!path.StartsWith(rootpath) || rootpath.Length <= foundlength) continue;
				found = drive;
				foundlength = rootpath.Length;
			}
			if (found == null) return 0;
			return found.AvailableFreeSpace;
		}
	}
}
