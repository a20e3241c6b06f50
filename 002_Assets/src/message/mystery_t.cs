/// <summary>
/// 特訓中のミステリーイベント
/// </summary>
public class mystery_t : staticdata.mysteryGemEvent
{
}
