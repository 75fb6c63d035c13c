using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using Logger;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The item list of one folder: a grid over the folder's table with a check box per row (column
    /// "Select All") and a top check box in that column's header that checks every row. The grid reads
    /// the table on demand (rows other threads add show at the next refresh); checks go straight into it.
    /// </summary>
    public abstract class ItemsViewUserControl : MVPUserControlView
    {
        #region Constants
        private const string CLASS_NAME = "ItemsViewUserControl";
        private const string SELECT_COLUMN = "Select All";
        private const string TAG_COLUMN = "Tag";
        /// <summary>Key of the top check box state a folder's table keeps in its extended properties</summary>
        private const string TOP_CKBOX_KEY = "TopCkBoxChecked";
        #endregion

        #region Delegates and Events
        /// <summary>A row was right-clicked: its item id and the mouse position on the screen</summary>
        public delegate void del_RightClick(object p_ItemId, int p_X, int p_Y);

        /// <summary>The user checked or unchecked the top check box</summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);

        public event del_RightClick evt_RightClick;
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;
        #endregion

        #region Member Variables
        /// <summary>
        /// A 1x1 image stands in for a missing image, so an image cell holding DBNull shows
        /// nothing.
        /// </summary>
        private static readonly Image s_NoImage = new Bitmap(1, 1);
        private readonly ExceptionLogger m_LogObj = new ExceptionLogger(CLASS_NAME);
        private DataTable m_Table;
        /// <summary>
        /// Null when nothing is stored. The next non-null table shown consumes it.
        /// </summary>
        private bool? m_StoredCkBoxValue;
        /// <summary>
        /// The last item raised, compared by reference. It is cleared for each table, so the first
        /// choice in a new table always raises.
        /// </summary>
        private object m_LastTag;
        /// <summary>
        /// True while the code itself changes rows or the top check box, so SelectionChanged and
        /// the top box's CheckedChanged ignore those changes.
        /// </summary>
        private bool m_Refreshing;
        private DataGridView sysDataGridView_Items;
        private CheckBox sysCheckBox_Top;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the list with the columns of p_Table (those of every table it shows) and shows p_Table
        /// </summary>
        protected ItemsViewUserControl(DataTable p_Table)
        {
            // Columns must exist before a table is shown, because cells are read by column name.
            // The layout call then places the top check box over the built header.
            InitializeComponent();
            BuildColumns(p_Table);
            AssignDataTable(p_Table);
            sysDataGridView_Items_LayoutChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.sysCheckBox_Top = new CheckBox { BackColor = Color.Transparent, Name = "sysCheckBox_Top", Size = new Size(15, 15) };
            this.sysDataGridView_Items = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                Dock = DockStyle.Fill,
                MultiSelect = false,
                Name = "sysDataGridView_Items",
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                VirtualMode = true
            };
            this.SuspendLayout();
            this.sysDataGridView_Items.Controls.Add(this.sysCheckBox_Top);
            this.sysDataGridView_Items.CellValueNeeded += this.sysDataGridView_Items_CellValueNeeded;
            this.sysDataGridView_Items.CellValuePushed += this.sysDataGridView_Items_CellValuePushed;
            this.sysDataGridView_Items.CellContentClick += this.sysDataGridView_Items_CommitCheck;
            this.sysDataGridView_Items.CurrentCellDirtyStateChanged += this.sysDataGridView_Items_CommitCheck;
            this.sysDataGridView_Items.SelectionChanged += this.sysDataGridView_Items_SelectionChanged;
            this.sysDataGridView_Items.CellMouseDown += this.sysDataGridView_Items_CellMouseDown;
            this.sysDataGridView_Items.DataError += (p_Sender, p_Args) => p_Args.ThrowException = false;
            this.sysDataGridView_Items.ColumnWidthChanged += this.sysDataGridView_Items_LayoutChanged;
            this.sysDataGridView_Items.Scroll += this.sysDataGridView_Items_LayoutChanged;
            this.sysDataGridView_Items.SizeChanged += this.sysDataGridView_Items_LayoutChanged;
            this.sysCheckBox_Top.CheckedChanged += this.sysCheckBox_Top_CheckedChanged;
            this.Controls.Add(this.sysDataGridView_Items);
            this.Name = "ItemsViewUserControl";
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows the rows of a folder's table (null shows none) with the top check box state the table keeps,
        /// or the one stored for it: a stored check checks every row
        /// </summary>
        public void AssignDataTable(DataTable p_Table) => RunOnUi("AssignDataTable", () =>
        {
            m_Table = p_Table;
            m_LastTag = null;
            // A null table (ClearView) leaves a stored value waiting for the next real table.
            if (m_Table != null && m_StoredCkBoxValue.HasValue)
            {
                // A stored check checks every row and keeps that state. A stored uncheck only
                // clears the kept state and leaves each row's check as it is.
                if (m_StoredCkBoxValue.Value)
                    CheckAllRows(true);
                else
                    SetTopState(false);
                m_StoredCkBoxValue = null;
            }
            // The reset comes first so no row of the previous table stays shown. The top box is
            // set last, from the state the new table keeps.
            RefreshRows(true);
            SetTopCkBox(GetTopState());
        });

        /// <summary>
        /// Stores p_Checked as the top check box state of the next folder table shown (checked: all its rows,
        /// and those added later, come checked; unchecked: its rows stay as they are)
        /// </summary>
        public void StoreCkBoxValue(bool p_Checked) => RunOnUi("StoreCkBoxValue", () =>
        {
            m_StoredCkBoxValue = p_Checked;
        });

        /// <summary>
        /// Checks or unchecks the top check box and every row of the shown folder, as a click on the top
        /// check box does, without raising evt_TopCkBoxChecked
        /// </summary>
        public void CheckCkBox(bool p_Checked) => RunOnUi("CheckCkBox", () =>
        {
            SetTopCkBox(p_Checked);
            CheckAllRows(p_Checked);
        });
        #endregion

        #region Protected Methods
        /// <summary>Shows the rows added to the table since the last refresh</summary>
        protected void UpdateView() => RunOnUi("UpdateView", () =>
        {
            // Rows at or past the grid's count are the new ones: with 10 shown and 13 in the
            // table, rows 10 to 12 come checked. This holds only if rows are appended to the
            // table. GetTopState is false with no table, so m_Table is never null in the loop.
            if (GetTopState())
                for (int l_iRow = sysDataGridView_Items.RowCount; l_iRow < m_Table.Rows.Count; l_iRow++)
                    m_Table.Rows[l_iRow][SELECT_COLUMN] = true;
            // No reset here, so the current row and the selection stay.
            RefreshRows(false);
        });

        /// <summary>Shows no rows; the table shown so far keeps its rows and checks</summary>
        protected void ClearView() => AssignDataTable(null);

        /// <summary>Raises the list's event for the item whose row was chosen</summary>
        protected abstract void RaiseItemChosen(object p_ItemId);
        #endregion

        #region Private Methods
        private void RunOnUi(string p_strMethodName, MethodInvoker p_Action)
        {
            UiCall.Run(this, m_LogObj, CLASS_NAME, p_strMethodName, p_Action);
        }

        /// <summary>
        /// One grid column per table column: check boxes for bool (only "Select All" editable), images for
        /// Image, text otherwise; "Tag" and "Type" hidden
        /// </summary>
        private void BuildColumns(DataTable p_Table)
        {
            // Grid columns follow the order of p_Table's columns. Other tables are read by name,
            // so a column they lack shows empty.
            foreach (DataColumn l_DataColumn in p_Table.Columns)
            {
                DataGridViewColumn l_Column;
                string l_strName = l_DataColumn.ColumnName;
                // Subject gets a fill weight of 200, twice that of the other text columns.
                if (l_DataColumn.DataType == typeof(bool))
                    l_Column = new DataGridViewCheckBoxColumn();
                else if (typeof(Image).IsAssignableFrom(l_DataColumn.DataType))
                    l_Column = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                else
                    l_Column = new DataGridViewTextBoxColumn { FillWeight = l_strName == "Subject" ? 200 : 100 };
                // The check and image columns keep a fixed 24 px with no header text; the top
                // check box sits in the check column's header.
                bool l_IsNarrow = l_strName == SELECT_COLUMN || l_Column is DataGridViewImageColumn;
                l_Column.Name = l_strName;
                l_Column.HeaderText = l_IsNarrow ? string.Empty : l_strName;
                // Only "Select All" takes edits, and its values come back through CellValuePushed.
                l_Column.ReadOnly = l_strName != SELECT_COLUMN;
                l_Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                // Hidden columns are never read by CellValueNeeded.
                l_Column.Visible = l_strName != TAG_COLUMN && l_strName != "Type";
                // A null value shows as empty instead of the grid's default image for a null
                // image.
                l_Column.DefaultCellStyle.NullValue = null;
                if (l_IsNarrow)
                {
                    l_Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    l_Column.Width = 24;
                }
                sysDataGridView_Items.Columns.Add(l_Column);
            }
        }

        /// <summary>The table row shown at p_iRow, or null</summary>
        private DataRow GetRow(int p_iRow)
        {
            // Gives null for the header row (-1), for rows past the table's end, and when there is
            // no table.
            return m_Table == null || p_iRow < 0 || p_iRow >= m_Table.Rows.Count ? null : m_Table.Rows[p_iRow];
        }

        /// <summary>
        /// Sets the grid's row count to the table's (p_Reset: drops the rows shown so far); no row becomes
        /// current or selected by itself
        /// </summary>
        private void RefreshRows(bool p_Reset)
        {
            // Changing RowCount can raise SelectionChanged, and the flag keeps that from choosing
            // an item. The finally block clears the flag even when a step throws.
            m_Refreshing = true;
            try
            {
                if (p_Reset)
                    sysDataGridView_Items.RowCount = 0;
                // This is measured after a reset, so a reset always ends with no current row.
                bool l_HadCurrent = sysDataGridView_Items.CurrentCell != null;
                int l_iCount = m_Table == null ? 0 : m_Table.Rows.Count;
                if (sysDataGridView_Items.RowCount != l_iCount)
                    sysDataGridView_Items.RowCount = l_iCount;
                // The grid makes the first row current when rows appear. With no current row
                // before, that is undone so no item is chosen by itself.
                if (!l_HadCurrent)
                {
                    sysDataGridView_Items.CurrentCell = null;
                    sysDataGridView_Items.ClearSelection();
                }
                // Repainting makes the grid ask CellValueNeeded again, so changed values show.
                sysDataGridView_Items.Invalidate();
            }
            finally
            {
                m_Refreshing = false;
            }
        }

        /// <summary>The top check box state the shown table keeps</summary>
        private bool GetTopState()
        {
            // A missing key or a non-bool value counts as unchecked.
            return m_Table != null && true.Equals(m_Table.ExtendedProperties[TOP_CKBOX_KEY]);
        }

        private void SetTopState(bool p_Checked)
        {
            if (m_Table != null)
                m_Table.ExtendedProperties[TOP_CKBOX_KEY] = p_Checked;
        }

        /// <summary>Sets the top check box without acting on it</summary>
        private void SetTopCkBox(bool p_Checked)
        {
            // With the flag set, the CheckedChanged handler returns without changing rows or
            // raising evt_TopCkBoxChecked.
            m_Refreshing = true;
            sysCheckBox_Top.Checked = p_Checked;
            m_Refreshing = false;
        }

        private void CheckAllRows(bool p_Checked)
        {
            // Drops a pending check edit so it cannot later push its value over the ones set here.
            sysDataGridView_Items.CancelEdit();
            // The state is kept in the table, so it comes back when this table is shown again.
            SetTopState(p_Checked);
            if (m_Table != null)
                foreach (DataRow l_Row in m_Table.Rows)
                    l_Row[SELECT_COLUMN] = p_Checked;
            sysDataGridView_Items.Invalidate();
        }
        #endregion

        #region Event Handlers
        private void sysDataGridView_Items_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) => RunOnUi("CellValueNeeded", () =>
        {
            DataRow l_Row = GetRow(e.RowIndex);
            DataGridViewColumn l_Column = sysDataGridView_Items.Columns[e.ColumnIndex];
            int l_iCol = l_Row == null || !l_Column.Visible ? -1 : l_Row.Table.Columns.IndexOf(l_Column.Name);
            // DBNull shows as s_NoImage in image columns and as empty elsewhere.
            if (l_iCol >= 0)
                e.Value = l_Row[l_iCol] != DBNull.Value ? l_Row[l_iCol] : l_Column is DataGridViewImageColumn ? s_NoImage : null;
        });

        /// <summary>A row's check goes into the table; unchecking a row unchecks the top check box</summary>
        private void sysDataGridView_Items_CellValuePushed(object sender, DataGridViewCellValueEventArgs e) => RunOnUi("CellValuePushed", () =>
        {
            DataRow l_Row = GetRow(e.RowIndex);
            if (l_Row == null || sysDataGridView_Items.Columns[e.ColumnIndex].Name != SELECT_COLUMN)
                return;
            // A check box cell may push a bool or a CheckState; anything else counts as unchecked.
            bool l_Checked = true.Equals(e.Value) || CheckState.Checked.Equals(e.Value);
            l_Row[SELECT_COLUMN] = l_Checked;
            // Checking every row by hand does not check the top box.
            if (!l_Checked && sysCheckBox_Top.Checked)
            {
                SetTopState(false);
                // Set quietly, so no rows change and no event is raised.
                SetTopCkBox(false);
            }
        });

        /// <summary>A row's check box was clicked or toggled: the edit ends at once, which pushes the value</summary>
        private void sysDataGridView_Items_CommitCheck(object sender, EventArgs e) => RunOnUi("CommitCheck", () =>
        {
            DataGridViewCell l_Cell = sysDataGridView_Items.CurrentCell;
            // A check box cell otherwise pushes its value only when it leaves edit mode. Ending
            // the edit here stores each click at once.
            if (l_Cell is DataGridViewCheckBoxCell && !l_Cell.ReadOnly && sysDataGridView_Items.IsCurrentCellInEditMode)
                sysDataGridView_Items.EndEdit();
        });

        /// <summary>
        /// The user chose a row: the list's event is raised for its item (unless it was the last one chosen) and
        /// the grid keeps the focus (the preview may disable the list meanwhile)
        /// </summary>
        private void sysDataGridView_Items_SelectionChanged(object sender, EventArgs e) => RunOnUi("SelectionChanged", () =>
        {
            DataGridViewRow l_Current = sysDataGridView_Items.CurrentRow;
            // During a refresh l_Row is null and the tag becomes DBNull, so nothing is raised.
            DataRow l_Row = m_Refreshing || l_Current == null ? null : GetRow(l_Current.Index);
            object l_Tag = l_Row == null ? DBNull.Value : l_Row[TAG_COLUMN];
            // A row whose tag is DBNull is never chosen.
            if (l_Tag == DBNull.Value || ReferenceEquals(l_Tag, m_LastTag))
                return;
            m_LastTag = l_Tag;
            RaiseItemChosen(l_Tag);
            if (!sysDataGridView_Items.Focused)
                sysDataGridView_Items.Focus();
        });

        /// <summary>A right-click makes the row current and raises evt_RightClick</summary>
        private void sysDataGridView_Items_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) => RunOnUi("CellMouseDown", () =>
        {
            DataRow l_Row = GetRow(e.RowIndex);
            if (e.Button != MouseButtons.Right || l_Row == null)
                return;
            // Setting the current cell raises SelectionChanged first, so the item is chosen before
            // evt_RightClick fires. A column index of -1 becomes column 0.
            sysDataGridView_Items.CurrentCell = sysDataGridView_Items.Rows[e.RowIndex].Cells[Math.Max(e.ColumnIndex, 0)];
            // Cursor.Position is in screen coordinates.
            evt_RightClick?.Invoke(l_Row[TAG_COLUMN], Cursor.Position.X, Cursor.Position.Y);
        });

        /// <summary>Keeps the top check box in the middle of the "Select All" column's header</summary>
        private void sysDataGridView_Items_LayoutChanged(object sender, EventArgs e) => RunOnUi("LayoutChanged", () =>
        {
            DataGridViewColumn l_Column = sysDataGridView_Items.Columns[SELECT_COLUMN];
            // Row index -1 gives the header cell. Its width is 0 while the column is scrolled out
            // of view, which hides the box.
            Rectangle l_Rect = l_Column == null ? Rectangle.Empty : sysDataGridView_Items.GetCellDisplayRectangle(l_Column.Index, -1, true);
            sysCheckBox_Top.Visible = l_Rect.Width > 0;
            // Centres a 13 px square in the header. A header 24 wide and 23 high at x 0 puts the
            // box at (5, 5).
            sysCheckBox_Top.Location = new Point(l_Rect.X + (l_Rect.Width - 13) / 2, l_Rect.Y + (l_Rect.Height - 13) / 2);
        });

        /// <summary>The user clicked the top check box: every row follows it</summary>
        private void sysCheckBox_Top_CheckedChanged(object sender, EventArgs e) => RunOnUi("TopCkBox_CheckedChanged", () =>
        {
            // Changes made by SetTopCkBox return here.
            if (m_Refreshing)
                return;
            // Rows are checked before evt_TopCkBoxChecked is raised, so handlers see the new
            // checks.
            CheckAllRows(sysCheckBox_Top.Checked);
            evt_TopCkBoxChecked?.Invoke(sysCheckBox_Top.Checked);
        });
        #endregion
    }
}
