/*
 * Shared enums for book type, duplicate handling, page size, header name position and question
 * kinds.
 */
namespace TestSysE
{
	/// <summary>
	/// Values start at 1, so a zero-initialized BookType or PageSize matches no named member.
	/// </summary>
	public enum BookType {btNormal = 1, btPhrase = 2};
	
	public enum DupTypeEnum
	{
		NotSelectable,
		NotAutoSelect
	};

	public enum DupCheckResult
	{
		dcNotExist,
		dcExistSameQType,
		dcExistOtherQType
	};

	public enum PageSize{psA4 = 1, psB5 = 2, psB4 = 3};

	/// <summary>
	/// ヘッダの名前欄の位置。Layout は右寄せで印刷する。
	/// </summary>
	public enum NamePosition{npRight};

	/// <summary>
	/// Values run from 30 down to 1. None is 0, so an unset QuestionType field reads as None.
	/// </summary>
	public enum QuestionType{
		PW_JE_Anaume_Sentaku = 30,
		S_EJ_Wayaku = 29,
		S_JE_Eiyaku = 28,
		S_JE_Eiyaku_Gosu = 27,
		S_JE_Narabekae = 26,
		SP_EJ_Anaume = 25,
		SP_JE_Anaume = 24,
		SP_JE_Narabekae = 23,
		SW_EJ_Kasen = 22,
		SW_EJ_Anaume = 21,
		SW_JE_Tekigo = 20,
		SW_JE_Anaume = 19,
		SW_JE = 18,
		SW_JE_Kashira = 17,
		P_EJ = 16,
		P_JE = 15,
		PW_EJ_Kijutsu = 14,
		PW_EJ_Sentaku = 13,
		PW_JE_Kasen_Kijutsu = 12,
		PW_JE_Kasen_Sentaku = 11,
		PW_JE_Anaume = 10,
		PW_JE_Anaume_Kashira = 9,
		W_Hatsuon = 8,
		W_Accent = 7,
		W_Kanren = 6,
		W_EJ_Kijutsu = 5,
		W_EJ_Sentaku = 4,
		W_JE_Anaume = 3,
		W_JE_Kijutsu = 2,
		W_JE_Sentaku = 1,
		None = 0
	};
}
