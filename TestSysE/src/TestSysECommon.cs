using System.Windows.Forms;

namespace TestSysE
{
	/// <summary>
	/// エラー表示クラス
	/// </summary>
    public class TestSysECommon
    {
		/// <summary>
		/// エラー表示する
		/// </summary>
		/// <param name="msg">表示するエラーメッセージ</param>
        public static void ShowError(string msg)
        {
            // Every error box carries the same product caption and an OK-only button, so callers
            // need not pass a title.
            MessageBox.Show(msg, "浜島書店テスト作成システム エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

		/// <summary>
		/// 情報表示する
		/// </summary>
		/// <param name="msg">表示する情報メッセージ</param>
        public static void ShowInformation(string msg)
        {
            // Mirrors ShowError with the information caption and icon; the call blocks until the
            // user closes the box.
            MessageBox.Show(msg, "浜島書店テスト作成システム 情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
