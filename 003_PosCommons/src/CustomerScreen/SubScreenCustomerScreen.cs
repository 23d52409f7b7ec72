/*
 * The customer display of the delivery screens: a window the store's staff can watch while goods
 * are weighed. It shows the screen's title, the warehouse and the store being served, the weight
 * and tare, the product on the scale with its count, a box-change prompt, the plan lines (what the
 * store asked for) and the delivered lines. LoadForm places it full-size on the second monitor when
 * there is one, and otherwise as a window at the right of the main monitor, and shows it; CloseForm
 * closes it. The update methods may be called from any thread: they are run on the window's own
 * thread, and do nothing once the window is closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PosCommons.Model.DistributeModel;

namespace PosCommons.CustomerScreen
{
    public class SubScreenCustomerScreen : Form
    {
        private readonly Label lblTitle = new Label();
        private readonly Label lblFacility = new Label();
        private readonly Label lblStore = new Label();
        private readonly Label lblWeight = new Label();
        private readonly Label lblTare = new Label();
        private readonly Label lblProduct = new Label();
        private readonly Label lblQuantity = new Label();
        private readonly Label lblBoxPrompt = new Label();
        private readonly DataGridView gridPlan = new DataGridView();
        private readonly DataGridView gridDelivery = new DataGridView();

        public SubScreenCustomerScreen()
        {
            // The caption set here is replaced by the title that LoadForm receives.
            this.Text = "客户显示";
            this.BackColor = Color.White;
            this.ShowIcon = false;
            // A manual start position lets the Bounds or Location set in LoadForm take effect,
            // instead of Windows choosing the place.
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(640, 560);
            this.MinimumSize = new Size(480, 420);

            // Several labels share these two font objects, so changing one of them changes every
            // label that uses it.
            Font big = new Font("微软雅黑", 18F, FontStyle.Bold);
            Font normal = new Font("微软雅黑", 13F);

            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 44;
            lblTitle.Font = big;
            lblTitle.BackColor = Color.FromArgb(0, 122, 204);
            lblTitle.ForeColor = Color.White;
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;

            // The info area is a 2 by 4 grid of equal cells: facility and store in row 0, weight
            // and tare in row 1, product and quantity in row 2, and the box prompt spanning both
            // columns in row 3. At the fixed 160-pixel height, each row is 40 pixels tall.
            TableLayoutPanel info = new TableLayoutPanel();
            info.Dock = DockStyle.Top;
            info.Height = 160;
            info.ColumnCount = 2;
            info.RowCount = 4;
            info.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            info.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            for (int i = 0; i < 4; i++)
            {
                info.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            }
            foreach (Label l in new[] { lblFacility, lblStore, lblWeight, lblTare, lblProduct, lblQuantity })
            {
                l.Dock = DockStyle.Fill;
                l.Font = normal;
                l.TextAlign = ContentAlignment.MiddleLeft;
            }
            // Weight and product are restyled after the loop so that the big font overrides the
            // shared normal one.
            lblWeight.Font = big;
            lblWeight.ForeColor = Color.FromArgb(0, 128, 0);
            lblProduct.Font = big;
            lblBoxPrompt.Dock = DockStyle.Fill;
            lblBoxPrompt.Font = big;
            lblBoxPrompt.ForeColor = Color.Red;
            lblBoxPrompt.TextAlign = ContentAlignment.MiddleCenter;
            info.Controls.Add(lblFacility, 0, 0);
            info.Controls.Add(lblStore, 1, 0);
            info.Controls.Add(lblWeight, 0, 1);
            info.Controls.Add(lblTare, 1, 1);
            info.Controls.Add(lblProduct, 0, 2);
            info.Controls.Add(lblQuantity, 1, 2);
            info.Controls.Add(lblBoxPrompt, 0, 3);
            info.SetColumnSpan(lblBoxPrompt, 2);

            SetupGrid(gridPlan, new[] { "商品名称", "要货数量", "单位" });
            SetupGrid(gridDelivery, new[] { "商品名称", "框号", "袋/只数", "数量" });

            // Horizontal orientation stacks the plan grid above the delivered grid.
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            split.Panel1.Controls.Add(gridPlan);
            split.Panel2.Controls.Add(gridDelivery);

            // The add order matters for docking. WinForms lays out docked controls from the last
            // added to the first, so the title takes the top edge, the info panel sits under it,
            // and the Fill-docked split gets whatever space is left.
            this.Controls.Add(split);
            this.Controls.Add(info);
            this.Controls.Add(lblTitle);

            // Starts with zero weight and tare and an empty product and quantity. The form has no
            // handle yet, so OnUi runs these updates inline.
            ScaleWeight("0.000", "0.000");
            ShowPorductPanl(null);
        }

        /// <summary>
        /// Applies the shared read-only look to a grid and adds one text column per header, using
        /// the header text as both the column name and its caption.
        /// </summary>
        private static void SetupGrid(DataGridView grid, string[] headers)
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.BackgroundColor = Color.White;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Font = new Font("微软雅黑", 12F);
            grid.RowTemplate.Height = 30;
            foreach (string h in headers)
            {
                grid.Columns.Add(h, h);
            }
            // The other columns keep the default fill weight of 100. In the three-column plan grid
            // the name column gets 250 of 450 parts, about 56% of the width; in the four-column
            // delivered grid it gets 250 of 550, about 45%.
            grid.Columns[0].FillWeight = 250;
        }

        /// <summary>
        /// 加载并显示客显：有副屏则铺满副屏，否则放在主屏右侧
        /// </summary>
        public void LoadForm(string title)
        {
            this.Text = title;
            lblTitle.Text = title;

            // Any non-primary screen counts; when there are several, the first one listed is used.
            Screen second = Screen.AllScreens.FirstOrDefault(s => !s.Primary);
            if (second != null)
            {
                // The window becomes borderless and is sized to the whole second screen's bounds,
                // not just its working area.
                this.FormBorderStyle = FormBorderStyle.None;
                this.Bounds = second.Bounds;
            }
            else
            {
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // Places the window right-aligned at the top of the working area. With an area
                // from 0 to 1920 and the default width of 640, x is 1280. If the window is wider
                // than the area, it stays at the left edge.
                this.Location = new Point(Math.Max(area.Left, area.Right - this.Width), area.Top);
            }
            // LoadForm touches the form directly rather than through OnUi, so it has to be called
            // on the thread that will own the window.
            this.Show();
        }

        public void CloseForm()
        {
            // Closing a form shown with Show also disposes it, after which OnUi turns every
            // further update into a no-op.
            OnUi(() => this.Close());
        }

        /// <summary>
        /// 仓库
        /// </summary>
        public void FacilityData(string facilityName)
        {
            OnUi(() => lblFacility.Text = "仓库：" + facilityName);
        }

        /// <summary>
        /// 门店
        /// </summary>
        public void StoreData(string storeName)
        {
            OnUi(() => lblStore.Text = "门店：" + storeName);
        }

        /// <summary>
        /// 重量、皮重
        /// </summary>
        public void ScaleWeight(string weight, string tare)
        {
            OnUi(() =>
            {
                lblWeight.Text = "重量：" + weight;
                lblTare.Text = "皮重：" + tare;
            });
        }

        /// <summary>
        /// 当前商品数量
        /// </summary>
        public void ShowPorductQuantity(string quantity)
        {
            OnUi(() => lblQuantity.Text = "数量：" + quantity);
        }

        /// <summary>
        /// 当前商品；null 时清空
        /// </summary>
        public void ShowPorductPanl(ProductModel product)
        {
            OnUi(() =>
            {
                // A null product clears both the product and quantity labels. A non-null product
                // leaves the quantity label unchanged, so the quantity is set separately through
                // ShowPorductQuantity.
                lblProduct.Text = product == null ? "" : "商品：" + product.PRODUCT_NAME;
                if (product == null)
                {
                    lblQuantity.Text = "";
                }
            });
        }

        /// <summary>
        /// 换筐提示；msg 为空时不显示
        /// </summary>
        public void ChangeBoxPrompt(string msg, string prompt)
        {
            // With msg "3" and prompt P, the label reads P, a full-width colon, then 3. A null or
            // empty msg blanks the label whatever prompt holds.
            OnUi(() => lblBoxPrompt.Text = string.IsNullOrEmpty(msg) ? "" : prompt + "：" + msg);
        }

        /// <summary>
        /// 已配送明细
        /// </summary>
        public void DeliveryBindData(List<DeliveryItemDtlModel> items, int focusedRow)
        {
            // The row arrays are built on the caller's thread at call time, so the grid shows the
            // values as they were when called, even though BeginInvoke may run the fill later. A
            // null list empties the grid. Cells follow the column order: name, box number,
            // DELIVERY_QUANTITY in the bag/piece column, then QUANTITY.
            List<object[]> rows = items == null ? new List<object[]>() : items.Select(p => new object[] { p.PRODUCT_NAME, p.BOX_ID, p.DELIVERY_QUANTITY, p.QUANTITY }).ToList();
            OnUi(() => FillGrid(gridDelivery, rows, focusedRow));
        }

        /// <summary>
        /// 要货明细
        /// </summary>
        public void PlanBindData(List<DeliveryCommandItemDtlModel> items, int focusedRow)
        {
            // Same snapshot rule for the plan lines, which fill the name, requested QUANTITY and
            // PRIMARY_UNIT columns.
            List<object[]> rows = items == null ? new List<object[]>() : items.Select(p => new object[] { p.PRODUCT_NAME, p.QUANTITY, p.PRIMARY_UNIT }).ToList();
            OnUi(() => FillGrid(gridPlan, rows, focusedRow));
        }

        /// <summary>
        /// Replaces every row, then highlights and scrolls to focusedRow. A value of -1, or any
        /// index outside 0 to Count-1, leaves no row selected.
        /// </summary>
        private static void FillGrid(DataGridView grid, List<object[]> rows, int focusedRow)
        {
            grid.Rows.Clear();
            foreach (object[] row in rows)
            {
                grid.Rows.Add(row);
            }
            // Drops any selection left by the rebuild, so at most the focused row ends up
            // highlighted.
            grid.ClearSelection();
            if (focusedRow >= 0 && focusedRow < grid.Rows.Count)
            {
                grid.Rows[focusedRow].Selected = true;
                // Scrolls so that the focused row becomes the top visible row.
                grid.FirstDisplayedScrollingRowIndex = focusedRow;
            }
        }

        private void OnUi(Action action)
        {
            // Once the form is closed it is disposed, and BeginInvoke on a disposed form throws,
            // so late updates are dropped here instead.
            if (this.IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the update and returns without waiting, so a worker thread is
                // not blocked by the UI thread.
                this.BeginInvoke(action);
            }
            else
            {
                // On the UI thread, or before the window handle exists, the action runs
                // immediately.
                action();
            }
        }
    }
}
