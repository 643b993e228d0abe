/*
 * Shows a print preview in a form: callers assign a C1PrintDocument through Document, which goes
 * straight to the docked preview control for display.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Preview;
using C1.C1Preview;

namespace TestSysE
{
	public class TestSysPrintPreviewDialog : System.Windows.Forms.Form
	{
		private ToolStripContentPanel ContentPanel;
		private C1PreviewPane PreviewPane;
		private C1PrintPreviewControl PreviewControl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// If InitializeComponent throws, the partly built form is disposed before the exception
		/// propagates.
		/// </summary>
		public TestSysPrintPreviewDialog()
		{
			bool initialized = false;

			try
			{
				InitializeComponent();
				// Set only once InitializeComponent has returned, so the finally block can tell a
				// failed build from a good one.
				initialized = true;
			}
			finally
			{
				if ( !initialized )  Dispose();

			}
		}

		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
			this.PreviewPane = new C1.Win.C1Preview.C1PreviewPane();
			this.PreviewControl = new C1.Win.C1Preview.C1PrintPreviewControl();
			((System.ComponentModel.ISupportInitialize)(this.PreviewPane)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PreviewControl.PreviewPane)).BeginInit();
			this.PreviewControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContentPanel
			// 
			this.ContentPanel.Size = new System.Drawing.Size(592, 519);
			// 
			// PreviewPane
			// 
			this.PreviewPane.Dock = DockStyle.Fill;
			this.PreviewPane.ExportOptions.Content = new C1.Win.C1Preview.ExporterOptions[0];
			this.PreviewPane.IntegrateExternalTools = true;
			this.PreviewPane.Location = new System.Drawing.Point(176, 0);
			this.PreviewPane.Name = "PreviewPane";
			this.PreviewPane.Size = new System.Drawing.Size(416, 519);
			this.PreviewPane.TabIndex = 0;
			// 
			// PreviewControl
			// 
			this.PreviewControl.AvailablePreviewActions = ((C1.Win.C1Preview.C1PreviewActionFlags)(326631176));
			this.PreviewControl.Dock = DockStyle.Fill;
			this.PreviewControl.Location = new System.Drawing.Point(0, 0);
			this.PreviewControl.Name = "PreviewControl";
			this.PreviewControl.PreviewPane.ExportOptions.Content = new C1.Win.C1Preview.ExporterOptions[0];
			this.PreviewControl.PreviewPane.IntegrateExternalTools = true;
			this.PreviewControl.PreviewPane.TabIndex = 0;
			this.PreviewControl.Size = new System.Drawing.Size(592, 566);
			this.PreviewControl.TabIndex = 0;
			this.PreviewControl.Text = "c1PrintPreviewControl1";
			// 
			// TestSysPrintPreviewDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(592, 566);
			this.Controls.Add(this.PreviewControl);
			this.Name = "TestSysPrintPreviewDialog";
			this.ShowInTaskbar = false;
			this.Text = "印刷プレビュー";
			((System.ComponentModel.ISupportInitialize)(this.PreviewPane)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PreviewControl.PreviewPane)).EndInit();
			this.PreviewControl.ResumeLayout( false );
			this.PreviewControl.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		

		public C1PrintDocument Document
		{
			// The form keeps no field of its own for the document; the preview control holds it.
			set { PreviewControl.Document = value; }
			// The getter assumes a C1PrintDocument was assigned. Any other document type fails the
			// cast.
			get { return (C1PrintDocument)PreviewControl.Document; }
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The base form is disposed even if disposing the components throws.
				try
				{
					if ( components != null ) 
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				// Called without disposing, only the base form cleans up, and the components
				// container is left alone.
				base.Dispose( false );
			}
		}
	}



}
