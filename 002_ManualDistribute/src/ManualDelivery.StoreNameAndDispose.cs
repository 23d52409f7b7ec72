/*
 * Covers category paging, store-name printing, a product's packed-weight lookup and disposal for
 * the delivery form. The category down button advances currentCategoryPage and refills the
 * cbuttons from categoryList. Printing starts printStoreName on a new thread, which calls
 * PrintTemplate.dll through DllInvoke with scaleId and store fields from psm.
 * getProductShipmentBoxType stores its outcome in the quantityStr and psConver fields.
 */
using MES.WMS.Common;
namespace ManualDistribute
{
    using ManualDistribute.BLL;
    using NLog;
    using PosCommons;
    using PosCommons.UI;
    using PrintTemplate;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    public partial class ManualDelivery : PosCommons.Moudule.BaseForm
    {
        /// <summary>
        /// Moves the category buttons one page forward. The page count is categoryList.Count
        /// divided by cbuttons.Count, rounded up, while the slice offset uses a fixed 4 per page.
        /// Example with 10 categories and 4 buttons: there are 3 pages. Going from page 2 to page 3
        /// reaches the last page, so buttons 0 and 1 get categories 8 and 9 and buttons 2 and 3 are
        /// blanked.
        /// </summary>
        private void btnCategoryDown_Click(object sender, EventArgs e)
        {
            this.btnCategoryUp.Enabled = true;
            int num = (int) Math.Ceiling((double) (((double) this.categoryList.Count) / ((double) this.cbuttons.Count)));
            if (this.currentCategoryPage < num)
            {
                this.currentCategoryPage++;
                if (this.currentCategoryPage < num)
                {
                    for (int i = 0; i < this.cbuttons.Count; i++)
                    {
                        this.cbuttons[i].Text = this.categoryList[i + ((this.currentCategoryPage - 1) * 4)].FX_NAME;
                        this.cbuttons[i].Tag = this.categoryList[i + ((this.currentCategoryPage - 1) * 4)].FX_CODE;
                    }
                }
                else
                {
                    this.btnCategoryDown.Enabled = false;
                    for (int j = 0; j < this.cbuttons.Count; j++)
                    {
                        if (j < (this.categoryList.Count - (4 * (this.currentCategoryPage - 1))))
                        {
                            this.cbuttons[j].Text = this.categoryList[j + ((this.currentCategoryPage - 1) * 4)].FX_NAME;
                            this.cbuttons[j].Tag = this.categoryList[j + ((this.currentCategoryPage - 1) * 4)].FX_CODE;
                        }
                        else
                        {
                            // Only Text is cleared; Tag keeps the code from the page shown before.
                            this.cbuttons[j].Text = "";
                        }
                    }
                }
            }
            else
            {
                // Already on or past the last page, so only the down button is disabled.
                this.btnCategoryDown.Enabled = false;
            }
        }

        /// <summary>
        /// Printing runs on its own thread, so the click returns at once. This catch sees only
        /// failures to start the thread, because printStoreName handles its own errors.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                new Thread(new ParameterizedThreadStart(this.printStoreName)).Start();
            }
            catch (Exception exception)
            {
                this.logger.Debug("打印店名失败！" + exception.Message);
            }
        }

        private void printStoreName(object obje)
        {
            try
            {
                object obj2;
                // DllInvoke calls PrintStoreName by name in PrintTemplate.dll with the scale id,
                // store name, geo name and brand; the result comes back boxed in obj2.
                PosCommons.Moudule.DLL.DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "PrintStoreName", new object[] { this.scaleId, this.psm.STORE_NAME, this.psm.GEO_NAME, this.psm.BRAND_NAME }, out obj2);
                // A null result counts as no failure; only an explicit false shows the message.
                if ((obj2 != null) && !((bool) obj2))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("打印失败.", 3);
                }
            }
            catch (Exception exception)
            {
                this.logger.Debug("打印店名失败！" + exception.Message);
                PosCommons.UI.MessageUtil.ShowMessageBox("打印失败.", 3);
            }
        }
        /// <summary>
        /// Looks up packed net weight settings for productId in the logged-in store and sets
        /// quantityStr and psConver. A non-success flag resets them to 0 and "N". A success with an
        /// empty or null list leaves both unchanged.
        /// </summary>
        public void getProductShipmentBoxType(string productId)
        {
            System.Collections.Generic.List<PosCommons.Model.DistributeModel.FactoryPackedNetWeight> list = new System.Collections.Generic.List<PosCommons.Model.DistributeModel.FactoryPackedNetWeight>();
            PosCommons.Model.ReturnBaseModel productShipmentBoxType = DbBLL.getProductShipmentBoxType(productId, PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID, ref list);
            if (productShipmentBoxType.flag == "S")
            {
                if ((list != null) && (list.Count > 0))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Every loop pass reads list[0], so the outcome comes from the first entry
                        // alone. Example: PACKED_NET_WEGIHT 2.5 with IS_SCALE_SORT "Y" gives
                        // quantityStr 2.5 and psConver "Y". A weight of 0, or a value without "Y",
                        // gives 0 and "N".
                        if (list[0].IS_SCALE_SORT != null)
                        {
                            if ((list[0].PACKED_NET_WEGIHT > 0M) && list[0].IS_SCALE_SORT.Contains("Y"))
                            {
                                this.quantityStr = list[0].PACKED_NET_WEGIHT;
                                this.psConver = list[0].IS_SCALE_SORT;
                            }
                            else
                            {
                                this.quantityStr = 0M;
                                this.psConver = "N";
                            }
                        }
                        else
                        {
                            this.quantityStr = 0M;
                            this.psConver = "N";
                        }
                    }
                }
            }
            else
            {
                this.quantityStr = 0M;
                this.psConver = "N";
            }
        }

        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
