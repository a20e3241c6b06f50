/// <summary>
/// 特訓開始(lesson/puzzle/start)の結果
/// </summary>
public class puzzle_start_info_t : IDataPool
{
	public int					lesson_id;
	public int					turns;
	public int[]				use_abilities;
	public int[]				setskill;
	public staticdata.training	lessoninfo;
	/// <summary>
	/// mystery_t adds no fields; each entry is a staticdata.mysteryGemEvent row.
	/// </summary>
	public mystery_t[]			mystery;
}
