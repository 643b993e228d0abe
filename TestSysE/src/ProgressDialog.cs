/*
 * Builds a small message-only form: the constructor lays out one label through
 * InitializeComponent, and Dispose frees the components container, when present, before releasing
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestSysE
{
	/// <summary>
	/// Fixed, top-most notice with no control box, so the user cannot close it; only the code that
	/// shows it can close it.
	/// </summary>
	public class ProgressDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MessageLabel;
		private System.ComponentModel.Container components = null;

		public ProgressDialog()
		{
			InitializeComponent();
		}

		public void SetProgress(int progress)
		{
		}

		private void DisposeComponents()
		{
			// The field starts null and nothing shown assigns it, so this check keeps disposal
			// from throwing.
			if(components != null)
			{
				components.Dispose();
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.MessageLabel = new System.Windows.Forms.Label ();
			this.SuspendLayout ();
			// 
			// MessageLabel
			// 
			this.MessageLabel.Font = new System.Drawing.Font ("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (128)));
			this.MessageLabel.Location = new System.Drawing.Point (10, 9);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size (270, 17);
			this.MessageLabel.TabIndex = 1;
			this.MessageLabel.Text = "処理中です。しばらくお待ちください。";
			this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (292, 70);
			this.ControlBox = false;
			this.Controls.Add (this.MessageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "処理中";
			this.TopMost = true;
			this.ResumeLayout (false);

		}
		#endregion

        /// <summary>
        /// base.Dispose sits in finally so the form is still released if disposing components
        /// throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    base.Dispose(disposing);
                }
            } else {
                // Finalizer path: managed components are left alone and only the base form is
                // released.
                base.Dispose(disposing);
            }
        }
    }
}
