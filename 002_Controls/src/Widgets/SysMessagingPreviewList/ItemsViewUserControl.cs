using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using Logger;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The item list of one folder: a grid over the folder's table with a check box per row
    /// (column "Select All") and a top check box in that column's header that checks every row.
    /// The grid reads the table on demand, so rows added to the table by other threads show
    /// after the next refresh, and a row's check goes straight into the table.
    /// </summary>
    public abstract class ItemsViewUserControl : MVPUserControlView
    {
        #region Constants
        private const string CLASS_NAME = "ItemsViewUserControl";
        private const string SELECT_COLUMN = "Select All";
        private const string TAG_COLUMN = "Tag";
        private const string TYPE_COLUMN = "Type";
        /// <summary>
        /// Key of the top check box state a table keeps in its extended properties
        /// </summary>
        private const string TOP_CKBOX_KEY = "TopCkBoxChecked";
        #endregion

        #region Delegates and Events
        /// <summary>
        /// A row was right-clicked: its item id and the mouse position on the screen
        /// </summary>
        public delegate void del_RightClick(object p_ItemId, int p_X, int p_Y);

        /// <summary>
        /// The user checked or unchecked the top check box
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);

        public event del_RightClick evt_RightClick;
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;
        #endregion

        #region Member Variables
        /// <summary>
        /// Shown in image cells without an image
        /// </summary>
        private static readonly Image s_NoImage = new Bitmap(1, 1);
        private readonly ExceptionLogger m_LogObj = new ExceptionLogger(CLASS_NAME);
        private DataTable m_Table;
        private object m_LastTag;
        private bool m_Refreshing;
        private DataGridView sysDataGridView_Items;
        private CheckBox sysCheckBox_Top;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the list with the columns of p_Table and shows p_Table
        /// </summary>
        protected ItemsViewUserControl(DataTable p_Table)
        {
            InitializeComponent();
            AssignDataTable(p_Table);
        }

        private void InitializeComponent()
        {
            this.sysDataGridView_Items = new DataGridView();
            this.sysCheckBox_Top = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)this.sysDataGridView_Items).BeginInit();
            this.SuspendLayout();
            // 
            // sysDataGridView_Items
            // 
            this.sysDataGridView_Items.AllowUserToAddRows = false;
            this.sysDataGridView_Items.AllowUserToDeleteRows = false;
            this.sysDataGridView_Items.AllowUserToResizeRows = false;
            this.sysDataGridView_Items.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridView_Items.BackgroundColor = SystemColors.Window;
            this.sysDataGridView_Items.BorderStyle = BorderStyle.None;
            this.sysDataGridView_Items.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.sysDataGridView_Items.Controls.Add(this.sysCheckBox_Top);
            this.sysDataGridView_Items.Dock = DockStyle.Fill;
            this.sysDataGridView_Items.MultiSelect = false;
            this.sysDataGridView_Items.Name = "sysDataGridView_Items";
            this.sysDataGridView_Items.RowHeadersVisible = false;
            this.sysDataGridView_Items.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridView_Items.VirtualMode = true;
            this.sysDataGridView_Items.CellValueNeeded += new DataGridViewCellValueEventHandler(this.sysDataGridView_Items_CellValueNeeded);
            this.sysDataGridView_Items.CellValuePushed += new DataGridViewCellValueEventHandler(this.sysDataGridView_Items_CellValuePushed);
            this.sysDataGridView_Items.CellClick += new DataGridViewCellEventHandler(this.sysDataGridView_Items_CellClick);
            this.sysDataGridView_Items.CellContentClick += new DataGridViewCellEventHandler(this.sysDataGridView_Items_CellContentClick);
            this.sysDataGridView_Items.CurrentCellDirtyStateChanged += new EventHandler(this.sysDataGridView_Items_CurrentCellDirtyStateChanged);
            this.sysDataGridView_Items.SelectionChanged += new EventHandler(this.sysDataGridView_Items_SelectionChanged);
            this.sysDataGridView_Items.CellMouseDown += new DataGridViewCellMouseEventHandler(this.sysDataGridView_Items_CellMouseDown);
            this.sysDataGridView_Items.DataError += new DataGridViewDataErrorEventHandler(this.sysDataGridView_Items_DataError);
            this.sysDataGridView_Items.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.sysDataGridView_Items_LayoutChanged);
            this.sysDataGridView_Items.Scroll += new ScrollEventHandler(this.sysDataGridView_Items_LayoutChanged);
            this.sysDataGridView_Items.SizeChanged += new EventHandler(this.sysDataGridView_Items_LayoutChanged);
            // 
            // sysCheckBox_Top
            // 
            this.sysCheckBox_Top.BackColor = Color.Transparent;
            this.sysCheckBox_Top.Name = "sysCheckBox_Top";
            this.sysCheckBox_Top.Size = new Size(15, 15);
            this.sysCheckBox_Top.CheckedChanged += new EventHandler(this.sysCheckBox_Top_CheckedChanged);
            // 
            // ItemsViewUserControl
            // 
            this.Controls.Add(this.sysDataGridView_Items);
            this.Name = "ItemsViewUserControl";
            this.Size = new Size(600, 300);
            ((System.ComponentModel.ISupportInitialize)this.sysDataGridView_Items).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// The grid of the rows
        /// </summary>
        internal DataGridView ItemsGrid
        {
            get { return sysDataGridView_Items; }
        }

        /// <summary>
        /// The check box that checks every row
        /// </summary>
        internal CheckBox TopCkBox
        {
            get { return sysCheckBox_Top; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows the rows of p_Table (a folder's table; null shows none) with the top check box
        /// state that table keeps
        /// </summary>
        public void AssignDataTable(DataTable p_Table)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate { AssignDataTable(p_Table); }));
                    return;
                }
                m_Table = p_Table;
                m_LastTag = null;
                if (p_Table != null && !HasColumnsOf(p_Table))
                    BuildColumns(p_Table);
                RefreshRows(true);
                SetTopCkBox(GetTopState());
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "AssignDataTable", ex);
            }
        }

        /// <summary>
        /// Shows the top check box of the shown folder as p_Checked, which the folder keeps as its
        /// top check box state; its rows stay as they are (rows added later follow a checked top box)
        /// </summary>
        public void StoreCkBoxValue(bool p_Checked)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate { StoreCkBoxValue(p_Checked); }));
                    return;
                }
                SetTopState(p_Checked);
                SetTopCkBox(p_Checked);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "StoreCkBoxValue", ex);
            }
        }

        /// <summary>
        /// Checks or unchecks the top check box and every row of the shown folder, as the user's
        /// click on the top check box does, without raising evt_TopCkBoxChecked
        /// </summary>
        public void CheckCkBox(bool p_Checked)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate { CheckCkBox(p_Checked); }));
                    return;
                }
                SetTopCkBox(p_Checked);
                CheckAllRows(p_Checked);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Shows the rows added to the table since the last refresh
        /// </summary>
        protected void UpdateView()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(UpdateView));
                    return;
                }
                int l_iOldCount = sysDataGridView_Items.RowCount;
                if (GetTopState() && m_Table != null)
                    for (int l_iRow = l_iOldCount; l_iRow < m_Table.Rows.Count; l_iRow++)
                        m_Table.Rows[l_iRow][SELECT_COLUMN] = true;
                RefreshRows(false);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateView", ex);
            }
        }

        /// <summary>
        /// Shows no rows; the table shown so far keeps its rows and checks
        /// </summary>
        protected void ClearView()
        {
            AssignDataTable(null);
        }

        /// <summary>
        /// Raises the list's event for the item whose row was chosen
        /// </summary>
        protected abstract void RaiseItemChosen(object p_ItemId);
        #endregion

        #region Private Methods
        private bool HasColumnsOf(DataTable p_Table)
        {
            if (sysDataGridView_Items.Columns.Count != p_Table.Columns.Count)
                return false;
            for (int l_iCol = 0; l_iCol < p_Table.Columns.Count; l_iCol++)
                if (sysDataGridView_Items.Columns[l_iCol].Name != p_Table.Columns[l_iCol].ColumnName)
                    return false;
            return true;
        }

        /// <summary>
        /// One grid column per table column: check boxes for bool (only "Select All" editable),
        /// images for Image, text otherwise; "Tag" and "Type" hidden
        /// </summary>
        private void BuildColumns(DataTable p_Table)
        {
            sysDataGridView_Items.Columns.Clear();
            foreach (DataColumn l_DataColumn in p_Table.Columns)
            {
                DataGridViewColumn l_Column;
                if (l_DataColumn.DataType == typeof(bool))
                    l_Column = new DataGridViewCheckBoxColumn();
                else if (typeof(Image).IsAssignableFrom(l_DataColumn.DataType))
                    l_Column = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                else
                    l_Column = new DataGridViewTextBoxColumn { FillWeight = l_DataColumn.ColumnName == "Subject" ? 200 : 100 };
                l_Column.Name = l_DataColumn.ColumnName;
                l_Column.HeaderText = l_Column is DataGridViewTextBoxColumn ? l_DataColumn.ColumnName : string.Empty;
                l_Column.ReadOnly = l_DataColumn.ColumnName != SELECT_COLUMN;
                l_Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                l_Column.Visible = l_DataColumn.ColumnName != TAG_COLUMN && l_DataColumn.ColumnName != TYPE_COLUMN;
                if (!(l_Column is DataGridViewTextBoxColumn))
                {
                    l_Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    l_Column.Width = 24;
                    l_Column.DefaultCellStyle.NullValue = null;
                }
                sysDataGridView_Items.Columns.Add(l_Column);
            }
            PlaceTopCkBox();
        }

        private DataRow GetRow(int p_iRow)
        {
            if (m_Table == null || p_iRow < 0 || p_iRow >= m_Table.Rows.Count)
                return null;
            return m_Table.Rows[p_iRow];
        }

        /// <summary>
        /// Sets the grid's row count to the table's; p_Reset drops the rows shown so far; no row
        /// becomes current or selected by itself
        /// </summary>
        private void RefreshRows(bool p_Reset)
        {
            m_Refreshing = true;
            try
            {
                if (p_Reset)
                    sysDataGridView_Items.RowCount = 0;
                bool l_HadCurrent = sysDataGridView_Items.CurrentCell != null;
                int l_iCount = m_Table == null ? 0 : m_Table.Rows.Count;
                if (sysDataGridView_Items.RowCount != l_iCount)
                    sysDataGridView_Items.RowCount = l_iCount;
                if (!l_HadCurrent)
                {
                    sysDataGridView_Items.CurrentCell = null;
                    sysDataGridView_Items.ClearSelection();
                }
                sysDataGridView_Items.Invalidate();
            }
            finally
            {
                m_Refreshing = false;
            }
        }

        private bool GetTopState()
        {
            return m_Table != null && true.Equals(m_Table.ExtendedProperties[TOP_CKBOX_KEY]);
        }

        private void SetTopState(bool p_Checked)
        {
            if (m_Table != null)
                m_Table.ExtendedProperties[TOP_CKBOX_KEY] = p_Checked;
        }

        /// <summary>
        /// Sets the top check box without acting on it
        /// </summary>
        private void SetTopCkBox(bool p_Checked)
        {
            m_Refreshing = true;
            try
            {
                sysCheckBox_Top.Checked = p_Checked;
            }
            finally
            {
                m_Refreshing = false;
            }
        }

        /// <summary>
        /// Writes a row's check into the table; unchecking a row unchecks the top check box
        /// </summary>
        private void StoreRowCheck(int p_iRow, int p_iCol, object p_Value)
        {
            DataRow l_Row = GetRow(p_iRow);
            if (l_Row == null || sysDataGridView_Items.Columns[p_iCol].Name != SELECT_COLUMN)
                return;
            bool l_Checked = true.Equals(p_Value) || CheckState.Checked.Equals(p_Value);
            l_Row[SELECT_COLUMN] = l_Checked;
            if (!l_Checked && sysCheckBox_Top.Checked)
                StoreCkBoxValue(false);
        }

        /// <summary>
        /// Raises the list's event for the current row unless it was raised for that item last
        /// </summary>
        private void ChooseCurrentRow()
        {
            DataGridViewRow l_Current = sysDataGridView_Items.CurrentRow;
            DataRow l_Row = l_Current == null ? null : GetRow(l_Current.Index);
            object l_Tag = l_Row == null ? null : l_Row[TAG_COLUMN];
            if (l_Row == null || l_Tag == DBNull.Value || ReferenceEquals(l_Tag, m_LastTag))
                return;
            m_LastTag = l_Tag;
            bool l_HadFocus = sysDataGridView_Items.Focused;
            RaiseItemChosen(l_Tag);
            if (l_HadFocus && !sysDataGridView_Items.Focused)
                sysDataGridView_Items.Focus();
        }

        private void CheckAllRows(bool p_Checked)
        {
            sysDataGridView_Items.CancelEdit();
            SetTopState(p_Checked);
            if (m_Table != null)
                foreach (DataRow l_Row in m_Table.Rows)
                    l_Row[SELECT_COLUMN] = p_Checked;
            sysDataGridView_Items.Invalidate();
        }

        /// <summary>
        /// Puts the top check box in the middle of the "Select All" column's header
        /// </summary>
        private void PlaceTopCkBox()
        {
            int l_iCol = sysDataGridView_Items.Columns.Contains(SELECT_COLUMN) ? sysDataGridView_Items.Columns[SELECT_COLUMN].Index : -1;
            Rectangle l_Rect = l_iCol < 0 ? Rectangle.Empty : sysDataGridView_Items.GetCellDisplayRectangle(l_iCol, -1, true);
            sysCheckBox_Top.Visible = l_Rect.Width > 0;
            sysCheckBox_Top.Location = new Point(l_Rect.X + (l_Rect.Width - sysCheckBox_Top.Width) / 2 + 1,
                l_Rect.Y + (l_Rect.Height - sysCheckBox_Top.Height) / 2 + 1);
        }
        #endregion

        #region Event Handlers
        private void sysDataGridView_Items_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                DataRow l_Row = GetRow(e.RowIndex);
                if (l_Row != null && sysDataGridView_Items.Columns[e.ColumnIndex].Visible)
                {
                    object l_Value = l_Row[e.ColumnIndex];
                    if (l_Value == DBNull.Value || l_Value == null)
                        l_Value = sysDataGridView_Items.Columns[e.ColumnIndex] is DataGridViewImageColumn ? s_NoImage : null;
                    e.Value = l_Value;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_CellValueNeeded", ex);
            }
        }

        private void sysDataGridView_Items_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                StoreRowCheck(e.RowIndex, e.ColumnIndex, e.Value);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_CellValuePushed", ex);
            }
        }

        /// <summary>
        /// A click on a row's check box: the new check goes into the table at once
        /// </summary>
        private void sysDataGridView_Items_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                    return;
                StoreRowCheck(e.RowIndex, e.ColumnIndex, sysDataGridView_Items.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue);
                sysDataGridView_Items.EndEdit();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_CellContentClick", ex);
            }
        }

        private void sysDataGridView_Items_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysDataGridView_Items.IsCurrentCellDirty)
                    sysDataGridView_Items.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_CurrentCellDirtyStateChanged", ex);
            }
        }

        private void sysDataGridView_Items_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (!m_Refreshing)
                    ChooseCurrentRow();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_SelectionChanged", ex);
            }
        }

        private void sysDataGridView_Items_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                    ChooseCurrentRow();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_CellClick", ex);
            }
        }

        private void sysDataGridView_Items_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DataRow l_Row = GetRow(e.RowIndex);
                if (e.Button != MouseButtons.Right || l_Row == null)
                    return;
                int l_iCol = e.ColumnIndex >= 0 ? e.ColumnIndex : 0;
                sysDataGridView_Items.CurrentCell = sysDataGridView_Items.Rows[e.RowIndex].Cells[l_iCol];
                Point l_Point = Cursor.Position;
                if (evt_RightClick != null)
                    evt_RightClick(l_Row[TAG_COLUMN], l_Point.X, l_Point.Y);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_CellMouseDown", ex);
            }
        }

        private void sysDataGridView_Items_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void sysDataGridView_Items_LayoutChanged(object sender, EventArgs e)
        {
            try
            {
                PlaceTopCkBox();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysDataGridView_Items_LayoutChanged", ex);
            }
        }

        private void sysCheckBox_Top_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_Refreshing)
                    return;
                CheckAllRows(sysCheckBox_Top.Checked);
                if (evt_TopCkBoxChecked != null)
                    evt_TopCkBoxChecked(sysCheckBox_Top.Checked);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysCheckBox_Top_CheckedChanged", ex);
            }
        }
        #endregion
    }
}
