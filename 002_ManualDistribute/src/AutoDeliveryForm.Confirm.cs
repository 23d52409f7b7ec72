/*
 * Handles the confirm button on the automatic delivery screen. It turns the current product into a
 * DeliveryItemDtlModel appended to dimList; the product is either a plan line (dcModel) or an
 * extra product (pModel). The path depends on two switches. First, scaleType "SG" reads the weight
 * shown on the form, while any other type reads a connected scale terminal through sHelper.
 * Second, an IS_WEIGHT other than "N" requires weighing and a tare lookup through DbBLL.GetDD.
 * After adding a row, the paths rebind the delivery grid, call saveDeliveryCommandItem, reset the
 * fixed-tare controls and scroll the plan grid. Most plan-line paths also set SIGN, which
 * btnComplete_Click checks.
 */
#region Using To Script
using System;
using System.Collections.Generic;
using PosCommons.Moudule;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PosCommons.UI;
using PosCommons.Model;
using ManualDistribute.BLL;
using PosCommons.Model.UserModel;
using PosCommons;
using System.Diagnostics;
using PosCommons.Model.DistributeModel;
using System.Drawing.Imaging;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using System.Data;
using System.Timers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;
using IND880.Advance.APIClient;
#endregion
using DevExpress.XtraGrid.Views.Grid;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Drawing;

namespace ManualDistribute
{
    /// <summary>
    /// 继续配送界面
    /// </summary>
    public partial class AutoDeliveryForm : BaseForm
    {
        #region 确定按钮


        /// <summary>
        /// Every return before dimList.Add leaves dimList unchanged. A missing unit or price, or a
        /// bad delivery count, shows a message, while a zero, negative or unparsable quantity
        /// returns silently. Exceptions from the Convert calls, for example on empty delivery-count
        /// text, reach the catch at the end.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // 发送皮重指令
                // 取货台秤
                #region 取货台是台秤处理
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    //增加判断当前重量如果为0提示不能确定商品
                    if (clblStable.bColor != Color.Red || Convert.ToDecimal(lblProductWeight.Text.Trim()) <= 0)
                    {
                        // Shown unless clblStable.bColor is Red and the weight label is above
                        // zero, the two conditions this message names. The check covers both the
                        // weighed and the unweighed SG paths, and non-numeric label text throws
                        // into the catch.
                        MessageDialog.showDialog("提示消息", MessageDialog.MessageDialogStyle.OnlyOneFuncStyle, "重量必须大于零且必须处于稳定状态");
                        return;
                    }

                    // Weighing is required unless IS_WEIGHT is exactly "N"; null or empty counts
                    // as required. btnComplete_Click uses the same test before its box check.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        // With no model selected the click does nothing. pModel is tested first
                        // below, so when both are set the row is built from pModel.
                        if (dcModel != null || pModel != null)
                        {
                            // dimList is created on the first confirmed row if it does not exist
                            // yet. Every path appends to this one list, and the grid is rebound to
                            // it afterwards.
                            if (this.dimList == null)
                            {
                                this.dimList = new List<DeliveryItemDtlModel>();
                            }
                            // One new row per click, added only after all checks have passed.
                            DeliveryItemDtlModel model = new DeliveryItemDtlModel();
                            if (pModel != null)
                            {
                                // Unit and delivery price are checked before any input is read. A
                                // missing DELIVERY_PRICE stops the row, with a message suggesting
                                // to mark the product out of stock instead.
                                if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    // The checks run in a fixed order (unit, price, quantity,
                                    // delivery count), so each click reports only the first one
                                    // that fails.
                                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }
                                if (!pModel.DELIVERY_PRICE.HasValue)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }
                                decimal inputQuantity = 0;
                                bool flag = false;
                                // WT_kg products take the weight label as the quantity. Other
                                // units take txtQuantity through Convert.ToInt32, so "3" gives 3,
                                // while "1.5" or letters throw into the catch instead of failing
                                // TryParse.
                                if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    // An empty weight label is read as "0", which the check below
                                    // turns into a silent return.
                                    flag = decimal.TryParse(string.IsNullOrEmpty(this.lblProductWeight.Text) ? "0" : this.lblProductWeight.Text, out inputQuantity);
                                }
                                else
                                {
                                    // Because Convert.ToInt32 runs first, TryParse only sees a
                                    // re-formatted integer; for example, "007" becomes "7".
                                    flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToInt32(this.txtQuantity.Text).ToString(), out inputQuantity);
                                }
                                // No message is shown here, so a zero reading or an empty input
                                // simply makes the click have no effect.
                                if (!flag || inputQuantity <= 0)
                                {
                                    return;
                                }
                                // The delivery count must be above 0 and no more than 9999, so 0
                                // and 10000 are refused; non-numeric text throws when converted.
                                if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }


                                // The tare is looked up by GetDD from the gross quantity, the
                                // product, the login store and the selected store's GEO_ID, and is
                                // then subtracted from the quantity.
                                decimal tareKG = 0;//和PDA一样需要减去皮重

                                List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                // sdcModel must be set here because its GEO_ID is read; a null
                                // sdcModel throws into the catch.
                                ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, pModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                // Only the flag "S" is used; with any other flag taredata is
                                // ignored and tareKG stays 0.
                                if (ret.flag == "S")
                                {
                                    if (taredata != null && taredata.Count > 0)
                                    {
                                        // Every pass reads taredata[0], so the tare is the first
                                        // row's TARE, or 0 when that is empty. An empty list
                                        // leaves the quantity unchanged.
                                        for (int i = 0; i < taredata.Count; i++)
                                        {
                                            if (string.IsNullOrEmpty(taredata[0].TARE))
                                            {
                                                tareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                            }
                                            else
                                            {
                                                tareKG = Convert.ToDecimal(taredata[0].TARE.ToString());//关联出重量-商品重量>0时，去皮为计算值
                                            }
                                        }
                                    }

                                }
                                // Example: a label of 5.200 and a TARE of "0.150" give QUANTITY
                                // 5.050 and RETURN_QUANTITY 0.150, while WEIGHT keeps 5.200. For
                                // count units, the same tare is taken off the count.
                                inputQuantity = Convert.ToDecimal(inputQuantity) - tareKG;

                                // RETURN_QUANTITY carries exactly the tare taken from QUANTITY, so
                                // the two add back to the reading: 5.050 + 0.150 = 5.200.
                                model.RETURN_QUANTITY = Convert.ToDecimal(tareKG);//皮重
                                model.QUANTITY = inputQuantity;
                                // MINOR_QUANTITY is copied from the form field minquantity, not
                                // from this click's inputs.
                                model.MINOR_QUANTITY = minquantity;
                                // DELIVERY_QUANTITY is the count from txtDeliveryQuantity, already
                                // checked to be in range.
                                model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                // WEIGHT is converted again from the label text rather than taken
                                // from inputQuantity, so it is the unreduced reading even for
                                // count units.
                                model.WEIGHT = Convert.ToDecimal(this.lblProductWeight.Text);
                                model.PRODUCT_ID = pModel.PRODUCT_ID;
                                // DELIVERY_PRICE was checked above; a null DELIVERY_PRICE_1
                                // becomes 0 through GetValueOrDefault.
                                model.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault());
                                model.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                model.PRODUCT_ID = pModel.PRODUCT_ID;
                                model.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                model.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                // For an extra product, YH_QUANTITY is the plan line's QUANTITY
                                // only if a plan line is also selected; otherwise it is null.
                                model.YH_QUANTITY = dcModel == null ? null : dcModel.QUANTITY;
                                // Adding to dimList only changes the list; the grid shows the row
                                // after the rebind below.
                                this.dimList.Add(model);


                                // Extra products hide the product panel and clear the product
                                // panel on the chosen customer screen. Plan lines below instead
                                // set SIGN and call deliveryData.
                                this.panelProduct.Visible = false;
                                // clearData runs only after every input value has been copied into
                                // the row.
                                clearData();
                                // A subScreen of "1" means customerScreen and any other value
                                // means subCustomerScreen; a null screen is skipped.
                                if (subScreen == "1")
                                {
                                    if (this.customerScreen != null)
                                    {
                                        this.customerScreen.ShowPorductPanl(null);
                                    }
                                }
                                else
                                {
                                    if (this.subCustomerScreen != null)
                                    {
                                        this.subCustomerScreen.ShowPorductPanl(null);
                                    }
                                }

                            }
                            else
                            {
                                if (dcModel != null)
                                {
                                    // Plan lines use SALE_UNIT where extra products use
                                    // PRIMARY_UNIT, and the SALE_UNIT value is copied into the
                                    // row's PRIMARY_UNIT.
                                    if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    if (!dcModel.DELIVERY_PRICE.HasValue)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    decimal inputQuantity = 0;
                                    bool flag = false;
                                    // Same quantity rule as for extra products, keyed on SALE_UNIT
                                    // being WT_kg.
                                    if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                    {
                                        flag = decimal.TryParse(string.IsNullOrEmpty(this.lblProductWeight.Text) ? "0" : this.lblProductWeight.Text, out inputQuantity);
                                    }
                                    else
                                    {
                                        flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToInt32(this.txtQuantity.Text).ToString(), out inputQuantity);
                                    }
                                    if (!flag || inputQuantity <= 0)
                                    {
                                        return;
                                    }
                                    // Same 1–9999 delivery-count rule as for extra products.
                                    if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }

                                    decimal tareKG = 0;//和PDA一样需要减去皮重

                                    List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                    // The tare lookup matches the extra-product path, using the
                                    // plan line's PRODUCT_ID.
                                    ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, dcModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                    if (ret.flag == "S")
                                    {
                                        if (taredata != null && taredata.Count > 0)
                                        {
                                            for (int i = 0; i < taredata.Count; i++)
                                            {
                                                if (string.IsNullOrEmpty(taredata[0].TARE))
                                                {
                                                    tareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                                }
                                                else
                                                {
                                                    tareKG = Convert.ToDecimal(taredata[0].TARE.ToString());//关联出重量-商品重量>0时，去皮为计算值
                                                }
                                            }
                                        }

                                    }
                                    inputQuantity = Convert.ToDecimal(inputQuantity) - tareKG;//吧皮重去掉，为方便和PDA统一也减去皮重

                                    // The plan-line row keeps the same split: QUANTITY is net,
                                    // RETURN_QUANTITY is the tare, and WEIGHT is the label
                                    // reading.
                                    model.RETURN_QUANTITY = Convert.ToDecimal(tareKG);//皮重
                                    model.QUANTITY = inputQuantity;
                                    model.WEIGHT = Convert.ToDecimal(this.lblProductWeight.Text);
                                    model.MINOR_QUANTITY = minquantity;
                                    model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                    // BASE_LINE_NO ties the row to its plan line, and
                                    // btnComplete_Click copies it into the saved item.
                                    model.BASE_LINE_NO = dcModel.LINE_NO;
                                    model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    model.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE.GetValueOrDefault());
                                    model.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                    model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    model.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                    model.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                    // YH_QUANTITY records the plan line's QUANTITY next to the
                                    // delivered QUANTITY.
                                    model.YH_QUANTITY = dcModel.QUANTITY;

                                    this.dimList.Add(model);
                                    // Setting SIGN is what lets btnComplete_Click pass its check
                                    // that every plan line was delivered; the extra-product paths
                                    // do not set it.
                                    dcModel.SIGN = true;

                                    this.clearData();
                                    deliveryData();//运货
                                }
                            }
                            //发送皮重指令
                            send_tare("0.1");

                            // Rebinding the same list and refreshing shows the new row, and
                            // focusing RowCount − 1 moves to the last grid row, where the row was
                            // appended.
                            this.gcData.DataSource = dimList;
                            this.gcData.RefreshDataSource();
                            this.gvData.FocusedRowHandle = this.gvData.RowCount - 1;
                            // Called after the grid update on every path that adds a row, except
                            // when the non-SG weighed path returns early on noCanle.
                            saveDeliveryCommandItem();
                            // When fixed tare is on (button text 取消固定去皮), a confirmed row puts the
                            // button, the tare label and label3 back to their default texts and
                            // colours.
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }
                            // Keeps the focused plan row in view. Past row 8, the top row is set
                            // seven rows above it, so focus 12 gives TopRowIndex 5; rows 0–8 leave
                            // the scroll position alone.
                            if (gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                            {
                                gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                            }
                        }
                    }
                    else//判断是否必须磅重
                    {
                        // Unweighed SG path: no tare lookup, WEIGHT is 0 and send_tare is not
                        // called, though the stability check above has already applied.
                        if (dcModel != null || pModel != null)
                        {
                            if (this.dimList == null)
                            {
                                this.dimList = new List<DeliveryItemDtlModel>();
                            }
                            DeliveryItemDtlModel model = new DeliveryItemDtlModel();
                            // Extra product: the same unit and price checks as on the weighed
                            // path.
                            if (pModel != null)
                            {
                                if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }
                                if (!pModel.DELIVERY_PRICE.HasValue)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }
                                decimal inputQuantity = 0;
                                bool flag = false;
                                // Here txtQuantity is parsed straight as a decimal for every unit,
                                // so "1.5" is accepted, and letters fail TryParse and return
                                // silently.
                                flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : this.txtQuantity.Text, out inputQuantity);
                                if (!flag || inputQuantity <= 0)
                                {
                                    return;
                                }
                                if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }

                                // Unlike the weighed path, RETURN_QUANTITY is not set, and for
                                // extra products YH_QUANTITY is not set either.
                                model.QUANTITY = inputQuantity;
                                model.WEIGHT = 0;
                                model.MINOR_QUANTITY = minquantity;
                                model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                model.PRODUCT_ID = pModel.PRODUCT_ID;
                                model.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault());
                                model.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                model.PRODUCT_ID = pModel.PRODUCT_ID;
                                model.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                model.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                // After the row is added, the extra product is cleared from the
                                // inputs and the customer screen, but panelProduct is not hidden
                                // on this path.
                                this.dimList.Add(model);

                                this.clearData();
                                if (subScreen == "1")
                                {
                                    if (this.customerScreen != null)
                                    {
                                        this.customerScreen.ShowPorductPanl(null);
                                    }
                                }
                                else
                                {
                                    if (this.subCustomerScreen != null)
                                    {
                                        this.subCustomerScreen.ShowPorductPanl(null);
                                    }
                                }
                            }
                            else
                            {
                                if (dcModel != null)
                                {
                                    // Plan-line checks use SALE_UNIT and the plan line's prices.
                                    if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    if (!dcModel.DELIVERY_PRICE.HasValue)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    decimal inputQuantity = 0;
                                    bool flag = false;
                                    flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : this.txtQuantity.Text, out inputQuantity);
                                    if (!flag || inputQuantity <= 0)
                                    {
                                        return;
                                    }
                                    if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }


                                    // QUANTITY is the typed value as it is, so "2.5" stays 2.5,
                                    // and WEIGHT is 0 because the scale is not read.
                                    model.QUANTITY = inputQuantity;
                                    model.WEIGHT = 0;
                                    model.MINOR_QUANTITY = minquantity;
                                    model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                    model.BASE_LINE_NO = dcModel.LINE_NO;
                                    model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    model.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE.GetValueOrDefault());
                                    model.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                    model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    model.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                    model.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                    model.YH_QUANTITY = dcModel.QUANTITY;
                                    this.dimList.Add(model);

                                    this.clearData();
                                    deliveryData();
                                }
                            }
                            // Same closing steps as on the weighed SG path, but without send_tare.
                            this.gcData.DataSource = dimList;
                            this.gcData.RefreshDataSource();
                            this.gvData.FocusedRowHandle = this.gvData.RowCount - 1;
                            saveDeliveryCommandItem();
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }
                            if (gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                            {
                                gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                            }

                        }
                    }
                }
                #endregion
                else
                {


                    //必须磅重判断 是否必须磅重 Y必须 N不必须
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {


                        // Non-SG scale with weighing required: the click is ignored without a
                        // message unless the product panel is visible and sHelper has a connected
                        // client whose terminal has a current scale. Each link is checked because
                        // later lines read weights through this chain.
                        if (!panelProduct.Visible)
                            return;

                        if (sHelper == null)
                            return;

                        if (sHelper.m_Client == null)
                            return;

                        if (sHelper.m_Client.IsConnected == false)
                            return;

                        if (sHelper.m_Client.Terminal == null)
                            return;

                        if (sHelper.m_Client.Terminal.CurrentScale == null)
                            return;

                        // Only a stable terminal reading goes on; an unstable one makes the click
                        // do nothing.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)//如果稳定
                        {
                            if (dcModel != null || pModel != null)
                            {
                                if (this.dimList == null)
                                {
                                    this.dimList = new List<DeliveryItemDtlModel>();
                                }
                                DeliveryItemDtlModel model = new DeliveryItemDtlModel();

                                if (pModel != null)
                                {


                                    // The same unit and price checks as on the SG paths, made
                                    // before any quantity is read.
                                    if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    if (!pModel.DELIVERY_PRICE.HasValue)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    decimal inputQuantity = 0;
                                    bool flag = false;
                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        // For WT_kg, getProductShipmentBoxType(…, 1) is called
                                        // before KGConver, psConver and quantityStr are tested.
                                        // Conversion mode ("Y", "Y" and quantityStr above 0) takes
                                        // txtQuantity as a per-unit weight; otherwise the weight
                                        // label is used.
                                        getProductShipmentBoxType(pModel.PRODUCT_ID, 1);
                                        if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                        {
                                            // Convert.ToDecimal then ToString normalises the typed
                                            // text before TryParse, and non-numeric text throws
                                            // here rather than failing quietly.
                                            flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToDecimal(this.txtQuantity.Text).ToString(), out inputQuantity);
                                        }
                                        else
                                        {
                                            // Outside conversion mode, the kg quantity is the
                                            // weight label, which is later reduced by the tare.
                                            flag = decimal.TryParse(string.IsNullOrEmpty(this.lblProductWeight.Text) ? "0" : this.lblProductWeight.Text, out inputQuantity);
                                        }
                                    }
                                    else
                                    {
                                        // Other units: txtQuantity must be a whole number, as on
                                        // the SG path.
                                        flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToInt32(this.txtQuantity.Text).ToString(), out inputQuantity);
                                    }
                                    if (!flag || inputQuantity <= 0)
                                    {
                                        return;
                                    }
                                    if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }

                                    // getDataId and getProductShipmentBoxType(…, 2) run just
                                    // before demandQuantity and commodityId are read.
                                    getDataId(sdcModel.DOC_ID, pModel.PRODUCT_ID.ToString());//汇总该订单剩余量并返回

                                    getProductShipmentBoxType(pModel.PRODUCT_ID, 2);
                                    // The three branches that follow are finished goods with
                                    // conversion mode on, finished goods with it off, and every
                                    // other case. All three build the row the same way, set
                                    // YH_QUANTITY to demandQuantity and differ only in their Debug
                                    // tag: 1, 2 or 3.
                                    if (demandQuantity > 0 && commodityId.ToString() != "" && pModel.PRODUCT_TYPE_ID == "FINISHED_GOOD")
                                    {
                                        List<DeliveryItemDtlModel> deliveryitemdtl = dimList.Where(w => w.PRODUCT_ID == commodityId.ToString()).ToList();
                                        var sumQuantity = deliveryitemdtl.Sum(w => w.QUANTITY);
                                        // This is demand minus label weight minus the quantity
                                        // already added for this product, so 20 − 5 − 8 gives 7.
                                        var remainQuantity = demandQuantity - Convert.ToDecimal(this.lblProductWeight.Text) - sumQuantity;


                                        if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                        {
                                            // TareKG and productWeights start at 0, and
                                            // productWeights is filled only in conversion mode.
                                            decimal TareKG = 0;//和PDA一样需要减去皮重
                                            decimal productWeights = 0;
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                // Conversion mode multiplies the per-unit quantity
                                                // by the delivery count and rounds to 3 places, so
                                                // 2.5 × 4 gives 10.000, which becomes both QUANTITY
                                                // and WEIGHT. The tare is looked up but not
                                                // subtracted.
                                                inputQuantity = Decimal.Round(Convert.ToDecimal(inputQuantity * Convert.ToDecimal(this.txtDeliveryQuantity.Text)), 3);
                                                productWeights = inputQuantity;
                                            }
                                            List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                            // GetDD receives the multiplied quantity in conversion
                                            // mode and the label weight otherwise.
                                            ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, pModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                            if (ret.flag == "S")
                                            {
                                                if (taredata != null && taredata.Count > 0)
                                                {
                                                    for (int i = 0; i < taredata.Count; i++)
                                                    {
                                                        if (string.IsNullOrEmpty(taredata[0].TARE))
                                                        {
                                                            TareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                                        }
                                                        else
                                                        {
                                                            // The non-SG paths round the tare to 3 places, so
                                                            // "0.1504" gives 0.150, while the SG paths use it
                                                            // unrounded.
                                                            TareKG = Math.Round(Convert.ToDecimal(taredata[0].TARE.ToString()),3);//关联出重量-商品重量>0时，去皮为计算值
                                                        }
                                                    }
                                                }

                                            }
                                            // RETURN_QUANTITY records the looked-up tare in both
                                            // modes, even when it was not subtracted.
                                            model.RETURN_QUANTITY = Convert.ToDecimal(TareKG);//皮重
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                model.WEIGHT = productWeights;
                                                model.QUANTITY = inputQuantity;
                                            }
                                            else
                                            {
                                                model.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                                inputQuantity = Convert.ToDecimal(inputQuantity) - TareKG;//吧皮重去掉，为方便和PDA统一也减去皮重
                                                model.QUANTITY = inputQuantity;
                                            }
                                            // The remaining fields are copied as on the SG path,
                                            // except that YH_QUANTITY comes from demandQuantity
                                            // rather than from a plan line.
                                            model.MINOR_QUANTITY = minquantity;
                                            model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                            model.PRODUCT_ID = pModel.PRODUCT_ID;
                                            model.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault());
                                            model.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                            model.PRODUCT_ID = pModel.PRODUCT_ID;
                                            model.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                            model.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                            model.YH_QUANTITY = Convert.ToDecimal(demandQuantity);
                                            // model.DOC_ID is not set yet when this is logged;
                                            // btnComplete_Click writes DOC_ID and LINE_NO onto
                                            // every dimList row when it saves.
                                            logger.Debug("商品确定按钮1：订单号：" + model.DOC_ID + "，产品名称：" + model.PRODUCT_ID + model.PRODUCT_NAME + "，配送袋数：" + model.DELIVERY_QUANTITY + "，产品重量：" + model.WEIGHT + "，产品数量：" + model.QUANTITY + "，要货数量：" + model.YH_QUANTITY + "，当前重量：" + lblCurrentWeight.Text + "，皮重：" + lblTaraW.Text);
                                            this.dimList.Add(model);


                                            // The row is added before the panel is hidden and the
                                            // customer screen is cleared, so a failure in those UI
                                            // steps still leaves the row in dimList.
                                            this.panelProduct.Visible = false;
                                            clearData();
                                            if (subScreen == "1")
                                            {
                                                if (this.customerScreen != null)
                                                {
                                                    this.customerScreen.ShowPorductPanl(null);
                                                }
                                            }
                                            else
                                            {
                                                if (this.subCustomerScreen != null)
                                                {
                                                    this.subCustomerScreen.ShowPorductPanl(null);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Reached for finished goods with positive demand when
                                            // conversion mode is off, so QUANTITY and WEIGHT come
                                            // from the label and the terminal.
                                            decimal TareKG = 0;//和PDA一样需要减去皮重
                                            decimal productWeights = 0;
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                inputQuantity = Decimal.Round(Convert.ToDecimal(inputQuantity * Convert.ToDecimal(this.txtDeliveryQuantity.Text)), 3);
                                                productWeights = inputQuantity;
                                            }
                                            List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                            ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, pModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                            if (ret.flag == "S")
                                            {
                                                if (taredata != null && taredata.Count > 0)
                                                {
                                                    for (int i = 0; i < taredata.Count; i++)
                                                    {
                                                        if (string.IsNullOrEmpty(taredata[0].TARE))
                                                        {
                                                            TareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                                        }
                                                        else
                                                        {
                                                            TareKG = Math.Round(Convert.ToDecimal(taredata[0].TARE.ToString()), 3);//关联出重量-商品重量>0时，去皮为计算值
                                                        }
                                                    }
                                                }

                                            }
                                            model.RETURN_QUANTITY = Convert.ToDecimal(TareKG);//皮重
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                model.QUANTITY = inputQuantity;
                                                model.WEIGHT = productWeights;
                                            }
                                            else
                                            {
                                                // Without conversion, QUANTITY is the label weight
                                                // less the tare and WEIGHT is the terminal's
                                                // NetWeight; a label of 10.400 and a tare of 0.400
                                                // give QUANTITY 10.000.
                                                inputQuantity = Convert.ToDecimal(inputQuantity) - TareKG;//吧皮重去掉，为方便和PDA统一也减去皮重
                                                model.QUANTITY = inputQuantity;
                                                model.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                            }
                                            model.MINOR_QUANTITY = minquantity;
                                            model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                            model.PRODUCT_ID = pModel.PRODUCT_ID;
                                            model.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault());
                                            model.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                            model.PRODUCT_ID = pModel.PRODUCT_ID;
                                            model.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                            model.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                            model.YH_QUANTITY = Convert.ToDecimal(demandQuantity);
                                            logger.Debug("商品确定按钮2：订单号：" + model.DOC_ID + "，产品名称：" + model.PRODUCT_ID + model.PRODUCT_NAME + "，配送袋数：" + model.DELIVERY_QUANTITY + "，产品重量：" + model.WEIGHT + "，产品数量：" + model.QUANTITY + "，要货数量：" + model.YH_QUANTITY + "，当前重量：" + lblCurrentWeight.Text + "，皮重：" + lblTaraW.Text);
                                            this.dimList.Add(model);

                                            this.panelProduct.Visible = false;
                                            clearData();
                                            if (subScreen == "1")
                                            {
                                                if (this.customerScreen != null)
                                                {
                                                    this.customerScreen.ShowPorductPanl(null);
                                                }
                                            }
                                            else
                                            {
                                                if (this.subCustomerScreen != null)
                                                {
                                                    this.subCustomerScreen.ShowPorductPanl(null);
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {//熔盐情况
                                        // Any product that is not a finished good with positive
                                        // demandQuantity and a non-empty commodityId lands here.
                                        // It follows the same rule, choosing conversion mode by
                                        // the same three switches.
                                        decimal TareKG = 0;//和PDA一样需要减去皮重
                                        decimal productWeights = 0;
                                        if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                        {
                                            // Same multiplication as above; 0.5 per unit × 3 units
                                            // gives 1.500.
                                            inputQuantity = Decimal.Round(Convert.ToDecimal(inputQuantity * Convert.ToDecimal(this.txtDeliveryQuantity.Text)), 3);
                                            productWeights = inputQuantity;
                                        }
                                        List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                        ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, pModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                        if (ret.flag == "S")
                                        {
                                            if (taredata != null && taredata.Count > 0)
                                            {
                                                for (int i = 0; i < taredata.Count; i++)
                                                {
                                                    if (string.IsNullOrEmpty(taredata[0].TARE))
                                                    {
                                                        TareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                                    }
                                                    else
                                                    {
                                                        TareKG = Math.Round(Convert.ToDecimal(taredata[0].TARE.ToString()), 3);//关联出重量-商品重量>0时，去皮为计算值
                                                    }
                                                }
                                            }

                                        }
                                        model.RETURN_QUANTITY = Convert.ToDecimal(TareKG);//皮重
                                        if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                        {
                                            model.WEIGHT = productWeights;
                                            model.QUANTITY = inputQuantity;
                                        }
                                        else
                                        {
                                            // NetWeight comes straight from the terminal, so
                                            // WEIGHT can differ from the label value that QUANTITY
                                            // is based on.
                                            model.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                            inputQuantity = Convert.ToDecimal(inputQuantity) - TareKG;//吧皮重去掉，为方便和PDA统一也减去皮重
                                            model.QUANTITY = inputQuantity;
                                        }
                                        model.MINOR_QUANTITY = minquantity;
                                        model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                        model.PRODUCT_ID = pModel.PRODUCT_ID;
                                        model.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault());
                                        model.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                        model.PRODUCT_ID = pModel.PRODUCT_ID;
                                        model.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                        model.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                        model.YH_QUANTITY = Convert.ToDecimal(demandQuantity);
                                        logger.Debug("商品确定按钮3：订单号：" + model.DOC_ID + "，产品名称：" + model.PRODUCT_ID + model.PRODUCT_NAME + "，配送袋数：" + model.DELIVERY_QUANTITY + "，产品重量：" + model.WEIGHT + "，产品数量：" + model.QUANTITY + "，要货数量：" + model.YH_QUANTITY + "，当前重量：" + lblCurrentWeight.Text + "，皮重：" + lblTaraW.Text);
                                        this.dimList.Add(model);

                                        this.panelProduct.Visible = false;
                                        clearData();
                                        if (subScreen == "1")
                                        {
                                            if (this.customerScreen != null)
                                            {
                                                this.customerScreen.ShowPorductPanl(null);
                                            }
                                        }
                                        else
                                        {
                                            if (this.subCustomerScreen != null)
                                            {
                                                this.subCustomerScreen.ShowPorductPanl(null);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Plan-line counterpart: SALE_UNIT replaces PRIMARY_UNIT,
                                    // dcModel.QUANTITY serves as the demand, and no getDataId call
                                    // or FINISHED_GOOD test is made.
                                    if (dcModel != null)
                                    {
                                        if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                            return;
                                        }
                                        if (!dcModel.DELIVERY_PRICE.HasValue)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                            return;
                                        }
                                        decimal inputQuantity = 0;
                                        bool flag = false;
                                        // Same quantity sources as the extra-product path: kg from
                                        // txtQuantity in conversion mode or from the label
                                        // otherwise, and other units as integers.
                                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                        {
                                            getProductShipmentBoxType(dcModel.PRODUCT_ID, 1);
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToDecimal(this.txtQuantity.Text).ToString(), out inputQuantity);
                                            }
                                            else
                                            {
                                                flag = decimal.TryParse(string.IsNullOrEmpty(this.lblProductWeight.Text) ? "0" : this.lblProductWeight.Text, out inputQuantity);
                                            }
                                        }
                                        else
                                        {
                                            flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToInt32(this.txtQuantity.Text).ToString(), out inputQuantity);
                                        }
                                        if (!flag || inputQuantity <= 0)
                                        {
                                            return;
                                        }
                                        if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                            return;
                                        }
                                        // As for extra products, getProductShipmentBoxType is
                                        // called with 1 before the quantity is read and with 2
                                        // afterwards.
                                        getProductShipmentBoxType(dcModel.PRODUCT_ID, 2);
                                        List<DeliveryItemDtlModel> deliveryitemdtl = dimList.Where(w => w.PRODUCT_ID == dcModel.PRODUCT_ID).ToList();
                                        var sumQuantity = deliveryitemdtl.Sum(w => w.QUANTITY);
                                        // Here the demand is the plan line's QUANTITY: 20
                                        // demanded, 5 on the label and 8 already added leave 7.
                                        var remainQuantity = dcModel.QUANTITY - Convert.ToDecimal(this.lblProductWeight.Text) - sumQuantity;

                                        // Both branches below build the row the same way and
                                        // differ only in the Debug tag, 4 or 5.
                                        if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                        {
                                            decimal TareKG = 0;//和PDA一样需要减去皮重
                                            decimal productWeights = 0;
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                // Conversion mode multiplies by the delivery count,
                                                // so 1.2 × 5 gives 6.000.
                                                inputQuantity = Decimal.Round(Convert.ToDecimal(inputQuantity * Convert.ToDecimal(this.txtDeliveryQuantity.Text)), 3);
                                                productWeights = inputQuantity;
                                            }
                                            List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                            ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, dcModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                            if (ret.flag == "S")
                                            {
                                                if (taredata != null && taredata.Count > 0)
                                                {
                                                    for (int i = 0; i < taredata.Count; i++)
                                                    {
                                                        if (string.IsNullOrEmpty(taredata[0].TARE))
                                                        {
                                                            TareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                                        }
                                                        else
                                                        {
                                                            TareKG = Math.Round(Convert.ToDecimal(taredata[0].TARE.ToString()), 3);//关联出重量-商品重量>0时，去皮为计算值
                                                        }
                                                    }
                                                }

                                            }
                                            model.RETURN_QUANTITY = Convert.ToDecimal(TareKG);//皮重

                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                model.WEIGHT = productWeights;
                                                model.QUANTITY = inputQuantity;
                                            }
                                            else
                                            {
                                                // Without conversion, WEIGHT is the terminal's
                                                // NetWeight and QUANTITY is the label weight less
                                                // the tare.
                                                model.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                                inputQuantity = Convert.ToDecimal(inputQuantity) - TareKG;//吧皮重去掉，为方便和PDA统一也减去皮重
                                                model.QUANTITY = inputQuantity;
                                            }
                                            model.MINOR_QUANTITY = minquantity;
                                            model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                            // BASE_LINE_NO and YH_QUANTITY come from the plan
                                            // line, and btnComplete_Click carries them into the
                                            // saved items.
                                            model.BASE_LINE_NO = dcModel.LINE_NO;
                                            model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                            model.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE.GetValueOrDefault());
                                            model.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                            model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                            model.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                            model.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                            model.YH_QUANTITY = dcModel.QUANTITY;
                                            logger.Debug("商品确定按钮4：订单号：" + model.DOC_ID + "，产品名称：" + model.PRODUCT_ID + model.PRODUCT_NAME + "，配送袋数：" + model.DELIVERY_QUANTITY + "，产品重量：" + model.WEIGHT + "，产品数量：" + model.QUANTITY + "，要货数量：" + model.YH_QUANTITY + "，当前重量：" + lblCurrentWeight.Text + "，皮重：" + lblTaraW.Text);
                                            this.dimList.Add(model);
                                            dcModel.SIGN = true;//确定单品配送此商品，SIGN=true

                                            // Unlike extra products, panelProduct is not hidden
                                            // here; deliveryData is called after the inputs are
                                            // cleared.
                                            this.clearData();
                                            deliveryData();
                                        }
                                        else
                                        {
                                            decimal TareKG = 0;//和PDA一样需要减去皮重
                                            decimal productWeights = 0;
                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                inputQuantity = Decimal.Round(Convert.ToDecimal(inputQuantity * Convert.ToDecimal(this.txtDeliveryQuantity.Text)), 3);
                                                productWeights = inputQuantity;
                                            }
                                            List<ZdevDeliveryTare> taredata = new List<ZdevDeliveryTare>();
                                            ReturnBaseModel ret = ManualDistribute.BLL.DbBLL.GetDD(inputQuantity, dcModel.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, sdcModel.GEO_ID, ref taredata);
                                            if (ret.flag == "S")
                                            {
                                                if (taredata != null && taredata.Count > 0)
                                                {
                                                    for (int i = 0; i < taredata.Count; i++)
                                                    {
                                                        if (string.IsNullOrEmpty(taredata[0].TARE))
                                                        {
                                                            TareKG = 0;//关联出重量-商品重量=0时，去皮为0
                                                        }
                                                        else
                                                        {
                                                            TareKG = Math.Round(Convert.ToDecimal(taredata[0].TARE.ToString()), 3);//关联出重量-商品重量>0时，去皮为计算值
                                                        }
                                                    }
                                                }

                                            }
                                            model.RETURN_QUANTITY = Convert.ToDecimal(TareKG);//皮重

                                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                            {
                                                model.WEIGHT = productWeights;
                                                model.QUANTITY = inputQuantity;
                                            }
                                            else
                                            {
                                                model.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                                inputQuantity = Convert.ToDecimal(inputQuantity) - TareKG;//吧皮重去掉，为方便和PDA统一也减去皮重
                                                model.QUANTITY = inputQuantity;
                                            }
                                            model.MINOR_QUANTITY = minquantity;
                                            model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                            model.BASE_LINE_NO = dcModel.LINE_NO;
                                            model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                            model.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE.GetValueOrDefault());
                                            model.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                            model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                            model.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                            model.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                            model.YH_QUANTITY = dcModel.QUANTITY;
                                            logger.Debug("商品确定按钮5：订单号：" + model.DOC_ID + "，产品名称：" + model.PRODUCT_ID + model.PRODUCT_NAME + "，配送袋数：" + model.DELIVERY_QUANTITY + "，产品重量：" + model.WEIGHT + "，产品数量：" + model.QUANTITY + "，要货数量：" + model.YH_QUANTITY + "，当前重量：" + lblCurrentWeight.Text + "，皮重：" + lblTaraW.Text);
                                            this.dimList.Add(model);
                                            dcModel.SIGN = true;//确定单品配送此商品，SIGN=true

                                            this.clearData();
                                            deliveryData();
                                        }
                                    }
                                }
                                // When noCanle reads 继续配送, the method stops here. The row has
                                // already been added, but the scale is not re-tared, the grid is
                                // not rebound and saveDeliveryCommandItem is not called.
                                if (noCanle.ToString() == "继续配送")
                                    return;//继续配送就返回
                                //当前毛重
                                double currentGross = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                //将毛重做为皮重发送给电子秤
                                sHelper.TareScale(currentGross, true);
                                // The grid update and reset steps match the SG paths and run only
                                // after the new tare is sent.
                                this.gcData.DataSource = dimList;
                                this.gcData.RefreshDataSource();
                                this.gvData.FocusedRowHandle = this.gvData.RowCount - 1;
                                saveDeliveryCommandItem();
                                if (btnFixedTare.Text.Equals("取消固定去皮"))
                                {
                                    btnFixedTare.Text = "固定去皮";
                                    lblTare.Text = "皮重";
                                    lblTare.ForeColor = Color.Black;
                                    label3.Text = "皮量(KG):";
                                    label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                                }
                                // Same plan-grid scroll rule; focus 9 gives TopRowIndex 2.
                                if (gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                                {
                                    gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                                }
                            }

                        }

                    }
                    else
                    {
                        // Non-SG scale with weighing not required: there are no panel, connection
                        // or stability checks, no tare lookup, and WEIGHT is 0.
                        if (dcModel != null || pModel != null)
                        {
                            if (this.dimList == null)
                            {
                                this.dimList = new List<DeliveryItemDtlModel>();
                            }
                            DeliveryItemDtlModel model = new DeliveryItemDtlModel();
                            if (pModel != null)
                            {
                                if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }
                                if (!pModel.DELIVERY_PRICE.HasValue)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }
                                decimal inputQuantity = 0;
                                bool flag = false;
                                // Decimal parse for every unit, as on the unweighed SG path.
                                flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : this.txtQuantity.Text, out inputQuantity);
                                if (!flag || inputQuantity <= 0)
                                {
                                    return;
                                }
                                if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                    return;
                                }

                                // QUANTITY is the typed value and WEIGHT is 0, and no tare field
                                // is set.
                                model.QUANTITY = inputQuantity;
                                model.WEIGHT = 0;
                                model.MINOR_QUANTITY = minquantity;
                                model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                model.PRODUCT_ID = pModel.PRODUCT_ID;
                                model.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault());
                                model.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                model.PRODUCT_ID = pModel.PRODUCT_ID;
                                model.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                model.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                // Unlike the unweighed SG path, YH_QUANTITY is taken from the
                                // selected plan line when there is one.
                                model.YH_QUANTITY = dcModel == null ? null : dcModel.QUANTITY;
                                this.dimList.Add(model);

                                // This path hides panelProduct for extra products, as the weighed
                                // paths do.
                                this.panelProduct.Visible = false;
                                this.clearData();
                                if (subScreen == "1")
                                {
                                    if (this.customerScreen != null)
                                    {
                                        this.customerScreen.ShowPorductPanl(null);
                                    }
                                }
                                else
                                {
                                    if (this.subCustomerScreen != null)
                                    {
                                        this.subCustomerScreen.ShowPorductPanl(null);
                                    }
                                }
                            }
                            else
                            {
                                if (dcModel != null)
                                {
                                    if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    if (!dcModel.DELIVERY_PRICE.HasValue)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }
                                    decimal inputQuantity = 0;
                                    bool flag = false;
                                    
                                    // Reads txtQuantity as a decimal. Convert.ToDecimal throws on
                                    // letters before TryParse sees them, so "abc" reaches the
                                    // catch rather than returning silently.
                                    if(UserLoginModel.IS_WEIGHT.Equals("N"))//非必须磅重模块
                                    {
                                        flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToDecimal(this.txtQuantity.Text).ToString(), out inputQuantity);

                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                        {
                                            flag = decimal.TryParse(string.IsNullOrEmpty(this.lblProductWeight.Text) ? "0" : this.lblProductWeight.Text, out inputQuantity);
                                        }
                                        else
                                        {
                                            flag = decimal.TryParse(string.IsNullOrEmpty(this.txtQuantity.Text) ? "0" : Convert.ToInt32(this.txtQuantity.Text).ToString(), out inputQuantity);
                                        }
                                    }
                                    

 
                                    // A zero or negative quantity returns without a message.
                                    if (!flag || inputQuantity <= 0)
                                    {
                                        return;
                                    }
                                    if (Convert.ToDecimal(this.txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(this.txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                                        return;
                                    }


                                    // Plan-line row built only from typed values: WEIGHT is 0,
                                    // there is no tare, and BASE_LINE_NO and YH_QUANTITY come from
                                    // the plan line.
                                    model.QUANTITY = inputQuantity;
                                    model.WEIGHT = 0;
                                    model.MINOR_QUANTITY = minquantity;
                                    model.DELIVERY_QUANTITY = Convert.ToDecimal(this.txtDeliveryQuantity.Text);
                                    model.BASE_LINE_NO = dcModel.LINE_NO;
                                    model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    model.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE.GetValueOrDefault());
                                    model.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1.GetValueOrDefault());
                                    model.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    model.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                    model.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                    model.YH_QUANTITY = dcModel.QUANTITY;
                                    this.dimList.Add(model);
                                    // SIGN marks the plan line as delivered for btnComplete_Click.
                                    dcModel.SIGN = true;

                                    // clearData and deliveryData follow, as on the other plan-line
                                    // paths.
                                    this.clearData();
                                    deliveryData();
                                }
                            }
                            // Closing steps shared with the other paths: rebind, focus the last
                            // row, save, reset fixed tare and scroll.
                            this.gcData.DataSource = dimList;
                            this.gcData.RefreshDataSource();
                            this.gvData.FocusedRowHandle = this.gvData.RowCount - 1;
                            saveDeliveryCommandItem();
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }
                            if (gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                            {
                                gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown but not logged, unlike btnComplete_Click, which also calls
                // createLog. A row added before the failure stays in dimList.
                PosCommons.UI.MessageUtil.ShowMessageBox(ex.Message, "提示信息", PosCommons.UI.MsgBoxType.OK);
            }
        }
        #endregion
    }
}
