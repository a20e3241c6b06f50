/*
 * Stores the settings for a web view page in the shared instance root: URL, JavaScript to run in
 * the page, the names of the main status and main screen objects to hide, screen margins, the
 * Unity object name and a dialog id. Callers set the properties, and other code reads them back.
 * Beyond that storage, the class has no behavior.
 */
using UnityEngine;

public class vhs_DataWebView {

	private string 							_Url;
	private string 							_JavaScript;
	private string 							_NameGoMainStatus;
	private string 							_NameGoMainScreen;
	/// <summary>
	/// Margins are plain integers with no range check; only the top margin starts nonzero.
	/// </summary>
	private int 							_MarginLeft;
	private int 							_MarginTop;
	private int 							_MarginRight;
	private int 							_MarginBottom;
	/// <summary>
	/// This field has no modifier, so it is private by default, like the others.
	/// </summary>
	vhs_DialogController.DIALOG_ID			_DialogId;
	private string							_UnityObject;

	public static readonly vhs_DataWebView	root = new vhs_DataWebView();

	/// <summary>
	/// Defaults: empty strings, a top margin of 100 with the other margins at 0, the object name
	/// "unity", and DIALOG_NULL for the dialog id.
	/// </summary>
	public vhs_DataWebView()
	{
		_Url				= string.Empty;
		_JavaScript			= string.Empty;
		_NameGoMainStatus	= string.Empty;
		_NameGoMainScreen	= string.Empty;
		_MarginLeft			= 0;
		_MarginTop			= 100;
		_MarginRight		= 0;
		_MarginBottom		= 0;
		_UnityObject		= "unity";
		_DialogId			= vhs_DialogController.DIALOG_ID.DIALOG_NULL;
	}
	//-----------------------
	// WebViewに表示するオブジェクト名
	//
	public string UnityObject
	{
		get { return _UnityObject; }
		set { _UnityObject = value; }
	}

	//-----------------------
	// WebViewで表示するURL
	//
	public string Url
	{
		get { return _Url; }
		set { _Url = value; }
	}

	//-----------------------
	// WebViewで表示するURLページ内で実行させるJavaScript
	//
	public string JavaScript
	{
		get { return _JavaScript; }
		set { _JavaScript = value; }
	}

	//-----------------------
	// 非表示にするMainStatus名
	//
	public string NameGoMainStatus
	{
		get { return _NameGoMainStatus; }
		set { _NameGoMainStatus = value; }
	}
	//-----------------------
	// 非表示にするMainScreen名
	//
	public string NameGoMainScreen
	{
		get { return _NameGoMainScreen; }
		set { _NameGoMainScreen = value; }
	}
	//-----------------------
	// Left
	//
	public int MarginLeft
	{
		get { return _MarginLeft; }
		set { _MarginLeft = value; }
	}
	//-----------------------
	// Top
	//
	public int MarginTop
	{
		get { return _MarginTop; }
		set { _MarginTop = value; }
	}
	//-----------------------
	// Right
	//
	public int MarginRight
	{
		get { return _MarginRight; }
		set { _MarginRight = value; }
	}
	//-----------------------
	// Bottom
	//
	public int MarginBottom
	{
		get { return _MarginBottom; }
		set { _MarginBottom = value; }
	}

	//-----------------------
	// Dialog_ID
	//
	public vhs_DialogController.DIALOG_ID DialogId
	{
		get { return _DialogId; }
		set { _DialogId = value; }
	}
}
