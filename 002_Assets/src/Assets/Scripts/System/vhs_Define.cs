/*
 * Builds version strings and server URLs in static initializers. APP_INFO_PATH comes from the
 * environment variable or a local default, and the other roots take only its scheme, host and
 * port. Static field initializers run in textual order, so APP_INFO_PATH has to stay above the
 * fields that call ServerRoot, or ServerRoot would see null.
 */
using System;

/// <summary>
/// バージョンと接続先の定義
/// 接続先はこのマシン（127.0.0.1）のサーバ。アプリ情報のURLは環境変数 VHS_APP_INFO_URL で上書きできる
/// </summary>
public class vhs_Define
{
	// バージョン
	public const string APPLICATION_VERSION = "1.0.0";
	public const string DATA_VERSION = "1";

	// ローカルサーバの既定ポート
	public const int LOCAL_SERVER_PORT = 18080;

	// アプリ情報JSON： APP_INFO_PATH + "1_0_0_AOS.json"
	public static string APP_INFO_PATH = Environment.GetEnvironmentVariable("VHS_APP_INFO_URL") ?? "http://127.0.0.1:" + LOCAL_SERVER_PORT + "/appinfo/";

	// アプリ情報（url / aurl / webviewurl）で上書きされる。既定はアプリ情報と同じサーバ
	public static string GAMESERVER_PATH = ServerRoot() + "rpc";
	/// <summary>
	/// Each root is ServerRoot plus a fixed path: the /appinfo/ path is dropped, so these end in
	/// host:port/rpc, /assets/ and /webview/.
	/// </summary>
	public static string ASSETBUNDLE_PATH = ServerRoot() + "assets/";
	public static string WEBVIEW_TWIG_ROOT_PATH = ServerRoot() + "webview/";

	// WebViewのページ（ダイアログのタイトルはURLに含まれる名前で決まる）
	public static string INFOMATION_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "vhs_DiallogWebViewMaintanance_Parent.html"; } }
	/// <summary>
	/// Like the other page getters, this is rebuilt on each read, so it follows any later change to
	/// WEBVIEW_TWIG_ROOT_PATH.
	/// </summary>
	public static string INFOMATIONDETAILE_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "vhs_DiallogWebViewMaintanance_Child.html?id="; } }
	public static string GACHAEXPLANATION_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "vhs_DiallogWebViewGachaExplanation.html"; } }
	public static string GACHAINFOMATION_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "vhs_DiallogWebViewGachaOffer.html?appver=" + APPLICATION_VERSION; } }
	public static string FIESTAINFOMATION_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "vhs_DiallogWebViewFiestaInfo.html"; } }
	public static string FIESTADETAILS_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "vhs_DiallogWebViewFiestaDetails.html"; } }

	// ブラウザで開くページ
	public static string VHS_HP_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "index.html"; } }
	public static string ANDROID_APPLI_PATH { get { return WEBVIEW_TWIG_ROOT_PATH + "appli.html"; } }

	// アプリ情報を置いているサーバ（スキーム・ホスト・ポート）
	private static string ServerRoot()
	{
		// A VHS_APP_INFO_URL value that is not an absolute URI makes new Uri throw here, which
		// fails the static initialization of vhs_Define.
		return new Uri(APP_INFO_PATH).GetLeftPart(UriPartial.Authority) + "/";
	}
}
