/*
 * Keeps player settings and small flags in Unity PlayerPrefs through the shared root instance,
 * each under one of the key constants. Getters fall back to defaults when a key is missing. The
 * defaults are 1 for BGM, SE, voice and the dummy uid; 0 for last motion and first boot; and an
 * empty string for the uid and lesson resume data. Only SetCustomEvent and SetLessonResumData call
 * PlayerPrefs.Save; the other setters leave the disk write to Unity.
 */
using UnityEngine;

public class vhs_LocalData
{
    private const string SD_BGM         = "SD_BGM";
    private const string SD_SE          = "SD_SE";
    private const string SD_VOICE       = "SD_VOICE";
    private const string SD_UID         = "SD_UID";
    private const string LAST_MOTION    = "LAST_MOTION";
    private const string LESSON_RESUME  = "LESSON_RESUME";
    private const string FIRST_BOOT     = "FIRST_BOOT";
    private const string DUMMYUID       = "DUMMYUID";

    public static readonly vhs_LocalData    root = new vhs_LocalData();

    public string GetUID()
    {
        return PlayerPrefs.GetString( vhs_LocalData.SD_UID, string.Empty );
    }
    public void SetUID( string uid )
    {
        PlayerPrefs.SetString( vhs_LocalData.SD_UID, uid );
    }

    public int GetBGM()
    {
        return PlayerPrefs.GetInt( vhs_LocalData.SD_BGM, 1 );
    }
    public void SetBGM( int useBGM )
    {
        PlayerPrefs.SetInt( vhs_LocalData.SD_BGM, useBGM );
    }
    public int GetSE()
    {
        return PlayerPrefs.GetInt( vhs_LocalData.SD_SE, 1 );
    }
    public void SetSE( int useSE )
    {
        PlayerPrefs.SetInt( vhs_LocalData.SD_SE, useSE );
    }
    public int GetVoice()
    {
        return PlayerPrefs.GetInt( vhs_LocalData.SD_VOICE, 1 );
    }
    public void SetVoice( int useVoice )
    {
        PlayerPrefs.SetInt( vhs_LocalData.SD_VOICE, useVoice );
    }
    public int GetLastMotion()
    {
        return PlayerPrefs.GetInt( vhs_LocalData.LAST_MOTION, 0 );
    }
    public void SetLastMotion( int motion )
    {
        PlayerPrefs.SetInt( vhs_LocalData.LAST_MOTION, motion );
    }

    /// <summary>
    /// Only numbers 0 and 1 have a key, taken from vhs_Mobage.JKV_CUSTOMEVENT_LABEL by index. Any
    /// other number returns -1.
    /// </summary>
    public int GetCustomEvent( int customnumber )
    {
        string customstr    = string.Empty;
        switch( customnumber )
        {
        case 0:
            customstr       = vhs_Mobage.JKV_CUSTOMEVENT_LABEL[customnumber];
            return PlayerPrefs.GetInt( customstr, 0 );
        case 1:
            customstr       = vhs_Mobage.JKV_CUSTOMEVENT_LABEL[customnumber];
            return PlayerPrefs.GetInt( customstr, 0 );

        default:
            return -1;
        }
    }

    public void SetCustomEvent( int customnumber, int status )
    {
        // Status only moves upward. With 2 stored, status 1 is ignored; with 0 stored, status 2 is
        // written.
        int entrentstate    = GetCustomEvent( customnumber );
        if( entrentstate >= status )
            return;

        string customstr    = string.Empty;
        switch( customnumber )
        {
        case 0:
        case 1:
            customstr       = vhs_Mobage.JKV_CUSTOMEVENT_LABEL[customnumber];
            break;

        default:
            break;
        }
        // Unknown numbers leave customstr empty, so nothing is written.
        if( customstr == string.Empty )
            return;

        PlayerPrefs.SetInt( customstr, status );
        PlayerPrefs.Save();
    }

    public string GetLessonResumData()
    {
        return PlayerPrefs.GetString( vhs_LocalData.LESSON_RESUME, string.Empty );
    }

    public void SetLessonResumData( string resume )
    {
        PlayerPrefs.SetString( vhs_LocalData.LESSON_RESUME, resume );
        PlayerPrefs.Save();
    }

    public int GetFirstBoot()
    {
        return PlayerPrefs.GetInt( vhs_LocalData.FIRST_BOOT, 0 );
    }

    public void SetFirstBoot()
    {
        PlayerPrefs.SetInt( vhs_LocalData.FIRST_BOOT, 1 );
    }

    public void ClearLocalData()
    {
        // Deletes every PlayerPrefs key, not only the ones named in this class.
        PlayerPrefs.DeleteAll();
    }

    public int GetDummyUID()
    {
        return PlayerPrefs.GetInt( vhs_LocalData.DUMMYUID, 1 );
    }
    public void SetDummyUID( int uid )
    {
        PlayerPrefs.SetInt( vhs_LocalData.DUMMYUID, uid );
    }
}
