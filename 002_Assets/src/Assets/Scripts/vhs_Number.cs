/*
 * Draws a number string as a row of sprites cloned from a template, one sprite per character.
 * UpdateNumber and StressNumber pick a color and pass it to CreateNumber. CreateNumber destroys
 * the previous sprites, places new ones from the last character leftward, and then shifts the row
 * according to the pivot. The type field selects one entry from each parallel size table and the
 * sprite-name prefix, so those arrays must stay in the same order and length as the Type enum.
 */
using UnityEngine;

public class vhs_Number : MonoBehaviour {

	public enum Type{ n20px090, n20px100, n22px100, n24px090, n24px100, n30px100, n36px100};
	public enum Pivot{ Left, Center, Right };
	public enum NumberColor{ 
		WHITE,			//ホワイト
		BLUE,			//明るい青
		RED,			//赤
		YELLOW,			//黄色
		GREEN,			//緑
		GRAY,			//グレー
		BROWN,			//茶色
		ORANGE,			//オレンジ
		BLACK,			//黒
		PUZZLE_SCORE,	//パズルのスコア表示用の微妙な黄色
		PINK,			//ピンク
		MILKY_WHITE,	//ミルキーホワイト
		DARK_BLUE,		//濃い青
		DARK_BROWN,		//茶色
		/// <summary>
		/// Not an index: UpdateNumber reads it as "keep the current color" and never looks it up in
		/// nColor.
		/// </summary>
		BASECOLOR = 99,	//現状の色を保持
	};


	public Pivot pivot;
	public Type type = Type.n24px090;
	public NumberColor color;
	public GameObject numBase;

	private GameObject[] numbers;
	private NumberColor baseColor;
	private Color32 drawColor;
	private int baseWidth;
	/// <summary>
	/// Parallel tables indexed by (int)type: digit width, height, comma width, and the overlap
	/// between neighbouring glyphs, in pixels.
	/// </summary>
	private int[] nSizeX = {  16,  16,  22,  20,  20,  22,  30 };
	private int[] nSizeY = {  20,  22,  28,  24,  24,  30,  30 };
	private int[] cSizeX = {   7,   6,  10,   7,   7,   8,   8 };
	private int[] nNextX = {   3,   2,   4,   2,   2,   1,   4 };
	private string[] nLabel = {
		"num_20090_",
		"num_20100_",
		"num_22100_",
		"num_24090_",
		"num_24100_",
		"num_30100_",
		"num_36100_"
	};
	/// <summary>
	/// Indexed by (int)color in the same order as NumberColor's members.
	/// </summary>
	private Color32[] nColor = {
		new Color32(255,255,255,255),
		new Color32( 95,206,206,255),
		new Color32(209, 51, 69,255),
		new Color32(255,238, 96,255),
		new Color32(124,255,121,255),
		new Color32(128,128,128,255),
		new Color32( 80, 41,  0,255),
		new Color32(255,195, 52,255),
		new Color32(  0,  0,  0,255),
		new Color32(239,222,187,255),
		new Color32(254,142,141,255),
		new Color32(255,241,221,255),
		new Color32(  0, 89,130,255),
		new Color32( 90, 64, 35,255),
		new Color32(255,241,221,255)
	};

	private Color32[] stressColor = 
	{
		new Color32(118,210,255,255),
		new Color32(119,184,255,255),
		new Color32(118,129,255,255),
		new Color32(148, 86,255,255),
		new Color32(192, 83,255,255),
		new Color32(214, 72,255,255),
		new Color32(244, 78,220,255),
		new Color32(244, 68,160,255),
		new Color32(255, 60,106,255),
		new Color32(255, 60, 67,255),
	};


	public void UpdateNumber( string num, NumberColor changecolor=NumberColor.BASECOLOR ){
		// BASECOLOR leaves the stored color unchanged, so the last explicit color carries over to
		// later calls.
		if (changecolor != NumberColor.BASECOLOR) {
			color = changecolor;
		}
		CreateNumber(num, this.nColor [(int)color]);
	}


	//------------------------------------
	// ストレス状態を描画
	//------------------------------------
	public void StressNumber( string num, int step )
	{
		// Only the upper end is clamped; step 15 becomes 9.
		if(step >= stressColor.Length){
			step = stressColor.Length - 1;
		}
		CreateNumber(num, stressColor[step]);
	}


	public void CreateNumber( string num, Color32 numColor ){
		ReleaseNumber();
		int nlen = num.Length;
		int stt = 0;
		int end = num.Length - 1;
		float posx = 0;
		baseWidth = 0;
		numbers = new GameObject[nlen];
		// Walks from right to left starting at x = 0, so the last character sits at the origin and
		// earlier ones go to negative x, which right-aligns the row by default.
		for( int i = end ; stt <= i ; i-- ){
			char ch = num[i];
			int width = (ch==',') ? cSizeX[(int)type] : nSizeX[(int)type];
			int height = nSizeY[(int)type];
			string cnum;
			switch(ch){
			case ',':
				cnum = nLabel[(int)type] + "c";
				break;
			case '+':
				cnum = nLabel[(int)type] + "p";
				break;
			case '-':
				cnum = nLabel[(int)type] + "m";
				break;
			default: 
				cnum = nLabel[(int)type] + ch;
				break;
			}
			numbers[i] = AddNumber( cnum, width, height );
			numbers[i].transform.localPosition = new Vector3(posx,0,0);
			numbers[i].GetComponent<UISprite>().color = numColor;

			// Each glyph advances by its width minus the overlap; with n24px090, "123" puts 3 at
			// 0, 2 at -18 and 1 at -36, and baseWidth ends at 54.
			posx -= width - nNextX[(int)type];
			baseWidth += width - nNextX[(int)type];
		}
		int addx = baseWidth;
		// Right needs no shift, Left moves every glyph by the full width, and Center moves by
		// half, using integer division.
		switch( pivot ){
		case Pivot.Right:
			return;
		case Pivot.Left:
			break;
		case Pivot.Center:
			addx /= 2;
			break;
		}
		for( int i = stt ; i <= end ; i++ ){
			Vector3 pos = numbers[i].transform.localPosition;
			numbers[i].transform.localPosition = new Vector3(pos.x+addx,pos.y,pos.z);
		}
	}

	private GameObject AddNumber( string label, int sizex, int sizey ){
		// The clone is parented under this object, scaled to the glyph size, and given this
		// object's layer.
		GameObject go = (GameObject)Instantiate( this.numBase );
		Transform trans = go.transform;
		trans.parent = base.gameObject.transform;
		trans.localScale = new Vector3( sizex, sizey, 1 );
		go.layer = this.gameObject.layer;
		go.GetComponent<UISprite>().spriteName = label;
		return go;
	}


	/// <summary>
	/// Width measured by the last CreateNumber, with overlaps already subtracted.
	/// </summary>
	public float getWidth(){
		return this.baseWidth;
	}

	private void ReleaseNumber(){
		if(numbers==null){return;}
		int nlen = numbers.Length;
		for(int i=0;i<nlen;i++){
			if(numbers[i]==null){continue;}
			Destroy(numbers[i]);
			numbers[i]=null;
		}
		numbers=null;
	}

}
