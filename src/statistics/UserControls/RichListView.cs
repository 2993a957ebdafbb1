/*
 * A user control that draws its own row of column headers above a details ListView whose built-in
 * header is hidden, and filters the rows through those headers. Every added row is kept in
 * richItems, and the ListView shows only the rows that pass all filters, up to MaxItemsInListView.
 * Text-box headers filter by case-insensitive prefix. List-box headers each own a CheckedListBox,
 * keyed by column name, whose unchecked values hide matching rows. Header events for sort, filter
 * change, clear, button press and size change call back here to close other filters, change the
 * header panel height, re-sort or rerun ApplyFilters. Each row needs at least one sub-item per
 * header, because filtering reads SubItems by header position.
 */
namespace statistics.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using StatisticsUI.Properties;
    using System.Diagnostics;

    /// <summary>
    /// A generic RichListView.
    /// A TextBox like ListView that allow sub-item to dispose like combobox to choose a value.
    /// </summary>
    public class RichListView : UserControl
    {
        // private members
        private const int UP_BORDURE_HIGHT = 3;
        private const int CHECKED_LISTBOX_HEIGHT = 150;
        /// <summary>
        /// Left edge, in pixels, for the next header and its list box. Each Add...ColumnHeader call
        /// advances it by the new column's width.
        /// </summary>
        private int currentWidth;
        private List<RichColumnHeaderItem> columnHeads = new List<RichColumnHeaderItem>();
        /// <summary>
        /// One CheckedListBox per list-box column, keyed by column name. ApplyFilters, the resize
        /// handler and the clear handler look boxes up by the header's Name, so that name must
        /// match the key.
        /// </summary>
        private Dictionary<string, CheckedListBox> checkedListBoxes = new Dictionary<string, CheckedListBox>();
        /// <summary>
        /// Set while this code changes check states itself, so newCheckList_ItemCheck ignores the
        /// events those changes raise. Without it, ticking the check-all entry would re-enter the
        /// handler once per value.
        /// </summary>
        private bool susspendCheckedMessages = false;
        /// <summary>
        /// Every row added since the last ClearItems. innerListView holds only the filtered and
        /// capped subset, which ApplyFilters rebuilds from this list.
        /// </summary>
        private List<ListViewItem> richItems = new List<ListViewItem>();
        /// <summary>
        /// -1 means no column has been sorted yet, so the first sort request on any column keeps
        /// the current order instead of flipping it.
        /// </summary>
        private int currentSortColumnIndex = -1;
        private SortOrder currentSortOrder = SortOrder.Ascending;
        private bool isSortable = true;
        /// <summary>
        /// Limits the number of rows placed in the inner ListView. richItems still keeps every row.
        /// </summary>
        private int maxItemsInListView = Int32.MaxValue;
        private System.ComponentModel.IContainer components = null;
        
        // controls
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label upLine;
        private System.Windows.Forms.Panel dataPanel;
        private System.Windows.Forms.Label downLabel;
        private System.Windows.Forms.ListView innerListView;

        /// <summary>
        /// Construction of RichtListView
        /// </summary>
        /// <remarks>
        /// </remarks>
        public RichListView()
        {
            // A click on the list or focus moving to it closes any open filter drop-down. The
            // header panel starts at the same collapsed 23-pixel height that CloseFilters
            // restores.
            InitializeComponent();
            this.innerListView.Click += new EventHandler(innerListView_Click);
            this.innerListView.GotFocus += new EventHandler(innerListView_GotFocus);
            currentWidth = 0;
            headerPanel.Height = 23;
        }

        /// <summary>
        /// Is Sortable
        /// </summary>
        /// <remarks>
        /// </remarks>
        public bool IsSortable
        {
            get { return isSortable; }
            set 
            { 
                // Whatever the value, the inner ListView's own Sorting is reset to None. The flag
                // itself only decides whether newColumnHead_SortRequested sorts.
                isSortable = value;
                innerListView.Sorting = SortOrder.None;
            }
        }

        /// <summary>
        /// Max Items In ListView
        /// </summary>
        /// <remarks>
        /// Used for performance issue
        /// </remarks>
        public int MaxItemsInListView
        {
            get { return maxItemsInListView; }
            // Checked only when rows are added, by Add and ApplyFilters, so lowering it takes
            // effect on the next ApplyFilters.
            set { maxItemsInListView = value; }
        }

        /// <summary>
        /// Behaviors.
        /// </summary>
        public ImageList ImageList
        {
            get { return innerListView.SmallImageList; }
            set  {innerListView.SmallImageList = value; }
        }

        /// <summary>
        /// Behaviors.
        /// </summary>
        public ListView.SelectedListViewItemCollection SelectedItems
        {
            // Returns the inner ListView's live selection collection, so its contents follow later
            // selection changes.
            get { return innerListView.SelectedItems; }
        }

        private void innerListView_GotFocus(object sender, EventArgs e)
        {
            CloseFilters();
        }

        /// <summary>
        /// Collapses every header's filter, hides every list box and shrinks the header panel back
        /// to 23 pixels.
        /// </summary>
        private void CloseFilters()
        {
            // close filters
            if (columnHeads != null)
            {
                foreach (RichColumnHeaderItem rc in columnHeads)
                {
                    rc.CloseFilter();
                }
            }
            foreach (CheckedListBox clb in checkedListBoxes.Values)
            {
                clb.Visible = false;
            }
            headerPanel.Height = 23;
        }

        private void innerListView_Click(object sender, EventArgs e)
        {
           CloseFilters();
        }

        /// <summary>
        /// Behaviors.
        /// </summary>
        public void ClearItems()
        {
            // Both the stored rows and the shown rows are cleared. Clearing only the ListView
            // would let the next ApplyFilters bring the rows back.
            richItems.Clear();
            innerListView.Items.Clear();
            innerListView.Refresh();
        }

        /// <summary>
        /// Hides specific list via filter provided.
        /// </summary>
        /// <param name="itemsToHide">A list to hide </param>
        /// <remarks>
        /// </remarks>
        public void HideListItems(string[] itemsToHide)
        {
            // The names are not stored, so the next ApplyFilters(null), triggered by any filter
            // change, shows those rows again.
            ApplyFilters(itemsToHide);
        }

        /// <summary>
        /// Behaviors.
        /// </summary>
        public void Add(ListViewItem listViewitem)
        {
            // The row is always stored, but it is shown only while fewer than MaxItemsInListView
            // rows are displayed. It is not checked against the current filters until the next
            // ApplyFilters.
            richItems.Add(listViewitem);
            if (innerListView.Items.Count < MaxItemsInListView)
                innerListView.Items.Add(listViewitem);
        }

        /// <summary>
        /// These events re-raise the inner ListView's drag and key events with this control as the
        /// sender. Declaring them here hides the inherited UserControl events that have the same
        /// names.
        /// </summary>
        public event System.Windows.Forms.ItemDragEventHandler ItemDrag;
        private void innerListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (ItemDrag != null)
            {
                ItemDrag(this, e);
            }
        }

        public event System.Windows.Forms.DragEventHandler DragDrop;
        private void innerListView_DragDrop(object sender, DragEventArgs e)
        {
            if (DragDrop != null)
            {
                DragDrop(this, e);
            }
        }

        public event System.Windows.Forms.DragEventHandler DragEnter;
        private void innerListView_DragEnter(object sender, DragEventArgs e)
        {
            if (DragEnter != null)
            {
                DragEnter(this, e);
            }
        }

        public event System.Windows.Forms.KeyPressEventHandler KeyPress;
        private void innerListView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyPress != null)
            {
                KeyPress(this, e);
            }
        }

        /// <summary>
        /// Add a TextBox style ColumnHeader.
        /// </summary>
        public void AddTextBoxColumnHeader(string columnName, string columnText, int widthPercent, bool isSortable)
        {
            // Width is widthPercent of the header panel width, in whole pixels. For example, a
            // 400-pixel panel at 25 percent gives a 100-pixel header and ListView column, and the
            // next column starts 100 pixels further right.
            SuspendLayout();
            RichColumnHeaderItem newColumnHead = new RichColumnHeaderItem(true);
            newColumnHead.IsSortable = isSortable;
            newColumnHead.Location = new System.Drawing.Point(currentWidth, UP_BORDURE_HIGHT);
            newColumnHead.Size = new System.Drawing.Size(headerPanel.Width * widthPercent / 100, 20);
            newColumnHead.Name = columnName;
            newColumnHead.Text = columnText;
            // Only text-box columns subscribe to HeaderSizeChanged and FilterChanged, which drive
            // the expanded header and the prefix filter.
            newColumnHead.HeaderSizeChanged += new HeaderSizeChangedEventHandler(newColumnHead_HeaderSizeChanged);
            newColumnHead.ButtonPushed += new ButtonPushedEventHandler(newColumnHead_EmptyFilterButtonPushed);
            newColumnHead.FilterChanged += new FilterChangedEventHandler(newColumnHead_FilterChanged);
            newColumnHead.ClearPushed += new ClearPushedEventHandler(newColumnHead_ClearPushed);
            newColumnHead.SortRequested +=new SortRequestedEventHandler(newColumnHead_SortRequested);
            newColumnHead.WidthPercent = widthPercent;
            this.headerPanel.Controls.Add(newColumnHead);
            newColumnHead.Show();
            this.ResumeLayout();

            // add column head to richColumnHeaders
            columnHeads.Add(newColumnHead);
            // columnHeads and innerListView.Columns are appended together, so one index refers to
            // the same column in both. Sorting, resizing and filtering depend on that.
            currentWidth += headerPanel.Width * widthPercent / 100;
            innerListView.Columns.Add(columnName, headerPanel.Width * widthPercent / 100);
        }

        /// <summary>
        /// Handle columnHead event which is EmptyFilterButton clicked.
        /// </summary>
        private void newColumnHead_EmptyFilterButtonPushed(object sender, ButtonState buttonState, bool displayTextBox)
        {
            // close all checkedListBoxes including itself
            foreach (RichColumnHeaderItem rc in columnHeads)
            {
                // Other headers are matched by Name, and their filters are closed.
                if (rc.Name != (sender as RichColumnHeaderItem).Name)
                {
                    rc.CloseFilter();
                }
            }
            // For a text-box filter, only the list boxes are hidden. Otherwise the panel
            // collapses, and this column's box is shown while the button is pushed, hidden when it
            // is not, and given focus.
            if (displayTextBox)
            {
                foreach (CheckedListBox clb in checkedListBoxes.Values)
                {
                    clb.Visible = false;
                }
            }
            else
            {
                headerPanel.Height = 23;
                checkedListBoxes[((RichColumnHeaderItem)sender).Name].Visible =
                    buttonState == ButtonState.Pushed ? true : false;
                checkedListBoxes[((RichColumnHeaderItem)sender).Name].Focus();
            }
        }

        private void newColumnHead_SortRequested(object sender)
        {
            if (isSortable)
            {
                // Finds the sender's position in columnHeads. If the sender is not found, column 0
                // is used.
                int currentIndex = 0;
                for (int i = 0; i < columnHeads.Count; i++)
                {
                    if (columnHeads[i] == (sender as RichColumnHeaderItem))
                    {
                        currentIndex = i;
                        break;
                    }
                }
                // Requesting the same column again flips the order, while a different column keeps
                // the current order. For example, column 1 sorts ascending, column 1 again sorts
                // descending, and then column 2 sorts descending.
                if (currentSortColumnIndex == currentIndex)
                {
                    currentSortOrder = (currentSortOrder == SortOrder.Ascending)
                    ? SortOrder.Descending
                    : SortOrder.Ascending;
                }
                currentSortColumnIndex = currentIndex;
                // A new comparer is created each time because ListViewItemComparer fixes its
                // column and order when constructed. Sort reorders only the rows currently shown.
                innerListView.ListViewItemSorter = new ListViewItemComparer(currentIndex, currentSortOrder);
                innerListView.Sort();
            }
        }

        public void SetListBoxColumnHeaderItems(string columnName, string[] listBoxItems)
        {
            // Unknown column names are ignored. The list is rebuilt with the check-all entry at
            // index 0 and every value checked. Filters are not rerun here.
            if (checkedListBoxes.ContainsKey(columnName))
            {
                checkedListBoxes[columnName].Items.Clear();
                // The ItemCheck handler treats index 0 as the check-all entry, so it must stay
                // first.
                checkedListBoxes[columnName].Items.Add(Resources.Opt_CheckAll, true);

                foreach (string item in listBoxItems)
                {
                    checkedListBoxes[columnName].Items.Add(item, true);
                }
            }
        }

        /// <summary>
        /// Add a list-selection style ColumnHeader.
        /// </summary>
        public void AddListBoxColumnHeader(string columnName,
            string columnText, int widthPercent, bool isSortable,
            string[] listBoxItems)
        {
            SuspendLayout();

            // add column head
            RichColumnHeaderItem newColumnHead = new RichColumnHeaderItem(false);
            // Unlike text-box columns, this header does not subscribe to FilterChanged or
            // HeaderSizeChanged. Its filtering comes from the list box's ItemCheck event.
            newColumnHead.IsSortable = isSortable;
            newColumnHead.Location = new System.Drawing.Point(currentWidth, UP_BORDURE_HIGHT);
            newColumnHead.Size = new System.Drawing.Size(headerPanel.Width * widthPercent / 100, 20);
            newColumnHead.Text = columnText;
            newColumnHead.Name = columnName;
            newColumnHead.WidthPercent = widthPercent;
            newColumnHead.ButtonPushed += new ButtonPushedEventHandler(newColumnHead_EmptyFilterButtonPushed);
            newColumnHead.ClearPushed += new ClearPushedEventHandler(newColumnHead_ClearPushed);
            this.headerPanel.Controls.Add(newColumnHead);
            newColumnHead.SortRequested += new SortRequestedEventHandler(newColumnHead_SortRequested);
            newColumnHead.Show();
            ResumeLayout();

            // add list box
            CheckedListBox newCheckBoxList = new CheckedListBox();
            // The box is placed on the control itself rather than on the header panel, at the
            // column's left edge, so it can drop down over the rows. BringToFront keeps it above
            // the data panel.
            newCheckBoxList.Location = new System.Drawing.Point(currentWidth, 21);
            newCheckBoxList.Size = new System.Drawing.Size(headerPanel.Width * widthPercent / 100, CHECKED_LISTBOX_HEIGHT);
            newCheckBoxList.Items.Add("Check All", true);

            foreach (string item in listBoxItems)
            {
                newCheckBoxList.Items.Add(item, true);
            }
            newCheckBoxList.ItemCheck += new ItemCheckEventHandler(newCheckList_ItemCheck);
            newCheckBoxList.CheckOnClick = true;
            this.Controls.Add(newCheckBoxList);
            newCheckBoxList.BringToFront();
            newCheckBoxList.Show();
            // The box starts hidden and is shown by newColumnHead_EmptyFilterButtonPushed.
            newCheckBoxList.Visible = false;
            ResumeLayout();

            // Column names of list-box columns must be unique, because Dictionary.Add throws on a
            // repeated key after the header is already on the panel.
            checkedListBoxes.Add(columnName, newCheckBoxList);
            columnHeads.Add(newColumnHead);
            currentWidth += headerPanel.Width * widthPercent / 100;
            innerListView.Columns.Add(columnName, headerPanel.Width * widthPercent / 100);
        }

        /// <summary>
        /// Handles the event which is ClearPushed
        /// </summary>
        /// <remarks>
        /// </remarks>
        private void newColumnHead_ClearPushed(object sender, bool hideTextBox)
        {
            // Show all
            if (hideTextBox)
            {
                ((RichColumnHeaderItem)sender).CloseFilter();

                // The panel collapses to single-row height only when no other text-box header is
                // still showing its filter, because an open text-box filter needs the expanded
                // 43-pixel panel.
                bool otherTextBoxShown = false;
                foreach (RichColumnHeaderItem rc in columnHeads)
                {
                    if (rc.IsTextBoxStyle &&
                        rc.IsFilterDisplayed &&
                        rc != (sender as RichColumnHeaderItem)
                        )
                    {
                        otherTextBoxShown = true;
                    }
                }

                if (!otherTextBoxShown)
                {
                    headerPanel.Height = 23;
                    ((RichColumnHeaderItem)sender).Height = 20;
                }
            }
            else
            {
                // The box is hidden and index 0 is checked. When check-all was unchecked, this
                // raises ItemCheck, which rechecks every value and reapplies the filters. The flag
                // is cleared first so that event is not ignored.
                RichColumnHeaderItem richColumnHead = sender as RichColumnHeaderItem;
                checkedListBoxes[richColumnHead.Name].Visible = false;
                this.susspendCheckedMessages = false;
                checkedListBoxes[richColumnHead.Name].SetItemChecked(0, true);
                richColumnHead.HideClearFilter(true);
            }
        }

        /// <summary>
        /// Handles the event which is ItemCheck
        /// </summary>
        /// <remarks>
        /// </remarks>
        private void newCheckList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!susspendCheckedMessages)
            {
                CheckedListBox clb = sender as CheckedListBox;
                // Looks up which column owns the box that raised the event, then that column's
                // header.
                string richColumnHeadName = "";
                foreach (string key in this.checkedListBoxes.Keys)
                {
                    if (checkedListBoxes[key] == clb)
                    {
                        richColumnHeadName = key;
                    }
                }
                RichColumnHeaderItem richColumnHead = new RichColumnHeaderItem(false);
                foreach (RichColumnHeaderItem rc in this.columnHeads)
                {
                    if (rc.Name == richColumnHeadName)
                    {
                        richColumnHead = rc;
                    }
                }

                // Index 0 is the check-all entry. Checking it checks every value and hides the
                // clear button. Unchecking it unchecks every value and shows the clear button.
                Trace.WriteLine("Item checked : " + e.Index.ToString());
                if (e.Index == 0 && e.NewValue == CheckState.Checked)
                {
                    susspendCheckedMessages = true;
                    for (int i = 1; i < clb.Items.Count; i++)
                    {
                        clb.SetItemChecked(i, true);
                    }
                    susspendCheckedMessages = false;
                    richColumnHead.HideClearFilter(false);
                }
                if (e.Index == 0 && e.NewValue == CheckState.Unchecked)
                {
                    susspendCheckedMessages = true;
                    for (int i = 1; i < clb.Items.Count; i++)
                    {
                        clb.SetItemChecked(i, false);
                    }
                    susspendCheckedMessages = false;
                    richColumnHead.ShowClearFilter();
                }
                // Unchecking a single value also unchecks check-all and shows the clear button.
                if (e.Index > 0 && e.NewValue == CheckState.Unchecked)
                {
                    susspendCheckedMessages = true;
                    clb.SetItemChecked(0, false);
                    susspendCheckedMessages = false;
                    richColumnHead.ShowClearFilter();
                }
                if (e.Index > 0 && e.NewValue == CheckState.Checked)
                {
                    // Checking a value rechecks check-all only when every other value is already
                    // checked. For example, with values A, B and C where only A is unchecked,
                    // checking A ticks check-all. If B is also unchecked, checking A does not.
                    bool allOthersChecked = true;
                    for (int i = 1; i < clb.Items.Count; i++)
                    {
                        if (!clb.GetItemChecked(i) && (i != e.Index))
                        {
                            allOthersChecked = false;
                            break;
                        }
                    }
                    if (allOthersChecked)
                    {
                        susspendCheckedMessages = true;
                        clb.SetItemChecked(0, true);
                        susspendCheckedMessages = false;
                        richColumnHead.HideClearFilter(false);
                    }
                }

                // ItemCheck fires before the new state is stored, so it is written here, with
                // events suppressed, before ApplyFilters reads GetItemChecked. Without this step
                // the filter would see the old state.
                susspendCheckedMessages = true;
                clb.SetItemCheckState(e.Index, e.NewValue);
                susspendCheckedMessages = false;

                ApplyFilters(null);
            }
        }

        /// <summary>
        /// Handles the event which is FilterChanged
        /// </summary>
        /// <remarks>
        /// </remarks>
        private void newColumnHead_FilterChanged(object sender)
        {
            ApplyFilters(null);
        }

        /// <summary>
        /// Handles the event which is HeaderSizeChanged
        /// </summary>
        /// <remarks>
        /// </remarks>
        private void newColumnHead_HeaderSizeChanged(object sender, bool showFull)
        {
            foreach (RichColumnHeaderItem rc in columnHeads)
            {
                // Other headers are matched by Text rather than Name, and their filters are
                // closed.
                if (rc.Text != ((RichColumnHeaderItem)sender).Text) rc.CloseFilter();
            }
            // showFull grows the panel to 43 pixels and the sender to 40, leaving room for its
            // text box. Otherwise both go back to the single-row 23 and 20.
            if (showFull)
            {
                headerPanel.Height = 43;
                ((RichColumnHeaderItem)sender).Height = 40;
            }
            else
            {
                headerPanel.Height = 23;
                ((RichColumnHeaderItem)sender).Height = 20;
            }
        }

        private void RichListView_Resize(object sender, EventArgs e)
        {
            int startPosition = 0;
            int itemWidth = 0;
            for (int i = 0; i < columnHeads.Count; i++)
            {
                // Widths are recomputed from each header's percentage of the ListView width. For
                // example, 30 percent of a 500-pixel list gives 150 pixels, and the next column
                // starts at 150. Matching list boxes move and resize with their headers.
                itemWidth = (int)(columnHeads[i].WidthPercent * innerListView.Width / 100f);
                columnHeads[i].Left = startPosition;
                columnHeads[i].Width = itemWidth;
                innerListView.Columns[i].Width = itemWidth;
                if (!columnHeads[i].IsTextBoxStyle)
                {
                    checkedListBoxes[columnHeads[i].Name].Left = startPosition;
                    checkedListBoxes[columnHeads[i].Name].Width = itemWidth;
                }
                startPosition += columnHeads[i].Width;
            }
        }

        /// <summary>
        /// Apply Filters, then sub classes can customize List View
        /// </summary>
        /// <remarks>
        /// </remarks>
        public void ApplyFilters(String[] itemsToHide)
        {
            // Rebuilds the shown rows from richItems in insertion order. A row is kept only if it
            // passes every column filter and its Name is not in itemsToHide, until
            // MaxItemsInListView rows are shown.
            innerListView.Items.Clear();
            string currentValue = "";
            
            // filter item one by one
            foreach (ListViewItem lvi in richItems)
            {
                bool itemMatch = true;

                // iterate each subitem that associate with column
                for (int i = 0; ((i < columnHeads.Count) && itemMatch); i++)
                {
                    currentValue = lvi.SubItems[i].Text;
                    if (columnHeads[i].IsTextBoxStyle)
                    {
                        // A text-box column keeps a row when the row's text starts with the filter
                        // text, ignoring case.
                        if (!currentValue.ToLower().StartsWith(columnHeads[i].TextBoxFilterValue.ToLower()))
                        {
                            itemMatch = false;
                            break;
                        }
                    }
                    else
                    {
                        CheckedListBox clb = checkedListBoxes[columnHeads[i].Name];
                        // A list-box column drops a row when its text equals an unchecked entry,
                        // so values that are not in the list are never filtered out.
                        for (int j = 0; j < clb.Items.Count; j++)
                        {
                            string item = clb.Items[j] as string;
                            if ((item == currentValue) && !clb.GetItemChecked(j))
                            {
                                itemMatch = false;
                                break;
                            }
                        }
                    }
                }

                #region Hide for specific reasons
                // itemsToHide is compared with the row's Name, not its text, and only for rows
                // that already passed the column filters.
                if (itemMatch && (itemsToHide != null))
                {
                    for (int i = 0; i < itemsToHide.Length; i++)
                    {
                        if (itemsToHide[i] == lvi.Name)
                        {
                            itemMatch = false;
                            break;
                        }
                    }
                }
                #endregion
                
                if (itemMatch)
                {
                    // Rows past the limit are skipped, but the loop still runs through the
                    // remaining rows.
                    if (innerListView.Items.Count < MaxItemsInListView)
                        innerListView.Items.Add(lvi);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a header panel with a 3D line, above a data panel that holds
        /// the details ListView with its built-in header hidden. Sizes and positions come from
        /// resources. The ListView's drag and key events are wired to the handlers that re-raise
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichListView));
            this.headerPanel = new System.Windows.Forms.Panel();
            this.upLine = new System.Windows.Forms.Label();
            this.dataPanel = new System.Windows.Forms.Panel();
            this.innerListView = new System.Windows.Forms.ListView();
            this.downLabel = new System.Windows.Forms.Label();
            this.headerPanel.SuspendLayout();
            this.dataPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.Controls.Add(this.upLine);
            this.headerPanel.Name = "headerPanel";
            // 
            // upLine
            // 
            resources.ApplyResources(this.upLine, "upLine");
            this.upLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.upLine.Name = "upLine";
            // 
            // dataPanel
            // 
            resources.ApplyResources(this.dataPanel, "dataPanel");
            this.dataPanel.Controls.Add(this.innerListView);
            this.dataPanel.Controls.Add(this.downLabel);
            this.dataPanel.Name = "dataPanel";
            // 
            // innerListView
            // 
            resources.ApplyResources(this.innerListView, "innerListView");
            this.innerListView.AllowDrop = true;
            this.innerListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.innerListView.FullRowSelect = true;
            this.innerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.innerListView.Name = "innerListView";
            this.innerListView.UseCompatibleStateImageBehavior = false;
            this.innerListView.View = System.Windows.Forms.View.Details;
            this.innerListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.innerListView_DragDrop);
            this.innerListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.innerListView_DragEnter);
            this.innerListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.innerListView_KeyPress);
            this.innerListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.innerListView_ItemDrag);
            // 
            // downLabel
            // 
            resources.ApplyResources(this.downLabel, "downLabel");
            this.downLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.downLabel.Name = "downLabel";
            // 
            // RichListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dataPanel);
            this.Controls.Add(this.headerPanel);
            this.Name = "RichListView";
            this.Resize += new System.EventHandler(this.RichListView_Resize);
            this.headerPanel.ResumeLayout(false);
            this.dataPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
