// Stand-in for unity-webview (gree) WebViewObject: no browser; records the page, scripts, margins and visibility, and once
// the page has loaded runs the page-load handlers the scripts registered (their <obj>.call('msg') calls reach the callback).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback m_callback;
	WWW m_request;
	bool m_loading;
	readonly List<string> m_scripts = new List<string>();

	public string Url { get; private set; }
	public bool Visible { get; private set; }
	public bool Loaded { get; private set; }
	public bool Destroyed { get; private set; }
	public int MarginLeft { get; private set; }
	public int MarginTop { get; private set; }
	public int MarginRight { get; private set; }
	public int MarginBottom { get; private set; }
	public string PageText { get; private set; }
	public IList<string> Scripts { get { return m_scripts.AsReadOnly(); } }

	public void Init(Callback cb)
	{
		m_callback = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
		Loaded = false;
		m_scripts.Clear();
		Debug.Log("[WebView] LoadURL " + url);
		m_request = url.StartsWith("http://") || url.StartsWith("https://") ? new WWW(url) : null;
		m_loading = true;
	}

	public void EvaluateJS(string js)
	{
		m_scripts.Add(js);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		MarginLeft = left;
		MarginTop = top;
		MarginRight = right;
		MarginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
	}

	// The page calls Unity (what the page's own script would do on a click): the message reaches the Init callback.
	public void CallFromJS(string msg)
	{
		if (m_callback != null) m_callback(msg);
	}

	void Update()
	{
		if (!m_loading || (m_request != null && !m_request.isDone)) return;
		m_loading = false;
		PageText = m_request == null ? "" : (m_request.error ?? m_request.text);
		m_request = null;
		Loaded = true;
		foreach (string js in m_scripts.ToArray()) RunCalls(js);
	}

	// Runs the obj.call('msg') statements of the script's window 'load' handler (up to any listener nested in it).
	void RunCalls(string js)
	{
		int at = js.IndexOf("addEventListener('load'", StringComparison.Ordinal);
		if (at < 0) return;
		string body = js.Substring(at + "addEventListener('load'".Length);
		int nested = body.IndexOf("addEventListener(", StringComparison.Ordinal);
		if (nested >= 0) body = body.Substring(0, nested);
		foreach (Match m in Regex.Matches(body, @"\.call\('([^']*)'\)"))
			CallFromJS(m.Groups[1].Value);
	}

	public void OnDestroy()
	{
		Destroyed = true;
		Visible = false;
		m_loading = false;
		m_request = null;
	}
}
