// Stand-in for ComponentOne's print preview library (namespace C1.C1Preview), which no registry
// here serves. It holds only the types and members that TestSysE calls, written from those calls:
// the render objects that Layout builds a test from, their styles and units.
using System.Collections.Generic;
using System.Drawing;

namespace C1.C1Preview
{
    public enum UnitTypeEnum { Mm, Em }
    public enum BreakEnum { None, Page }
    public enum StackingRulesEnum { Vertical, Horizontal }
    public enum FlowAlignEnum { Near }
    public enum AlignHorzEnum { Left, Center, Right }
    public enum AlignVertEnum { Top, Bottom }
    public enum TextPositionEnum { Normal }

    /// <summary>
    /// A length in millimetres or em, or an expression such as "parent.width" or "auto".
    /// </summary>
    public struct Unit
    {
        private readonly double value;
        private readonly UnitTypeEnum units;
        private readonly string expression;
        private readonly bool set;

        public static readonly Unit Auto = new Unit("auto");

        public Unit(double value, UnitTypeEnum units)
        {
            this.value = value;
            this.units = units;
            this.expression = null;
            this.set = true;
        }

        /// <summary>
        /// "15mm" and "0.2em" are lengths; anything else is kept as an expression.
        /// </summary>
        public Unit(string text)
        {
            this = new Unit(0, UnitTypeEnum.Mm);
            double v;
            string number = text.Length > 2 ? text.Substring(0, text.Length - 2) : "";
            if (text.EndsWith("mm") && double.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
                this = new Unit(v, UnitTypeEnum.Mm);
            else if (text.EndsWith("em") && double.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
                this = new Unit(v, UnitTypeEnum.Em);
            else
                expression = text;
        }

        public double Value { get { return value; } }

        public static implicit operator Unit(string text) { return new Unit(text); }

        /// <summary>
        /// A bare number is in the document's unit, which Layout sets to millimetres.
        /// </summary>
        public static explicit operator Unit(double value) { return new Unit(value, UnitTypeEnum.Mm); }

        /// <summary>
        /// The length in millimetres, or null where it is unset or an expression other than the
        /// parent's width.
        /// </summary>
        internal float? ToMm(Font font, float parent_width)
        {
            if (!set) return null;
            if (expression != null) return expression == "parent.width" ? parent_width : (float?)null;
            return units == UnitTypeEnum.Em ? (float)value * font.SizeInPoints / 72f * 25.4f : (float)value;
        }
    }

    public class LineDef
    {
        public LineDef(Unit width, Color color) { }
    }

    public class Borders
    {
        public LineDef Top { get; set; }
        public LineDef Bottom { get; set; }
    }

    public class Offsets
    {
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
        public Unit Left { get; set; }
    }

    /// <summary>
    /// An unset font or line spacing is taken from the enclosing object.
    /// </summary>
    public class Style
    {
        public Font Font { get; set; }
        public FlowAlignEnum FlowAlign { get; set; }
        public FlowAlignEnum FlowAlignChildren { get; set; }
        public float LineSpacing { get; set; }
        public LineDef ShapeLine { get; set; }
        public AlignHorzEnum TextAlignHorz { get; set; }
        public AlignVertEnum TextAlignVert { get; set; }
        public Color TextColor { get; set; }
        public TextPositionEnum TextPosition { get; set; }
        public bool WordWrap { get; set; }
        public Borders Borders { get; private set; }
        public Offsets Padding { get; private set; }
        public Offsets Spacing { get; private set; }

        public Style()
        {
            Borders = new Borders();
            Padding = new Offsets();
            Spacing = new Offsets();
        }
    }

    public abstract class RenderObject
    {
        private readonly Style style = new Style();

        public Style Style { get { return style; } }
        public BreakEnum BreakAfter { get; set; }
        public Unit Width { get; set; }
        public Unit Height { get; set; }
        public bool CanSplitVert { get; set; }

        protected RenderObject() { CanSplitVert = true; }
    }

    public class RenderText : RenderObject
    {
        public RenderText(string text) { Text = text; }
        public string Text { get; set; }
    }

    /// <summary>
    /// A piece of paragraph text; a null font takes the paragraph's.
    /// </summary>
    internal class TextRun
    {
        public string Text;
        public Font Font;
        public TextRun(string text, Font font) { Text = text; Font = font; }
    }

    public class ParagraphContent
    {
        internal readonly List<TextRun> Runs = new List<TextRun>();
        public void AddText(string text) { Runs.Add(new TextRun(text, null)); }
        public void AddText(string text, Font font) { Runs.Add(new TextRun(text, font)); }
        public void Clear() { Runs.Clear(); }
    }

    public class RenderParagraph : RenderObject
    {
        private readonly ParagraphContent content = new ParagraphContent();
        public ParagraphContent Content { get { return content; } }
    }

    public class RenderArea : RenderObject
    {
        private readonly List<RenderObject> children = new List<RenderObject>();
        public List<RenderObject> Children { get { return children; } }
        public StackingRulesEnum Stacking { get; set; }
    }
}
