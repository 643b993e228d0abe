using System;
using System.Threading;
using System.Windows.Forms;

namespace TestSysE
{
    public class ProgressThread : IDisposable
	{
		private ProgressThreadProc proc;
		private Thread thread;

		public ProgressThread()
		{
			this.proc = new ProgressThreadProc();
		}

        private void ReleaseProc()
        {
			if (this.proc != null)
			{
				// The proc is disposed only if its type implements IDisposable; otherwise nothing
				// is released.
				IDisposable disposable = this.proc as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		public void Start()
		{
			// Each call starts a new thread that runs the same proc instance. The flag is cleared
			// before the thread starts, so a stop that comes before Proc begins is kept.
			this.proc.RequestStop = false;
			this.thread = new Thread(new ThreadStart(this.proc.Proc));
			this.thread.Start();
		}

		public void Stop()
		{
			// Sets the flag and waits until the thread has closed its dialog.
			this.proc.RequestStop = true;
			this.thread.Join();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.proc != null)
				{
					IDisposable disposable = this.proc as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			else
			{
				this.ReleaseProc();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
