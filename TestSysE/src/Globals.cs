namespace TestSysE
{
	/// <summary>
	/// 共通の定数
	/// </summary>
	public class Globals
	{
		// 文字サイズの範囲 [points] (ページ設定の一覧の最小値と最大値)
		public const float FONT_SIZE_MIN = 10f;
		public const float FONT_SIZE_MAX = 14f;
	}
}
