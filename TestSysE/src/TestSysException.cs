using System;

namespace TestSysE
{
	/// <summary>
	/// テスト作成システムでエラーが発生した場合にスローされるクラス
	/// </summary>
	/// <remarks>例外の一般的な情報を含むExceptionクラスの派生クラス。名前空間はTestSysE。</remarks>
	public class TestSysException : Exception
    {
		/// <summary>
		/// パラメータで初期化するコンストラクタ
		/// </summary>
		/// <param name="message">例外の要因</param>
		public TestSysException(string message) : base("テスト作成システムエラー : " + message)
        {
        }

		/// <summary>
		/// パラメータ無しのコンストラクタ
		/// </summary>
		public TestSysException() : base("テスト作成システムエラー")
        {
        }
    }
}
