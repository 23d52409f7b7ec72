/*
 * Finishes an automatic delivery. It first checks that every plan line in commandItems is marked
 * SIGN, that boxes are weighed when weighing is required, and that a store (sdcModel) is selected.
 * If no positive quantity was delivered, it only calls updateitem. Otherwise it builds a
 * DeliveryHeaderModel and its item rows and saves them, together with dbm, through
 * DbBLL.InsertDelivery. Both outcomes then run the same reset and disconnect the controller; a
 * successful save also prints the new document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PosCommons.Model.DistributeModel;
using ManualDistribute.BLL;
using System.Data;
using PosCommons.CommonMethod;
using PosCommons.UUID;
using PosCommons.Model.ProductStore;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using PrintTemplate;
using PosCommons.UI;
using PosCommons.CustomerScreen;
using PosCommons.Moudule;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using MES.WMS.Common.SPMES_PTL_API;
using NLog;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using Newtonsoft.Json;
using CommonMethod = PosCommons.CommonMethod;
using UserModel = PosCommons.Model.UserModel;

namespace ManualDistribute
{
    /// <summary>
    /// 自动化配送
    /// </summary>
    public partial class AutoDeliveryForm : BaseForm
    {
        /// <summary>
        /// 自动化配送复核确认
        /// </summary>
        private void btnComplete_Click(object sender, EventArgs e)
        {
            // Any exception below, including from InsertDelivery, print or the SPMES_PTL calls,
            // ends in the catch, and steps already done, such as a saved document, stay done.
            try
            {
                // The PTL controller is disconnected before any check, so it is dropped even when
                // validation then returns early; isNotOpen is set only on the two finishing paths.
                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                }

                // With an empty delivery grid the click does nothing and shows no message.
                if (gvData.RowCount > 0)
                {
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        // btnConfirm_Click sets SIGN when it confirms a plan line, so a single
                        // line with SIGN false blocks completion.
                        int count = commandItems.Count(p => p.SIGN == false);
                        if (count > 0)
                        {
                            MessageUtil.ShowMessageBox("还有要货商品未配送完毕,不能完成!", "提示信息", MessageBoxButtons.OK);
                            return;
                        }
                    }

                    // This reduces to one rule: weighing is required unless IS_WEIGHT is exactly
                    // "N", and null or empty also count as required. btnConfirm_Click uses the
                    // same test.
                    if (String.IsNullOrEmpty(UserLoginModel.IS_WEIGHT)
                         || (!String.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) &&
                               (!UserLoginModel.IS_WEIGHT.Equals("N"))))
                    {
                        // A row whose BOX_ID is null or 0 counts as not weighed by box, and one
                        // such row is enough to block completion.
                        int countBoxId = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                        if (countBoxId > 0)
                        {
                            MessageUtil.ShowMessageBox("有商品未进行整筐称重,不能完成!", "提示信息", MessageBoxButtons.OK);
                            return;
                        }
                    }

                    if (sdcModel == null)
                    {
                        MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MessageBoxButtons.OK);
                        return;
                    }

                    // A total QUANTITY of zero or less means no delivery document is written; only
                    // updateitem is called before the form is reset.
                    if (dimList.Sum(s => s.QUANTITY) <= 0)
                    {
                        if (sdcModel != null)
                        {
                            // Joins every PRODUCT_ID with commas and then quotes each one:
                            // products A and B give "A,B" and then "'A','B'". An empty dimList
                            // gives "''".
                            string productIds = "";
                            foreach (var d in dimList)
                            {
                                if ("".Equals(productIds))
                                {
                                    productIds += d.PRODUCT_ID;
                                }
                                else
                                {
                                    productIds += ("," + d.PRODUCT_ID);
                                }
                            }
                            productIds = String.Format("'{0}'", productIds.Replace(",", "','"));
                            //通知门店补货点确认明细调整状态为确认
                            updateitem(sdcModel.DOC_ID, productIds);
                        }
                        // Reset sequence, repeated after a successful save: empty the list and the
                        // grid, then clear the labels and inputs, drop dmodel and dbm, delete the
                        // temp table, zero tWeight and run autoData.
                        if (dimList != null)
                        {
                            dimList.Clear();
                        }
                        gcData.DataSource = null;

                        lblStoreName.Text = "";
                        postingDate.Text = "";
                        clearData();
                        dmodel = null;
                        dbm = null;

                        //删除临时表
                        deleteTemp();

                        tWeight = Decimal.Zero;
                        autoData();

                        lblChangeBoxMessage.Text = "";
                        lblBoxDeviationMessage.Text = "";

                        // A subScreen of "1" selects customerScreen and any other value selects
                        // subCustomerScreen. Whichever exists is rebound to the now-empty dimList
                        // and to commandItems.
                        if (this.subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.ShowPorductPanl(null);
                                customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                customerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.ShowPorductPanl(null);
                                subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                subCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                            }
                        }
                        // Puts the start button back to its idle text and light green colour (128,
                        // 255, 128) if it showed anything else.
                        if (!btnStartDelivery.Text.Equals("开始自动配送"))
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                        }

                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                            AttrClass.isNotOpen = true;
                        }

                        return;
                    }
                    // From here at least one row has a positive QUANTITY. The header takes the
                    // login's store, scale, user and window, plus the selected store's target,
                    // movement type and carrier fields.
                    DeliveryHeaderModel header = new DeliveryHeaderModel();
                    // One new DOC_ID per completion; the same value goes onto every item, every
                    // dbm row and the print call.
                    header.DOC_ID = SetUpUUID.getAllDeliveryUUID();
                    header.PRODUCT_STORE_ID = UserModel.UserLoginModel.PRODUCT_STORE_ID;
                    header.PRODUCT_STORE_ID_TO = sdcModel.PRODUCT_STORE_ID;
                    header.SCALE_ID = UserModel.UserLoginModel.SCALE_ID;
                    header.USER_ID = UserModel.UserLoginModel.PARTY_ID;
                    // The enum values are stored as their integer values in text form. IS_SYNC "0"
                    // is also set on every item and dbm row.
                    header.DOC_STATUS = Convert.ToInt32(DocStatus.INIT).ToString();
                    header.STATUS = Convert.ToInt32(BusinessStatus.NORMAL).ToString();
                    header.IS_SYNC = "0";
                    header.WINDOW_ID = UserModel.UserLoginModel.WINDOW_ID;
                    header.MOVEMENT_TYPE_ID = sdcModel.MOVEMENT_TYPE_ID;
                    // Formatting and parsing back drops fractions of a second, so a time ending in
                    // :30.742 is stored as :30. UPDATED_STAMP and the item stamps reuse this exact
                    // value.
                    header.CREATED_STAMP = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    header.UPDATED_STAMP = header.CREATED_STAMP;
                    // Only rows with a positive QUANTITY count. For example, rows of 2 at price 5
                    // and 3 at price 1.5 give an AMOUNT of 14.5.
                    header.AMOUNT = dimList.Where(p => p.QUANTITY > 0).Sum(p => (p.QUANTITY * p.PRICE));
                    // BASE_ENTRY links the delivery to the selected store's document.
                    header.BASE_ENTRY = sdcModel.DOC_ID;
                    header.ORDER_TYPE = "AUTO";

                    header.CARRIER_PARTY_ID = sdcModel.CARRIER_PARTY_ID;
                    header.PS_MODE = sdcModel.PS_MODE;
                    header.CARRIER_PLAN = sdcModel.CARRIER_PLAN;
                    header.CARRIER_MODE = sdcModel.CARRIER_MODE;
                    header.CARRIER_BILLING = sdcModel.CARRIER_BILLING;
                    header.PS_GROUP = sdcModel.PS_GROUP;

                    List<StorePostingDateModel> psdm = null;
                    // The posting dates are fetched even when sdcModel already has one. A flag
                    // other than "S" shows its message and stops before anything is saved.
                    ReturnBaseModel rbmmsg = CommonMethod.DevMethod.PostingDate(UserModel.UserLoginModel.PRODUCT_STORE_ID,
                                                                                ref psdm);
                    if (!rbmmsg.flag.Equals("S"))
                    {
                        MessageUtil.ShowMessageBox(rbmmsg.msg, "提示信息", MessageBoxButtons.OK);
                        return;
                    }
                    
                    // The posting date is chosen in this order: the selected store's own date,
                    // else the first fetched date cut to midnight, else none is set.
                    if (sdcModel.POSTING_DATE.HasValue)
                    {
                        header.POSTING_DATE = sdcModel.POSTING_DATE;
                    }
                    else
                    {
                        if (psdm != null && psdm.Count > 0 && psdm[0].POSTING_DATE.HasValue)
                        {//记账日期
                            header.POSTING_DATE = Convert.ToDateTime(
                                Convert.ToDateTime(psdm[0].POSTING_DATE).ToString("yyyy-MM-dd"));
                        }
                    }

                    // LINE_NO is renumbered 1, 2, 3… in list order, and DOC_ID is written onto the
                    // dimList rows themselves, so the projection below picks up both.
                    for (int i = 0; i < dimList.Count; i++)
                    {
                        dimList[i].LINE_NO = (i + 1);
                        dimList[i].DOC_ID = header.DOC_ID;
                    }
                    // QUANTITY and RETURN_QUANTITY are rounded to 3 places, so 1.23456 becomes
                    // 1.235. FACILITY_ID comes from dpm for every row.
                    List<DeliveryItemModel> dim = dimList.Select(p => new DeliveryItemModel
                    {
                        DOC_ID = p.DOC_ID,
                        BASE_ENTRY = sdcModel.DOC_ID,
                        BASE_LINE_NO = p.BASE_LINE_NO,
                        LINE_NO = p.LINE_NO,
                        MEMO = p.MEMO,
                        QUANTITY = Math.Round(Convert.ToDecimal(p.QUANTITY), 3),
                        PRODUCT_ID = p.PRODUCT_ID,
                        FACILITY_ID = dpm.FACILITY_ID,
                        PRICE = p.PRICE,
                        MINOR_QUANTITY = p.MINOR_QUANTITY,
                        DELIVERY_QUANTITY = p.DELIVERY_QUANTITY,
                        BATCH_ID = p.BATCH_ID,
                        RETURN_QUANTITY = Math.Round(Convert.ToDecimal(p.RETURN_QUANTITY), 3),
                        RETURN_STATUS_ID = p.RETURN_STATUS_ID,
                        CREATED_STAMP = header.CREATED_STAMP,
                        UPDATED_STAMP = header.UPDATED_STAMP,
                        BOX_ID = p.BOX_ID,
                        IS_SYNC = "0",
                        PRIMARY_UNIT = p.PRIMARY_UNIT,
                        MINOR_UNIT = p.MINOR_UNIT,
                        WEIGHT = p.WEIGHT,
                        PRICE1 = p.PRICE1,
                        YH_QUANTITY = p.YH_QUANTITY
                    }).ToList();
                    // When dbm is present, its rows are tied to the same document and stamps
                    // before the insert; a null dbm is passed on as it is.
                    if (dbm != null)
                    {
                        foreach (var d in dbm)
                        {
                            d.DOC_ID = header.DOC_ID;
                            d.CREATED_STAMP = header.CREATED_STAMP;
                            d.UPDATED_STAMP = header.UPDATED_STAMP;
                            d.IS_SYNC = "0";
                        }
                    }
                    // Header, items and dbm go to the database in a single call. Only a non-null
                    // result with flag "S" counts as success; any other flag shows rbm.msg.
                    ReturnBaseModel rbm = DbBLL.InsertDelivery(header, dim, dbm);
                    if ((rbm != null) && (rbm.flag.Equals("S")))
                    {
                        // Same reset as on the zero-quantity path, so the form is already cleared
                        // when print runs.
                        if (dimList != null)
                        {
                            dimList.Clear();
                        }
                        gcData.DataSource = null;

                        lblStoreName.Text = "";
                        postingDate.Text = "";
                        clearData();
                        dmodel = null;
                        dbm = null;

                        //删除临时表
                        deleteTemp();

                        tWeight = Decimal.Zero;
                        autoData();

                        lblChangeBoxMessage.Text = "";
                        lblBoxDeviationMessage.Text = "";

                        if (this.subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.ShowPorductPanl(null);
                                customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                customerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.ShowPorductPanl(null);
                                subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                subCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                            }
                        }

                        if (!btnStartDelivery.Text.Equals("开始自动配送"))
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                        }
                        // header still holds the new DOC_ID after the lists are cleared, so the
                        // print uses the id of the saved document.
                        print(header.DOC_ID);

                        // After printing, the controller is disconnected and isNotOpen is set, as
                        // on the zero-quantity path.
                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                            AttrClass.isNotOpen = true;
                        }
                    }
                    else
                        MessageUtil.ShowMessageBox(rbm.msg, "提示信息", MessageBoxButtons.OK);
                }

            }
            catch (Exception ex)
            {
                // createLog records the exception in addition to the message box.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButtons.OK);
                createLog(ex);
            }
        }
    }
}
