/*
 * Shows Url in a native web view and relays page events into the game. Start creates the
 * WebViewObject, converts Url with PathConversion, applies the stored margins and injects script
 * that reports 'load' and 'clicked', and on some pages 'pagePrev'. The callback given to Init
 * turns these into a network-mask change, listener calls and forwards to the button controller
 * through SendMessage. Margins are read only in Start, so SetMarginParams must run before Start to
 * take effect.
 */
using UnityEngine;
using System;

public class VGWebView : MonoBehaviour
{
	public string Url;
    public WebViewObject webViewObject;
    public Action<bool> _lisner;
    public Action<bool> _IsWebPageLoaded;
    int marginLeft = 0;
    int marginTop = 0;
    int marginRight = 0;
    int marginBottom = 0;
    GameObject dialog;
    public static string PathConversion(string path)
	{
		if (path.StartsWith("http:"))
		{
			return path;
		}
		
		if(path.StartsWith("https:"))
		{
			return path;
		}

		if(path.StartsWith("file:"))
		{
			path = path.Substring(6);
		}
		string uri = "file:///android_asset/" + path;
		Debug.Log("PATH:" + uri);

		return uri;
	}

    void Start(){
        dialog = GameObject.Find("/DIALOG_WEB_VIEW_MAINETENANCE_INFO");
        webViewObject = (new GameObject ("WebViewObject")).AddComponent<WebViewObject> ();
		webViewObject.Init(
			(msg) =>
			{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
				if(msg == "load")
                {
                    // The injected 'load' call marks the page as ready, so the network mask is
                    // lifted and _IsWebPageLoaded is told.
                    vhs_Controller.root.networkController.SetNetworkMask(false);
                    Debug.Log("IsWebPageLoaded");
                    if (_IsWebPageLoaded != null)
                    {
                        _IsWebPageLoaded(true);
                    }
                }
                if(msg == "clicked")
                {

                }
                // Any message containing this prefix is forwarded whole, including whatever
                // follows the prefix.
                if (msg.IndexOf("GoToInfomationDetails:") != -1)
                {
                    SendMessage(msg);
                }
                if(msg == "pagePrev")
                {
                    SendMessage("pagePrev");
                    if (_lisner != null)
                    {
                        _lisner(true);
                    }
                }

                if (msg == "WebViewJavaScriptStart_setTimeout")
                {
                    SendMessage("WebViewJavaScriptStart_setTimeout");
                }
            });

		webViewObject.LoadURL(PathConversion(Url));
		
		webViewObject.SetVisibility(true);

		webViewObject.SetMargins(marginLeft,marginTop,marginRight,marginBottom);
		
		// On these platforms the page first gets a bridge object whose call method loads a
		// short-lived 'unity:' iframe, which lets page script send messages to the Init callback.
		switch (Application.platform) {
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.IPhonePlayer:
			// NOTE: depending on the configuration, one of the ";" at the
			// end of the lines may be needed.
			webViewObject.EvaluateJS(
				"window.addEventListener('load', function() {" +
				"	window." + vhs_DataWebView.root.UnityObject + " = {" +
				"		call:function(msg) {" +
				"			var iframe = document.createElement('IFRAME');" +
				"			iframe.setAttribute('src', 'unity:' + msg);" +
				"			document.documentElement.appendChild(iframe);" +
				"			iframe.parentNode.removeChild(iframe);" +
				"			iframe = null;" +
				"		}" +
				"	}" +
				"}, false);");
			break;
		}
		string tResult = string.Empty;
		// Pages whose URL contains this marker also report 'pagePrev' as soon as they load.
		if (Url.IndexOf("vhs_DiallogWebViewMaintanance_Child") != -1)
        {
            tResult = vhs_DataWebView.root.UnityObject + ".call('pagePrev');";
		}
		webViewObject.EvaluateJS(
			"window.addEventListener('load', function() {" +
			"		" + vhs_DataWebView.root.UnityObject + ".call('load');"+tResult+
			"	window.addEventListener('click', function() {" +
			"		" + vhs_DataWebView.root.UnityObject + ".call('clicked');" +
			"	}, false);}, false);");
}


	public void Release()
	{
		webViewObject.OnDestroy ();
		webViewObject = null;

		GameObject.Destroy (webViewObject);
	}

	public void SetVisibility(bool v)
	{
		webViewObject.SetVisibility (v);
	}

	public void SetMarginParams(int left, int top, int right, int bottom)
	{
		marginLeft	= left;
		marginTop 	= top;
		marginRight	= right;
		marginBottom= bottom;
	}

	public void RunEvaluateJS(string js)
	{
		if (webViewObject != null)
			webViewObject.EvaluateJS (js);
	}

    /// <summary>
    /// Sends ButtonClicked to the button controller with a two-element array of the root object's
    /// name and the message. Nothing is sent when the controller is null, and DontRequireReceiver
    /// keeps a missing handler from raising an error.
    /// </summary>
    public void SendMessage(string _Message)
    {
        string[] _sendMsg = new string[2];
        _sendMsg[0] = transform.root.name;
        _sendMsg[1] = _Message;

        if (vhs_Controller.root.goButtonController != null)
        {
            vhs_Controller.root.goButtonController.SendMessage("ButtonClicked", _sendMsg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
