// Stand-in for the DevExpress XtraReports report and its bands (DevExpress.XtraReports.UI): an
// XtraReport holds bands, is bound to a DataSource/DataMember and lays its bands out into pages
// (see ReportDocument.cs); ReportPrintTool.cs prints the pages.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.XtraReports.UI
{
    public class Band : XRControl
    {
        public Band()
        {
            Controls = new XRCollection<XRControl>(this);
        }

        public XRCollection<XRControl> Controls { get; }
    }

    /// <summary>Printed once per data row of the report or detail report it belongs to.</summary>
    public class DetailBand : Band
    {
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    public class PageHeaderBand : Band
    {
    }

    public class PageFooterBand : Band
    {
    }

    /// <summary>Printed after all rows of the report or detail report it belongs to.</summary>
    public class GroupFooterBand : Band
    {
    }

    /// <summary>A band that has its own bands and rows: the report itself or a detail report.</summary>
    public class XtraReportBase : Band
    {
        public XtraReportBase()
        {
            Bands = new XRCollection<Band>(this);
        }

        public XRCollection<Band> Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    /// <summary>
    /// Rows of a detail report: DataMember read from the current row of the report it sits in
    /// (master-detail, e.g. "proList"), or else its own DataSource/DataMember.
    /// </summary>
    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }

    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        internal static readonly Font DefaultFont = new Font("Times New Roman", 9.75f);

        internal List<ReportPage> Pages;

        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public PaperKind PaperKind { get; set; }
        public ReportUnit ReportUnit { get; set; }
        public string Version { get; set; }
        public string PrinterName { get; set; }

        /// <summary>Lays the bands out into pages (always at once; the argument is accepted).</summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            Pages = new ReportDocument(this).Build();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
