/*
 * Lets the user pick one of the logged-in store's warehouses, either by tapping a grid row or by
 * typing a code on the on-screen keypad, and exposes the choice in the public fm field. Load
 * fetches the list once and binds it to the grid. Focusing a row and typing a code both update fm
 * and the name label, and a typed code also moves grid focus to the matching row. Confirm ends the
 * dialog with OK only when fm is set.
 */
using PosCommons;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MES.WMS.Common;
using ManualDistribute.BLL;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ManualDistribute
{
    public partial class FacilityList : Form
    {
        /// <summary>
        /// Filled through the ref argument on load; both the grid and the code search read this
        /// same list.
        /// </summary>
        List<MovementTypeModel> list = null;
        int status = 0;
        /// <summary>
        /// The selected warehouse, which the caller reads after an OK result; it is null until a
        /// row is focused or a code matches.
        /// </summary>
        public MovementTypeModel fm = null;

        public FacilityList()
        {
            InitializeComponent();
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FacilityList_Load(object sender, EventArgs e)
        {
            try
            {
                list = null;
                ReturnBaseModel flag = DbBLL.MovementTypeDeliveryData(PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID, ref list);
                // The list is bound only when the call reports "S" and returns at least one row;
                // otherwise the grid stays empty.
                if (flag.flag == "S")
                {
                    if (list != null && list.Count > 0)
                    {
                        this.gcData.DataSource = list;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                // With an empty grid there is no focused row to cast, so fm and the label keep
                // their values.
                if (gvData.RowCount > 0)
                {
                    this.fm = (PosCommons.Model.DistributeModel.MovementTypeModel)this.gvData.GetFocusedRow();
                    if (this.fm != null)
                    {
                        this.lblFacilityName.Text = this.fm.FACILITY_NAME;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        #region 数字键盘事件
        private void number_Click(object sender, EventArgs e)
        {
            // The keypad buttons have AllowFocus off, so focus stays in the code box and the sent
            // keys land there; the "00" button types two zeros.
            this.txtFacilityId.Focus();
            DevExpress.XtraEditors.SimpleButton btn = (DevExpress.XtraEditors.SimpleButton)sender;
            SendKeys.Send(btn.Text);
        }
        #endregion

        private void txtFacilityId_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtFacilityId.Text))
                {
                    // The first code that starts with the typed text wins, so list order decides:
                    // with codes 101 and 110, typing "1" picks 101 and typing "11" picks 110.
                    fm = list == null ? null : list.FirstOrDefault(p => p.FACILITY_ID.StartsWith(this.txtFacilityId.Text));
                    this.lblFacilityName.Text = this.fm == null ? "" : this.fm.FACILITY_NAME;
                    if (fm != null)
                    {
                        // Converts the list index to a grid row handle; focusing that row raises
                        // FocusedRowChanged, which sets fm to the same row again.
                        this.gvData.FocusedRowHandle = gvData.GetRowHandle(list.IndexOf(this.fm));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            SendKeys.Send("{BACKSPACE}"); 
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empty text skips the search, so fm keeps its last match.
            this.txtFacilityId.Text = "";
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (fm == null)
                {
                    MessageUtil.ShowMessageBox("编号为[" + this.txtFacilityId.Text + "]的仓库不存在.", "信息提示", MsgBoxType.Error);
                    return;
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "信息提示");
            }
        }

    }
}
