/*
 * Sends one static-data enumerate request and reports its result code to a listener the caller
 * supplies. CheckMaintenance sets the URL, versions and session fields on the shared DATAPOOL,
 * clears the previous result, stores the listener, and passes itself as the callback. When a
 * response arrives, the code and message come from DATAPOOL.root.result_code, with SERVER_ERROR
 * and an empty message as fallbacks. A transport error sends SERVER_ERROR to the listener, while a
 * retry only logs. Only the most recent listener is kept.
 */
using UnityEngine;
using System;

public class vhs_TopNetwork : MonoBehaviour,
                              IServerResponseCallback,
                              IServerResponseErrorCallback,
                              IServerErrorRetryingCallback
{
    private Action<string> _listener = null;
    private string _resultcode = string.Empty;
    private string _errormessage = string.Empty;

    public void CheckMaintenance(Action<string> listener)
    {
        jsonrpc_client.jsonrpc_url = vhs_Define.GAMESERVER_PATH;
        DATAPOOL.root.appver = vhs_Define.APPLICATION_VERSION;
        DATAPOOL.root.dataver = vhs_Define.DATA_VERSION;
        DATAPOOL.root.uid = null;
        DATAPOOL.root.sid = "debug_autosession";
        _resultcode = string.Empty;
        _errormessage = string.Empty;
        // The listener is stored before the request is sent; a second call replaces it, and the
        // earlier caller is never notified.
        _listener = listener;

        protocol.staticdata.enumerate(string.Empty, this);
    }
    
    /// <summary>
    /// Empty until a response carries a message; the error callback does not set it.
    /// </summary>
    public string GetErrorMessage()
    {
        return _errormessage;
    }

    private void SetResultCode()
    {
        // Falls back to SERVER_ERROR when result_code or its ID is null.
        _resultcode = vhs_NetworkDefine.NETWORK_SERVER_ERROR;
        if (DATAPOOL.root.result_code != null &&
            DATAPOOL.root.result_code.ID != null)
        {
            _resultcode = DATAPOOL.root.result_code.ID;
            Debug.Log("vhs_TopNetwork.GetResultCode( " + _resultcode + " )");
        }
    }

    private void SetErrorMessage()
    {
        _errormessage = string.Empty;
        if (DATAPOOL.root.result_code != null &&
            DATAPOOL.root.result_code.message != null)
        {
            _errormessage = DATAPOOL.root.result_code.message;
        }
    }

    public void OnServerResponse()
    {
        Debug.Log("OnServerResponse");
        // The listener receives whatever ID the server returned, which may be rc_normal or another
        // code, or SERVER_ERROR when none arrived.
        _resultcode = vhs_NetworkDefine.NETWORK_SERVER_ERROR;
        if( DATAPOOL.root.result_code != null &&
            DATAPOOL.root.result_code.ID != null )
        {
            _resultcode = DATAPOOL.root.result_code.ID;
        }
        _errormessage = string.Empty;
        if( DATAPOOL.root.result_code != null &&
            DATAPOOL.root.result_code.message != null )
        {
            _errormessage = DATAPOOL.root.result_code.message;
        }
        Debug.Log("vhs_TopNetwork.OnServerResponse( result:" + _resultcode + " message:" + _errormessage + " )");
        if( _listener != null ){
            _listener(_resultcode);
        }
    }
    public void OnServerResponseError()
    {
        // The listener gets SERVER_ERROR, and the message stays as it was.
        Debug.Log("vhs_TopNetwork.OnServerResponseError()");
        if (_listener != null)
        {
            _listener(vhs_NetworkDefine.NETWORK_SERVER_ERROR);
        }
    }
    public void OnServerErrorRetrying()
    {
        // Only logs; the listener is not called, so the caller waits for a later response or
        // error.
        Debug.Log("vhs_TopNetwork.OnServerErrorRetrying()");
    }
}
