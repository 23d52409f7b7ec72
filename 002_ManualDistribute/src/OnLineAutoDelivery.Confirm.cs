/*
 * Builds one delivery detail line from the operator's current weighing or entry, appending it to
 * dimList when confirm is pressed. Control splits first on AttratiItem.scaleType being "SG" and
 * then on UserLoginModel.IS_WEIGHT being "N". Each of the four branches handles pModel, which
 * takes precedence, or else dcModel. Each validates unit, price, quantity and bag count, then
 * fills a DeliveryItemDtlModel. After a line is added, gcData is rebound to dimList, deleteTemp
 * and saveProduct run, the last row is focused, and fixed tare is switched off. Any exception is
 * logged and reported, and the confirm button is re-enabled.
 */
using System;
using System.Collections.Generic;
using PosCommons;
using System.Windows.Forms;
using PosCommons.UI;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using PosCommons.Model.DistributeModel;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using System.IO.Ports;
using DevExpress.XtraEditors;
using NLog;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows;
using PosCommons.Model.Temp;

namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {

        /// <summary>
        /// Reads shared form state: dcModel, pModel, dimList, minquantity, the quantity and bag
        /// text boxes, and the weight label. A validation failure returns early and adds nothing. A
        /// run that passes validation appends exactly one line.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Every Convert call below throws on blank or non-numeric text. Such input ends in the
            // catch at the bottom with a generic failure message, not a specific one.
            try
            {
                #region 秤台操作
                //电子秤模式
                if (AttratiItem.scaleType == "SG")//如果是电子秤
                {
                    // Proceeds only when the stability indicator is painted red and the displayed
                    // weight is above zero. A reading of 0.000, or any other indicator colour,
                    // shows the tip and adds nothing.
                    if (clblStable.bColor != Color.Red || Convert.ToDecimal(lblProductWeight.Text.Trim()) <= 0)
                    {
                        // This early return happens before the button is disabled, so there is
                        // nothing to re-enable.
                        TipsDialog.show("提示信息", "重量必须大于零且必须处于稳定状态");
                        TipsDialog.second = 5;
                        TipsDialog.dialog.timer1.Enabled = true;
                        return;
                    }
                    else
                    {
                        //手工配送
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))//数量模式：无称台
                        {
                            // When both dcModel and pModel are null, this branch does nothing at
                            // all.
                            if (dcModel != null || pModel != null)
                            {
                                // Disabled to block a second click while the line is built. Every
                                // early return below turns it back on, and the catch does the same
                                // for exceptions.
                                btnConfirm.Enabled = false;
                                // dimList is created lazily, so the first confirmed line starts
                                // the list.
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }
                                // A fresh detail object is built per confirm. It is added to
                                // dimList only once every check has passed.
                                DeliveryItemDtlModel modelDtl = new DeliveryItemDtlModel();
                                // pModel is tested first, so when both are set the pModel path
                                // runs and dcModel is neither recorded nor marked.
                                if (pModel != null)
                                {
                                    // A product without PRIMARY_UNIT cannot be priced or weighed
                                    // by unit, so it is refused with a message.
                                    if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                    {
                                        MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    // Because a null DELIVERY_PRICE stops here, the later "?? 0"
                                    // fallback for PRICE never applies. Only PRICE1 can actually
                                    // fall back to 0.
                                    if (pModel.DELIVERY_PRICE == null)
                                    {
                                        MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    decimal quantity = 0;
                                    bool result = false;
                                    // Items in WT_kg take their quantity from the weight label,
                                    // and any other unit takes it from txtQuantity. Blank text in
                                    // either case counts as 0 and is refused just below.
                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        result = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out quantity);
                                    }
                                    else
                                    {
                                        // Convert.ToInt32 forces a whole number first. Text such
                                        // as "2.5" therefore throws into the catch instead of
                                        // failing the TryParse.
                                        result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out quantity);
                                    }
                                    // A zero, negative or unparsable quantity returns with no
                                    // message, only re-enabling the button.
                                    if (!result || quantity <= 0)
                                    {
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    #region 袋数/只数合法性验证
                                    // The bag count must be above 0 and at most 9999. A blank box
                                    // throws in Convert.ToDecimal before this range is checked.
                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    // The typed quantity is capped at 9999 whatever the unit, even
                                    // when the weight label supplied the quantity.
                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }
                                    #endregion
                                    // Tare is derived from either the weight or the bag count
                                    // depending on the unit, then rounded to three decimals.
                                    decimal tarequantity = 0;

                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        // A TARE of 0 means no deduction, so the quantity is
                                        // stored unchanged.
                                        if (pModel.TARE == 0)
                                        {
                                            tarequantity = 0;
                                        }
                                        else
                                        {
                                            // Kg items scale tare with the weight itself. For
                                            // example, 10 kg with TARE 0.02 gives 0.2 kg of tare.
                                            tarequantity = Math.Round(Convert.ToDecimal((quantity * pModel.TARE)), 3);
                                        }
                                    }
                                    else
                                    {
                                        if (pModel.TARE == 0)
                                        {
                                            tarequantity = 0;
                                        }
                                        else
                                        {
                                            // Other units scale tare with the bag count. For
                                            // example, 3 bags with TARE 0.05 gives 0.15.
                                            // Convert.ToInt32 here throws on a fractional bag
                                            // count such as "1.5".
                                            tarequantity = Math.Round(Convert.ToDecimal((Convert.ToInt32(txtDeliveryQuantity.Text) * pModel.TARE)), 3);
                                        }
                                    }

                                    // Net quantity is gross minus tare, so 10 − 0.2 = 9.8. The
                                    // result is stored as computed, even when tare reaches or
                                    // exceeds the gross.
                                    quantity = Convert.ToDecimal(quantity) - tarequantity;
                                    // RETURN_QUANTITY records exactly the deducted tare, so
                                    // QUANTITY + RETURN_QUANTITY equals the gross value read.
                                    modelDtl.RETURN_QUANTITY = Convert.ToDecimal(tarequantity);//退回数量
                                    modelDtl.QUANTITY = quantity;
                                    // MINOR_QUANTITY is taken from the form's minquantity field,
                                    // not from pModel.
                                    modelDtl.MINOR_QUANTITY = minquantity;
                                    modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                    // WEIGHT keeps the gross label reading from before the tare
                                    // was deducted.
                                    modelDtl.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                                    modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                    // A null DELIVERY_PRICE_1 becomes a price of 0 here.
                                    modelDtl.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE ?? 0);
                                    modelDtl.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1 ?? 0);
                                    modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                    modelDtl.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                    modelDtl.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                    modelDtl.YH_QUANTITY = 0;
                                    // Lines from pModel get the fixed LINE_NO 999 and no
                                    // BASE_LINE_NO, unlike dcModel lines, which copy the plan's
                                    // LINE_NO.
                                    modelDtl.LINE_NO = 999;
                                    // The timestamp is local time formatted as text, taken at the
                                    // moment of confirmation.
                                    modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    dimList.Add(modelDtl);
                                    // Only the pModel path hides the product panel and calls the
                                    // secondary screen's ShowPorductPanl with null.
                                    panelProduct.Visible = false;
                                    btnConfirm.Enabled = true;
                                    // clearData runs only after every text box value has been
                                    // copied into modelDtl. Clearing earlier would leave the line
                                    // reading empty fields.
                                    clearData();
                                    // The secondary screen is optional, so the call is skipped
                                    // when onLineSubCustomerScreen is null.
                                    if (onLineSubCustomerScreen != null)
                                        onLineSubCustomerScreen.ShowPorductPanl(null);
                                }
                                else
                                {
                                    // Reached only when pModel is null. The outer guard then
                                    // guarantees dcModel is set, so this test is always true here.
                                    if (dcModel != null)
                                    {
                                        // The dcModel path validates SALE_UNIT, where the pModel
                                        // path validates PRIMARY_UNIT.
                                        if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                        {
                                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        if (dcModel.DELIVERY_PRICE == null)
                                        {
                                            MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        decimal quantity = 0;
                                        bool result = false;
                                        // SALE_UNIT, not PRIMARY_UNIT, decides whether the weight
                                        // label or the typed quantity is used.
                                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                        {
                                            result = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out quantity);
                                        }
                                        else
                                        {
                                            result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out quantity);
                                        }
                                        // Same silent return as the pModel path when the quantity
                                        // is unusable.
                                        if (!result || quantity <= 0)
                                        {
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        #region 袋数/只数合法性验证
                                        if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                        {
                                            MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        if (!string.IsNullOrEmpty(txtQuantity.Text))
                                        {
                                            if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                            {
                                                MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                                btnConfirm.Enabled = true;
                                                return;
                                            }
                                        }
                                        #endregion
                                        decimal tarequantity = 0;

                                        // Tare is chosen by dcModel.PRIMARY_UNIT while the
                                        // quantity source above was chosen by SALE_UNIT. When the
                                        // two differ, a weighed quantity can receive a per-bag
                                        // tare or the reverse.
                                        if (!string.IsNullOrEmpty(dcModel.PRIMARY_UNIT) && dcModel.PRIMARY_UNIT.Equals("WT_kg"))
                                        {
                                            if (dcModel.TARE == 0)
                                            {
                                                tarequantity = 0;
                                            }
                                            else
                                            {
                                                tarequantity = Math.Round(Convert.ToDecimal((quantity * dcModel.TARE)), 3);
                                            }
                                        }
                                        else
                                        {
                                            if (dcModel.TARE == 0)
                                            {
                                                tarequantity = 0;
                                            }
                                            else
                                            {
                                                // Per-bag tare again uses Convert.ToInt32. Three
                                                // bags with TARE 0.1 give 0.3.
                                                tarequantity = Math.Round(Convert.ToDecimal((Convert.ToInt32(txtDeliveryQuantity.Text) * dcModel.TARE)), 3);
                                            }
                                        }
                                        // Net quantity is kept without a lower bound, as in the
                                        // pModel path.
                                        quantity = Convert.ToDecimal(quantity) - tarequantity;

                                        modelDtl.RETURN_QUANTITY = Convert.ToDecimal(tarequantity);//退回数量
                                        modelDtl.QUANTITY = quantity;
                                        modelDtl.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                                        modelDtl.MINOR_QUANTITY = minquantity;
                                        modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                        // BASE_LINE_NO and LINE_NO both copy dcModel.LINE_NO,
                                        // tying the detail back to its plan row.
                                        modelDtl.BASE_LINE_NO = dcModel.LINE_NO;
                                        modelDtl.LINE_NO = dcModel.LINE_NO;
                                        modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                        modelDtl.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE ?? 0);
                                        modelDtl.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1 ?? 0);
                                        modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                        modelDtl.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                        // The line's PRIMARY_UNIT is filled from
                                        // dcModel.SALE_UNIT, so downstream code sees the sale unit
                                        // under that name.
                                        modelDtl.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                        // YH_QUANTITY comes from the plan row here, whereas pModel
                                        // lines use 0.
                                        modelDtl.YH_QUANTITY = dcModel.YH_QUANTITY;
                                        modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                        dimList.Add(modelDtl);
                                        // SIGN flags the dcModel row as handled. It is set only
                                        // after the line has been added.
                                        dcModel.SIGN = true;
                                        btnConfirm.Enabled = true;

                                        // clearData runs before deliveryData, after SIGN has
                                        // already been set on dcModel.
                                        clearData();
                                        // deliveryData is called only on the dcModel path of each
                                        // branch.
                                        deliveryData();
                                    }
                                }
                                // send_tare is called with "0.1" only in this SG branch, after
                                // whichever path added its line.
                                send_tare("0.1");
                                btnConfirm.Enabled = true;
                                // Rebinding dimList and refreshing makes the new line visible.
                                // deleteTemp and then saveProduct follow in that order.
                                gcData.DataSource = dimList;
                                gcData.RefreshDataSource();
                                // If deleteTemp or saveProduct throws, the line is already in
                                // dimList and the catch only reports the failure.
                                deleteTemp();
                                saveProduct();

                                // Focuses the last grid row so the newest line is selected.
                                gvData.FocusedRowHandle = gvData.RowCount - 1;
                                // If fixed tare is on (the button reads "取消固定去皮"), it is switched
                                // off by restoring the button text, tare label and colours. Each
                                // confirmed item therefore ends fixed tare.
                                if (btnFixedTare.Text.Equals("取消固定去皮"))
                                {
                                    this.btnFixedTare.Text = "固定去皮";
                                    this.lblTare.Text = "皮重";
                                    this.lblTare.ForeColor = System.Drawing.Color.Black;
                                    this.label3.Text = "皮量(KG):";
                                    this.label3.ForeColor = SystemColors.HotTrack;
                                }
                                // When the plan grid's focus is beyond row 8, the row seven above
                                // it is scrolled to the top. For example, a focus of 12 makes row
                                // 5 the top row.
                                if (this.gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                                {
                                    this.gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                                }
                            }
                        }
                        else//称台模式
                        {
                            #region 称台模式
                            // IS_WEIGHT "N" under the SG scale: nothing is weighed or tared, and
                            // the typed quantity is stored as is.
                            if (dcModel != null || pModel != null)
                            {
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }
                                DeliveryItemDtlModel modelDtl = new DeliveryItemDtlModel();
                                // Disabled only after the line object exists. Each return below
                                // re-enables it, as in the branch above.
                                btnConfirm.Enabled = false;
                                if (pModel != null)
                                {
                                    if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                    {
                                        MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    if (pModel.DELIVERY_PRICE == null)
                                    {
                                        MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    decimal quantity = 0;
                                    bool result = false;
                                    // txtQuantity is parsed directly as a decimal, so 2.5 is
                                    // accepted whatever the unit.
                                    result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out quantity);

                                    if (!result || quantity <= 0)
                                    {
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                    #region 袋数/只数合法性验证
                                    // Same bag count range as elsewhere: above 0 and at most 9999.
                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        btnConfirm.Enabled = true;

                                        return;
                                    }
                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }
                                    #endregion
                                    // WEIGHT and RETURN_QUANTITY are fixed at 0 because this mode
                                    // has no scale reading and no tare.
                                    modelDtl.QUANTITY = quantity;
                                    modelDtl.WEIGHT = 0;
                                    modelDtl.RETURN_QUANTITY = 0;//退回数量
                                    modelDtl.MINOR_QUANTITY = minquantity;
                                    modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                    modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                    modelDtl.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE ?? 0);
                                    modelDtl.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1 ?? 0);
                                    modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                    modelDtl.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                    // The unit is recorded from PRIMARY_UNIT even though it does
                                    // not affect the quantity here.
                                    modelDtl.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                    modelDtl.YH_QUANTITY = 0;
                                    // pModel lines again get the fixed LINE_NO 999.
                                    modelDtl.LINE_NO = 999;
                                    dimList.Add(modelDtl);

                                    modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    panelProduct.Visible = false;
                                    btnConfirm.Enabled = true;

                                    clearData();

                                    if (onLineSubCustomerScreen != null)
                                        onLineSubCustomerScreen.ShowPorductPanl(null);
                                }
                                else
                                {
                                    // Always true when reached, since pModel is null and the outer
                                    // guard requires one of the two.
                                    if (dcModel != null)
                                    {
                                        if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                        {
                                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        if (dcModel.DELIVERY_PRICE == null)
                                        {
                                            MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        decimal quantity = 0;
                                        bool result = false;
                                        // The dcModel path also takes the typed decimal quantity,
                                        // ignoring SALE_UNIT.
                                        result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out quantity);
                                        if (!result || quantity <= 0)
                                        {
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                        #region 袋数/只数合法性验证
                                        if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                        {
                                            MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            btnConfirm.Enabled = true;

                                            return;
                                        }
                                        if (!string.IsNullOrEmpty(txtQuantity.Text))
                                        {
                                            if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                            {
                                                MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                                btnConfirm.Enabled = true;
                                                return;
                                            }
                                        }
                                        #endregion
                                        // Built like the pModel line, with zero weight and zero
                                        // returned quantity.
                                        modelDtl.QUANTITY = quantity;
                                        modelDtl.WEIGHT = 0;
                                        modelDtl.RETURN_QUANTITY = 0;//退回数量
                                        modelDtl.MINOR_QUANTITY = minquantity;
                                        modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                        // The plan row's LINE_NO is copied into both BASE_LINE_NO
                                        // and LINE_NO, as in the weighed branch.
                                        modelDtl.BASE_LINE_NO = dcModel.LINE_NO;
                                        modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                        modelDtl.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE ?? 0);
                                        modelDtl.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1 ?? 0);
                                        modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                        modelDtl.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                        modelDtl.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                        modelDtl.YH_QUANTITY = dcModel.YH_QUANTITY;
                                        modelDtl.LINE_NO = dcModel.LINE_NO;
                                        modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                        dimList.Add(modelDtl);
                                        // Marks the plan row as handled once its line is in
                                        // dimList.
                                        dcModel.SIGN = true;
                                        btnConfirm.Enabled = true;

                                        clearData();
                                        // deliveryData follows clearData here too.
                                        deliveryData();
                                    }
                                }
                                // No send_tare call is made in this branch. The remaining post-add
                                // steps match the weighed SG branch.
                                btnConfirm.Enabled = true;
                                gcData.DataSource = dimList;
                                gcData.RefreshDataSource();
                                deleteTemp();
                                saveProduct();
                                gvData.FocusedRowHandle = gvData.RowCount - 1;
                                if (btnFixedTare.Text.Equals("取消固定去皮"))
                                {
                                    this.btnFixedTare.Text = "固定去皮";
                                    this.lblTare.Text = "皮重";
                                    this.lblTare.ForeColor = System.Drawing.Color.Black;
                                    this.label3.Text = "皮量(KG):";
                                    this.label3.ForeColor = SystemColors.HotTrack;
                                }
                                if (this.gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                                {
                                    this.gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                                }
                            }
                            #endregion
                        }
                    }
                }
                #endregion
                #region 数量模式下，直接取结果 直接保存。
                else
                {
                    // Non-SG scale: weights come from the terminal held in sHelper, not from the
                    // label. IS_WEIGHT then splits terminal weighing from manual entry.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))//数量模式：无称台
                    {

                        #region 称台模式 称台重量稳定再操作
                        // Returns silently unless the product panel is visible, even when dcModel
                        // is the item being confirmed.
                        if (!panelProduct.Visible)
                            return;


                        // The chain sHelper, m_Client, Terminal and CurrentScale must each exist
                        // before any weight can be read. A missing link returns with no message.
                        if (sHelper == null)
                            return;

                        // A missing client returns without a message.
                        if (sHelper.m_Client == null)
                            return;

                        // A disconnected client returns without a message, before any weight is
                        // read.
                        if (!sHelper.m_Client.IsConnected)
                            return;

                        if (sHelper.m_Client.Terminal == null)
                            return;

                        if (sHelper.m_Client.Terminal.CurrentScale == null)
                            return;
                        // Only a stable reading proceeds. An unstable one falls through to the
                        // method's end with nothing added.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            // This branch never disables the confirm button, so its early returns
                            // have nothing to restore.
                            if (dcModel != null || pModel != null)
                            {
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }
                                DeliveryItemDtlModel modelDtl = new DeliveryItemDtlModel();
                                // pModel again takes precedence over dcModel.
                                if (pModel != null)
                                {
                                    if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                    {
                                        MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    if (pModel.DELIVERY_PRICE == null)
                                    {
                                        MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    decimal quantity = 0;
                                    bool result = false;
                                    // Kg items with PACK_TYPE "1" use the typed quantity, and
                                    // other kg items use the weight label.
                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        // PACK_TYPE "1" takes the quantity from txtQuantity as a
                                        // decimal, even though the unit is kg.
                                        if (pModel.PACK_TYPE == "1")
                                        {
                                            result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out quantity);
                                        }
                                        else
                                        {
                                            result = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out quantity);
                                        }
                                    }
                                    else
                                    {
                                        // Non-kg units need a whole number. Convert.ToInt32 throws
                                        // on "2.5" and ends in the catch.
                                        result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out quantity);
                                    }
                                    // A zero or unparsable quantity returns silently.
                                    if (!result || quantity <= 0)
                                    {
                                        return;
                                    }
                                    #region 袋数/只数合法性验证
                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);

                                        return;
                                    }

                                    // Both conditions are combined in one test here. A blank
                                    // quantity skips the cap.
                                    if (!string.IsNullOrEmpty(txtQuantity.Text) && Convert.ToDecimal(txtQuantity.Text) > 9999)
                                    {
                                        MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    #endregion
                                    decimal tarequantity = 0;
                                    // The tare rule depends on PACK_TYPE and then TARE_TYPE. Only
                                    // kg items can carry a tare in this branch.
                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        if (pModel.PACK_TYPE == "1")
                                        {
                                            // PACK_TYPE "1" deducts nothing. It records the
                                            // terminal's net weight and keeps the typed quantity.
                                            modelDtl.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                            modelDtl.QUANTITY = quantity;
                                        }
                                        else
                                        {
                                            // TARE_TYPE "2" multiplies TARE by the bag count, and
                                            // any other TARE_TYPE multiplies it by the weight. For
                                            // example, 4 bags × 0.1 = 0.4, and 8 kg × 0.05 = 0.4
                                            // as well.
                                            if (pModel.TARE_TYPE == "2")
                                            {
                                                if (pModel.TARE == 0)
                                                {
                                                    tarequantity = 0;
                                                }
                                                else
                                                {
                                                    // The bag count is read with Convert.ToDecimal and
                                                    // blank counts as 0, so fractional bag counts are
                                                    // accepted here, unlike the SG branch.
                                                    tarequantity = Math.Round(Convert.ToDecimal((Convert.ToDecimal(string.IsNullOrEmpty(txtDeliveryQuantity.Text) ? "0" : txtDeliveryQuantity.Text) * pModel.TARE)), 3);
                                                }
                                            }
                                            else
                                            {
                                                // A TARE of 0 gives no deduction whatever the
                                                // TARE_TYPE.
                                                if (pModel.TARE == 0)
                                                {
                                                    tarequantity = 0;
                                                }
                                                else
                                                {
                                                    tarequantity = Math.Round(Convert.ToDecimal((quantity * pModel.TARE)), 3);
                                                }
                                            }
                                            // WEIGHT comes from the terminal's net weight, not
                                            // from the displayed label used for the quantity.
                                            modelDtl.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                            // The result is net of the computed tare.
                                            quantity = Convert.ToDecimal(quantity) - tarequantity;
                                            modelDtl.QUANTITY = quantity;
                                            // A net quantity of zero or less returns without
                                            // adding the line. For example, a 0.3 kg reading with
                                            // 0.4 kg of tare.
                                            if (modelDtl.QUANTITY <= 0)
                                            {
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Non-kg units never deduct tare. The terminal's net
                                        // weight is still recorded.
                                        tarequantity = 0;
                                        modelDtl.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                        modelDtl.QUANTITY = quantity;
                                    }

                                    // RETURN_QUANTITY is the tare deducted, which is 0 for
                                    // PACK_TYPE "1" and non-kg items.
                                    modelDtl.RETURN_QUANTITY = Convert.ToDecimal(tarequantity);//退回数量
                                    modelDtl.MINOR_QUANTITY = minquantity;
                                    modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                    modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                    modelDtl.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE ?? 0);
                                    modelDtl.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1 ?? 0);
                                    modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                    modelDtl.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                    modelDtl.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                    modelDtl.YH_QUANTITY = 0;
                                    modelDtl.LINE_NO = 999;
                                    // The line is added with the fixed LINE_NO 999, as for pModel
                                    // in the other branches.
                                    dimList.Add(modelDtl);

                                    modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    panelProduct.Visible = false;

                                    clearData();

                                    if (onLineSubCustomerScreen != null)
                                        onLineSubCustomerScreen.ShowPorductPanl(null);
                                }
                                else
                                {
                                    // Always true when reached, since the outer guard requires
                                    // dcModel or pModel.
                                    if (dcModel != null)
                                    {
                                        if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                        {
                                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            return;
                                        }
                                        if (dcModel.DELIVERY_PRICE == null)
                                        {
                                            MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            return;
                                        }
                                        decimal quantity = 0;
                                        bool result = false;
                                        // SALE_UNIT picks the quantity source, and PACK_TYPE "1"
                                        // again means typed input.
                                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                        {
                                            if (dcModel.PACK_TYPE == "1")
                                            {
                                                result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out quantity);
                                            }
                                            else
                                            {
                                                result = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out quantity);
                                            }
                                        }
                                        else
                                        {
                                            result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out quantity);
                                        }
                                        if (!result || quantity <= 0)
                                        {
                                            return;
                                        }
                                        #region 袋数/只数合法性验证
                                        if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                        {
                                            MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);

                                            return;
                                        }

                                        if (!string.IsNullOrEmpty(txtQuantity.Text))
                                        {
                                            if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                            {
                                                MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                                return;
                                            }
                                        }

                                        // Only dcModel paths cap the bag count at the plan's
                                        // MINOR_QUANTITY. For example, 12 bags against a
                                        // MINOR_QUANTITY of 10 are refused.
                                        if (Convert.ToDecimal(txtDeliveryQuantity.Text) > Convert.ToDecimal(dcModel.MINOR_QUANTITY))
                                        {
                                            MessageUtil.ShowMessageBox("袋数/只数不能超过要货数量，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            return;
                                        }
                                        #endregion
                                        decimal tarequantity = 0;
                                        // The tare rule follows PRIMARY_UNIT while the quantity
                                        // source followed SALE_UNIT, as in the SG branch.
                                        if (!string.IsNullOrEmpty(dcModel.PRIMARY_UNIT) && dcModel.PRIMARY_UNIT.Equals("WT_kg"))
                                        {
                                            if (dcModel.PACK_TYPE == "1")
                                            {
                                                // PACK_TYPE "1" records the terminal's net weight
                                                // with no deduction.
                                                modelDtl.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                                modelDtl.QUANTITY = quantity;
                                            }
                                            else
                                            {
                                                // TARE_TYPE "2" means tare per bag, and anything
                                                // else means tare per kg of weight.
                                                if (dcModel.TARE_TYPE == "2")
                                                {
                                                    if (dcModel.TARE == 0)
                                                    {
                                                        tarequantity = 0;
                                                    }
                                                    else
                                                    {
                                                        // Blank bag text counts as 0 here, but the range
                                                        // check above has already thrown on blank text.
                                                        tarequantity = Math.Round(Convert.ToDecimal((Convert.ToDecimal(string.IsNullOrEmpty(txtDeliveryQuantity.Text) ? "0" : txtDeliveryQuantity.Text) * dcModel.TARE)), 3);
                                                    }
                                                }
                                                else
                                                {
                                                    if (dcModel.TARE == 0)
                                                    {
                                                        tarequantity = 0;
                                                    }
                                                    else
                                                    {
                                                        tarequantity = Math.Round(Convert.ToDecimal((quantity * dcModel.TARE)), 3);
                                                    }
                                                }
                                                modelDtl.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                                quantity = Convert.ToDecimal(quantity) - tarequantity;
                                                modelDtl.QUANTITY = quantity;
                                                // A net quantity at or below zero returns silently.
                                                // dcModel stays unmarked and the line is not added.
                                                if (modelDtl.QUANTITY <= 0)
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-kg plan items take no tare.
                                            tarequantity = 0;
                                            modelDtl.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                            modelDtl.QUANTITY = quantity;
                                        }

                                        modelDtl.RETURN_QUANTITY = Convert.ToDecimal(tarequantity);//退回数量
                                        modelDtl.MINOR_QUANTITY = minquantity;
                                        modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                        // BASE_LINE_NO and LINE_NO both carry the plan row number.
                                        modelDtl.BASE_LINE_NO = dcModel.LINE_NO;
                                        modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                        modelDtl.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE ?? 0);
                                        modelDtl.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1 ?? 0);
                                        modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                        modelDtl.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                        modelDtl.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                        modelDtl.YH_QUANTITY = dcModel.YH_QUANTITY;
                                        modelDtl.LINE_NO = dcModel.LINE_NO;
                                        modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                        dimList.Add(modelDtl);
                                        // The plan row is flagged as handled.
                                        dcModel.SIGN = true;

                                        clearData();
                                        // deliveryData runs after clearData, as in the other
                                        // dcModel paths.
                                        deliveryData();
                                    }
                                }
                                // When noCanle reads "继续配送", the method stops right after adding
                                // the line. This skips the re-tare, grid refresh, deleteTemp and
                                // saveProduct.
                                if (noCanle.ToString() == "继续配送")
                                {
                                    return;
                                }

                                // The current gross reading is taken after the line is added.
                                double tareValue = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                // This gross value is passed to sHelper.TareScale with true. In
                                // this branch the call takes the place of send_tare("0.1").
                                sHelper.TareScale(tareValue, true);
                                // Rebinding makes the new line visible, as in the SG branches.
                                gcData.DataSource = dimList;
                                gcData.RefreshDataSource();
                                // deleteTemp runs before saveProduct in every branch.
                                deleteTemp();
                                saveProduct();

                                // Focuses the newest line.
                                gvData.FocusedRowHandle = gvData.RowCount - 1;
                                if (btnFixedTare.Text.Equals("取消固定去皮"))
                                {
                                    this.btnFixedTare.Text = "固定去皮";
                                    this.lblTare.Text = "皮重";
                                    this.lblTare.ForeColor = System.Drawing.Color.Black;
                                    this.label3.Text = "皮量(KG):";
                                    this.label3.ForeColor = SystemColors.HotTrack;
                                }
                                // Same scroll rule as above: a focus past row 8 scrolls the row
                                // seven above it to the top.
                                if (this.gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                                {
                                    this.gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                                }

                            }
                        }


                        #endregion

                    }
                    else//称台模式
                    {
                        #region 称台故障了。
                        // Manual entry with IS_WEIGHT "N": no terminal is consulted, no tare is
                        // computed, and the button is never disabled.
                        if (dcModel != null || pModel != null)
                        {
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }
                            // Built from the typed text only.
                            DeliveryItemDtlModel modelDtl = new DeliveryItemDtlModel();
                            if (pModel != null)
                            {
                                if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                    return;
                                }
                                if (pModel.DELIVERY_PRICE == null)
                                {
                                    MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                    return;
                                }
                                decimal quantity = 0;
                                bool result = false;

                                // The typed quantity is parsed as a decimal, so fractions are
                                // allowed.
                                result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out quantity);
                                if (!result || quantity <= 0)
                                {
                                    // A zero or unparsable quantity returns silently.
                                    return;
                                }
                                #region 袋数/只数合法性验证
                                if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);

                                    return;
                                }

                                if (!string.IsNullOrEmpty(txtQuantity.Text))
                                {
                                    if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                    {
                                        MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                }
                                #endregion
                                // WEIGHT and RETURN_QUANTITY are 0 because no scale or tare is
                                // involved.
                                modelDtl.QUANTITY = quantity;
                                modelDtl.WEIGHT = 0;
                                modelDtl.RETURN_QUANTITY = 0;//退回数量
                                modelDtl.MINOR_QUANTITY = minquantity;
                                modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                modelDtl.PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE ?? 0);
                                modelDtl.PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1 ?? 0);
                                modelDtl.PRODUCT_ID = pModel.PRODUCT_ID;
                                modelDtl.PRODUCT_NAME = pModel.PRODUCT_NAME;
                                modelDtl.PRIMARY_UNIT = pModel.PRIMARY_UNIT;
                                modelDtl.YH_QUANTITY = 0;
                                // pModel lines keep the fixed LINE_NO 999.
                                modelDtl.LINE_NO = 999;
                                dimList.Add(modelDtl);

                                modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                // Hides the product panel only on the pModel path.
                                panelProduct.Visible = false;

                                clearData();

                                if (onLineSubCustomerScreen != null)
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                            }
                            else
                            {
                                if (dcModel != null)
                                {
                                    if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    if (dcModel.DELIVERY_PRICE == null)
                                    {
                                        MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    // The bag count is compared with dcModel.MINOR_QUANTITY before
                                    // the quantity is parsed. A blank bag box throws here.
                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) > Convert.ToDecimal(dcModel.MINOR_QUANTITY))
                                    {
                                        MessageUtil.ShowMessageBox("袋数/只数不能超过要货数量，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    decimal quantity = 0;
                                    bool result = false;

                                    // Convert.ToDecimal runs before TryParse, so non-numeric text
                                    // throws into the catch instead of being reported as a failed
                                    // parse.
                                    result = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToDecimal(txtQuantity.Text).ToString(), out quantity);
                                    if (!result || quantity <= 0)
                                    {
                                        return;
                                    }
                                    #region 袋数/只数合法性验证
                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }

                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                            return;
                                        }
                                    }

                                    // The same MINOR_QUANTITY comparison is repeated after the
                                    // range checks, with the same outcome as before.
                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) > Convert.ToDecimal(dcModel.MINOR_QUANTITY))
                                    {
                                        MessageUtil.ShowMessageBox("袋数/只数不能超过要货数量，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
                                        return;
                                    }
                                    #endregion
                                    // The typed quantity is stored as is, with zero weight and
                                    // zero returned quantity.
                                    modelDtl.QUANTITY = quantity;
                                    modelDtl.WEIGHT = 0;
                                    modelDtl.RETURN_QUANTITY = 0;//退回数量
                                    modelDtl.MINOR_QUANTITY = minquantity;
                                    modelDtl.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);//袋数
                                    modelDtl.BASE_LINE_NO = dcModel.LINE_NO;
                                    modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    modelDtl.PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE ?? 0);
                                    modelDtl.PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1 ?? 0);
                                    modelDtl.PRODUCT_ID = dcModel.PRODUCT_ID;
                                    modelDtl.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                                    modelDtl.PRIMARY_UNIT = dcModel.SALE_UNIT;
                                    modelDtl.YH_QUANTITY = dcModel.YH_QUANTITY;
                                    modelDtl.LINE_NO = dcModel.LINE_NO;
                                    modelDtl.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    dimList.Add(modelDtl);
                                    // Flags the plan row as handled after its line is added.
                                    dcModel.SIGN = true;

                                    clearData();
                                    deliveryData();
                                }
                            }
                            // Neither send_tare nor TareScale is called here. Only the grid,
                            // temp-data and save steps run.
                            gcData.DataSource = dimList;
                            gcData.RefreshDataSource();
                            deleteTemp();
                            saveProduct();
                            // Focuses the newest line.
                            gvData.FocusedRowHandle = gvData.RowCount - 1;
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                this.btnFixedTare.Text = "固定去皮";
                                this.lblTare.Text = "皮重";
                                this.lblTare.ForeColor = System.Drawing.Color.Black;
                                this.label3.Text = "皮量(KG):";
                                this.label3.ForeColor = SystemColors.HotTrack;
                            }
                            if (this.gvDataPlan.RowCount > 0 && this.gvDataPlan.FocusedRowHandle > 8)
                            {
                                this.gvDataPlan.TopRowIndex = this.gvDataPlan.FocusedRowHandle - 7;
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            catch (Exception ee)
            {
                // Only the exception message is logged, without the stack.
                logger.Error("确定异常:" + ee.Message);
                // Restores the button that the SG branches disable, so a failed confirm can be
                // retried.
                btnConfirm.Enabled = true;
                // The operator sees a generic retry message whatever failed, including bad number
                // text in any box.
                MessageUtil.ShowMessageBox("提交失败，请稍后再试！", "提示信息", PosCommons.UI.MsgBoxType.OKOnly, 5);
            }

        }
    }
}
