// Stand-in for the DevExpress XtraReports document builder: lays an XtraReport's bands out into
// pages (margins, page header/footer, a detail band per data row, detail reports per master row,
// group footers after the rows), fills bound texts and summaries, and draws a page on a Graphics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>One text box of a laid-out page, in report units from the page's top left corner.</summary>
    internal class PageItem
    {
        public RectangleF Bounds;
        public string Text;
        public Font Font;
        public TextAlignment TextAlignment;
        public BorderSide Borders;
        public PaddingInfo Padding;
        public string PageInfoFormat;
    }

    internal class ReportPage
    {
        public readonly List<PageItem> Items = new List<PageItem>();
    }

    internal class ReportDocument
    {
        private class SummaryState
        {
            public XRSummary Summary;
            public string Scope;
            public string BindLevel;
            public string BindRest;
            public decimal Sum;
            public int Count;

            public object Value
            {
                get { return Summary.Func == SummaryFunc.Sum || Summary.Func == SummaryFunc.RunningSum ? (object)Sum : Count; }
            }
        }

        private readonly XtraReport report;
        private readonly List<ReportPage> pages = new List<ReportPage>();
        private readonly List<string> levels = new List<string>();
        private readonly Dictionary<XRLabel, SummaryState> summaries = new Dictionary<XRLabel, SummaryState>();
        private readonly Dictionary<string, object> rows = new Dictionary<string, object>();
        private ReportPage page;
        private float y;
        private float bodyTop;
        private float footerTop;
        private readonly Bitmap measureImage = new Bitmap(1, 1);
        private readonly Graphics measure;

        public ReportDocument(XtraReport report)
        {
            this.report = report;
            measure = Graphics.FromImage(measureImage);
            measure.PageUnit = GraphicsUnit.Pixel;
        }

        public List<ReportPage> Build()
        {
            CollectLevels(report, "");
            CollectSummaries(report, "");
            NewPage();
            PrintRows(report, "", ReadRows(report.DataSource, report.DataMember));
            EndPage();
            measure.Dispose();
            measureImage.Dispose();
            return pages;
        }

        private static string Join(string path, string member)
        {
            return string.IsNullOrEmpty(path) ? member ?? "" : path + "." + member;
        }

        private void CollectLevels(XtraReportBase owner, string path)
        {
            levels.Add(path);
            foreach (DetailReportBand detail in owner.Bands.OfType<DetailReportBand>())
            {
                CollectLevels(detail, Join(path, detail.DataMember));
            }
        }

        private void CollectSummaries(XtraReportBase owner, string path)
        {
            foreach (Band band in owner.Bands)
            {
                if (band is DetailReportBand detail)
                {
                    CollectSummaries(detail, Join(path, detail.DataMember));
                    continue;
                }
                foreach (XRLabel label in AllControls(band.Controls).OfType<XRLabel>())
                {
                    if (label.Summary == null || label.Summary.Running == SummaryRunning.None)
                    {
                        continue;
                    }
                    SummaryState state = new SummaryState { Summary = label.Summary, Scope = path, BindLevel = path };
                    XRBinding binding = label.TextBinding;
                    if (binding != null)
                    {
                        state.BindLevel = LevelOf(binding.DataMember, out state.BindRest);
                    }
                    summaries[label] = state;
                }
            }
        }

        private static IEnumerable<XRControl> AllControls(IEnumerable<XRControl> controls)
        {
            foreach (XRControl control in controls)
            {
                yield return control;
                if (control is XRTable table)
                {
                    foreach (XRTableRow row in table.Rows)
                    {
                        foreach (XRTableCell cell in row.Cells)
                        {
                            yield return cell;
                        }
                    }
                }
            }
        }

        /// <summary>The deepest data level that prefixes member, and the rest of the member path.</summary>
        private string LevelOf(string member, out string rest)
        {
            string best = "";
            foreach (string level in levels)
            {
                if (level.Length > best.Length && member.StartsWith(level + "."))
                {
                    best = level;
                }
            }
            rest = best.Length == 0 ? member : member.Substring(best.Length + 1);
            return best;
        }

        private void PrintRows(XtraReportBase owner, string path, List<object> data)
        {
            foreach (SummaryState state in summaries.Values.Where(s => s.Scope == path))
            {
                state.Sum = 0;
                state.Count = 0;
            }
            DetailBand detail = owner.Bands.OfType<DetailBand>().FirstOrDefault();
            List<DetailReportBand> details = owner.Bands.OfType<DetailReportBand>().OrderBy(b => b.Level).ToList();
            // No data source at all: the detail band prints once.
            foreach (object row in data ?? new List<object> { null })
            {
                rows[path] = row;
                Accumulate(path);
                if (detail != null)
                {
                    PlaceBand(detail);
                }
                foreach (DetailReportBand detailReport in details)
                {
                    PrintRows(detailReport, Join(path, detailReport.DataMember), DetailRows(detailReport, row));
                }
            }
            foreach (GroupFooterBand footer in owner.Bands.OfType<GroupFooterBand>())
            {
                PlaceBand(footer);
            }
        }

        private void Accumulate(string path)
        {
            foreach (SummaryState state in summaries.Values.Where(s => s.BindLevel == path))
            {
                object value = state.BindRest == null ? null : Eval(rows[path], state.BindRest, out bool found);
                switch (state.Summary.Func)
                {
                    case SummaryFunc.RecordNumber:
                        state.Count++;
                        break;
                    case SummaryFunc.Count:
                        if (value != null || !state.Summary.IgnoreNullValues)
                        {
                            state.Count++;
                        }
                        break;
                    default:
                        if (value != null)
                        {
                            state.Sum += Convert.ToDecimal(value);
                            state.Count++;
                        }
                        break;
                }
            }
        }

        private List<object> DetailRows(DetailReportBand detail, object parentRow)
        {
            if (parentRow != null && !string.IsNullOrEmpty(detail.DataMember))
            {
                object value = Eval(parentRow, detail.DataMember, out bool found);
                if (found)
                {
                    return value is IEnumerable list ? list.Cast<object>().ToList() : new List<object>();
                }
            }
            return ReadRows(detail.DataSource, detail.DataMember) ?? new List<object>();
        }

        /// <summary>Rows of a data source: a list, a DataTable, a DataSet table, or one object.</summary>
        private static List<object> ReadRows(object source, string member)
        {
            if (source == null)
            {
                return null;
            }
            if (source is DataSet dataSet)
            {
                if (dataSet.Tables.Count == 0)
                {
                    return new List<object>();
                }
                source = string.IsNullOrEmpty(member) ? dataSet.Tables[0] : dataSet.Tables[member.Split('.')[0]];
            }
            else if (!(source is IEnumerable) && !(source is IListSource) && !string.IsNullOrEmpty(member))
            {
                source = Eval(source, member, out bool found);
            }
            if (source is IListSource listSource)
            {
                source = listSource.GetList();
            }
            if (source is IEnumerable items && !(source is string))
            {
                return items.Cast<object>().ToList();
            }
            return new List<object> { source };
        }

        /// <summary>Reads a dotted property path from an object or DataRowView; found is false if a name is unknown.</summary>
        private static object Eval(object item, string path, out bool found)
        {
            found = true;
            foreach (string name in path.Split('.'))
            {
                if (item == null || item is DBNull)
                {
                    return null;
                }
                PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(name, true);
                if (property == null)
                {
                    found = false;
                    return null;
                }
                item = property.GetValue(item);
            }
            return item is DBNull ? null : item;
        }

        private void NewPage()
        {
            page = new ReportPage();
            pages.Add(page);
            float pageBottom = report.PageHeight - report.Margins.Bottom;
            foreach (TopMarginBand band in report.Bands.OfType<TopMarginBand>())
            {
                Render(band, 0f);
            }
            foreach (BottomMarginBand band in report.Bands.OfType<BottomMarginBand>())
            {
                Render(band, pageBottom);
            }
            y = report.Margins.Top;
            foreach (PageHeaderBand band in report.Bands.OfType<PageHeaderBand>().Where(b => b.Visible))
            {
                y += Render(band, y);
            }
            bodyTop = y;
            footerTop = pageBottom;
            foreach (PageFooterBand band in report.Bands.OfType<PageFooterBand>().Where(b => b.Visible))
            {
                footerTop -= Layout(band, new List<PageItem>());
            }
        }

        private void EndPage()
        {
            float top = footerTop;
            foreach (PageFooterBand band in report.Bands.OfType<PageFooterBand>().Where(b => b.Visible))
            {
                top += Render(band, top);
            }
        }

        /// <summary>Puts a band below the last one, on a new page when it does not fit.</summary>
        private void PlaceBand(Band band)
        {
            if (!band.Visible)
            {
                return;
            }
            List<PageItem> items = new List<PageItem>();
            float height = Layout(band, items);
            if (y + height > footerTop && y > bodyTop)
            {
                EndPage();
                NewPage();
            }
            AddItems(items, y);
            y += height;
        }

        private float Render(Band band, float top)
        {
            List<PageItem> items = new List<PageItem>();
            float height = Layout(band, items);
            AddItems(items, top);
            return height;
        }

        private void AddItems(List<PageItem> items, float top)
        {
            foreach (PageItem item in items)
            {
                item.Bounds.Offset(report.Margins.Left, top);
                page.Items.Add(item);
            }
        }

        /// <summary>
        /// Lays a band's controls out from its top left corner into items. A label or table row
        /// whose text needs more room grows, and the controls below it move down; returns the
        /// band's height.
        /// </summary>
        private float Layout(Band band, List<PageItem> items)
        {
            float height = band.HeightF;
            List<float[]> placed = new List<float[]>();
            foreach (XRControl control in band.Controls.Where(c => c.Visible).OrderBy(c => c.LocationFloat.Y))
            {
                float top = control.LocationFloat.Y;
                float shift = placed.Where(p => p[0] <= top + 0.5f).Select(p => p[1]).DefaultIfEmpty(0f).Max();
                RectangleF bounds = new RectangleF(control.LocationFloat.X, top + shift, control.SizeF.Width, control.SizeF.Height);
                float grown = control is XRTable table ? LayoutTable(table, bounds, items) : AddItem(control, bounds, items);
                placed.Add(new float[] { top + control.SizeF.Height, shift + grown });
                if (shift + grown > 0f)
                {
                    height = Math.Max(height, bounds.Bottom + grown);
                }
            }
            return height;
        }

        private float LayoutTable(XRTable table, RectangleF bounds, List<PageItem> items)
        {
            double rowWeights = table.Rows.Sum(r => r.Weight);
            float rowTop = bounds.Top;
            foreach (XRTableRow row in table.Rows)
            {
                float rowHeight = (float)(bounds.Height * row.Weight / rowWeights);
                double cellWeights = row.Cells.Sum(c => c.Weight);
                float cellLeft = bounds.Left;
                List<PageItem> cells = new List<PageItem>();
                float grown = 0f;
                foreach (XRTableCell cell in row.Cells)
                {
                    float cellWidth = (float)(bounds.Width * cell.Weight / cellWeights);
                    grown = Math.Max(grown, AddItem(cell, new RectangleF(cellLeft, rowTop, cellWidth, rowHeight), cells));
                    cellLeft += cellWidth;
                }
                foreach (PageItem cell in cells)
                {
                    cell.Bounds.Height = rowHeight + grown;
                }
                items.AddRange(cells);
                rowTop += rowHeight + grown;
            }
            return rowTop - bounds.Bottom;
        }

        /// <summary>Adds the control's item; returns how much taller its text needs it to be.</summary>
        private float AddItem(XRControl control, RectangleF bounds, List<PageItem> items)
        {
            PageItem item = new PageItem
            {
                Bounds = bounds,
                Font = control.Font,
                TextAlignment = control.TextAlignment,
                Borders = control.Borders,
                Padding = control.Padding,
                PageInfoFormat = (control as XRPageInfo)?.Format,
                Text = TextOf(control)
            };
            items.Add(item);
            // Here every label with text grows to fit its wrapped lines, and none shrinks, with no
            // setting to change that. In XtraReports, CanGrow, CanShrink and WordWrap decide this.
            if (!(control is XRLabel) || string.IsNullOrEmpty(item.Text))
            {
                return 0f;
            }
            // Measured in pixels of the printer, so that the lines wrap as they will be drawn.
            float scale = PngPrintController.Dpi / report.Dpi;
            float padX = (item.Padding.Left + item.Padding.Right) * PngPrintController.Dpi / item.Padding.Dpi;
            float padY = (item.Padding.Top + item.Padding.Bottom) * PngPrintController.Dpi / item.Padding.Dpi;
            using (Font font = new Font(item.Font.FontFamily, item.Font.SizeInPoints * PngPrintController.Dpi / 72f, item.Font.Style, GraphicsUnit.Pixel))
            {
                SizeF size = measure.MeasureString(item.Text, font, (int)Math.Max(1f, bounds.Width * scale - padX - 1f));
                float grown = (size.Height + padY) / scale - bounds.Height;
                if (grown <= 0f)
                {
                    return 0f;
                }
                item.Bounds.Height += grown;
                return grown;
            }
        }

        private string TextOf(XRControl control)
        {
            XRBinding binding = control.TextBinding;
            if (control is XRLabel label && summaries.TryGetValue(label, out SummaryState state))
            {
                return Format(state.Summary.FormatString ?? binding?.FormatString, state.Value);
            }
            if (binding == null)
            {
                return control.Text;
            }
            // The binding's own DataSource is never read here. The value comes from the current
            // row of the deepest level the member starts with. XtraReports reads a binding from
            // its own DataSource when one is given.
            string level = LevelOf(binding.DataMember, out string rest);
            object row;
            rows.TryGetValue(level, out row);
            return Format(binding.FormatString, Eval(row, rest, out bool found));
        }

        private static string Format(string format, object value)
        {
            if (value == null)
            {
                return "";
            }
            return string.IsNullOrEmpty(format) ? Convert.ToString(value) : string.Format(format, value);
        }

        /// <summary>Draws one page on g (any page unit); the page's top left corner is at g's origin.</summary>
        internal static void DrawPage(XtraReport report, Graphics g, int index)
        {
            g.PageUnit = GraphicsUnit.Pixel;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            float sx = g.DpiX / report.Dpi;
            float sy = g.DpiY / report.Dpi;
            // Borders are drawn in black at a fixed width here. XtraReports draws them with the
            // control's BorderColor and BorderWidth.
            using (Pen pen = new Pen(Color.Black, Math.Max(1f, g.DpiX / 200f)))
            {
                foreach (PageItem item in report.Pages[index].Items)
                {
                    RectangleF r = new RectangleF(item.Bounds.X * sx, item.Bounds.Y * sy, item.Bounds.Width * sx, item.Bounds.Height * sy);
                    DrawBorders(g, pen, r, item.Borders);
                    string text = item.PageInfoFormat != null ? string.Format(item.PageInfoFormat, index + 1, report.Pages.Count) : item.Text;
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    float px = g.DpiX / item.Padding.Dpi;
                    float py = g.DpiY / item.Padding.Dpi;
                    RectangleF inner = new RectangleF(r.X + item.Padding.Left * px, r.Y + item.Padding.Top * py,
                        r.Width - (item.Padding.Left + item.Padding.Right) * px, r.Height - (item.Padding.Top + item.Padding.Bottom) * py);
                    using (Font font = new Font(item.Font.FontFamily, item.Font.SizeInPoints * g.DpiY / 72f, item.Font.Style, GraphicsUnit.Pixel))
                    using (StringFormat format = new StringFormat())
                    {
                        // Only top versus middle and left versus centre are told apart. So a
                        // bottom alignment is drawn vertically centred and a right alignment
                        // horizontally centred. XtraReports puts such text against that edge.
                        string align = item.TextAlignment.ToString();
                        format.LineAlignment = align.StartsWith("Top") ? StringAlignment.Near : StringAlignment.Center;
                        format.Alignment = align.EndsWith("Left") ? StringAlignment.Near : StringAlignment.Center;
                        g.DrawString(text, font, Brushes.Black, inner, format);
                    }
                }
            }
        }

        private static void DrawBorders(Graphics g, Pen pen, RectangleF r, BorderSide sides)
        {
            if ((sides & BorderSide.Left) != 0) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
            if ((sides & BorderSide.Top) != 0) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
            if ((sides & BorderSide.Right) != 0) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
            if ((sides & BorderSide.Bottom) != 0) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
        }
    }
}
