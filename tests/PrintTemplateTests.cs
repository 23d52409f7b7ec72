/*
 * Runs the online delivery note template in PrintTemplate.dll with the printer settings taken from
 * pos.ini. It then counts the PNG pages written to a fresh folder. Paper "80" must give pages
 * named after the note printer, and paper "0" must give none.
 */
using PosCommons.Moudule.DLL;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    public class PrintTemplateTests
    {
        static List<string> PrintOnLineNote(string paper)
        {
            RunFolder.SetIni("System", "PSprintStyle", paper);
            RunFolder.SetIni("System", "PSprintName", "NotePrinter");
            // Clears the static template field, so a template left by an earlier call does not
            // carry over into this run.
            PosCommons.CommonMethod.TemplatePrint.template = null;
            // A new folder on each call keeps pages from the first print out of the count for the
            // second; the "N" format gives 32 hex digits with no hyphens.
            string dir = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DX_PRINT_DIR", dir);
            var headers = new List<DeliveryHeaderPModel> { new DeliveryHeaderPModel { DOC_ID = "PS0001", STORE_NAME = "示例门店", PRODUCT_STORE_ID = "1101", POSTING_DATE = DateTime.Today } };
            var items = new List<DeliveryItemPModel> { new DeliveryItemPModel { DOC_ID = "PS0001", LINE_NO = 1, PRODUCT_ID = "P001", QUANTITY = 2.5m } };
            var boxes = new List<DeliveryBModel>();
            object result;
            DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items, boxes }, out result);
            Assert.Equal(true, result);
            // A folder that was never created means nothing was printed and gives an empty list.
            return Directory.Exists(dir) ? new List<string>(Directory.GetFiles(dir, "*.png")) : new List<string>();
        }

        [Fact]
        public void OnLineNotePrintsPagesOnTheNotePrinterAndNothingForNoPaper()
        {
            var pages = PrintOnLineNote("80");
            Assert.NotEmpty(pages);
            // Every page file name must begin with the printer name written to PSprintName.
            Assert.All(pages, p => Assert.StartsWith("NotePrinter", Path.GetFileName(p)));
            Assert.Empty(PrintOnLineNote("0"));
        }
    }
}
