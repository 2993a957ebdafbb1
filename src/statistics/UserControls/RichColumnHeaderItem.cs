namespace statistics.UserControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// One column header of a RichListView: a caption that asks for a sort when clicked, a filter
    /// button, and a clear button shown while the column is filtered. A text box style header opens
    /// a text box under its caption; a list box style header leaves its check list to the
    /// RichListView.
    /// </summary>
    public class RichColumnHeaderItem : UserControl
    {
        private const int BUTTON_WIDTH = 16;
        private const int ROW_HEIGHT = 20;
        private readonly bool isTextBoxStyle;
        private bool isSortable = true;
        private bool isFilterDisplayed = false;
        private int widthPercent;
        private ButtonState filterButtonState;
        private Label captionLabel;
        private Label filterLabel;
        private Label clearLabel;
        private TextBox filterTextBox;

        public event HeaderSizeChangedEventHandler HeaderSizeChanged;
        public event ButtonPushedEventHandler ButtonPushed;
        public event FilterChangedEventHandler FilterChanged;
        public event ClearPushedEventHandler ClearPushed;
        public event SortRequestedEventHandler SortRequested;

        public RichColumnHeaderItem(bool isTextBoxStyle)
        {
            this.isTextBoxStyle = isTextBoxStyle;

            captionLabel = new Label();
            captionLabel.Name = "captionLabel";
            captionLabel.TextAlign = ContentAlignment.MiddleLeft;
            captionLabel.Click += new EventHandler(captionLabel_Click);

            clearLabel = new Label();
            clearLabel.Name = "clearLabel";
            clearLabel.Text = "x";
            clearLabel.TextAlign = ContentAlignment.MiddleCenter;
            clearLabel.BorderStyle = BorderStyle.FixedSingle;
            clearLabel.Visible = false;
            clearLabel.Click += new EventHandler(clearLabel_Click);

            filterLabel = new Label();
            filterLabel.Name = "filterLabel";
            filterLabel.Text = "v";
            filterLabel.TextAlign = ContentAlignment.MiddleCenter;
            filterLabel.BorderStyle = BorderStyle.FixedSingle;
            filterLabel.Click += new EventHandler(filterLabel_Click);
            SetFilterButtonState(ButtonState.Normal);

            filterTextBox = new TextBox();
            filterTextBox.Name = "filterTextBox";
            filterTextBox.Visible = false;
            filterTextBox.TextChanged += new EventHandler(filterTextBox_TextChanged);

            Controls.Add(captionLabel);
            Controls.Add(clearLabel);
            Controls.Add(filterLabel);
            Controls.Add(filterTextBox);
            Size = new Size(100, ROW_HEIGHT);
        }

        public bool IsSortable
        {
            get { return isSortable; }
            set { isSortable = value; }
        }

        public int WidthPercent
        {
            get { return widthPercent; }
            set { widthPercent = value; }
        }

        public bool IsTextBoxStyle
        {
            get { return isTextBoxStyle; }
        }

        /// <summary>
        /// Whether the filter text box is open under the caption.
        /// </summary>
        public bool IsFilterDisplayed
        {
            get { return isFilterDisplayed; }
        }

        public string TextBoxFilterValue
        {
            get { return filterTextBox.Text; }
        }

        public override string Text
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }

        /// <summary>
        /// Closes the open filter text box and releases the filter button.
        /// </summary>
        public void CloseFilter()
        {
            isFilterDisplayed = false;
            filterTextBox.Visible = false;
            SetFilterButtonState(ButtonState.Normal);
        }

        /// <summary>
        /// Shows the clear button, which marks the column as filtered.
        /// </summary>
        public void ShowClearFilter()
        {
            clearLabel.Visible = true;
        }

        /// <summary>
        /// Hides the clear button; closeFilter also closes the filter and releases its button.
        /// </summary>
        public void HideClearFilter(bool closeFilter)
        {
            clearLabel.Visible = false;
            if (closeFilter)
            {
                CloseFilter();
            }
        }

        /// <summary>
        /// The caption fills the first row beside the clear and filter buttons; the filter text
        /// box takes the second row, which shows while the header is 40 pixels high.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            captionLabel.Bounds = new Rectangle(0, 0, Width - 2 * BUTTON_WIDTH, ROW_HEIGHT);
            clearLabel.Bounds = new Rectangle(Width - 2 * BUTTON_WIDTH, 0, BUTTON_WIDTH, ROW_HEIGHT);
            filterLabel.Bounds = new Rectangle(Width - BUTTON_WIDTH, 0, BUTTON_WIDTH, ROW_HEIGHT);
            filterTextBox.Bounds = new Rectangle(0, ROW_HEIGHT, Width, ROW_HEIGHT);
        }

        private void SetFilterButtonState(ButtonState state)
        {
            filterButtonState = state;
            filterLabel.BackColor = state == ButtonState.Pushed ? SystemColors.ControlDark : SystemColors.Control;
        }

        private void captionLabel_Click(object sender, EventArgs e)
        {
            if (isSortable && SortRequested != null)
            {
                SortRequested(this);
            }
        }

        private void filterLabel_Click(object sender, EventArgs e)
        {
            SetFilterButtonState(filterButtonState == ButtonState.Pushed ? ButtonState.Normal : ButtonState.Pushed);
            if (ButtonPushed != null)
            {
                ButtonPushed(this, filterButtonState, isTextBoxStyle);
            }
            if (isTextBoxStyle)
            {
                isFilterDisplayed = filterButtonState == ButtonState.Pushed;
                filterTextBox.Visible = isFilterDisplayed;
                if (HeaderSizeChanged != null)
                {
                    HeaderSizeChanged(this, isFilterDisplayed);
                }
                if (isFilterDisplayed)
                {
                    filterTextBox.Focus();
                }
            }
        }

        private void filterTextBox_TextChanged(object sender, EventArgs e)
        {
            if (filterTextBox.Text.Length > 0)
            {
                ShowClearFilter();
            }
            else
            {
                HideClearFilter(false);
            }
            if (FilterChanged != null)
            {
                FilterChanged(this);
            }
        }

        private void clearLabel_Click(object sender, EventArgs e)
        {
            if (isTextBoxStyle)
            {
                filterTextBox.Text = "";
            }
            HideClearFilter(false);
            if (ClearPushed != null)
            {
                ClearPushed(this, isTextBoxStyle);
            }
        }
    }
}
