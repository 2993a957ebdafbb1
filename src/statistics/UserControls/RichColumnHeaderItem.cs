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
        private ButtonState filterButtonState = ButtonState.Normal;
        private Button captionButton;
        private Button filterButton;
        private Button clearButton;
        private TextBox filterTextBox;

        public event HeaderSizeChangedEventHandler HeaderSizeChanged;
        public event ButtonPushedEventHandler ButtonPushed;
        public event FilterChangedEventHandler FilterChanged;
        public event ClearPushedEventHandler ClearPushed;
        public event SortRequestedEventHandler SortRequested;

        public RichColumnHeaderItem(bool isTextBoxStyle)
        {
            this.isTextBoxStyle = isTextBoxStyle;
            Size = new Size(100, ROW_HEIGHT);

            captionButton = new Button();
            captionButton.FlatStyle = FlatStyle.Flat;
            captionButton.FlatAppearance.BorderSize = 0;
            captionButton.TextAlign = ContentAlignment.MiddleLeft;
            captionButton.Bounds = new Rectangle(0, 0, Width - 2 * BUTTON_WIDTH, ROW_HEIGHT);
            captionButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            captionButton.Click += new EventHandler(captionButton_Click);

            clearButton = new Button();
            clearButton.Text = "x";
            clearButton.Bounds = new Rectangle(Width - 2 * BUTTON_WIDTH, 0, BUTTON_WIDTH, ROW_HEIGHT);
            clearButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            clearButton.Visible = false;
            clearButton.Click += new EventHandler(clearButton_Click);

            filterButton = new Button();
            filterButton.Text = "v";
            filterButton.Bounds = new Rectangle(Width - BUTTON_WIDTH, 0, BUTTON_WIDTH, ROW_HEIGHT);
            filterButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            filterButton.Click += new EventHandler(filterButton_Click);

            filterTextBox = new TextBox();
            filterTextBox.Bounds = new Rectangle(0, ROW_HEIGHT, Width, ROW_HEIGHT);
            filterTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            filterTextBox.Visible = false;
            filterTextBox.TextChanged += new EventHandler(filterTextBox_TextChanged);

            Controls.Add(captionButton);
            Controls.Add(clearButton);
            Controls.Add(filterButton);
            Controls.Add(filterTextBox);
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
            get { return captionButton.Text; }
            set { captionButton.Text = value; }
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
            clearButton.Visible = true;
        }

        /// <summary>
        /// Hides the clear button; closeFilter also closes the filter and releases its button.
        /// </summary>
        public void HideClearFilter(bool closeFilter)
        {
            clearButton.Visible = false;
            if (closeFilter)
            {
                CloseFilter();
            }
        }

        private void SetFilterButtonState(ButtonState state)
        {
            filterButtonState = state;
            filterButton.BackColor = state == ButtonState.Pushed ? SystemColors.ControlDark : SystemColors.Control;
        }

        private void captionButton_Click(object sender, EventArgs e)
        {
            if (isSortable && SortRequested != null)
            {
                SortRequested(this);
            }
        }

        private void filterButton_Click(object sender, EventArgs e)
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

        private void clearButton_Click(object sender, EventArgs e)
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
