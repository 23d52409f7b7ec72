// Stand-in for the DevExpress XtraReports controls (DevExpress.XtraReports.UI): labels, tables,
// page info, data bindings and summaries. Font, alignment, borders and padding that a control does
// not set are taken from the control, band or report it sits in.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// There are only four functions here. XtraReports has more, such as Avg, Min and Max.
    /// </summary>
    public enum SummaryFunc
    {
        Sum,
        Count,
        RunningSum,
        RecordNumber
    }

    /// <summary>
    /// There are only None and Group here. XtraReports also has Report and Page.
    /// </summary>
    public enum SummaryRunning
    {
        None,
        Group
    }

    public enum ReportUnit
    {
        TenthsOfAMillimeter
    }

    /// <summary>Binds a control property ("Text") to a data member path such as "dbm.BOX_ID".</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
            : this(propertyName, dataSource, dataMember, null)
        {
        }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
            FormatString = formatString;
        }

        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; }
    }

    /// <summary>Aggregate shown by a label: Func over the bound values, reset per group (Running).</summary>
    public class XRSummary
    {
        public SummaryFunc Func { get; set; }
        public string FormatString { get; set; }
        public bool IgnoreNullValues { get; set; }
        public SummaryRunning Running { get; set; }
    }

    /// <summary>
    /// These flags are kept, but no getter below reads them. In XtraReports, a false flag makes the
    /// control take that style from its parent.
    /// </summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
        public bool UseBorders { get; set; } = true;
    }

    /// <summary>A collection that makes its owner the parent of every item added.</summary>
    public class XRCollection<T> : Collection<T> where T : class
    {
        private readonly XRControl owner;

        internal XRCollection(XRControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (item is XRControl control)
            {
                control.Parent = owner;
            }
            base.InsertItem(index, item);
        }
    }

    public class XRControl : Component
    {
        private Font font;
        private TextAlignment? textAlignment;
        private BorderSide? borders;
        private PaddingInfo? padding;

        public XRControl()
        {
            DataBindings = new XRCollection<XRBinding>(this);
        }

        internal XRControl Parent { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Setting ReportUnit never changes this value here, so it stays 100 unless it is set
        /// directly. XtraReports derives a report's Dpi from its ReportUnit, which gives 254 for
        /// tenths of a millimetre.
        /// </summary>
        public float Dpi { get; set; } = 100f;
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRCollection<XRBinding> DataBindings { get; }

        public float HeightF
        {
            get { return SizeF.Height; }
            set { SizeF = new SizeF(SizeF.Width, value); }
        }

        public Font Font
        {
            get { return font ?? (Parent != null ? Parent.Font : XtraReport.DefaultFont); }
            set { font = value; }
        }

        public TextAlignment TextAlignment
        {
            get { return textAlignment ?? (Parent != null ? Parent.TextAlignment : TextAlignment.TopLeft); }
            set { textAlignment = value; }
        }

        public BorderSide Borders
        {
            get { return borders ?? (Parent != null ? Parent.Borders : BorderSide.None); }
            set { borders = value; }
        }

        public PaddingInfo Padding
        {
            get { return padding ?? (Parent != null ? Parent.Padding : new PaddingInfo(0, 0, 0, 0, 100f)); }
            set { padding = value; }
        }

        internal XRBinding TextBinding
        {
            get
            {
                foreach (XRBinding binding in DataBindings)
                {
                    if (binding.PropertyName == "Text")
                    {
                        return binding;
                    }
                }
                return null;
            }
        }
    }

    public class XRLabel : XRControl
    {
        public bool Multiline { get; set; }
        public XRSummary Summary { get; set; }
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1d;
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRCollection<XRTableCell>(this);
        }

        public XRCollection<XRTableCell> Cells { get; }
        public double Weight { get; set; } = 1d;
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTable()
        {
            Rows = new XRCollection<XRTableRow>(this);
        }

        public XRCollection<XRTableRow> Rows { get; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Page number text: Format gets {0} = page number, {1} = page count.</summary>
    public class XRPageInfo : XRControl
    {
        public string Format { get; set; } = "{0}";
    }
}
