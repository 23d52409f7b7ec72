// Stand-in for DevExpress ReportPrintTool (DevExpress.XtraReports.UI) and for the printer itself:
// Print() hands the report's pages to a System.Drawing.Printing PrintController that renders each
// page to a PNG file instead of a device. Folder: env var DX_PRINT_DIR, default ./printout under the
// current directory. File name: <printer name or "default">_<job number>_p<page>.png.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class ReportPrintTool
    {
        public ReportPrintTool(XtraReport report)
        {
            Report = report;
        }

        public XtraReport Report { get; }
        public PrintingSystem PrintingSystem { get; } = new PrintingSystem();

        /// <summary>Prints silently on the report's PrinterName (empty: the default printer).</summary>
        public void Print()
        {
            if (Report.Pages == null)
            {
                Report.CreateDocument(false);
            }
            // Mono's PrintDocument.Print() insists on an installed CUPS printer, so the pages are
            // driven through the controller the way PrintDocument.Print() drives it.
            PrintDocument document = new PrintDocument { DocumentName = Report.Name };
            PngPrintController printer = new PngPrintController(Report.PrinterName);
            document.PrintController = printer;
            Rectangle bounds = new Rectangle(0, 0, (int)Math.Round(Report.PageWidth * 100f / Report.Dpi), (int)Math.Round(Report.PageHeight * 100f / Report.Dpi));
            printer.OnStartPrint(document, new PrintEventArgs());
            for (int i = 0; i < Report.Pages.Count; i++)
            {
                Graphics graphics = printer.OnStartPage(document, new PrintPageEventArgs(null, bounds, bounds, null));
                ReportDocument.DrawPage(Report, graphics, i);
                printer.OnEndPage(document, new PrintPageEventArgs(graphics, bounds, bounds, null));
            }
            printer.OnEndPrint(document, new PrintEventArgs());
        }
    }

    /// <summary>The stand-in printer: one PNG per page at 200 dpi, named after the printer.</summary>
    internal class PngPrintController : PrintController
    {
        internal const float Dpi = 200f;
        private readonly string folder;
        private readonly string printer;
        private int job;
        private int page;
        private Bitmap bitmap;

        public PngPrintController(string printerName)
        {
            folder = Environment.GetEnvironmentVariable("DX_PRINT_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.CurrentDirectory, "printout");
            }
            printer = string.IsNullOrEmpty(printerName) ? "default" : printerName;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                printer = printer.Replace(c, '-');
            }
            printer = printer.Replace('\\', '-').Replace('_', '-');
        }

        public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
        {
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(folder, "*.png"))
            {
                Match match = Regex.Match(Path.GetFileName(file), @"_(\d+)_p\d+\.png$");
                if (match.Success)
                {
                    job = Math.Max(job, int.Parse(match.Groups[1].Value));
                }
            }
            job++;
            page = 0;
        }

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            bitmap = new Bitmap((int)Math.Ceiling(e.PageBounds.Width * Dpi / 100f), (int)Math.Ceiling(e.PageBounds.Height * Dpi / 100f));
            bitmap.SetResolution(Dpi, Dpi);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            return graphics;
        }

        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
        {
            e.Graphics.Dispose();
            page++;
            bitmap.Save(Path.Combine(folder, printer + "_" + job.ToString("D4") + "_p" + page + ".png"), ImageFormat.Png);
            bitmap.Dispose();
        }
    }
}
