/*
 * Declares a nested class that holds three strings, a button name, an image name and a label, all
 * set once by its constructor.
 */
using UnityEngine;

public class vhs_DataMenu : MonoBehaviour {
	//プログラム上のみのクラス
	public class MenuListClass{
		public string _btnname;
		public string _nameimage;
		public string _label;
		public MenuListClass( string btnname, string image, string label ){
			_btnname = btnname;
			_nameimage = image;
			_label = label;
		}
	}
}
