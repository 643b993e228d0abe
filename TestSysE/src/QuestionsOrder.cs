namespace TestSysE
{
	/// <summary>
	/// テストに並べる問題タイプの順序。Pop() で 1～10、30、11～29 の順に返し、その後は -1 を返す。
	/// 30 は 9、10 と同じ穴埋めの仲間なので 10 の次に置く。
	/// </summary>
	public class QuestionsOrder
	{
		private static readonly int[] ORDER = new int[] {
			1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 30,
			11, 12, 13, 14, 15, 16, 17, 18, 19, 20,
			21, 22, 23, 24, 25, 26, 27, 28, 29 };

		private int next = 0;

		public int Pop()
		{
			if (next < ORDER.Length)
			{
				return ORDER[next++];
			}
			return -1;
		}
	}
}
