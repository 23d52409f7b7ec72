// Stand-in for the DevExpress WinForms appearance and format types the project sets
// (DevExpress.Utils, DevExpress.LookAndFeel, DevExpress.Data): only the members the code uses.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum WordWrap { Wrap, NoWrap }

    public enum HorzAlignment { Near }

    public enum FormatType { Numeric }

    /// <summary>Colours and font of a control part; the owner applies them when they change.</summary>
    public class AppearanceObject
    {
        private Color backColor, borderColor, foreColor;
        private Font font;

        internal event EventHandler Changed;

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; OnChanged(); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public WordWrap WordWrap { get; set; }
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>How a grid column shows its values (FormatString "n2", "F3" or "{0:n2}").</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }

        internal string Format(object value)
        {
            if (value == null || string.IsNullOrEmpty(FormatString))
            {
                return value?.ToString();
            }
            if (FormatString.Contains("{"))
            {
                return string.Format(FormatString, value);
            }
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(FormatString, null) : value.ToString();
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum TouchUIMode { False }

    public class UserLookAndFeel
    {
        public TouchUIMode TouchUIMode { get; set; }
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Max }
}
