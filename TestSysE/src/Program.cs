/*
 * Sets the WinForms rendering defaults before any window exists, gives a new model to the main
 * form and runs that form's message loop.
 */
using System;
using System.Windows.Forms;

namespace TestSysE
{
	static class Program
	{
		/// <summary>
		/// メインフォームとモデルを作ってつなぎ、フォームを実行する
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			MainForm form = new MainForm();
			TestSysModel model = new TestSysModel();
			form.SetModel(model);
			Application.Run(form);
		}
	}
}
