/*
 * Builds a DevExpress report in code, with every band sized from the page width and height a
 * subclass passes, and then fills it with one delivery note or one waste note. The constructor
 * lays out all bands once. A subclass then calls LoadDelivery, ShowDelivery or LoadWaste, which
 * collect the header texts and the items, and each of them ends in ShowData. ShowData writes the
 * texts into the labels held in values, in caption order, and binds a list of box groups as the
 * data source. The box line then reads dbm fields and the item table reads proList fields.
 */
namespace PrintTemplate.Template
{
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using PosCommons.CommonMethod;
    using PosCommons.Model;
    using PosCommons.Model.UserModel;
    using PrintTemplate.BLL;
    using PrintTemplate.Model;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;

    /// <summary>
    /// Layout shared by the delivery notes (BIG, A5, SMALL and the online 80) and the waste notes, laid
    /// out like DeliveryReportPrint80 on a page of the given size: the title and one caption/value line
    /// per header field; per box a line with its id and weights, then a line per item; the totals;
    /// signatures and the page number at the foot of each page. Waste notes have no boxes: their items
    /// show the facility instead of the tare.
    /// </summary>
    public class DeliveryNoteReport : XtraReport
    {
        /// <summary>
        /// Order matters here. ShowData puts the i-th text from DeliveryValues beside the i-th
        /// caption, so these 12 captions and the 12 values must stay aligned.
        /// </summary>
        private static readonly string[] deliveryCaptions = { "收货门店:", "发货公司:", "发货仓库:", "发货人员:", "发货单号:", "发货时间:", "业务日期:", "配送秤号:", "物流公司:", "物流方式:", "物流计划:", "配送模式:" };
        /// <summary>
        /// The 11 captions here line up one for one with the 11 texts that LoadWaste builds.
        /// </summary>
        private static readonly string[] wasteCaptions = { "发货仓库:", "收货门店:", "退货方:", "地址:", "电话:", "单号:", "时间:", "业务日期:", "秤号:", "人员:", "配送模式:" };

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private PageHeaderBand PageHeader;
        private DetailReportBand DetailReport;
        private DetailBand DetailProduct;
        private GroupFooterBand GroupFooterSum;
        private PageFooterBand PageFooter;
        private XRLabel lblTital;
        /// <summary>
        /// Holds the value labels in caption order. Index 0, the receiving store on delivery notes,
        /// uses a bold font 4 points larger.
        /// </summary>
        private List<XRLabel> values = new List<XRLabel>();
        /// <summary>
        /// The value is 7.5 for pages narrower than 700 tenths of a millimetre (the 580 receipt)
        /// and 9 otherwise. Every label and table row reads it, so it is set before any of them is
        /// built.
        /// </summary>
        private float fontSize;

        protected DeliveryNoteReport(int pageWidth, int pageHeight, bool waste)
        {
            this.InitializeComponent(pageWidth, pageHeight, waste);
        }

        /// <summary>
        /// Positions are in tenths of a millimetre (Dpi 254). Header line i sits at 90 + 45·i, so
        /// 12 delivery captions put the column heads at 90 + 540 + 5 = 635, and the header band is
        /// 692 high. The usable width is the page minus the margins minus 5: A5 gives 1480 − 100 −
        /// 100 − 5 = 1275, and the 580 receipt gives 580 − 0 − 32 − 5 = 543.
        /// </summary>
        private void InitializeComponent(int pageWidth, int pageHeight, bool waste)
        {
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.PageHeader = new PageHeaderBand();
            this.Detail = new DetailBand();
            this.DetailReport = new DetailReportBand();
            this.DetailProduct = new DetailBand();
            this.GroupFooterSum = new GroupFooterBand();
            this.PageFooter = new PageFooterBand();
            // Narrow receipt paper keeps the margins of DeliveryReportPrint80, sheets get 10 mm.
            base.Margins = pageWidth < 1000 ? new Margins(0, 32, 60, 21) : new Margins(100, 100, 100, 100);
            float width = pageWidth - base.Margins.Left - base.Margins.Right - 5f;
            string[] captions = waste ? wasteCaptions : deliveryCaptions;
            // 58 mm paper gets a smaller font so that the six columns fit
            this.fontSize = pageWidth < 700 ? 7.5f : 9f;

            this.lblTital = this.Label(0f, 0f, width, 79.39581f, new Font("微软雅黑", 16f, FontStyle.Bold));
            this.lblTital.TextAlignment = TextAlignment.TopCenter;
            this.PageHeader.Controls.Add(this.lblTital);
            for (int i = 0; i < captions.Length; i++)
            {
                XRLabel caption = this.Label(0f, 90f + 45f * i, 160f, 45f, new Font("微软雅黑", this.fontSize));
                caption.Text = captions[i];
                XRLabel value = this.Label(163f, 90f + 45f * i, width - 163f, 45f, i == 0 ? new Font("微软雅黑", this.fontSize + 4f, FontStyle.Bold) : new Font("微软雅黑", this.fontSize));
                this.PageHeader.Controls.AddRange(new XRControl[] { caption, value });
                this.values.Add(value);
            }
            float headTop = 90f + 45f * captions.Length + 5f;
            XRTableRow head = this.Row(BorderSide.All, TextAlignment.MiddleCenter);
            head.Cells.AddRange(new XRTableCell[] {
                this.Cell("序号", 0.374), this.Cell("商品编码", 0.683), this.Cell("商品名称", 0.951),
                this.Cell("数量", 0.561), this.Cell("单位", 0.511), this.Cell(waste ? "仓位" : "皮重", 0.636) });
            this.PageHeader.Controls.Add(this.Table(headTop, width, head));
            this.PageHeader.Dpi = 254f;
            this.PageHeader.HeightF = headTop + 57f;
            this.PageHeader.Name = "PageHeader";

            // one line per box: its id and weights
            XRTableRow box = this.Row(BorderSide.Left | BorderSide.Right | BorderSide.Bottom, TextAlignment.MiddleLeft);
            box.Cells.AddRange(new XRTableCell[] {
                this.Cell(null, 1.342, "dbm.BOX_ID", "   箱号:{0}"), this.Cell(null, 1.920, "dbm.WEIGHT", " 总重量:{0:n3}"),
                this.Cell(null, 1.456, "dbm.BOX_WEIGHT", " 框重:{0:n3}") });
            this.Detail.Controls.Add(this.Table(0f, width, box));
            this.Detail.Dpi = 254f;
            this.Detail.HeightF = 55f;
            this.Detail.Name = "Detail";

            // one line per item of the box
            XRTableCell number = this.Cell(null, 0.374);
            number.Summary = new XRSummary { FormatString = "{0}", Func = SummaryFunc.RecordNumber, Running = SummaryRunning.Group };
            XRTableRow product = this.Row(BorderSide.Left | BorderSide.Right | BorderSide.Bottom, TextAlignment.MiddleCenter);
            product.Cells.AddRange(new XRTableCell[] {
                number, this.Cell(null, 0.683, "proList.PRODUCT_ID", null), this.Cell(null, 0.951, "proList.PRODUCT_NAME", null),
                this.Cell(null, 0.561, "proList.QUANTITY", "{0:n3}"), this.Cell(null, 0.511, "proList.P_UNIT", null),
                waste ? this.Cell(null, 0.636, "proList.FACILITY_NAME", null) : this.Cell(null, 0.636, "proList.RETURN_QUANTITY", "{0:n3}") });
            this.DetailProduct.Controls.Add(this.Table(0f, width, product));
            this.DetailProduct.Dpi = 254f;
            this.DetailProduct.HeightF = 55f;
            this.DetailProduct.Name = "DetailProduct";
            this.DetailReport.Bands.Add(this.DetailProduct);
            this.DetailReport.DataMember = "proList";
            this.DetailReport.Dpi = 254f;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";

            // totals: item count, and for delivery notes the gross weight and box count
            XRTableCell items = this.Cell(null, 1.179, "proList.PRODUCT_ID", null);
            items.Summary = new XRSummary { FormatString = "品项:{0:n0}", Func = SummaryFunc.Count, IgnoreNullValues = true, Running = SummaryRunning.Group };
            XRTableRow sum = this.Row(BorderSide.Left | BorderSide.Right | BorderSide.Bottom, TextAlignment.MiddleCenter);
            sum.Cells.AddRange(new XRTableCell[] { this.Cell("合计", 0.475), items });
            if (!waste)
            {
                XRTableCell weight = this.Cell(null, 1.608, "dbm.WEIGHT", null);
                weight.Summary = new XRSummary { FormatString = "毛重:{0:n2}", IgnoreNullValues = true, Running = SummaryRunning.Group };
                XRTableCell boxes = this.Cell(null, 1.456, "dbm.BOX_ID", null);
                boxes.Summary = new XRSummary { FormatString = "框数:{0}", Func = SummaryFunc.Count, IgnoreNullValues = true, Running = SummaryRunning.Group };
                sum.Cells.AddRange(new XRTableCell[] { weight, boxes });
            }
            this.GroupFooterSum.Controls.Add(this.Table(0f, width, sum));
            this.GroupFooterSum.Dpi = 254f;
            this.GroupFooterSum.HeightF = 62.93753f;
            this.GroupFooterSum.Name = "GroupFooterSum";

            XRLabel deliverer = this.Label(0f, 2.416681f, 198.44f, 45f, new Font("微软雅黑", this.fontSize));
            deliverer.Text = "送货员:";
            XRLabel receiver = this.Label(width / 2f, 2.416681f, 198.44f, 45f, new Font("微软雅黑", this.fontSize));
            receiver.Text = "签收人:";
            XRPageInfo pageInfo = new XRPageInfo();
            pageInfo.Dpi = 254f;
            pageInfo.Font = new Font("微软雅黑", this.fontSize);
            pageInfo.Format = "第{0}页    共 {1}页";
            pageInfo.LocationFloat = new DevExpress.Utils.PointFloat(width / 2f - 143.8f, 67.3542f);
            pageInfo.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            pageInfo.SizeF = new SizeF(287.6563f, 44.99999f);
            pageInfo.TextAlignment = TextAlignment.MiddleCenter;
            this.PageFooter.Controls.AddRange(new XRControl[] { deliverer, receiver, pageInfo });
            this.PageFooter.Dpi = 254f;
            this.PageFooter.HeightF = 121.4792f;
            this.PageFooter.Name = "PageFooter";

            this.TopMargin.Dpi = 254f;
            this.TopMargin.HeightF = base.Margins.Top;
            this.TopMargin.Name = "TopMargin";
            this.BottomMargin.Dpi = 254f;
            this.BottomMargin.HeightF = base.Margins.Bottom;
            this.BottomMargin.Name = "BottomMargin";
            base.Bands.AddRange(new Band[] { this.Detail, this.TopMargin, this.BottomMargin, this.GroupFooterSum, this.DetailReport, this.PageFooter, this.PageHeader });
            this.Dpi = 254f;
            base.PageHeight = pageHeight;
            base.PageWidth = pageWidth;
            base.PaperKind = PaperKind.Custom;
            base.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            base.Version = "14.1";
        }

        /// <summary>
        /// Every control uses Dpi 254, so its location and size are in the same tenths of a
        /// millimetre as the report.
        /// </summary>
        private XRLabel Label(float x, float y, float width, float height, Font font)
        {
            XRLabel label = new XRLabel();
            label.Dpi = 254f;
            label.Font = font;
            label.LocationFloat = new DevExpress.Utils.PointFloat(x, y);
            label.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            label.SizeF = new SizeF(width, height);
            return label;
        }

        /// <summary>
        /// Each table holds a single row 55 high and is shifted 2.71 to the right. Its cells share
        /// the width in proportion to their weights.
        /// </summary>
        private XRTable Table(float y, float width, XRTableRow row)
        {
            XRTable table = new XRTable();
            table.Dpi = 254f;
            table.LocationFloat = new DevExpress.Utils.PointFloat(2.711721f, y);
            table.Rows.Add(row);
            table.SizeF = new SizeF(width, 55f);
            return table;
        }

        private XRTableRow Row(BorderSide borders, TextAlignment alignment)
        {
            XRTableRow row = new XRTableRow();
            row.Borders = borders;
            row.Dpi = 254f;
            row.Font = new Font("微软雅黑", this.fontSize);
            row.TextAlignment = alignment;
            return row;
        }

        /// <summary>
        /// When member is given, the cell text comes from that field, formatted by format. The
        /// binding has no data source of its own, so a member such as dbm.BOX_ID is read from each
        /// element of the report's DataSource.
        /// </summary>
        private XRTableCell Cell(string text, double weight, string member = null, string format = null)
        {
            XRTableCell cell = new XRTableCell();
            cell.Dpi = 254f;
            cell.Text = text;
            cell.Weight = weight;
            if (member != null)
            {
                cell.DataBindings.Add(new XRBinding("Text", null, member, format));
            }
            return cell;
        }

        /// <summary>Delivery note of docId from the database, as DeliveryReportPrint80 loads it.</summary>
        protected void LoadDelivery(string docId)
        {
            List<DeliveryHeaderPModel> headers = null;
            List<DeliveryItemPModel> items = null;
            List<DeliveryBModel> boxItems = null;
            DbBLL.DeliveryData(docId, ref headers, ref items, ref boxItems);
            // With no header or no item the method returns early, and the report keeps its empty
            // layout.
            if (headers == null || headers.Count == 0 || items == null || items.Count == 0)
            {
                return;
            }
            DeliveryHeaderPModel h = headers.First();
            string psMode = "";
            string carrierPlan = "";
            string carrierMode = "";
            // Each stored code in the header is turned into a display name, and the first argument
            // picks the lookup list. The names arrive in order mode, plan, mode-of-delivery,
            // matching the parameter order of DeliveryValues.
            DbBLL.SelectFxName("1001", h.PS_MODE, ref psMode);
            DbBLL.SelectFxName("1018", h.CARRIER_PLAN, ref carrierPlan);
            DbBLL.SelectFxName("1016", h.CARRIER_MODE, ref carrierMode);
            this.ShowData(this.Tital(false), this.DeliveryValues(h, carrierMode, carrierPlan, psMode), items, boxItems);
        }

        /// <summary>Delivery note from the lists an online screen built; the header already holds the names.</summary>
        protected void ShowDelivery(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxItems)
        {
            if (headers == null || headers.Count == 0 || items == null || items.Count == 0)
            {
                return;
            }
            DeliveryHeaderPModel h = headers.First();
            // No database title lookup happens here. The cached title is used if there is one,
            // otherwise the fixed default, and nothing is cached.
            string tital = string.IsNullOrEmpty(PrintTital.delivery) ? "配送出库" : PrintTital.delivery;
            this.ShowData(tital, this.DeliveryValues(h, h.CARRIER_MODE, h.CARRIER_PLAN, h.PS_MODE), items, boxItems);
        }

        /// <summary>Waste note of docId from the database (header and items, no boxes).</summary>
        protected void LoadWaste(string docId)
        {
            List<DeliveryHeaderPModel> headers = null;
            List<DeliveryItemPModel> items = null;
            // This overload returns no boxes, so ShowData gets null and every item lands in the
            // single loose group.
            DbBLL.DeliveryData(docId, ref headers, ref items);
            if (headers == null || headers.Count == 0 || items == null || items.Count == 0)
            {
                return;
            }
            DeliveryHeaderPModel h = headers.First();
            string psMode = "";
            DbBLL.SelectFxName("1001", h.PS_MODE, ref psMode);
            // Dates missing from the header print as empty strings. The texts follow the order of
            // wasteCaptions.
            string[] texts = { h.PRODUCT_STORE_ID + "-" + h.STORE_NAME, h.PRODUCT_STORE_ID_TO + "-" + h.STORE_NAME_TO, h.RETURN_COMPANY_NAME,
                h.ADDRESS, h.TELEPHONE, h.DOC_ID, h.CREATED_STAMP.HasValue ? h.CREATED_STAMP.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                h.POSTING_DATE.HasValue ? h.POSTING_DATE.Value.ToString("yyyy-MM-dd") : "", h.SCALE_ID, h.USER_ID + "-" + h.NAME, psMode };
            this.ShowData(this.Tital(true), texts, items, null);
        }

        /// <summary>The title configured for the store (cached in PrintTital), else the default.</summary>
        private string Tital(bool waste)
        {
            // The title is stored in the static PrintTital field only after a lookup that succeeds
            // with flag "S" and returns text. A failed lookup therefore falls back to the default
            // and is tried again for the next report.
            string tital = waste ? PrintTital.waster : PrintTital.delivery;
            if (string.IsNullOrEmpty(tital))
            {
                ReturnBaseModel model = DbBLL.PrintTital(UserLoginModel.PRODUCT_STORE_ID, waste ? PrintTitalType.waster : PrintTitalType.delivery, ref tital);
                if (!model.flag.Equals("S") || string.IsNullOrEmpty(tital))
                {
                    return waste ? "废料单" : "配送出库";
                }
                if (waste)
                {
                    PrintTital.waster = tital;
                }
                else
                {
                    PrintTital.delivery = tital;
                }
            }
            return tital;
        }

        private string[] DeliveryValues(DeliveryHeaderPModel h, string carrierMode, string carrierPlan, string psMode)
        {
            return new string[] { h.PRODUCT_STORE_ID_TO + "-" + h.STORE_NAME_TO, h.DELIVERY_COMPANY_NAME, h.PRODUCT_STORE_ID + "-" + h.STORE_NAME,
                h.USER_ID + "-" + h.NAME, h.DOC_ID, h.CREATED_STAMP.HasValue ? h.CREATED_STAMP.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                h.POSTING_DATE.HasValue ? h.POSTING_DATE.Value.ToString("yyyy-MM-dd") : "", h.SCALE_ID, h.CARRIER_COMPANY_NAME,
                carrierMode, carrierPlan, psMode };
        }

        /// <summary>
        /// Groups the items as DeliveryReportPrint80 does: first those in no listed box, then each box
        /// by BOX_ID with its items by LINE_NO; the box line is hidden when there are no boxes.
        /// </summary>
        private void ShowData(string tital, string[] texts, List<DeliveryItemPModel> items, List<DeliveryBModel> boxItems)
        {
            // The texts array must not be longer than values, which has one label per caption of
            // this layout.
            this.lblTital.Text = tital;
            for (int i = 0; i < texts.Length; i++)
            {
                this.values[i].Text = texts[i];
            }
            // Null becomes an empty list so the grouping below still works, and the boxes are
            // sorted by BOX_ID.
            boxItems = (boxItems ?? new List<DeliveryBModel>()).OrderBy(p => p.BOX_ID).ToList();
            List<DeliveryProductBoxModel> boxList = new List<DeliveryProductBoxModel>();
            // Loose items are those whose BOX_ID matches no listed box. For example, with items in
            // boxes A and B plus some with no box, and only box A listed, the first group holds
            // the B items and the unboxed ones, and box A comes next.
            List<DeliveryItemPModel> loose = items.Where(p => !boxItems.Any(b => b.BOX_ID == p.BOX_ID)).ToList();
            if (loose.Count > 0)
            {
                boxList.Add(new DeliveryProductBoxModel { proList = loose });
            }
            foreach (DeliveryBModel box in boxItems)
            {
                // Each box becomes one group with its items ordered by LINE_NO. A box with no
                // items still gets a group.
                boxList.Add(new DeliveryProductBoxModel { dbm = box, proList = items.Where(p => p.BOX_ID == box.BOX_ID).OrderBy(p => p.LINE_NO).ToList() });
            }
            // Each group is one pass of the Detail band. DetailReport, whose DataMember is
            // proList, repeats DetailProduct for that group's items.
            base.DataSource = boxList;
            // With no boxes the box line is hidden and takes no height, so only the item rows
            // print.
            if (boxItems.Count == 0)
            {
                this.Detail.HeightF = 0f;
                this.Detail.Visible = false;
            }
        }
    }
}
