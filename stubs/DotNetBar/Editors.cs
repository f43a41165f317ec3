// Stand-in for DevComponents DotNetBar: the DevComponents.Editors namespace (ComboItem, the input
// button settings, IntegerInput, DateTimeAdv.DateTimeInput) on Windows Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    /// <summary>An item of a ComboBoxEx: shows its Text (and Image).</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class ComboItem : Component
    {
        private bool mChecked;

        public ComboItem() { }
        public ComboItem(string text) { Text = text; }

        public string Text { get; set; } = "";
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Key { get; set; }
        public Image Image { get; set; }
        public bool AutoCheckOnClick { get; set; }
        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return mChecked; }
            set
            {
                if (mChecked == value) return;
                mChecked = value;
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return Text ?? "";
        }
    }

    /// <summary>The settings of a button inside an input control.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class InputButtonSettings
    {
        public bool Visible { get; set; }
        public int DisplayPosition { get; set; }
        public Image Image { get; set; }
        public string Text { get; set; } = "";
        public bool Enabled { get; set; } = true;
    }

    /// <summary>A whole-number input with up/down buttons.</summary>
    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            DecimalPlaces = 0;
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ShowUpDown { get; set; } = true;

        public int MinValue
        {
            get { return (int)Minimum; }
            set { Minimum = value; }
        }

        public int MaxValue
        {
            get { return (int)Maximum; }
            set { Maximum = value; }
        }

        public new int Value
        {
            get { return (int)base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        /// <summary>
        /// Text set by code; what the user types afterwards still counts, as in DotNetBar (Mono's
        /// up-down box leaves its "changing text" flag set when the text was already the same,
        /// and then ignores the user's next edit).
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; ChangingText = false; }
        }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>The settings of the calendar that drops down from a DateTimeInput; its bottom
    /// container holds the Today and Clear buttons (named sysTodayButton and
    /// sysClearSelectionButton), which set the input to today or clear it.</summary>
    public class MonthCalendarItem
    {
        internal MonthCalendarItem(DateTimeInput owner)
        {
            BottomContainer = new ItemContainer();
            ButtonItem today = new ButtonItem("sysTodayButton", "Today");
            today.Click += delegate { owner.Value = DateTime.Today; };
            ButtonItem clear = new ButtonItem("sysClearSelectionButton", "Clear");
            clear.Click += delegate { owner.Text = null; };
            BottomContainer.SubItems.Add(today);
            BottomContainer.SubItems.Add(clear);
        }

        public ItemContainer BottomContainer { get; }
        public DateTime[] AnnuallyMarkedDates { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
        public DateTime DisplayMonth { get; set; }
        public bool ClearButtonVisible { get; set; }
        public bool TodayButtonVisible { get; set; }
        public bool ShowTodayMarker { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();
        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();
    }

    /// <summary>A date input that may be empty: a DateTimePicker whose check box says whether a
    /// date is set. Text is "" when empty; setting Value sets a date.</summary>
    public class DateTimeInput : DateTimePicker, ISupportInitialize
    {
        public DateTimeInput()
        {
            Format = DateTimePickerFormat.Short;
            ShowCheckBox = true;
            Checked = false;
            MonthCalendar = new MonthCalendarItem(this);
        }

        public MonthCalendarItem MonthCalendar { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonClear { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public bool AutoAdvance { get; set; }

        public override string Text
        {
            get { return Checked ? base.Text : ""; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    Checked = false;
                }
                else
                {
                    base.Text = value;
                    Checked = true;
                }
            }
        }

        public new DateTime Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                Checked = true;
            }
        }

        public bool IsEmpty { get { return !Checked; } }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
