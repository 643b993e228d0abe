// Stand-in for ComponentOne's print preview library (namespace C1.C1Preview), which no registry
// here serves. A plain renderer: Generate lays the body's texts into pages, which the preview
// control draws, Print sends to a printer and Export writes out as text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace C1.C1Preview
{
    public class C1PageSettings
    {
        public PaperKind PaperKind { get; set; }
        public bool Landscape { get; set; }
        public Unit LeftMargin { get; set; }
        public Unit TopMargin { get; set; }
        public Unit RightMargin { get; set; }
        public Unit BottomMargin { get; set; }

        public C1PageSettings() { PaperKind = PaperKind.A4; }

        private SizeF PaperMm
        {
            get
            {
                // Only B5, B4 and A4 are sized here, and any other PaperKind gets A4's 210 x 297
                // mm. ComponentOne's page settings use the chosen paper's own size.
                SizeF size = PaperKind == PaperKind.B5 ? new SizeF(182, 257)
                    : PaperKind == PaperKind.B4 ? new SizeF(250, 353) : new SizeF(210, 297);
                return Landscape ? new SizeF(size.Height, size.Width) : size;
            }
        }

        public Unit Width { get { return new Unit(PaperMm.Width, UnitTypeEnum.Mm); } }
        public Unit Height { get { return new Unit(PaperMm.Height, UnitTypeEnum.Mm); } }
    }

    public class PageLayout
    {
        private readonly C1PageSettings page_settings = new C1PageSettings();
        public C1PageSettings PageSettings { get { return page_settings; } }
        public RenderObject PageFooter { get; set; }
    }

    /// <summary>
    /// One laid-out line of a page: cells side by side, each a run of texts.
    /// </summary>
    internal class Row
    {
        public float Y, Height;
        public readonly List<Cell> Cells = new List<Cell>();
    }

    internal class Cell
    {
        public float X, Width;
        public AlignHorzEnum Align;
        public bool TopLine, BottomLine;
        public readonly List<TextRun> Runs = new List<TextRun>();
    }

    public class C1PrintDocument
    {
        private static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

        private readonly PageLayout page_layout = new PageLayout();
        private readonly RenderArea body = new RenderArea();
        private readonly Style style = new Style();
        internal readonly List<List<Row>> Pages = new List<List<Row>>();

        public PageLayout PageLayout { get { return page_layout; } }
        public RenderArea Body { get { return body; } }
        public Style Style { get { return style; } }
        public UnitTypeEnum DefaultUnit { get; set; }

        private C1PageSettings Settings { get { return page_layout.PageSettings; } }

        internal SizeF PageSizeMm
        {
            get { return new SizeF((float)Settings.Width.Value, (float)Settings.Height.Value); }
        }

        private static float Mm(Unit u) { return u.ToMm(null, 0) ?? 0; }

        /// <summary>
        /// Text is measured and drawn in pixels, then converted, because text in other page units
        /// is placed unreliably under Mono.
        /// </summary>
        private static float MeasureMm(string text, Font font)
        {
            return measure.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width * 25.4f / measure.DpiX;
        }

        private static float LineHeightMm(Font font, float spacing)
        {
            return font.SizeInPoints / 72f * 25.4f * Math.Max(spacing, 100f) / 100f;
        }

        /// <summary>
        /// Lays the body's objects into pages.
        /// </summary>
        public void Generate()
        {
            Pages.Clear();
            Pages.Add(new List<Row>());
            Font font = style.Font ?? new Font(FontFamily.GenericSerif, 10.5f);
            float width = PageSizeMm.Width - Mm(Settings.LeftMargin) - Mm(Settings.RightMargin);
            float height = PageSizeMm.Height - Mm(Settings.TopMargin) - Mm(Settings.BottomMargin);
            float y = 0;
            foreach (RenderObject child in body.Children)
            {
                List<Row> rows = LayoutObject(child, 0, width, font, style.LineSpacing);
                float total = 0;
                foreach (Row r in rows) total += r.Height;
                // An object that may not split starts a new page where the rest of this one is
                // too short for it.
                if (!child.CanSplitVert && y + total > height && total <= height && y > 0)
                    y = NewPage();
                foreach (Row r in rows)
                {
                    if (y + r.Height > height && y > 0) y = NewPage();
                    r.Y = y;
                    y += r.Height;
                    Pages[Pages.Count - 1].Add(r);
                }
                if (child.BreakAfter == BreakEnum.Page) y = NewPage();
            }
        }

        private float NewPage()
        {
            Pages.Add(new List<Row>());
            return 0;
        }

        private List<Row> LayoutObject(RenderObject obj, float x, float width, Font font, float spacing)
        {
            font = obj.Style.Font ?? font;
            if (obj.Style.LineSpacing > 0) spacing = obj.Style.LineSpacing;
            width = obj.Width.ToMm(font, width) ?? width;

            RenderArea area = obj as RenderArea;
            if (area == null)
            {
                List<TextRun> runs = new List<TextRun>();
                RenderText text = obj as RenderText;
                if (text != null) runs.Add(new TextRun(text.Text, font));
                else foreach (TextRun r in ((RenderParagraph)obj).Content.Runs) runs.Add(new TextRun(r.Text, r.Font ?? font));
                List<Row> lines = Wrap(runs, x, width, font, spacing, obj.Style.TextAlignHorz);
                lines[0].Cells[0].TopLine = obj.Style.Borders.Top != null;
                lines[lines.Count - 1].Cells[0].BottomLine = obj.Style.Borders.Bottom != null;
                return lines;
            }

            List<Row> rows = new List<Row>();
            float cx = x + (area.Style.Padding.Left.ToMm(font, width) ?? 0);
            foreach (RenderObject child in area.Children)
            {
                if (area.Stacking != StackingRulesEnum.Horizontal)
                {
                    rows.AddRange(LayoutObject(child, cx, x + width - cx, font, spacing));
                    continue;
                }
                // Side by side: each child takes its own width, or what is left of the row.
                float cw = child.Width.ToMm(child.Style.Font ?? font, width) ?? (x + width - cx);
                List<Row> child_rows = LayoutObject(child, cx, cw, font, spacing);
                for (int i = 0; i < child_rows.Count; i++)
                {
                    if (i == rows.Count) rows.Add(new Row());
                    rows[i].Cells.AddRange(child_rows[i].Cells);
                    rows[i].Height = Math.Max(rows[i].Height, child_rows[i].Height);
                }
                cx += cw;
            }
            return rows;
        }

        /// <summary>
        /// Breaks runs into lines of the given width: ASCII words stay whole, other text breaks
        /// between any two characters, and "\n" always breaks.
        /// </summary>
        private List<Row> Wrap(List<TextRun> runs, float x, float width, Font font, float spacing, AlignHorzEnum align)
        {
            List<Row> rows = new List<Row>();
            Cell cell = null;
            float used = 0;
            foreach (TextRun run in runs)
            {
                foreach (Match m in Regex.Matches(run.Text, @"\n|[\x21-\x7E]+|."))
                {
                    float w = m.Value == "\n" ? 0 : MeasureMm(m.Value, run.Font);
                    if (cell == null || m.Value == "\n" || (used + w > width && used > 0))
                    {
                        Row row = new Row();
                        cell = new Cell();
                        cell.X = x;
                        cell.Width = width;
                        cell.Align = align;
                        row.Cells.Add(cell);
                        row.Height = LineHeightMm(font, spacing);
                        rows.Add(row);
                        used = 0;
                        if (m.Value == "\n") continue;
                    }
                    cell.Runs.Add(new TextRun(m.Value, run.Font));
                    rows[rows.Count - 1].Height = Math.Max(rows[rows.Count - 1].Height, LineHeightMm(run.Font, spacing));
                    used += w;
                }
            }
            if (rows.Count == 0)
                rows = Wrap(new List<TextRun> { new TextRun(" ", font) }, x, width, font, spacing, align);
            return rows;
        }

        /// <summary>
        /// Draws one page on an image of the given resolution.
        /// </summary>
        internal Bitmap PageImage(int index, float dpi)
        {
            Bitmap page = new Bitmap((int)(PageSizeMm.Width * dpi / 25.4f), (int)(PageSizeMm.Height * dpi / 25.4f));
            page.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                // Drawn at the 96 dpi that text is measured at, then scaled, so text keeps its size.
                g.ScaleTransform(dpi / measure.DpiX, dpi / measure.DpiX);
                DrawPage(g, index);
            }
            return page;
        }

        private void DrawPage(Graphics g, int index)
        {
            float px = measure.DpiX / 25.4f;
            float left = Mm(Settings.LeftMargin), top = Mm(Settings.TopMargin);
            using (Pen pen = new Pen(Color.Black, px * 0.3f))
            {
                foreach (Row row in Pages[index])
                {
                    foreach (Cell cell in row.Cells)
                    {
                        float text_width = 0;
                        foreach (TextRun r in cell.Runs) text_width += MeasureMm(r.Text, r.Font);
                        float cx = left + cell.X + (cell.Align == AlignHorzEnum.Right ? cell.Width - text_width
                            : cell.Align == AlignHorzEnum.Center ? (cell.Width - text_width) / 2 : 0);
                        foreach (TextRun r in cell.Runs)
                        {
                            float font_height = LineHeightMm(r.Font, 100);
                            g.DrawString(r.Text, r.Font, Brushes.Black, cx * px, (top + row.Y + row.Height - font_height * 1.2f) * px, StringFormat.GenericTypographic);
                            cx += MeasureMm(r.Text, r.Font);
                        }
                        float x0 = (left + cell.X) * px, x1 = (left + cell.X + cell.Width) * px;
                        if (cell.TopLine) g.DrawLine(pen, x0, (top + row.Y) * px, x1, (top + row.Y) * px);
                        if (cell.BottomLine) g.DrawLine(pen, x0, (top + row.Y + row.Height) * px, x1, (top + row.Y + row.Height) * px);
                    }
                }
            }
            // Only a RenderText footer is drawn, and only its [PageNo] tag is filled in.
            // ComponentOne also renders other footer objects and tags such as [PageCount].
            RenderText footer = page_layout.PageFooter as RenderText;
            if (footer != null)
            {
                Font font = footer.Style.Font ?? style.Font ?? SystemFonts.DefaultFont;
                string text = footer.Text.Replace("[PageNo]", (index + 1).ToString());
                float x = (PageSizeMm.Width - MeasureMm(text, font)) / 2;
                g.DrawString(text, font, Brushes.Black, x * px, (PageSizeMm.Height - Mm(Settings.BottomMargin) + 3) * px, StringFormat.GenericTypographic);
            }
        }

        /// <summary>
        /// Prints the pages on the printer, and within the page range, that the settings name.
        /// </summary>
        public void Print(PrinterSettings settings, bool show_progress)
        {
            // show_progress is ignored here, whereas ComponentOne's Print shows a progress dialog
            // when it is true.
            int page = 0, last = Pages.Count - 1;
            if (settings.PrintRange == PrintRange.SomePages)
            {
                page = Math.Max(settings.FromPage - 1, 0);
                last = Math.Min(settings.ToPage - 1, last);
            }
            using (PrintDocument pd = new PrintDocument())
            {
                pd.PrinterSettings = settings;
                // The paper is found by its size, in hundredths of an inch and upright, because
                // Mono lists every CUPS paper as Custom.
                float w = (Settings.Landscape ? PageSizeMm.Height : PageSizeMm.Width) / 25.4f * 100;
                float h = (Settings.Landscape ? PageSizeMm.Width : PageSizeMm.Height) / 25.4f * 100;
                foreach (PaperSize size in settings.PaperSizes)
                    if (Math.Abs(size.Width - w) < 5 && Math.Abs(size.Height - h) < 5) pd.DefaultPageSettings.PaperSize = size;
                pd.DefaultPageSettings.Landscape = Settings.Landscape;
                pd.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    // Each page goes to the printer as an image, in hundredths of an inch.
                    using (Bitmap image = PageImage(page, 200))
                    {
                        e.Graphics.PageUnit = GraphicsUnit.Display;
                        e.Graphics.DrawImage(image, 0, 0, PageSizeMm.Width / 25.4f * 100, PageSizeMm.Height / 25.4f * 100);
                    }
                    page++;
                    e.HasMorePages = page <= last;
                };
                if (page <= last) pd.Print();
            }
        }

        /// <summary>
        /// Writes the pages' text to a file, a form feed between pages.
        /// </summary>
        public void Export(string filename, bool show_options)
        {
            // show_options is ignored and the output is always plain text. ComponentOne's Export
            // chooses the format from the file name's extension and can show an export options
            // dialog.
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < Pages.Count; i++)
            {
                if (i > 0) text.Append('\f');
                foreach (Row row in Pages[i])
                {
                    foreach (Cell cell in row.Cells)
                        foreach (TextRun r in cell.Runs) text.Append(r.Text);
                    text.AppendLine();
                }
            }
            File.WriteAllText(filename, text.ToString());
        }
    }
}
