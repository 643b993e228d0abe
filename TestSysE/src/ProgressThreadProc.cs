using System.Threading;
using System.Windows.Forms;

namespace TestSysE
{
	public class ProgressThreadProc
	{	
		private bool request_stop;

		/// <summary>
		/// Blocks this thread, checking every 100 ms, until stop is requested. The dialog's messages
		/// are handled at each check, since no message loop runs on this thread.
		/// </summary>
		public void Proc()
		{
			ProgressDialog dialog = new ProgressDialog();
			dialog.Show();

			if(!request_stop)
			{
				do
				{
					Application.DoEvents();
					Thread.Sleep(100);

				}while(!request_stop);
			}

			dialog.Close();
		}

		public bool RequestStop
		{
			set{request_stop = value;}
			get{return request_stop;}
		}
	}
}
