// Stand-in for ComponentOne's print preview controls (namespace C1.Win.C1Preview), which no
// registry here serves: a pane that shows the generated pages of a C1PrintDocument as images.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
    [Flags]
    public enum C1PreviewActionFlags { None = 0 }

    public class ExporterOptions
    {
    }

    public class ExportOptions
    {
        public ExporterOptions[] Content { get; set; }
    }

    public class C1PreviewPane : Panel, ISupportInitialize
    {
        private readonly ExportOptions export_options = new ExportOptions();
        private object document;

        public C1PreviewPane()
        {
            AutoScroll = true;
            BackColor = Color.Gray;
        }

        public ExportOptions ExportOptions { get { return export_options; } }
        public bool IntegrateExternalTools { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Each page of the document is drawn on an image, one below the other.
        /// </summary>
        public object Document
        {
            get { return document; }
            set
            {
                document = value;
                Controls.Clear();
                C1PrintDocument doc = value as C1PrintDocument;
                if (doc == null) return;
                int top = 10;
                for (int i = 0; i < doc.Pages.Count; i++)
                {
                    Bitmap page = doc.PageImage(i, 96);
                    PictureBox box = new PictureBox();
                    box.Image = page;
                    box.SizeMode = PictureBoxSizeMode.AutoSize;
                    box.Location = new Point(10, top);
                    Controls.Add(box);
                    top += page.Height + 10;
                }
            }
        }
    }

    public class C1PrintPreviewControl : Panel
    {
        private readonly C1PreviewPane preview_pane = new C1PreviewPane();

        public C1PrintPreviewControl()
        {
            preview_pane.Dock = DockStyle.Fill;
            Controls.Add(preview_pane);
        }

        public C1PreviewPane PreviewPane { get { return preview_pane; } }
        /// <summary>
        /// The stub only stores this value and nothing in it reads it back. In ComponentOne's
        /// control, this value decides which preview actions the toolbar offers.
        /// </summary>
        public C1PreviewActionFlags AvailablePreviewActions { get; set; }

        public object Document
        {
            get { return preview_pane.Document; }
            set { preview_pane.Document = value; }
        }
    }
}
