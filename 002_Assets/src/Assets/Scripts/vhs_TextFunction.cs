/*
 * Static text helpers: two arrays of tip strings, and formatting functions that turn numbers into
 * display text with commas, signs, zero padding or fixed Japanese captions. None of them keep
 * state, so they can be called in any order.
 */
using UnityEngine;

public class vhs_TextFunction {

	//チュートリアル台詞用文字列
	public static string[] TIPS_1ST = {
		"かつて魔界を統一したひとりの女性…\n彼女は「プリンセス」と呼ばれ、\n魔界中の尊敬を集めた",
		"時は流れた。\n今やプリンセスの名は、\n理想の女性を讃える称号となったのダ",
		"キミは新任教師。\nプリンセスを目指す生徒を導くことが\nキミの使命だナ",
		"我が名はウィスピー。\n教師生活３００年の大先輩である！",
		"ここ、聖アルカディア学園は、\n多くのプリンセスを輩出してきた、\n魔界の名門だ",
		"魔界中の少女が、\nプリンセス候補として、\n学園に入学してくるのである！",
		"プリンセスとなれる生徒はごく一部。\nそれ以外の生徒が様々なジョブに就く\n手助けをするのも、キミの仕事だゾ",
		"学園長のジャイバット先生は、\n偉大な賢者として知られるお方である",
		"学園長の秘技「学園長アイ」…\nあれは、とてつもない技だゾ…\nいずれキミが目にする機会もあろう",
		"アルカディアの街は生きている。\n生徒が就いたジョブによっては、\n新たな建物が増えるゾ！",
	};

	//アルカディアのTips
	public static string[] TIPS_2ND = {
		"４日に１度行われる選定試験は、\n生徒の資質を計る大切な試験である！",
		"同じ建物でアルバイトを続けると、\n建物のレベルが上がってゆくゾ",
		"建物のレベルが上がると、\nもらえる報酬が増えたり、\nアルバイトの種類が増えるのダ！",
		"「おてんば」と「おしとやか」、\n「光」と「闇」などの生徒の傾向は、\nアルバイトで変化してゆくゾ",
		"生徒がキミに対して持つ好感度は、\n会話内容などで変化するのだ",
		"生徒の表情を見れば、\nだいたいの好感度は分かるゾ。\n高いと何かが起きる…かもナ？",
		"能力の高い生徒は、アルバイトでも\n「大成功」が出やすいようだナ",
		"アルバイトで手に入る\n「スキルアイテム」は、\nレッスン成功へのカギである！",
		"レッスン中、\n一度に多くのジェムを消すと、\n「特殊ジェム」が発生するゾ",
		"特殊ジェムは、ジェムを４個、８個、\n1２個消したときに現れるのダ！",
		"最後に消すジェムが特殊ジェムだと、\n新たな特殊ジェムは発生しない！\n消すときは注意するのだナ",
		"スキルアイテムには、特殊ジェムを\n発生させるものもあるのだ",
		"達成すれば報酬がもらえる\nミッションには、毎日更新される\n「デイリーミッション」もあるゾ",
		"装備品には能力を\n上げる効果があるゾ。\nこまめに見直すようにナ",
		"選定試験では、ときおり\n強力なスキルアイテムが手に入るゾ",
		"グレードの高い装備品には、\n特殊能力「アビリティ」が\nついているものがあるのだ",
		"アビリティには大きく分けて、\n「強化」、「弱体化」、\n「カウンター」の３種類があるゾ",
		"アビリティを持っていれば、\n選定試験やフェスティバルで、\n一時的に様々な効果が得られるゾ！",
		"「カウンター」のアビリティには、\n相手の発動したアビリティを\n打ち消してくれる効果があるのだ",
		"生徒を２人卒業させると、\n「フェスティバル」に\n参加できるようになるゾ",
		"フェスには卒業した生徒たちで、\nチームを作って挑むことになるのだ",
		"言わばフェスは、卒業生の祭りだナ。\n卒業したからといって、\nまだまだ指導は終わらんのだ！",
		"フェスで勝利ポイントをためると、\n学園レベルが上がるゾ",
		"学園レベルが上がると、\n新たなタイプの生徒が入学し、\n指導できるようになるのだ！",
		"ジョブによっては能力以外に、\n特別な条件を達成しないと、\nなれないものもあるようだナ",
		"能力の高い生徒は、\n街でスカウトされることもあるゾ。\n特別なジョブへのきっかけ…かもナ？",
	};

	//アビリティ文字列
	public static string ABILITY_NONE = "なし";

	/// <summary>
	/// Counts characters from the right and inserts a comma after every third one, except in front
	/// of the first character: 1234567 gives 1,234,567 and 123 stays 123.
	/// </summary>
	public static string AddComma( int value ){
		string str = string.Empty;
		string basestr = value.ToString();
		int maxstr = basestr.Length;
		int i = 0;
		for( int cnt = maxstr-1; cnt >= 0; cnt-- )
		{
			str = basestr[cnt] + str;
			i++;
			if( i%3 == 0 && cnt != 0 ) str = ","+str;
		}
		return str;
	}

	/// <summary>
	/// Only positive values get a plus; negatives already carry a minus from ToString, and zero
	/// stays "0".
	/// </summary>
	public static string AddPlusMinus( int value ){
		string str = value.ToString();
		if( value > 0 ) str = "+"+str;
		return str;
	}

	/// <summary>
	/// Uses the same comma grouping as AddComma and then adds a plus for positive values, so 12345
	/// gives +12,345.
	/// </summary>
	public static string AddPlusMinusComma( int value ){
		string str = string.Empty;
		string basestr = value.ToString();
		int maxstr = basestr.Length;
		int i = 0;
		for( int cnt = maxstr-1; cnt >= 0; cnt-- )
		{
			str = basestr[cnt] + str;
			i++;
			if( i%3 == 0 && cnt != 0 ) str = ","+str;
		}
		if( value > 0 ) str = "+"+str;
		else if( value < 0 ) str = string.Empty+str;
		return str;
	}

	/// <summary>
	/// Adds keta copies of character on the left and keeps the last keta characters: 7 gives 07,
	/// and 123 with keta 2 gives 23, so longer values lose their leading digits.
	/// </summary>
	public static string SetNumber( int value, string character="0", int keta=2 ){
		string res = value.ToString();
		for( int i = 0; i < keta; i++ )
		{
			res = character + res;
		}
		return res.Substring(res.Length - keta, keta);
	}

	public static string GetSchoolLevel(int now)
	{
		return now.ToString();
	}

	public static string GetLimitBreak(int now, int max)
	{
		return "限界突破 " + now.ToString() + "/" + max.ToString();
	}

	/// <summary>
	/// Recovers the base cap by taking liminnum steps of plus off max, then adds now and next
	/// steps: max 80, plus 5, liminnum 4, now 1 and next 2 give base 60, current 65 and next 70.
	/// </summary>
	public static string GetLimitBreakLevel(int max, int now, int next, int plus, int liminnum)
	{
		int baselevel = max - plus * liminnum;
		int currentmaxlevel = baselevel + now * plus;
		int nextmaxlevel = baselevel + next * plus;
		return "最大Lv：Lv." + currentmaxlevel.ToString() + " → Lv." + nextmaxlevel.ToString();
	}

	/// <summary>
	/// Uses the same base computation but shows only the current cap.
	/// </summary>
	public static string GetLimitLevel(int max, int now, int next, int plus, int liminnum)
	{
		int baselevel = max - plus * liminnum;
		int currentmaxlevel = baselevel + now * plus;
		int nextmaxlevel = baselevel + next * plus;
		return "最大Lv：Lv." + currentmaxlevel.ToString();
	}

	public static string GetGraduationSeason(int rank)
	{
		// Season numbers start at 501, so rank 0 gives 501 and rank 3 gives 504.
		return "第" + (501+rank).ToString() + "期候補生" ;
	}

	public static string GetGraduationName(string name)
	{
		return name + "  卒業";
	}

	public static string GetMergeNum(int current, int next)
	{
		return current.ToString() + "→" + next.ToString();
	}
}
