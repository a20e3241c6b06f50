/*
 * Rewraps text into lines of at most intLineLength characters and drops source newlines, except
 * those followed by another newline, a full-width space or an opening bracket. fnFixString buffers
 * characters in a fixed array and flushes it at full width; isFootEx lets one trailing punctuation
 * or small-kana character join the full line, and isHeadEx decides which single newlines are kept.
 */
using UnityEngine;

public class vhs_Hyphenation 
{
	/*
	 *  入力された文字列を指定した改行ルールに整形し直します
	 */
	public string fnFixString( string strContents, int intLineLength ) 
	{
		// intLineLength must be at least 1 for lines[0] to exist; unused slots stay null or empty,
		// which Join treats as empty, so partial lines flush correctly.
		string[] lines = new string[intLineLength];	//	一行分の文字を格納する配列です
		string strAnswer = string.Empty;				//	整形した文字を入れる変数です
		int intPosition = 0;							//	intLineLength文字単位で変数を切り出したときの切り出した変数の位置です。
		int intContentsLength = strContents.Length;
		int lineCount = 0;	//	ラインに何文字格納したかのカウントです

		// strContents の文字数分ループして格納する intLineLength文字で改行
		for ( intPosition = 0; intPosition < intContentsLength; intPosition++ )
		{
			// Empty at the last character, so neither helper matches there.
			string strNext = ( intPosition + 1 < intContentsLength ) ? strContents.Substring(intPosition + 1, 1) : string.Empty;

			// A newline matching none of the branches below is dropped, so that text joins the
			// following line.
			if (strContents.Substring (intPosition, 1) == "\n")
			{
				if ( strNext == "\n"|| 
				    strNext == "　" )
				{
					strAnswer = strAnswer + string.Join(string.Empty, lines) + "\n";
					for (int j = 0; j < intLineLength; j++)
					{
						lines[j] = string.Empty;
					}
					lineCount = 0;
				}
				else if (isHeadEx(strNext))
				{
					strAnswer  = strAnswer + string.Join(string.Empty, lines);
					
					// Right after a width break the buffer is empty, so this avoids adding a
					// second newline.
					if (!strAnswer.EndsWith("\n"))
					{
						strAnswer = strAnswer + "\n";
					}
					
					for (int j = 0; j < intLineLength; j++)
					{
						lines[j] = string.Empty;
					}
					lineCount = 0;
				}
				
			}
			else if ( strContents.Substring(intPosition, 1) != "\n")
			{
				lines[lineCount] = strContents.Substring(intPosition, 1);
				lineCount++;

				if ( lineCount == intLineLength )
				{
					strAnswer = strAnswer + string.Join(string.Empty, lines);
					
					// With width 3, "abc。d" becomes "abc。\nd": the period exceeds the width, and
					// the increment skips it.
					if (isFootEx(strNext))
					{
						strAnswer = strAnswer + strNext;
						intPosition++;
					}
					
					strAnswer = strAnswer + "\n";
					
					for (int j = 0; j < intLineLength; j++)
					{
						lines[j] = string.Empty;
					}
					lineCount = 0;
				}
			} 
		}
		
		// The remainder is flushed with no trailing newline.
		strAnswer = strAnswer + string.Join(string.Empty, lines);

		return strAnswer;
	}
	/*
	 * 文章の先頭にくる可能性のある記号が引数と一致するか判定する
	 * @param	$strTarget	一文字（多バイト文字も可）
	 */
	private bool isHeadEx(string strTarget) {
		
		string[] checkContainerHead = new string[6]{
			"(",
			"「",
			"『",
			"〔",
			"｛",
			"【"
		};
		
		bool isExist = false;
		
		for (int i = 0; i < checkContainerHead.Length; i++)
		{
			if (strTarget == checkContainerHead[i])
			{
				isExist = true;
				break;
			}
		}
		
		return isExist;
	}
	
	/*
	 * 文章の末尾にくる可能性のある記号が引数と一致するか判定する
	 * @param	$strTarget	一文字（多バイト文字も可）
	 */
	private bool isFootEx(string strTarget)
	{
		string[] checkContainerFoot = new string[43]{
			"，",
			"、",
			"。",
			"．",
			"・",
			"：",
			"；",
			"？",
			"！",
			"―",
			"…",	
			"ー",
			"－",
			"→",
			"←",
			"↑",
			"↓",
			"）",
			"」",
			"』",
			"〕",
			"｝",
			"】",
			"々",
			"ん",
			"ぁ",
			"ぃ",
			"ぅ",
			"ぇ",
			"ぉ",
			"っ",
			"ゃ",
			"ゅ",
			"ょ",
			"ァ",
			"ィ",
			"ゥ",
			"ェ",
			"ォ",
			"ッ",
			"ャ",
			"ュ",
			"ョ"
		};
		bool isExist = false;

		for (int i = 0; i < checkContainerFoot.Length; i++)
		{
			if (strTarget == checkContainerFoot[i])
			{
				isExist = true;
				break;
			}
		}

		return isExist;
	}
}
