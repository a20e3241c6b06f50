/*
 * Shows fetched text in the object's GUIText and puts status messages there from the server
 * callbacks. A thread-pool worker downloads a page into a volatile field, and Update moves that
 * text onto the screen on the main loop.
 */
using System.IO;
using System.Net;
using UnityEngine;


public class loadandtext : MonoBehaviour, IServerResponseCallback, IServerResponseErrorCallback, IServerErrorRetryingCallback
{
	private string getcontent_url="http://203.0.113.56/svn/project/";
	private volatile string loaded_text;
	
	// Use this for initialization
	void Start () {
		
		guitext_reload_from_url();
		
	}

	void Update () {
		// The worker only writes loaded_text; checking and clearing it here shows each result
		// once.
		if (loaded_text != null) {
			guiText.text = loaded_text;
			loaded_text = null;
		}
		//クリックした時
		if (Input.GetMouseButtonDown(0)){//左クリック
			guitext_reload_by_protocol1();
		}
	}
	private void guitext_reload_from_url()
	{
		//URLへHTTPリクエスト
		string url = getcontent_url;
		System.Threading.ThreadPool.QueueUserWorkItem(delegate(object state) {
			try {
				var http = (System.Net.HttpWebRequest) WebRequest.Create(url);
				//レスポンスを取得
				var stream = http.GetResponse().GetResponseStream();
				StreamReader st = new StreamReader(stream);
				//取得したHTMLをStringに代入
				string html = st.ReadToEnd();
				st.Close();
				stream.Close();
				//状態を表示
				loaded_text = html;
			} catch (System.Exception) {
				// Any failure, connection errors included, is shown as the same fixed text.
				loaded_text = "**SERVER ERROR**";
			}
		});
	}

	private void guitext_reload_by_protocol1()
	{
		// Sets the static endpoint shared by every later jsonrpc_client request.
		jsonrpc_client.jsonrpc_url = "http://localhost/rpcjson.php";
		DATAPOOL.root.dataver = "1";
		DATAPOOL.root.appver = "1";
	}
	
	#region IServerResponseCallback
	public void OnServerResponse()
	{
	}
	public void OnServerResponseError()
	{
		guiText.text = "**SERVER ERROR**";
	}
	public void OnServerErrorRetrying()
	{
		guiText.text = "**RETRYING**";
	}
	#endregion
}
