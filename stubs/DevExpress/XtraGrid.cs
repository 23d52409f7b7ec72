// Stand-in for the DevExpress WinForms grid the project uses (DevExpress.XtraGrid, .Columns,
// .Views.Base, .Views.Grid): a GridControl hosting a read-only DataGridView that shows the rows of
// its DataSource (a List<T>, a DataTable or any IList) through the columns of its GridView.
// Row handles are list indexes; -1 means "no row".
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows a bound list in a WinForms DataGridView in virtual mode. GridControl hosts that grid
    /// and a footer panel, and passes each DataSource assignment, refresh and EndInit to its main
    /// GridView's Bind. Bind turns the source into an IList, rebuilds the columns from the visible
    /// GridColumns, sets the row count, and keeps or resets the focused row index, which also
    /// serves as the row handle. Cells read their values through property descriptors when they are
    /// painted, and the footer draws each column's summaries. The syncing flag stops current-cell
    /// moves made in code from changing the focus.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly HostGrid Grid = new HostGrid();
        internal readonly Panel Footer = new Panel();
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            Grid.Dock = DockStyle.Fill;
            Footer.Dock = DockStyle.Bottom;
            Footer.Height = 24;
            Footer.Visible = false;
            Controls.Add(Grid);
            Controls.Add(Footer);
        }

        public BaseViewCollection ViewCollection { get; } = new BaseViewCollection();

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                }
            }
        }

        /// <summary>
        /// Changes to the list show only after RefreshDataSource, RefreshData or a new assignment,
        /// because this stub never listens for IBindingList or DataTable change notifications,
        /// unlike DevExpress, which updates the grid when those notifications arrive.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                bool same = ReferenceEquals(value, dataSource);
                dataSource = value;
                (mainView as GridView)?.Bind(value, same);
            }
        }

        /// <summary>Re-reads the data source (rows added, removed or changed in the list).</summary>
        public void RefreshDataSource()
        {
            (mainView as GridView)?.Bind(dataSource, true);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            (mainView as GridView)?.Bind(dataSource, true);
        }
    }

    /// <summary>
    /// The DataGridView inside a GridControl. UserInput is true while a mouse click or a key moves
    /// its current cell, so the view follows only the user's moves. Mono's DataGridView also moves
    /// the current cell to the first row when its window is created or its binding context changes;
    /// Rebound lets the view put its focused row back.
    /// </summary>
    internal class HostGrid : DataGridView
    {
        internal bool UserInput;

        internal event EventHandler Rebound;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            UserInput = true;
            base.OnMouseDown(e);
            UserInput = false;
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            UserInput = true;
            bool done = base.ProcessDataGridViewKey(e);
            UserInput = false;
            return done;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebound?.Invoke(this, e);
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            Rebound?.Invoke(this, e);
        }
    }

    public class BaseViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView v in views)
            {
                Add(v);
            }
        }
    }

    /// <summary>A footer summary of a column: Sum or Max of FieldName, shown with DisplayFormat.</summary>
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }

        internal string Compute(IList rows, PropertyDescriptorCollection props)
        {
            PropertyDescriptor pd = props?.Find(FieldName, true);
            decimal? result = null;
            if (pd != null)
            {
                foreach (object row in rows)
                {
                    object v = pd.GetValue(row);
                    if (v == null || v is DBNull)
                    {
                        continue;
                    }
                    decimal d = Convert.ToDecimal(v);
                    // Every summary type other than Sum takes the maximum here, unlike DevExpress,
                    // where Min, Count, Average and the other types each compute their own result.
                    result = result == null ? d : SummaryType == SummaryItemType.Sum ? result + d : Math.Max(result.Value, d);
                }
            }
            if (result == null && SummaryType == SummaryItemType.Sum)
            {
                result = 0;
            }
            return string.Format(string.IsNullOrEmpty(DisplayFormat) ? "{0}" : DisplayFormat, result);
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumnSummaryItemCollection : Collection<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items)
        {
            foreach (GridSummaryItem i in items)
            {
                Add(i);
            }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn c in columns)
            {
                Add(c);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public virtual GridControl GridControl { get; set; }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle)
        {
            FocusedRowHandle = focusedRowHandle;
        }

        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowFooter { get; set; }
        /// <summary>
        /// Nothing reads this flag here, so no group panel is shown and rows are never grouped,
        /// unlike DevExpress, which shows the group panel while this is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    /// <summary>
    /// The rows of the bound list shown in the host's DataGridView (virtual mode: values are read
    /// from the list items whenever a cell is painted). The focused row is the grid's current row.
    /// </summary>
    public class GridView : BaseView
    {
        private GridControl gridControl;
        private IList rows = new object[0];
        private PropertyDescriptorCollection props;
        private GridColumn[] shown = new GridColumn[0];
        private int focused = -1;
        private bool syncing;

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int RowHeight { get; set; } = -1;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public override GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value)
                {
                    return;
                }
                gridControl = value;
                HostGrid g = value.Grid;
                g.VirtualMode = true;
                // The grid is always read-only here, whatever OptionsColumn.AllowEdit says, unlike
                // DevExpress, where cells can be edited by default.
                g.ReadOnly = true;
                g.AllowUserToAddRows = false;
                g.AllowUserToDeleteRows = false;
                g.AllowUserToResizeRows = false;
                g.AllowUserToOrderColumns = false;
                g.RowHeadersVisible = false;
                g.MultiSelect = false;
                g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                g.BackgroundColor = SystemColors.Window;
                g.EnableHeadersVisualStyles = false;
                g.CellValueNeeded += Grid_CellValueNeeded;
                g.CellFormatting += Grid_CellFormatting;
                g.CurrentCellChanged += Grid_CurrentCellChanged;
                g.Rebound += (s, e) => SetFocused(focused);
                value.Footer.Paint += Footer_Paint;
                g.ColumnWidthChanged += (s, e) => value.Footer.Invalidate();
            }
        }

        public int RowCount
        {
            get { return rows.Count; }
        }

        public int FocusedRowHandle
        {
            get { return focused; }
            set { SetFocused(value); }
        }

        public int TopRowIndex
        {
            set { ScrollTo(value); }
        }

        public object GetFocusedRow()
        {
            return focused >= 0 && focused < rows.Count ? rows[focused] : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            PropertyDescriptor pd = props?.Find(fieldName, true);
            if (pd == null || rowHandle < 0 || rowHandle >= rows.Count)
            {
                return null;
            }
            return pd.GetValue(rows[rowHandle]);
        }

        /// <summary>Row handle of the list item at this index (rows are never sorted or grouped).</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            return dataSourceIndex >= 0 && dataSourceIndex < rows.Count ? dataSourceIndex : -1;
        }

        /// <summary>Removes the focused item from the bound list and shows the list again.</summary>
        public void DeleteSelectedRows()
        {
            if (focused < 0 || focused >= rows.Count)
            {
                return;
            }
            int before = focused;
            rows.RemoveAt(focused);
            Bind(gridControl?.DataSource, true);
            if (focused == before)
            {
                SetFocused(focused, true);
            }
        }

        public void RefreshData()
        {
            Bind(gridControl?.DataSource, true);
        }

        public override void EndInit()
        {
            Bind(gridControl?.DataSource, true);
        }

        /// <summary>Shows the rows of a data source; a new source focuses its first row.</summary>
        internal void Bind(object dataSource, bool keepFocus)
        {
            IList list = (dataSource as IListSource)?.GetList() ?? dataSource as IList ?? new object[0];
            if (!ReferenceEquals(list, rows))
            {
                props = ItemProperties(list);
            }
            rows = list;
            if (gridControl == null)
            {
                return;
            }
            DataGridView g = gridControl.Grid;
            syncing = true;
            BuildColumns(g);
            g.Rows.Clear();
            if (rows.Count > 0)
            {
                g.RowCount = rows.Count;
            }
            syncing = false;
            gridControl.Footer.Visible = OptionsView.ShowFooter;
            gridControl.Footer.Invalidate();
            SetFocused(keepFocus && focused >= 0 ? focused : 0, !keepFocus);
            g.Invalidate();
        }

        private static PropertyDescriptorCollection ItemProperties(IList list)
        {
            ITypedList typed = list as ITypedList;
            if (typed != null)
            {
                return typed.GetItemProperties(null);
            }
            Type itemType = list.GetType().GetProperty("Item", new[] { typeof(int) })?.PropertyType;
            if ((itemType == null || itemType == typeof(object)) && list.Count > 0)
            {
                itemType = list[0].GetType();
            }
            return itemType == null ? null : TypeDescriptor.GetProperties(itemType);
        }

        private void BuildColumns(DataGridView g)
        {
            GridColumn[] want = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToArray();
            if (want.SequenceEqual(shown) && g.Columns.Count == want.Length)
            {
                return;
            }
            shown = want;
            g.Columns.Clear();
            foreach (GridColumn c in want)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = c.Name ?? c.FieldName;
                col.HeaderText = c.Caption ?? c.FieldName;
                col.FillWeight = Math.Max(1, c.Width);
                // Columns can never be sorted here, whatever OptionsCustomization.AllowSort says,
                // unlike DevExpress, where clicking a header sorts the rows while sorting is
                // allowed.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                g.Columns.Add(col);
            }
            if (Appearance.Row.Font != null)
            {
                g.DefaultCellStyle.Font = Appearance.Row.Font;
            }
            if (!Appearance.FocusedRow.BackColor.IsEmpty)
            {
                g.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
                g.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.ForeColor.IsEmpty ? g.DefaultCellStyle.ForeColor : Appearance.FocusedRow.ForeColor;
            }
            if (Appearance.HeaderPanel.Font != null)
            {
                g.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
            }
            if (!Appearance.HeaderPanel.ForeColor.IsEmpty)
            {
                g.ColumnHeadersDefaultCellStyle.ForeColor = Appearance.HeaderPanel.ForeColor;
            }
            if (ColumnPanelRowHeight > 0)
            {
                g.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                g.ColumnHeadersHeight = ColumnPanelRowHeight;
            }
            if (RowHeight > 0)
            {
                g.RowTemplate.Height = RowHeight;
            }
        }

        /// <summary>
        /// Makes a row the first one shown. Mono's DataGridView only scrolls when the current cell
        /// moves, so the current cell goes to the last row, then to this one, then back to the focused row.
        /// </summary>
        private void ScrollTo(int top)
        {
            DataGridView g = gridControl?.Grid;
            if (g == null || rows.Count == 0 || shown.Length == 0)
            {
                return;
            }
            syncing = true;
            g.CurrentCell = g[0, rows.Count - 1];
            g.CurrentCell = g[0, Math.Max(0, Math.Min(top, rows.Count - 1))];
            if (focused >= 0)
            {
                g.CurrentCell = g[0, focused];
            }
            syncing = false;
        }

        /// <summary>Moves the focus (clamped to the rows) and raises FocusedRowChanged when it moved or the row changed.</summary>
        private void SetFocused(int handle, bool rowChanged = false)
        {
            int target = rows.Count == 0 ? -1 : Math.Max(0, Math.Min(handle, rows.Count - 1));
            bool changed = target != focused || rowChanged;
            focused = target;
            DataGridView g = gridControl?.Grid;
            if (g != null && target >= 0 && shown.Length > 0 && (g.CurrentCell == null || g.CurrentCell.RowIndex != target))
            {
                syncing = true;
                g.CurrentCell = g[0, target];
                g.Rows[target].Selected = true;
                syncing = false;
            }
            if (changed)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(target));
            }
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = gridControl.Grid.CurrentCell;
            if (!syncing && gridControl.Grid.UserInput && cell != null)
            {
                SetFocused(cell.RowIndex);
            }
        }

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < rows.Count && e.ColumnIndex < shown.Length)
            {
                e.Value = GetRowCellValue(e.RowIndex, shown[e.ColumnIndex].FieldName);
            }
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= rows.Count || e.ColumnIndex >= shown.Length)
            {
                return;
            }
            e.Value = shown[e.ColumnIndex].DisplayFormat.Format(e.Value);
            e.FormattingApplied = true;
            if (e.RowIndex == focused && Appearance.FocusedRow.Font != null)
            {
                e.CellStyle.Font = Appearance.FocusedRow.Font;
            }
            if (CustomDrawCell != null)
            {
                // The handler gets a new, empty appearance, and only a BackColor it sets is used;
                // the cell is then drawn as usual. DevExpress instead passes the cell's own
                // appearance and lets the handler draw the cell itself.
                RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(e.RowIndex, new AppearanceObject());
                CustomDrawCell(this, args);
                if (!args.Appearance.BackColor.IsEmpty)
                {
                    e.CellStyle.BackColor = args.Appearance.BackColor;
                }
            }
        }

        private void Footer_Paint(object sender, PaintEventArgs e)
        {
            DataGridView g = gridControl.Grid;
            Font font = Appearance.FooterPanel.Font ?? g.DefaultCellStyle.Font ?? gridControl.Font;
            for (int i = 0; i < shown.Length; i++)
            {
                Rectangle r = g.GetColumnDisplayRectangle(i, false);
                string text = string.Join(" ", shown[i].Summary.Select(s => s.Compute(rows, props)));
                if (text.Length > 0)
                {
                    TextRenderer.DrawText(e.Graphics, text, font, new Point(r.X + 2, 4), SystemColors.ControlText);
                }
            }
        }
    }
}
