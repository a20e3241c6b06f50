/*
 * Result-code strings; vhs_TopNetwork reports SERVER_ERROR whenever no usable server code arrives.
 */
using UnityEngine;

public class vhs_NetworkDefine
{
    public const string NETWORK_COMPLETE = "rc_normal";
    public const string NETWORK_SERVER_ERROR = "SERVER_ERROR";
    public const string NETWORK_SERVER_RETRY_ERROR = "SERVER_RETRY_ERROR"; 
}
