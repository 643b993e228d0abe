/*
 * Question-type numbers: each BLnE equals n from 1 to 30, NoIniType is 0 and MaxIniType is 30, so
 * per-type loops and tables run over 31 indexes, 0 through 30.
 */
namespace TestSysE
{
	/// <summary>
	/// 問題タイプ番号の定数 (DupWordCheck の重複判定表の添字)
	/// </summary>
	public class Common
	{
		public const int NoIniType = 0;
		public const int MaxIniType = 30;

		public const int BL1E = 1, BL2E = 2, BL3E = 3, BL4E = 4, BL5E = 5,
			BL6E = 6, BL7E = 7, BL8E = 8, BL9E = 9, BL10E = 10,
			BL11E = 11, BL12E = 12, BL13E = 13, BL14E = 14, BL15E = 15,
			BL16E = 16, BL17E = 17, BL18E = 18, BL19E = 19, BL20E = 20,
			BL21E = 21, BL22E = 22, BL23E = 23, BL24E = 24, BL25E = 25,
			BL26E = 26, BL27E = 27, BL28E = 28, BL29E = 29, BL30E = 30;
	}
}
