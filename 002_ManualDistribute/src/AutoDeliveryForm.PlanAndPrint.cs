/*
 * Runs the automatic distribution screen for one store at a time. deliveryData takes the first
 * unsigned row of commandItems, fills the product panel, focuses that row in the plan grid and
 * mirrors it on whichever customer display subScreen selects, and autoData drops the finished
 * store from sdcmList and loads the next. Lookup helpers do not return values; they write into
 * shared form fields such as demandQuantity, commodityId, quantityStr and psConver, so callers
 * must read those fields right after the call. The rest covers manual product entry, grid paging,
 * function keys, slip and label printing through PrintTemplate.dll, and a resync that clears
 * SYNC_SCHEDULE rows and then listens on the PosSync named pipe.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using PosCommons.Moudule;
using DevExpress.XtraSplashScreen;
using ManualDistribute.BLL;
using PosCommons.UI;
using PosCommons.Model.ReturnModel;
using PosCommons.Model.Temp;
using DevExpress.XtraEditors.Controls;
using PosCommons.Database;
using IND880.Advance.APIClient;
using System.Threading;
using PosCommons.Model.DistributeModel;
using System.IO.Pipes;
using System.IO;
using System.Diagnostics;
using PosCommons.Model.UserModel;
using PosCommons.Moudule.DLL;
using PosCommons.CommonMethod;
using MES.WMS;
using PosCommons.Model;
using PosCommons;
namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {
        /// <summary>
        /// 根据配送单ID，商品ID获取要货数量
        /// </summary>
        public void getDataId(string docId, string productId)
        {
            // DbBLL.getQuantity fills this list through its ref parameter, so it starts empty and
            // holds the rows for the given docId and productId after the call.
            List<DeliveryItemModel> dim = new List<DeliveryItemModel>();
            ReturnBaseModel rm = DbBLL.getQuantity(docId, productId, ref dim);
            // Only the "S" flag branch reads the list. Any other flag resets demandQuantity to 0
            // and commodityId to an empty string. With flag "S" and an empty list, neither field
            // is touched and both keep the values from the previous call.
            if (rm.flag == "S")
            {
                if (dim != null && dim.Count > 0)
                {
                    for (int i = 0; i < dim.Count; i++)
                    {
                        // Every pass reads dim[0], so the result always comes from the first
                        // returned row, whatever the list length. A null QUANTITY or PRODUCT_ID
                        // resets both fields together, so they never hold a mix of old and new
                        // values.
                        if (dim[0].QUANTITY.HasValue && dim[0].PRODUCT_ID != null)
                        {
                            // QUANTITY is nullable, and HasValue was just checked, so the
                            // conversion gets a real number here.
                            demandQuantity = Convert.ToDecimal(dim[0].QUANTITY);
                            commodityId = dim[0].PRODUCT_ID;
                        }
                        else
                        {
                            demandQuantity = 0;
                            commodityId = "";
                        }
                    }
                }
            }
            else
            {
                demandQuantity = 0;
                commodityId = "";
            }
        }

        /// <summary>
        /// 根据商品id获取商品包装内含量
        /// </summary>
        public void getProductShipmentBoxType(string productId,int cxtype)
        {
            // The list is filled by ref for this product at the logged-in store,
            // UserLoginModel.PRODUCT_STORE_ID.
            List<FactoryPackedNetWeight> fpnw = new List<FactoryPackedNetWeight>();
            ReturnBaseModel rm = DbBLL.getProductShipmentBoxType(productId,UserLoginModel.PRODUCT_STORE_ID, ref fpnw);
            // Any flag other than "S" sets quantityStr to 0 and psConver to "N". With flag "S" and
            // no rows, both fields are also set to 0 and "N".
            if (rm.flag == "S")
            {
                if (fpnw == null || fpnw.Count == 0)
                {
                    quantityStr = 0;
                    psConver = "N";
                }
                if (fpnw != null && fpnw.Count > 0)
                {
                    // With cxtype 2, only quantityStr is set, from the first row's
                    // PACKED_NET_WEGIHT, with no check on its sign or on IS_SCALE_SORT, and
                    // psConver is left as it was. Every caller in this file passes 1.
                    if (cxtype == 2)
                    {
                        quantityStr = fpnw[0].PACKED_NET_WEGIHT;
                    }
                    else
                    {
                        for (int i = 0; i < fpnw.Count; i++)
                        {
                            // Only the first row counts. quantityStr and psConver take the row's
                            // values only when IS_SCALE_SORT is exactly "Y" and the packed net
                            // weight is above zero. For example, a weight of 2.5 with "Y" gives
                            // 2.5 and "Y", while 2.5 with "N", a weight of 0, or a null flag gives
                            // 0 and "N".
                            if (fpnw[0].IS_SCALE_SORT != null)
                            {
                                if (fpnw[0].PACKED_NET_WEGIHT > 0 && fpnw[0].IS_SCALE_SORT.Equals("Y"))
                                {
                                    quantityStr = fpnw[0].PACKED_NET_WEGIHT;
                                    psConver = fpnw[0].IS_SCALE_SORT;
                                }
                                else
                                {
                                    quantityStr = 0;
                                    psConver = "N";
                                }
                            }
                            else
                            {
                                quantityStr = 0;
                                psConver = "N";
                            }
                        }
                    }
                }
            }
            else
            {
                quantityStr = 0;
                psConver = "N";
            }
        }

        /// <summary>
        /// 根据配送单数据绑定商品、数量、价格，并延续下一个未签收的商品信息
        /// </summary>
        private void deliveryData()
        {
            // Everything below depends on commandItems and on the fields set by
            // getProductShipmentBoxType. Any exception is logged, and texts is still updated after
            // the catch.
            try
            {
                if (commandItems != null && commandItems.Count > 0)
                {
                    //获取未签收的商品信息
                    dcModel = commandItems.FirstOrDefault(p => p.SIGN == false);
                    if (dcModel != null)
                    {
                        // A fresh ProductModel is built from the order item so the customer
                        // display can show the same name, id and prices as the operator panel.
                        productM = new ProductModel();
                        productM.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                        productM.PRODUCT_ID = dcModel.PRODUCT_ID;
                        productM.DELIVERY_PRICE = dcModel.DELIVERY_PRICE;
                        productM.SALE_PRICE = dcModel.SALE_PRICE;

                        lblProductName.Text = dcModel.PRODUCT_NAME;                                                //商品名称
                        lblPrice.Text = Math.Round((dcModel.DELIVERY_PRICE ?? 0), 2).ToString();                   //商品配送价格
                        // Convert.ToInt32 turns a null MINOR_QUANTITY into 0.
                        minquantity = Convert.ToInt32(dcModel.MINOR_QUANTITY);
                        // This call must come before the display branches below, because they read
                        // the quantityStr and psConver it sets.
                        getProductShipmentBoxType(dcModel.PRODUCT_ID,1);//根据商品id获取商品包装内含量

                        // When dpm.PSC_CONVER is "Y", the delivery quantity starts at 0. Otherwise
                        // it starts at MINOR_QUANTITY with no decimals, or 1 when that is null.
                        // For example, 3.0 shows as "3".
                        if (!string.IsNullOrEmpty(dpm.PSC_CONVER) && dpm.PSC_CONVER.Equals("Y"))
                        {
                            this.txtDeliveryQuantity.Text = "0";                                                   //数量为空
                        }
                        else
                        {
                            this.txtDeliveryQuantity.Text = dcModel.MINOR_QUANTITY == null ? "1" : Convert.ToDecimal(dcModel.MINOR_QUANTITY).ToString("f0");
                        }

                        // Items sold by "WT_kg" are handled by weight. The two inner checks on
                        // IS_WEIGHT are exact opposites, so exactly one of them runs. Null or
                        // empty IS_WEIGHT counts as weighing.
                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                        {
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                // A preset packed weight is used only when KGConver and psConver
                                // are both "Y" and quantityStr is positive. It is then shown in a
                                // locked txtQuantity. In every other weighing case the live weight
                                // label is shown instead.
                                if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                {
                                    this.lblProductWeight.Visible = false;
                                    this.txtQuantity.Visible = true;
                                    this.txtQuantity.Text = quantityStr.ToString();
                                    this.txtQuantity.Enabled = false;
                                    this.txtDeliveryQuantity.Focus();
                                }
                                else
                                {
                                    this.lblProductWeight.Visible = true;
                                    this.txtQuantity.Visible = false;
                                    this.txtDeliveryQuantity.Focus();
                                }
                            }
                            // With IS_WEIGHT "N", the quantity box shows the ordered QUANTITY to
                            // two decimals, or "0.00" when it is null, and stays editable and
                            // takes focus.
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "f";             //根据重量计算时,数量上的输入按非金额的形式显示
                                this.txtQuantity.Text = dcModel.QUANTITY == null ? "0.00" : Convert.ToDecimal(dcModel.QUANTITY).ToString("f2");    //该了数利和重量不想关了
                                this.txtQuantity.Visible = true;
                                this.lblProductWeight.Visible = false;                //重量不可见,数量可见
                                this.txtQuantity.Enabled = true;
                                this.txtQuantity.Focus();
                            } 
                        }
                        else
                        {
                            // For items not sold by weight, the weight label is always hidden and
                            // txtQuantity is always visible, enabled and focused. Only its text
                            // depends on IS_WEIGHT: the ordered quantity under mask "d", or blank.
                            this.txtQuantity.Text = null;
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "d";             //根据重量计算时,数量上的输入按非金额的形式显示
                                this.txtQuantity.Text = dcModel.QUANTITY == null ? "0.00" : dcModel.QUANTITY.ToString();    //该了数利和重量不想关了
                            }
                            else
                            {
                                this.txtQuantity.Text = "";
                            }
                            this.txtQuantity.Visible = true;
                            this.txtQuantity.Enabled = true;
                            this.lblProductWeight.Visible = false;                      //重量不可见,数量可见
                            this.txtQuantity.Focus();
                        }
                    }
                    else
                    {
                        // With no unsigned item left, productM is null, so the customer display
                        // below receives null and clears its product panel.
                        productM = null;
                        this.panelProduct.Visible = false;         //控制显示配送商品，数量，价格是否显示
                    }

                    //要货窗内加载数据
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        //客显显示要货窗数据
                        int ww = commandItems.Count(p => p.SIGN == false);
                        // The count of unsigned items decides which plan row gets focus. If any
                        // remain, focus goes to dcModel's row. If none remain, focus goes to the
                        // last row.
                        if (ww > 0 )                                                                                    //判断是否有剩余的配送数据
                        {
                            // GetRowHandle turns the list index into the grid's row handle, so
                            // focus lands on the right row even if the grid shows rows in a
                            // different order from the list.
                            int i = commandItems.IndexOf(dcModel);                                                      //返回索引
                            // Setting the focused row raises gvDataPlan_FocusedRowChanged, which
                            // recomputes currentPP and pageTP before the customer display reads
                            // FocusedRowHandle below.
                            this.gvDataPlan.FocusedRowHandle = gvDataPlan.GetRowHandle(i);                              //当前订单号

                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                // SendNext runs on its own thread so the form does not wait on the
                                // controller. It gets the next product id, or an empty string once
                                // every item is signed, and it only runs when
                                // AttrClass.controllerIp is set.
                                new Thread(new ParameterizedThreadStart(SendNext)).Start(dcModel.PRODUCT_ID);      //串口下一包裹
                            }
                        }
                        else
                        {
                            // With an empty grid this sets the handle to -1.
                            this.gvDataPlan.FocusedRowHandle = this.gvDataPlan.RowCount - 1;                            //当前订单号
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                new Thread(new ParameterizedThreadStart(SendNext)).Start("");                  //串口下一包裹
                            }
                        }

                        //判断配送工作台有没有产品信息  双屏显示
                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                // subScreen "1" routes every mirror call to customerScreen. Any
                                // other value routes it to subCustomerScreen. Each is used only
                                // when not null.
                                customerScreen.PlanBindData(commandItems, this.gvDataPlan.FocusedRowHandle);              //客显
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.PlanBindData(commandItems, this.gvDataPlan.FocusedRowHandle);              //客显
                            }
                        }
                    }
                }

                //判断配送工作台有没有产品信息  双屏显示
                if (subScreen == "1")
                {
                    // This part runs even when commandItems is empty. The display gets productM
                    // only while panelProduct is visible, and null otherwise.
                    if (customerScreen != null && panelProduct.Visible)
                    {
                        customerScreen.ShowPorductPanl(productM);                                       //客显
                    }
                    else if (customerScreen != null)
                    {
                        customerScreen.ShowPorductPanl(null);
                    }
                }
                else
                {
                    if (subCustomerScreen != null && panelProduct.Visible)
                    {
                        subCustomerScreen.ShowPorductPanl(productM);                                       //客显
                    }
                    else if (subCustomerScreen != null)
                    {
                        subCustomerScreen.ShowPorductPanl(null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelpler.WriteLog("deliveryData"+ex.Message);
                createLog(ex);
            }
            // texts follows txtQuantity.Enabled: 2 when the box is locked, for example when it
            // shows a preset packed weight, and 1 otherwise.
            if (this.txtQuantity.Enabled.Equals(false))
            {
                texts = 2;       //光标被禁用
            }
            else 
            {
                texts = 1;       //光标获得
            }
        }
        /// <summary>
        /// 自动配送获取数据
        /// </summary>
        private void autoData()
        {
            // The current store's items and both grids are cleared first, so the customer displays
            // and grids never show the previous store's lines.
            this.panelProduct.Visible = false;
            if (dimList != null)
            {
                dimList.Clear();
            }
            if (commandItems != null)
            {
                commandItems.Clear();
            }
            this.gcData.DataSource = null;
            this.gcDataPlan.DataSource = null;
            // If either sdcmList or sdcModel is null, only the clearing above happens. Otherwise
            // the finished store is removed from sdcmList, and data() is called when stores
            // remain.
            if (sdcmList != null && sdcModel != null)
            {
                sdcmList.Remove(sdcModel);
                if (sdcmList.Count > 0)
                {
                    data();
                }
                else
                {
                    //判断配送工作台有没有产品信息  双屏显示
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ShowPorductPanl(null);
                            // PlanBindData gets the now-empty commandItems, and FacilityData and
                            // StoreData get empty strings, which blanks every area of the customer
                            // display.
                            customerScreen.PlanBindData(commandItems, this.gvDataPlan.FocusedRowHandle);        //客显
                            customerScreen.FacilityData("");
                            customerScreen.StoreData("");
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ShowPorductPanl(null);
                            subCustomerScreen.PlanBindData(commandItems, this.gvDataPlan.FocusedRowHandle);        //客显
                            subCustomerScreen.FacilityData("");
                            subCustomerScreen.StoreData("");
                        }
                    }
                    // sdcModel is set to null so that btnAddProduct_Click and printStoreName have
                    // no store left to work on.
                    sdcModel = null;
                    this.lblStoreName.Text = "";
                    this.postingDate.Text = "";
                    MessageUtil.ShowMessageBox("已无自动配送门店要货信息,请退出.", "提示信息", 5);
                }
            }
        }

        /// <summary>
        /// 增加商品按钮auto
        /// </summary>
        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            // endResult is never changed below, so a manually added product always gets 1 as both
            // delivery prices, and the price label shows 1.
            int endResult = 1;
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // Adding a product is refused while an order item from the list is on the panel
                // with no manual product (pModel is null), or while the start button's caption
                // differs from "开始自动配送". In both cases an automatic run is considered active.
                if ((panelProduct.Visible && dcModel != null && pModel == null) || !btnStartDelivery.Text.Equals("开始自动配送"))
                {
                    MessageUtil.ShowMessageBox("当前正在进行自动配送,请先停止!", "提示信息", MsgBoxType.Error, 30);
                    return;
                }
                // The tare check applies only when weighing is on, which includes a null or empty
                // IS_WEIGHT. Scales of type "SG" skip it. Any other scale is queried through the
                // IND880 client, and adding is refused while it reports gross mode.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (AttratiItem.scaleType == "SG")
                    { }
                    else
                    {
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)//判断毛重
                        {
                            MessageUtil.ShowMessageBox("请先去皮!", "提示信息", MsgBoxType.Error, 30);  //在此判断毛重不能加产品
                            return;
                        }
                    }
                }
                if (sdcModel == null)
                {
                    MessageUtil.ShowMessageBox("请先选择门店", "提示信息");
                    return;
                }
                // The dialog is given the current store, and only its pm product is used after an
                // OK result. Cancel or a null pm changes nothing.
                ProductChoice pc = new ProductChoice(sdcModel);                      //会传一个参数下的,可以调用下
                pc.ShowIcon = false;
                pc.ShowInTaskbar = false;
                DialogResult dr = pc.ShowDialog();                                   //只返回最后的商品信息
                if (dr == DialogResult.OK)
                {
                    if (pc.pm != null)
                    {
                        // The quantity, weight and delivery count are reset before the new product
                        // is checked. They stay reset even if the store-enable check below rejects
                        // the product.
                        this.txtQuantity.Text = "0";
                        this.lblProductWeight.Text = "0.00";
                        this.txtDeliveryQuantity.Text = "1";
                        pModel = pc.pm;

                        List<ProductStoreIsEnableModel> psiem = null;
                        ReturnBaseModel rm = DbBLL.ProductIsEnableData(sdcModel.PRODUCT_STORE_ID, pModel.PRODUCT_ID, ref psiem);
                        if (!rm.flag.Equals("S"))
                        {
                            MessageUtil.ShowMessageBox(rm.msg, "提示信息");
                            pModel = null;
                            return;

                        }
                        // The product passes only if the store query returns at least one row and
                        // that row's IS_PS is neither empty nor "N" in any letter case. On
                        // rejection pModel is cleared, so the panel guard above no longer treats
                        // it as a manual product.
                        if (psiem == null || psiem.Count == 0 || string.IsNullOrEmpty(psiem[0].IS_PS) || psiem[0].IS_PS.ToUpper().Equals("N"))//判断是否启用
                        {
                            MessageUtil.ShowMessageBox("商品" + pModel.PRODUCT_NAME + "在配送门店没有启用,不能配送", "提示信息");
                            pModel = null;
                            return;
                        }

                        pModel.DELIVERY_PRICE = endResult;
                        pModel.DELIVERY_PRICE_1 = endResult;
                        pModel.SALE_PRICE = pModel.SALE_PRICE;
                        // These two calls set quantityStr, psConver and, judging by the check
                        // below, KGConver. The display logic that follows reads those fields, so
                        // the calls must stay in this order.
                        getProductShipmentBoxType(pModel.PRODUCT_ID,1);//根据商品id获取商品包装内含量
                        getKGConver();

                        panelProduct.Visible = true;                                                                    //配送信息展示区域
                        this.lblProductName.Text = pModel.PRODUCT_NAME;
                        this.lblPrice.Text = Math.Round((pModel.DELIVERY_PRICE ?? 0), 2).ToString();                              //商品配送价格

                        //加载商品时根据配送信息要求,控制数量或重量在前端的显示情况
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                if (KGConver.Equals("Y") && quantityStr > 0)
                                {
                                    this.lblProductWeight.Visible = false;
                                    this.txtQuantity.Visible = true;
                                    this.txtQuantity.Enabled = false;
                                    this.txtQuantity.Text = quantityStr.ToString();
                                    this.txtDeliveryQuantity.Focus();
                                }
                                else
                                {
                                    this.lblProductWeight.Visible = true;
                                    this.txtQuantity.Visible = false;
                                    this.txtDeliveryQuantity.Focus();
                                }
                            }
                            // For weighed products with IS_WEIGHT "N", only the mask changes.
                            // Visibility and text stay as they were when this method started.
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "f";    //该了数利和重量不想关了
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "d";    //该了数利和重量不想关了
                            }
                            else
                            {
                                this.txtQuantity.Text = "";
                            }
                            this.lblProductWeight.Visible = false;
                            this.txtQuantity.Visible = true;
                            this.txtQuantity.Enabled = true;
                            this.txtQuantity.Focus();
                        }

                        //判断配送工作台有没有产品信息  双屏显示

                        if (subScreen == "1")
                        {
                            // The customer display gets the product straight from the dialog, so
                            // it shows the price set above.
                            if (customerScreen != null)
                            {
                                customerScreen.ShowPorductPanl(pc.pm);                                         //客显
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.ShowPorductPanl(pc.pm);                                         //客显
                            }
                        }

                    }
                }

                // Elapsed time is logged only when the method reaches this line. Early returns and
                // exceptions skip it.
                sw.Stop();
                TimeSpan ts = sw.Elapsed;
                logger.Debug("自动配送预置键耗时：{0}(毫秒)", ts.TotalMilliseconds);
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");

                createLog(ex);
            }
            // Unlike deliveryData, this checks Visible rather than Enabled. A visible but locked
            // quantity box therefore still gives texts 1. Early returns inside the try leave texts
            // unchanged.
            if (this.txtQuantity.Visible.Equals(false))
            {
                texts = 2;           //光标被禁用
            }
            else 
            {
                texts = 1;           //光标获得
            }
        }

        /// <summary>
        /// 要货单数据加载
        /// </summary>
        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Total pages round up. For example, with pageS at 10 and 25 rows, 25 / 10 = 2 with
            // remainder 5, so pageT is 3.
            pageT = gvData.RowCount / pageS;                        //设置每页显示24笔后,全部项的页数
            if (gvData.RowCount % pageS > 0)
            {
                pageT++;
            }

            // The current page counts from 1. Handle 9 gives 10 / 10 = 1 with no remainder, so
            // page 1. Handle 10 gives 11 / 10 = 1 with remainder 1, so page 2. Handle -1, which
            // means no row, gives 0 and is raised to 1 below.
            currentP = (e.FocusedRowHandle + 1) / pageS;                   //设置每页显示24笔后当前页数
            if ((e.FocusedRowHandle + 1) % pageS > 0)
            {
                currentP++;
            }
            if (currentP == 0)
            {
                currentP = 1;
            }

            // The up button is off on the first row and the down button is off on the last row.
            // With one row, both are off.
            if (e.FocusedRowHandle == 0)
            {
                this.btnDeliveryPUP.Enabled = false;
            }
            else
            {
                this.btnDeliveryPUP.Enabled = true;
            }
            if (e.FocusedRowHandle == gvData.RowCount - 1)
            {
                this.btnDeliveryPDown.Enabled = false;
            }
            else
            {
                this.btnDeliveryPDown.Enabled = true;
            }

            //判断配送工作台有没有产品信息  双屏显示

            if (subScreen == "1")
            {
                if (customerScreen != null)
                {
                    // The customer display's order list follows the focused row of this grid,
                    // using dimList and the same row handle.
                    customerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);          //客显
                }
            }
            else
            {
                if (subCustomerScreen != null)
                {
                    subCustomerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);          //客显
                }
            }
        }

        /// <summary>
        /// 要货单上翻按钮
        /// </summary>
        private void btnDeliveryPUP_Click(object sender, EventArgs e)
        {
            // This branch runs only when currentP is above 1. Focus moves to the first row of the
            // current page, or to the first row of the previous page if it is already there. For
            // example, with pageS at 10, handle 15 (page 2) goes to 10, and handle 10 goes to 0.
            // Each move raises gvData_FocusedRowChanged, which updates currentP.
            if (currentP * pageS - pageS > 0)
            {
                int ss = 0;
                if (gvData.FocusedRowHandle % pageS == 0)
                {
                    ss = 1;
                }
                gvData.FocusedRowHandle = ((currentP - 1 - ss) * pageS);
            }
            else
            {
                gvData.FocusedRowHandle = 0;                        //第一条数据
            }
        }

        /// <summary>
        /// 要货单下翻按钮
        /// </summary>
        private void btnDeliveryPDown_Click(object sender, EventArgs e)
        {
            // (currentP - 1) * pageS + pageS is the first row of the next page. For example, with
            // pageS at 10 and 25 rows, handle 15 (page 2) goes to 20, and handle 22 (page 3) would
            // go to 30, which is out of range, so it is clamped to 24.
            if ((currentP - 1) * pageS + pageS < gvData.RowCount)
            {
                gvData.FocusedRowHandle = (currentP - 1) * pageS + pageS;
            }
            else
            {
                gvData.FocusedRowHandle = gvData.RowCount - 1;       //最后一条数据
            }
        }

        /// <summary>
        /// 配送订单上翻页
        /// </summary>
        private void btnPlanPUp_Click(object sender, EventArgs e)
        {
            // This works like btnDeliveryPUP_Click, but on the plan grid with currentPP and
            // pageSP, which gvDataPlan_FocusedRowChanged keeps up to date.
            if (currentPP * pageSP - pageSP > 0)
            {
                int ss = 0;
                if (gvDataPlan.FocusedRowHandle % pageSP == 0)
                {
                    ss = 1;
                }
                gvDataPlan.FocusedRowHandle = ((currentPP - 1 - ss) * pageSP);
            }
            else
            {
                gvDataPlan.FocusedRowHandle = 0;                        //第一条数据
            }
        }

        /// <summary>
        /// 配送订单下翻页
        /// </summary>
        private void btnPlanPDown_Click(object sender, EventArgs e)
        {
            // This moves to the first row of the next plan page, clamped to the last row when that
            // page does not exist.
            if ((currentPP - 1) * pageSP + pageSP < gvDataPlan.RowCount)
            {
                gvDataPlan.FocusedRowHandle = (currentPP - 1) * pageSP + pageSP;
            }
            else
            {
                gvDataPlan.FocusedRowHandle = gvDataPlan.RowCount - 1;       //最后一条数据
            }
        }

        /// <summary>
        /// 配送订单数据变化
        /// </summary>
        private void gvDataPlan_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // The counts round up the same way as gvData_FocusedRowChanged, using pageSP. This
            // handler also runs when deliveryData moves the plan focus, not only on user clicks.
            pageTP = gvDataPlan.RowCount / pageSP;                        //设置每页显示24笔后,全部项的页数
            if (gvDataPlan.RowCount % pageSP > 0)
            {
                pageTP++;
            }

            currentPP = (e.FocusedRowHandle + 1) / pageSP;                   //设置每页显示24笔后当前页数
            if ((e.FocusedRowHandle + 1) % pageSP > 0)
            {
                currentPP++;
            }
            if (currentPP == 0)
            {
                currentPP = 1;
            }

            if (e.FocusedRowHandle == 0)
            {
                this.btnPlanPUp.Enabled = false;
            }
            else
            {
                this.btnPlanPUp.Enabled = true;
            }
            if (e.FocusedRowHandle == gvDataPlan.RowCount - 1)
            {
                this.btnPlanPDown.Enabled = false;
            }
            else
            {
                this.btnPlanPDown.Enabled = true;
            }
        }

        /// <summary>
        /// 打印凭条
        /// </summary>
        /// <param name="docId"></param>
        private void print(string docId)
        {
            // The slip is printed by the "PrintDeliveryTemplate" entry of PrintTemplate.dll,
            // reached through DllInvoke. A false return shows a message, a null return is ignored,
            // and exceptions are only logged.
            try
            {
                object returnValue = null;
                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "PrintDeliveryTemplate", new object[] { docId }, out returnValue);
                if (returnValue != null)
                {
                    if (!Convert.ToBoolean(returnValue))
                    {
                        MessageUtil.ShowMessageBox("打印失败.", 3);
                    }
                }
            }
            catch (Exception err)
            {
                createLog(err);
            }
        }

        /// <summary>
        /// 配送的补打
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // DbBLL.PrintDocId looks up a docid for this store, the "AUTO" type and this
                // scale. A reprint happens only with flag "S" and a non-empty docid. Otherwise
                // nothing is shown to the operator.
                string docid = null;
                ReturnBaseModel rm = DbBLL.PrintDocId(UserLoginModel.PRODUCT_STORE_ID, "AUTO", UserLoginModel.SCALE_ID, ref docid);
                if (rm.flag.Equals("S") && !string.IsNullOrEmpty(docid))
                {
                    print(docid);
                }

            }
            catch (Exception ex)
            {
                createLog(ex);
            }
        }

        private void txtQuantity_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// 快捷键
        /// </summary>
        private void AutoDelivery_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms once when the visible quantity box, or else the weight label,
            // holds a number above zero.
            if (e.KeyCode == Keys.Return)//回车键 
            {
                if (panelProduct.Visible && this.txtQuantity.Visible && !string.IsNullOrEmpty(this.txtQuantity.Text) && Convert.ToDecimal(this.txtQuantity.Text) > 0)
                {
                    this.btnConfirm_Click(null, null);
                    return;
                }
                if (!string.IsNullOrEmpty(this.lblProductWeight.Text) && Convert.ToDecimal(this.lblProductWeight.Text) > 0)
                {
                    this.btnConfirm_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // On scales of type "SG", F1 and F2 send tare "0.1" and zero directly. Other
                // scales go through the tare buttons. F3 to F6 map to fixed tare, weigh, complete
                // and store-label printing on every scale type.
                if (AttratiItem.scaleType == "SG")
                {
                    send_tare("0.1");
                }
                else
                {
                    this.btnTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                if (AttratiItem.scaleType == "SG")
                {
                    send_zero();
                }
                else
                {
                    this.btnClearTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F3)
            {
                this.btnFixedTare_Click(null, null);
            }
            else if (e.KeyCode == Keys.F4)
            {
                this.btnWeight_Click(null, null);
            }
            else if (e.KeyCode == Keys.F5)
            {
                this.btnComplete_Click(null, null);
            }
            else if (e.KeyCode == Keys.F6)
            {
                this.simpleButton1_Click(null, null);
            }
        }

        /// <summary>
        /// 判断配送数据是否重新下载
        /// </summary>
        /// <returns></returns>
        private bool unSyncSchedule()
        {
            // Returns true when at least one SYNC_SCHEDULE row exists for 'DeliveryWindow' or
            // 'DeliveryCommand'. A query error is logged and the result stays false.
            bool flaga = false;
            try
            {
                string sql = "SELECT *  FROM SYNC_SCHEDULE WHERE ENTITY_NAME='DeliveryWindow' OR ENTITY_NAME='DeliveryCommand'";
                DataBase db = new DataBase();
                List<Dictionary<String, Object>> dt = db.getDictionaryList(sql);
                if (dt != null && dt.Count > 0)
                {
                    flaga= true;
                }
            }
            catch (Exception ex)
            {
                createLog(ex);
            }
            return flaga;
        }

        /// <summary>
        /// 删除配送窗口和要货文件(配送窗口，价格策略重下)
        /// </summary>
        private void deleteSyncSchedule()
        {
            try
            {
                //获取连接信息
                DataBase dbase = new DataBase();
                // The delete runs inside a transaction on the connection from DataBase and is
                // committed right after updateData returns.
                int bb;
                using (SqlConnection conn = dbase.GetSqlConnection())
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    // This removes three entity names, 'DeliveryProductAuto' included, while
                    // unSyncSchedule checks only the first two.
                    string sql = "DELETE FROM SYNC_SCHEDULE WHERE ENTITY_NAME = 'DeliveryWindow' OR ENTITY_NAME = 'DeliveryCommand' OR  ENTITY_NAME = 'DeliveryProductAuto' ";
                    bb = dbase.updateData(sql, null, conn, trans);
                    trans.Commit();
                }
                // A resync starts only when at least one row was deleted. It runs on a new thread
                // so the caller is not held while syncData waits on the pipe.
                if (bb > 0)
                {
                    new System.Threading.Thread(() =>
                    {
                        this.syncData();

                    }).Start();
                }
            }
            catch (Exception e)
            { 
                createLog(e);
            }
        }

        /// <summary>
        /// 同步数据
        /// </summary>
        private void syncData()
        {
            string procPath = "PosSync";
            // A process id of 0 means no PosSync process was found. In that case the user is asked
            // to start it, but only if PosSync\PosSync.exe exists under the application folder.
            // Otherwise a message is shown and the sync is abandoned.
            if (DevMethod.GetPidByProcessName(procPath)==0)
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "PosSync\\PosSync.exe"))
                {
                    DialogResult r = MessageUtil.ShowMessageBox("同步程序未运行,是否启动同步程序?", "提示信息", MessageBoxButton.YesNo);

                    // Only a Cancel result stops here. Any other answer starts PosSync.exe.
                    if (r == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        Process p = new Process();
                        p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "PosSync\\PosSync.exe";
                        p.StartInfo.RedirectStandardError = false;
                        p.StartInfo.UseShellExecute = true;
                        p.StartInfo.CreateNoWindow = true;
                        p.Start();

                        // The 3 second pause gives the new process time to open its pipe before
                        // Connect is tried.
                        Thread.Sleep(3000);
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox("同步程序未运行.", "提示信息");
                    return;
                }
            }
            ssm.ShowWaitForm();
            ssm.SetWaitFormCaption("正在同步数据, 请稍候...");
            try
            {
                // This connects as a read-only client to the local pipe "syncAll" and waits up to
                // 10 seconds. A timeout or connection error goes to the catch, which closes the
                // wait form and reports the failure.
                using (NamedPipeClientStream pipeStream = new NamedPipeClientStream(".", "syncAll", PipeDirection.In))
                {
                    pipeStream.Connect(10*1000);
                    using (StreamReader reader = new StreamReader(pipeStream))
                    {
                        string temp;
                        // Lines are read until the server closes the pipe. A "False" line closes
                        // the wait form, but reading continues, so the method returns only when
                        // the pipe ends.
                        while ((temp = reader.ReadLine()) != null)
                        {
                            if (temp.Equals("False"))
                            {
                                ssm.CloseWaitForm();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ssm.IsSplashFormVisible)
                {
                    ssm.CloseWaitForm();
                }
                MessageUtil.ShowMessageBox("连接同步程序失败.", MsgBoxType.Error);
                createLog(ex);
                return;
            }
            // The visibility check avoids a second close when a "False" line has already closed
            // the wait form.
            if (ssm.IsSplashFormVisible)
            {
                ssm.CloseWaitForm();
            }
        }

        /// <summary>
        /// 打印门店
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Store-label printing runs on its own thread so the form stays responsive. Errors
                // are handled inside printStoreName, not here.
                Thread pp = new Thread(new ParameterizedThreadStart(printStoreName));
                pp.Start();
            }
            catch (Exception ex)
            {
                createLog(ex);
            }
        }
        /// <summary>
        /// 打印门店
        /// </summary>
        /// <param name="obje"></param>
        private void printStoreName(object obje)
        {
            try
            {
                object returnValue = null;
                // This prints the current store's name, geo name and brand name with scaleId
                // through the "PrintStoreName" entry of PrintTemplate.dll. If sdcModel is null,
                // the resulting exception is caught and logged, and nothing is printed.
                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "PrintStoreName", new object[] { scaleId, sdcModel.STORE_NAME, sdcModel.GEO_NAME, sdcModel.BRAND_NAME }, out returnValue);
                if (returnValue != null)
                {
                    if (!Convert.ToBoolean(returnValue))
                    {
                        MessageUtil.ShowMessageBox("打印失败.", 3);
                    }
                }
            }
            catch (Exception err)
            {
                createLog(err);
            }
        }
    }
}
