/*
 * Finishes the current manual delivery when the complete button is pressed. It first releases the
 * PTL controller, then checks the grid, carry-box weighing, warehouse, store and any product still
 * on the scale. If every line's quantity adds up to zero, no delivery document is written: the
 * products of a loaded delivery command are passed to updateitem and the form is reset. Otherwise
 * it builds a header and item list from dimList, psm, dmodel and the optional
 * deliveryCommandHeaderModel, and stamps the package rows in dbm with the new document id. It
 * saves all three through DbBLL.InsertDelivery, and on success it resets the same shared state,
 * clears the scale and the customer display, and prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PosCommons.CommonMethod;
using PosCommons.Model.UserModel;
using PosCommons.Model.ProductStore;
using PosCommons.UUID;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Moudule;
using PosCommons.UI;
using ManualDistribute.BLL;
using MES.WMS.Common.SPMES_PTL_API;

namespace ManualDistribute
{
    public partial class ManualDelivery : BaseForm
    {
        #region 完成
        private void btnComplete_Click(object sender, EventArgs e)
        {
            try
            {
                // The controller is disconnected and isNotOpen is set before any check runs, so it
                // stays disconnected even when the method returns early on a validation failure.
                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                    AttrClass.isNotOpen = true;
                }
                // An empty grid ends the method silently, with no message.
                if (this.gvData.RowCount <= 0) return;
                #region 完成前检查
                if (cbCarryBox.Checked)
                {
                    // In carry-box mode every line must already have a box; a null BOX_ID counts
                    // as 0 through GetValueOrDefault, so unweighed lines are caught.
                    int chkcount = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (chkcount > 0)
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox("有商品未进行整筐称重,不能完成!", "提示信息", MessageUtil.Messages.FAILD);
                        return;
                    }
                } 
                if (fm == null)
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请选择仓库.", "提示信息", MessageUtil.Messages.FAILD);
                    return;
                }
                if (string.IsNullOrEmpty(fm.MOVEMENT_TYPE_ID))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("配送类型为空不能出库.", "提示信息", MessageUtil.Messages.FAILD);
                    return;
                }
                if (psm == null)
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MessageUtil.Messages.FAILD);
                    return;
                }
                // The product panel shows a product name while a weighing is still in progress,
                // and completing then would lose that weighing.
                if (panelProduct.Visible && !string.IsNullOrEmpty(lblProductName.Text))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("当前正在称重商品：" + lblProductName.Text + ".", "提示信息", MessageUtil.Messages.FAILD);
                    return;
                }
                #endregion
                // The sum includes negative quantities, so lines of 3 and -3 also take this
                // branch. This branch writes no delivery document.
                if (dimList.Sum(s => s.QUANTITY) <= 0)//全部门店零数量
                {
                    if (deliveryCommandHeaderModel != null)
                    {
                        // Builds a comma-separated list of product ids and then quotes each one,
                        // e.g. products A and B give A,B and then 'A','B', the form passed to
                        // updateitem along with the command's DOC_ID.
                        string productDelivery = "";
                        foreach (var item in dimList)
                        {
                            if ("".Equals(productDelivery))
                            {
                                productDelivery += item.PRODUCT_ID;
                            }
                            else
                            {
                                productDelivery += "," + item.PRODUCT_ID;
                            }
                        }
                        productDelivery = string.Format("'{0}'", productDelivery.Replace(",", "','"));
                        this.updateitem(deliveryCommandHeaderModel.DOC_ID, productDelivery);
                    }
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }
                    // This reset sequence is repeated after a successful save, and both copies
                    // must be kept in step when the state the form holds changes.
                    gcData.DataSource = null;
                    lblStoreName.Text = "";
                    clearData();
                    psm = null;
                    dmodel = null;
                    dbm = null;
                    // The scale is reset unless the user's IS_WEIGHT is exactly "N". An empty or
                    // any other value still counts as weighing.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (AttratiItem.scaleType == "SG")
                        {
                            // SG scales are reset by sending a tare of "0.1", and other scales
                            // through sHelper.ClearScale. In both cases carry-box mode can then be
                            // switched again.
                            int ss = send_tare("0.1");
                            cbCarryBox.Enabled = true;
                        }
                        else
                        {
                            sHelper.ClearScale(); 
                            cbCarryBox.Enabled = true;
                        }
                    }
                    deleteTemp();
                    // subScreen "1" selects customerScreen and any other value selects
                    // subCustomerScreen. The chosen display is rebound to the now empty dimList
                    // and cleared.
                    if (subScreen == "1")
                    {
                        if (this.customerScreen != null)//客显
                        {
                            customerScreen.ShowPorductPanl(null);
                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            customerScreen.PlanBindData(null, 0);
                            customerScreen.StoreData("");
                        }
                    }
                    else
                    { 
                        if (this.subCustomerScreen != null)//客显
                        {
                            subCustomerScreen.ShowPorductPanl(null);
                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            subCustomerScreen.PlanBindData(null, 0);
                            subCustomerScreen.StoreData("");
                        }
                    }
                    lblBoxDeviationMessage.Text = "";
                    // Dropping the command here means the next delivery falls back to the manual
                    // warehouse and dmodel values below, unless a command is loaded again.
                    deliveryCommandHeaderModel = null;
                    deliveryCommandItemModel = null;
                    tWeight = 0;

                    return;
                }
                #region 封装数据
                DeliveryHeaderModel header = new DeliveryHeaderModel();
                // Every saved delivery gets a fresh document id, and the item rows and package
                // rows are tied to it further down.
                header.DOC_ID = SetUpUUID.getAllDeliveryUUID();
                header.PRODUCT_STORE_ID =UserLoginModel.PRODUCT_STORE_ID;
                header.PRODUCT_STORE_ID_TO = psm.PRODUCT_STORE_ID;
                header.SCALE_ID = UserLoginModel.SCALE_ID;
                header.USER_ID = UserLoginModel.PARTY_ID;
                header.DOC_STATUS = Convert.ToInt32(DocStatus.ORDERED).ToString();
                header.STATUS = Convert.ToInt32(BusinessStatus.ACTIVE).ToString();
                header.IS_SYNC = "0";
                header.WINDOW_ID = UserLoginModel.WINDOW_ID;
                // Formatting to whole seconds and parsing back drops the milliseconds.
                // CREATED_STAMP and UPDATED_STAMP are the same value and are copied to every item
                // and package row.
                header.CREATED_STAMP = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                header.UPDATED_STAMP = header.CREATED_STAMP;
                //总金额                
                header.AMOUNT = dimList.Where(p => p.QUANTITY > 0).Sum(p => p.QUANTITY * p.PRICE);
                // AMOUNT above counts only positive lines, e.g. 2 × 5.00 and -1 × 5.00 give 10.00.
                // With a delivery command loaded, the base entry, movement type and carrier come
                // from it. Otherwise they come from the selected warehouse and from
                // queryCarrierPartyId for the target store.
                if (deliveryCommandHeaderModel != null)//下货通知单带过来
                {
                    header.BASE_ENTRY = deliveryCommandHeaderModel.DOC_ID;
                    header.MOVEMENT_TYPE_ID = deliveryCommandHeaderModel.MOVEMENT_TYPE_ID;
                    header.CARRIER_PARTY_ID = deliveryCommandHeaderModel.CARRIER_PARTY_ID;
                }
                else
                {
                    header.MOVEMENT_TYPE_ID = fm.MOVEMENT_TYPE_ID;
                    header.CARRIER_PARTY_ID = queryCarrierPartyId(psm.PRODUCT_STORE_ID);
                }
                header.ORDER_TYPE = "MANUAL";
                // Each of the five delivery-plan fields is taken from the command only when the
                // command has a non-null value, and otherwise from dmodel. If dmodel is null at
                // that point, the NullReferenceException is caught by the outer handler and shown
                // as a message.
                if (deliveryCommandHeaderModel != null && deliveryCommandHeaderModel.PS_MODE != null)//下货通知单带过来
                {
                    header.PS_MODE = deliveryCommandHeaderModel.PS_MODE;
                }
                else
                {
                    header.PS_MODE = dmodel.ps_code;
                }
                if (deliveryCommandHeaderModel != null && deliveryCommandHeaderModel.PS_GROUP != null)//下货通知单带过来
                {
                    header.PS_GROUP = deliveryCommandHeaderModel.PS_GROUP;
                }
                else
                {
                    header.PS_GROUP = dmodel.ps_group;
                }
                if (deliveryCommandHeaderModel != null && deliveryCommandHeaderModel.CARRIER_MODE != null)//下货通知单带过来
                {
                    header.CARRIER_MODE = deliveryCommandHeaderModel.CARRIER_MODE;
                }
                else
                {
                    header.CARRIER_MODE = dmodel.carrier_mode;
                }
                if (deliveryCommandHeaderModel != null && deliveryCommandHeaderModel.CARRIER_PLAN != null)//下货通知单带过来
                {
                    header.CARRIER_PLAN = deliveryCommandHeaderModel.CARRIER_PLAN;
                }
                else
                {
                    header.CARRIER_PLAN = dmodel.carrier_plan;
                }
                if (deliveryCommandHeaderModel != null && deliveryCommandHeaderModel.CARRIER_BILLING != null)//下货通知单带过来
                {
                    header.CARRIER_BILLING = deliveryCommandHeaderModel.CARRIER_BILLING;
                }
                else
                {
                    header.CARRIER_BILLING = dmodel.carrier_billing;
                }

                //单据过账日期
                List<StorePostingDateModel> dateList = null;
                // The store's posting dates are loaded through the ref list. Any flag other than
                // "S" shows its message and stops before anything is saved.
                ReturnBaseModel rbbm = PosCommons.CommonMethod.DevMethod.PostingDate(UserLoginModel.PRODUCT_STORE_ID, ref dateList);
                if (!rbbm.flag.Equals("S"))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox(rbbm.msg, "提示信息", MessageUtil.Messages.FAILD);
                    return;
                }
                // Posting date order: label30's text first, then the command's posting date, then
                // the first posting date from the store list. If none is present, POSTING_DATE
                // keeps its default. Text that cannot be parsed throws and is reported by the
                // outer catch.
                if (label30.Text != "")
                {
                    header.POSTING_DATE = Convert.ToDateTime(label30.Text);
                }
                else if (deliveryCommandHeaderModel != null && deliveryCommandHeaderModel.POSTING_DATE != null)
                {
                    // Formatting to yyyy-MM-dd and parsing back drops the time of day, so only the
                    // date is kept.
                    header.POSTING_DATE = Convert.ToDateTime(Convert.ToDateTime(deliveryCommandHeaderModel.POSTING_DATE).ToString("yyyy-MM-dd"));
                }
                else if (dateList != null && dateList.Count > 0 && dateList[0].POSTING_DATE != null)
                {
                    header.POSTING_DATE = Convert.ToDateTime(Convert.ToDateTime(dateList[0].POSTING_DATE).ToString("yyyy-MM-dd"));
                }


                string facilityId = null;
                string facilityIdTo = null;
                // On the command path the source facility is looked up by the command's DOC_ID and
                // facilityIdTo stays null. A false result or an empty facility stops the save.
                if (deliveryCommandHeaderModel != null)
                {
                    bool b = facilityData(deliveryCommandHeaderModel.DOC_ID, PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID, ref facilityId);
                    if (!b)
                    {
                        return;
                    }
                    if (string.IsNullOrEmpty(facilityId))
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox("根据配送计划单号读取配送仓库为空,不能配送!", "提示信息", MessageUtil.Messages.FAILD);
                        return;
                    }
                }
                else
                {
                    facilityId = fm.FACILITY_ID;
                    facilityIdTo = fm.FACILITY_ID_TO;
                }
                // Lines are renumbered 1..n in list order and given the new DOC_ID. This changes
                // the dimList entries themselves, before they are projected into DeliveryItemModel
                // rows. In that projection QUANTITY and RETURN_QUANTITY are rounded to three
                // decimals, e.g. 1.23456 becomes 1.235.
                for (int i = 0; i < dimList.Count; i++)
                {
                    dimList[i].LINE_NO = (i + 1);
                    dimList[i].DOC_ID = header.DOC_ID;
                }
                //生成明细
                List<DeliveryItemModel> lstm = dimList.Select(p => new DeliveryItemModel()
                {
                    DOC_ID = p.DOC_ID,
                    BASE_ENTRY = header.BASE_ENTRY,
                    BASE_LINE_NO = p.BASE_LINE_NO,
                    LINE_NO = p.LINE_NO,
                    MEMO = p.MEMO,
                    QUANTITY = Math.Round(Convert.ToDecimal(p.QUANTITY), 3),//明细数量
                    PRODUCT_ID = p.PRODUCT_ID,
                    FACILITY_ID =facilityId,//仓库ID
                    FACILITY_ID_TO = facilityIdTo,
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
                }).ToList();
                //更新包装明细数量
                if (dbm != null)
                {
                    // Package rows get the same document id, stamps and unsynced flag as the
                    // header, so that they are saved as part of this delivery.
                    foreach (var mm in dbm)
                    {
                        mm.DOC_ID = header.DOC_ID;
                        mm.CREATED_STAMP = header.CREATED_STAMP;
                        mm.UPDATED_STAMP = header.UPDATED_STAMP;
                        mm.IS_SYNC = "0";
                    }
                }
                // Header, items and packages go to DbBLL.InsertDelivery in a single call, and a
                // flag of "S" in the result is treated as success.
                ReturnBaseModel bb = DbBLL.InsertDelivery(header, lstm, dbm);
                #endregion
                if (bb != null && bb.flag.Equals("S"))
                {
                    // On success the form is reset the same way as in the zero-quantity branch, so
                    // the next store starts from an empty state.
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }
                    gcData.DataSource = null;
                    lblStoreName.Text = "";
                    clearData();
                    psm = null;
                    dmodel = null;
                    dbm = null;
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (AttratiItem.scaleType == "SG")
                        {
                            int ss = send_tare("0.1");
                            cbCarryBox.Enabled = true;
                        }
                        else
                        {
                            sHelper.ClearScale();
                             cbCarryBox.Enabled = true;
                        }
                    }
                    deleteTemp();
                    if (subScreen == "1")
                    {
                        if (this.customerScreen != null)//客显
                        {
                            customerScreen.ShowPorductPanl(null);
                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            customerScreen.PlanBindData(null, 0);
                            customerScreen.StoreData("");
                        }
                    }
                    else
                    {
                        if (this.subCustomerScreen != null)//客显
                        {
                            subCustomerScreen.ShowPorductPanl(null);
                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            subCustomerScreen.PlanBindData(null, 0);
                            subCustomerScreen.StoreData("");
                        }
                    }
                    lblBoxDeviationMessage.Text = "";
                    deliveryCommandHeaderModel = null;
                    deliveryCommandItemModel = null;
                    tWeight = 0;

                    //打印
                    try
                    {
                        print(header.DOC_ID);
                    }
                    catch (Exception) { }
                    PosCommons.UI.MessageUtil.ShowMessageBox("添加成功.", "提示信息", MessageUtil.Messages.FAILD);
                }
                else
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox(bb.msg, "提示信息", MessageUtil.Messages.FAILD);
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as a message. The controller disconnect done at the start
                // is not reversed.
                PosCommons.UI.MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageUtil.Messages.FAILD);
            }
        }
        #endregion
    }
}
