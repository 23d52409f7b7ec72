/*
 * Toggles fixed tare on the delivery scale, pages the category buttons and prints the store name.
 * Fixed-tare state is shared with the cancel-order handler through BoxWeight.tare_weight, tWeight,
 * the button text "固定去皮" and the tare labels. The button text alone decides whether a click turns
 * fixed tare on or off. Category paging rewrites the Text and Tag of the cbuttons list from
 * categoryList, tracked by currentCategoryPage. Printing runs on a separate thread that calls a
 * template method in PrintTemplate.dll through DllInvoke.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.Moudule.DLL;
using PosCommons.UI;
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.APIServiceReference;
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NLog;

namespace ManualDistribute
{
    public partial class OnLineManualDelivery : BaseForm
    {
        /// <summary>
        /// "SG" scales always take the tare from UserLoginModel.WEIGHT, send it with send_tare and
        /// switch the labels without checking the scale. Other scales first refuse if the scale
        /// already reports net weighing. They reuse a non-zero BoxWeight.tare_weight, or otherwise
        /// load it from WEIGHT, and require TareScale to return true. They flip the labels only if
        /// the scale then reports NetWeighing.
        /// </summary>
        private void btnFixedTare_Click(object sender, EventArgs e)
        {
            try
            {
                bool BlFlag = false;
                //是否是天平
                if (AttratiItem.scaleType == "SG")
                {
                    //SG处理
                    if (this.btnFixedTare.Text.Equals("固定去皮"))   //固定去皮
                    {
                        // With carry box checked and rows present, fixed tare is refused when any
                        // row has a null or zero BOX_ID.
                        if (cbCarryBox.Checked == true)
                        {
                            if(gvData.RowCount > 0)
                            {
                                int count = dimList.Count(p => p.BOX_ID == null || p.BOX_ID == 0);
                                if(count > 0)
                                {
                                    MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                    return;
                                }
                            }
                        }
                        //记录皮重
                        if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT <= 0)
                        {
                            MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                            return;
                        }
                        BoxWeight.tare_weight = (decimal)UserLoginModel.WEIGHT;
                        send_tare(BoxWeight.tare_weight.ToString());
                        tWeight = BoxWeight.tare_weight;
                        lblTaraW.Text = Convert.ToDecimal(tWeight).ToString();
                        this.btnFixedTare.Text = "取消固定去皮";
                        this.lblTare.Text = "固定去皮";
                        this.lblTare.ForeColor = Color.Red;
                        this.label3.Text = "固定去皮:";
                        this.label3.ForeColor = Color.Red;


                    }
                    else   //取消去皮
                    {
                        // Turning fixed tare off on an "SG" scale resets tWeight and the labels
                        // whatever send_zero returns.
                        int ret = send_zero();
                        tWeight = 0;
                        lblTaraW.Text = "0.000";
                        this.btnFixedTare.Text = "固定去皮";
                        this.lblTare.Text = "皮重";
                        this.lblTare.ForeColor = Color.Black;
                        this.label3.Text = "皮量(KG):";
                        this.label3.ForeColor = SystemColors.HotTrack;
                        if(onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                        }
                        
                    }
                }
                else
                {
                    if (this.btnFixedTare.Text.Equals("固定去皮"))   //固定去皮
                    {
                        if (sHelper == null || sHelper.m_Client == null || sHelper.m_Client.IsConnected == false
                            || sHelper.m_Client.Terminal == null || sHelper.m_Client.Terminal.CurrentScale == null)
                            return;

                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode ==
                            enumScaleWeighingMode.NetWeighing) //已去皮
                        {
                            MessageUtil.ShowMessageBox("已去皮,不能固定去皮.", "提示信息");
                            return;
                        }

                        if (cbCarryBox.Checked == true)
                        {
                            if(gvData.RowCount > 0)
                            {
                                int count = dimList.Count(p => p.BOX_ID == null || p.BOX_ID == 0);

                                if(count > 0)
                                {
                                    MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                    return;
                                }
                            }
                        }
                        //记录皮重
                        if (BoxWeight.tare_weight == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.tare_weight = (decimal)UserLoginModel.WEIGHT;
                            if (sHelper == null || sHelper.m_Client == null || sHelper.m_Client.IsConnected == false
                    || sHelper.m_Client.Terminal == null || sHelper.m_Client.Terminal.CurrentScale == null)
                                return;
                            BlFlag = sHelper.TareScale(Convert.ToDouble(BoxWeight.tare_weight));
                            if (BlFlag == false) return;
                        }
                        else
                        {
                            if (sHelper == null || sHelper.m_Client == null || sHelper.m_Client.IsConnected == false
                                || sHelper.m_Client.Terminal == null || sHelper.m_Client.Terminal.CurrentScale == null)
                                return;
                            BlFlag = sHelper.TareScale(Convert.ToDouble(BoxWeight.tare_weight));
                            if (BlFlag == false) return;

                        }

                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() ==
                              enumScaleWeighingMode.NetWeighing) //已去皮
                        {
                            tWeight = BoxWeight.tare_weight;
                            this.btnFixedTare.Text = "取消固定去皮";
                            this.lblTare.Text = "固定去皮"; this.lblTare.ForeColor = Color.Red;
                            this.label3.Text = "固定去皮:"; this.label3.ForeColor = Color.Red;
                        }
                    }
                    else   //取消去皮
                    {
                        if (sHelper == null || sHelper.m_Client == null || sHelper.m_Client.IsConnected == false
                        || sHelper.m_Client.Terminal == null || sHelper.m_Client.Terminal.CurrentScale == null)
                            return;
                        // tWeight is cleared at once, but the button and labels return to the
                        // unset state only if the scale then reports gross weighing. Otherwise the
                        // button keeps its cancel text.
                        sHelper.ClearScale();
                        tWeight = 0;

                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() ==
                            enumScaleWeighingMode.GrossWeighing) //非去皮
                        {
                            tWeight = 0;
                            this.btnFixedTare.Text = "固定去皮";
                            this.lblTare.Text = "皮重";
                            this.lblTare.ForeColor = Color.Black;
                            this.label3.Text = "皮量(KG):"; this.label3.ForeColor = SystemColors.HotTrack;
                            if(onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ShowPorductPanl(null);
                            }
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message);
            }
           
        }

        /// <summary>
        /// Pages is computed but not read further. Page offsets use a fixed 4 entries per page, so
        /// page 2 starts at categoryList[4]. Earlier pages are always full, so moving up fills
        /// every button without a bounds check, and the up button is disabled on reaching page 1.
        /// </summary>
        private void btnCategoryUp_Click(object sender, EventArgs e)
        {
            this.btnCategoryDown.Enabled = true;
            if (categoryList == null)
                return;
            int Pages = (int)(Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count)));
            if (currentCategoryPage > 1)
            {
                currentCategoryPage -= 1;

                for (int i = 0; i < cbuttons.Count; i++)
                {
                    cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                    cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                }

                if (currentCategoryPage == 1)
                {
                    btnCategoryUp.Enabled = false;
                }
            }
            else
            {
                btnCategoryUp.Enabled = false;
            }
        }

        /// <summary>
        /// Pages is the category count divided by the button count, rounded up. With 10 categories
        /// and 4 buttons that gives 3 pages. A page before the last fills every button. The last
        /// page fills only i &lt; count - 4*(page-1), which is 10 - 8 = 2 buttons, blanks the
        /// remaining texts while keeping their Tags, and disables the down button.
        /// </summary>
        private void btnCategoryDown_Click(object sender, EventArgs e)
        {
            btnCategoryUp.Enabled = true;
            if (categoryList == null)
                return;
            int Pages = (int)(Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count)));
            if (currentCategoryPage < Pages)
            {
                currentCategoryPage += 1;
                if (currentCategoryPage < Pages)
                {
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                        cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                    }
                }
                else
                {
                    this.btnCategoryDown.Enabled = false;
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        if (i < categoryList.Count - 4 * (currentCategoryPage - 1))
                        {
                            cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                            cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                        }
                        else
                        {
                            cbuttons[i].Text = "";
                        }
                    }
                }

            }
            else
            {
                this.btnCategoryDown.Enabled = false;
            }
        }
        /// <summary>
        /// Printing runs on a new thread so the form stays responsive. This catch only covers
        /// creating and starting the thread, and printStoreName handles its own errors.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                Thread t = new Thread(new ParameterizedThreadStart(printStoreName));
                t.Start();
            }
            catch (Exception ex)
            {
                logger.Debug("手动在线打印店名失败！" + ex.Message);
            }
        }

        /// <summary>
        /// Runs the "OnLinePrintStoreName" template with the scale id, "StoreId-DanStoreName",
        /// GeoName and BrandName. A false return or any exception shows "打印失败.", and a null return
        /// shows nothing.
        /// </summary>
        private void printStoreName(object obje)
        {
            try
            {
                object ret = null;
                string scaleIdStr = scaleId;
                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintStoreName", new object[] { scaleIdStr, StoreId + "-" + DanStoreName, GeoName, BrandName }, out ret);
                if (ret != null)
                {
                    if ((bool)ret == false)
                    {
                        MessageUtil.ShowMessageBox("打印失败.", 3);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Debug("手动在线打印店名失败！" + ex.Message);
                MessageUtil.ShowMessageBox("打印失败.", 3);
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets BaseForm
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
