/*
 * Static helpers that assign a Texture2D to a UITexture, from a downloaded asset bundle or from
 * Resources.
 */
using UnityEngine;

public class vhs_Image
{
    public vhs_Image() { }

    public static void SetTextureFromAssetBundle(UITexture texture, string path)
    {
        // If no downloader holds the path, the texture is left unchanged.
        var downloader = VGDownloader.DownloadManager.FindContainsAsset(path);
        if (downloader != null)
        {
            texture.mainTexture = (Texture2D)downloader.Load(path, typeof(Texture2D));
        }
    }

    public static void SetTextureFromResources(UITexture texture, string path)
    {
        texture.mainTexture = Resources.Load(path) as Texture2D;
    }
}
