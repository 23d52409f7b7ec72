/*
 * Lets the user pick a delivery store and a delivery mode, and publishes the choice through static
 * fields that other code reads after this dialog closes. Load binds the store grid and fills the
 * mode combo from parameter rows with FL_CODE 1001. A store can be chosen by clicking a grid row
 * or by typing an ID prefix on the on-screen keypad, and both ways set psm. Confirm requires a
 * store and a mode, then sets the business date and DMode, resets the four other modes and returns
 * OK. The statics are shared by every instance, so readers see whatever the last confirm wrote.
 */
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using ManualDistribute.BLL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace ManualDistribute
{
    /// <summary>
    /// 门店选择(手动配送)：配送门店 psm，业务日期 md 与配送模式 DMode；
    /// 配送类型/方式、计划类型、计费方式在选门店时清空，由要货单带入
    /// </summary>
    public partial class StoreList : Form
    {
        /// <summary>
        /// Stores from DbBLL.ProductStoreData. If it stays null, typing a store ID never finds a
        /// match.
        /// </summary>
        List<ProductStoreModel> list = null;
        /// <summary>
        /// Holds modes in the same order their names were added to cbDMode, so btnConfirm can map
        /// SelectedIndex straight back to a row.
        /// </summary>
        List<ZdevParamContent> modeList = null;
        public ProductStoreModel psm = null;

        /// <summary>业务日期(yyyy-MM-dd)</summary>
        public static string md = "";
        /// <summary>配送模式(1001)</summary>
        public static ZdevParamContent DMode = new ZdevParamContent();
        /// <summary>配送类型</summary>
        public static ZdevParamContent cbtypeMode = new ZdevParamContent();
        /// <summary>配送方式</summary>
        public static ZdevParamContent cbModeMode = new ZdevParamContent();
        /// <summary>计划类型</summary>
        public static ZdevParamContent cbPlanMode = new ZdevParamContent();
        /// <summary>计费方式</summary>
        public static ZdevParamContent cbChargingMode = new ZdevParamContent();

        public StoreList()
        {
            InitializeComponent();
        }

        private void StoreList_Load(object sender, EventArgs e)
        {
            try
            {
                ReturnBaseModel flag = DbBLL.ProductStoreData(ref list);
                // The grid is bound only on an "S" result with at least one row. The mode combo is
                // still loaded when this check fails.
                if (flag.flag == "S" && list != null && list.Count > 0)
                {
                    this.gcData.DataSource = list;
                }

                DataBase db = new DataBase();
                SqlParameter[] param = new SqlParameter[] { new SqlParameter("@FL_CODE", "1001") };
                modeList = db.GetDataSql<ZdevParamContent>(" SELECT FL_CODE,FX_CODE,FX_NAME FROM ZDEV_PARAM_CONTENT WHERE FL_CODE=@FL_CODE ORDER BY FX_CODE ", param);
                if (modeList != null)
                {
                    foreach (ZdevParamContent mode in modeList)
                    {
                        cbDMode.Items.Add(mode.FX_NAME);
                    }
                    if (modeList.Count > 0)
                    {
                        // Defaulting to the first mode means SelectedIndex stays below 0 only when
                        // the query returned no rows.
                        cbDMode.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception skips the remaining steps; for example, a failing store query
                // leaves the mode combo empty.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (gvData.RowCount > 0)
            {
                // Also runs when txtStoreId_EditValueChanged moves the focused row, so psm and the
                // label follow the grid.
                this.psm = (ProductStoreModel)this.gvData.GetFocusedRow();
                if (this.psm != null)
                {
                    this.lblStoreName.Text = this.psm.STORE_NAME;
                }
            }
        }

        #region 数字键盘事件
        private void number_Click(object sender, EventArgs e)
        {
            // Focus must move first because SendKeys types into whichever control is active. A
            // button captioned "7" therefore appends 7 to txtStoreId.
            this.txtStoreId.Focus();
            DevExpress.XtraEditors.SimpleButton btn = (DevExpress.XtraEditors.SimpleButton)sender;
            SendKeys.Send(btn.Text);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.txtStoreId.Focus();
            SendKeys.Send("{BACKSPACE}");
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empty text is ignored by txtStoreId_EditValueChanged, so clearing keeps the
            // previously chosen store in psm.
            this.txtStoreId.Text = "";
        }
        #endregion

        private void txtStoreId_EditValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtStoreId.Text) && list != null)
            {
                // The first store in list order whose ID starts with the typed text wins. With IDs
                // "1001" and "1023", typing "10" selects "1001". No match sets psm to null, blanks
                // the label and leaves the grid focus unchanged.
                psm = list.FirstOrDefault(p => p.PRODUCT_STORE_ID.StartsWith(this.txtStoreId.Text));
                this.lblStoreName.Text = this.psm == null ? "" : this.psm.STORE_NAME;
                if (psm != null)
                {
                    this.gvData.FocusedRowHandle = gvData.GetRowHandle(list.IndexOf(this.psm));
                }
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // psm is null when the typed prefix matched no store.
                if (psm == null)
                {
                    MessageUtil.ShowMessageBox("编号为[" + this.txtStoreId.Text + "]的门店不存在.", "信息提示", MsgBoxType.Error);
                    return;
                }
                if (modeList == null || cbDMode.SelectedIndex < 0)
                {
                    MessageUtil.ShowMessageBox("请选择配送模式.", "信息提示", MsgBoxType.Error);
                    return;
                }
                // 业务日期：配送中心的过账日期，没有则为当天
                List<StorePostingDateModel> dateList = null;
                // The posting date is looked up for the logged-in user's store, not for psm.
                ReturnBaseModel rbm = DevMethod.PostingDate(UserLoginModel.PRODUCT_STORE_ID, ref dateList);
                if (rbm.flag == "S" && dateList != null && dateList.Count > 0 && dateList[0].POSTING_DATE != null)
                {
                    // Only the first returned row is used. The date is normalised to yyyy-MM-dd
                    // whatever form POSTING_DATE arrives in.
                    md = Convert.ToDateTime(dateList[0].POSTING_DATE).ToString("yyyy-MM-dd");
                }
                else
                {
                    md = DateTime.Now.ToString("yyyy-MM-dd");
                }
                DMode = modeList[cbDMode.SelectedIndex];
                // Fresh instances replace the old objects, so references taken earlier elsewhere
                // keep their old values.
                cbtypeMode = new ZdevParamContent() { FX_CODE = "" };
                cbModeMode = new ZdevParamContent() { FX_CODE = "" };
                cbPlanMode = new ZdevParamContent() { FX_CODE = "" };
                cbChargingMode = new ZdevParamContent() { FX_CODE = "" };
                // Setting DialogResult closes the modal form; the caller then reads psm and the
                // static fields.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "信息提示");
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way yields DialogResult.Cancel, and the static fields keep
            // their previous values.
            this.Close();
        }
    }
}
