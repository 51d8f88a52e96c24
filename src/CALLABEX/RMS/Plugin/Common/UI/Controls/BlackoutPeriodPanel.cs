/*
 * A Windows Forms user control that lets a user switch a daily blackout window on or off and pick
 * its begin and end times, with a label under the pickers showing how long the window lasts. Three
 * properties keep their state in private fields. Each setter ignores a repeated value, pushes the
 * new value into its child control and raises PropertyChanged. The constructor builds the child
 * controls, copies the field defaults into them and fills in the duration text, and only then
 * binds the check box and pickers to the properties, so user edits reach the setters. After each
 * time change, TimeValueChanged recomputes the label.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    /// <summary>
    /// Settings panel for a daily blackout window, with a label showing how long it lasts.
    /// </summary>
    [ToolboxBitmap(typeof(BlackoutPeriodPanel))]
    public class BlackoutPeriodPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Arguments {1}, {3} and {5} take "s" unless the preceding count is 1.
        /// </summary>
        private const string DURATION_TEXT_FORMAT = "({0} hour{1}, {2} minute{3}, {4} second{5})";
        /// <summary>
        /// PluginServerType fills {0}.
        /// </summary>
        private const string SERVER_TEXT_FORMAT = "The {0} server may not be accessible during scheduled server maintenance tasks or backup processes.  To prevent the RMS scheduling manager from attempting to connect while these operations are active use the controls below to enable and set a blackout period.";
        /// <summary>
        /// These make up the fixed date that TimeValueChanged moves both times onto, with the end
        /// time placed on the following day.
        /// </summary>
        private const int DEFAULT_MONTH = 6;
        private const int DEFAULT_DAY = 9;
        private const int DEFAULT_YEAR = 2112;

        /// <summary>
        /// The default window crosses midnight: 23:00 until 05:00 the next day, six hours.
        /// </summary>
        private const string DEFAULT_BEGIN_TIME = "2112-06-09 23:00:00";
        private const string DEFAULT_END_TIME = "2112-06-10 05:00:00";

        /// <summary>
        /// Field initializers run before the constructor body, which copies these values into the
        /// pickers.
        /// </summary>
        private DateTime _beginTimeValue = DateTime.Parse(DEFAULT_BEGIN_TIME);
        private DateTime _endTimeValue = DateTime.Parse(DEFAULT_END_TIME);

        private IContainer components;
        private Label _descriptionText;
        private FlowLayoutPanel _mainLayoutPanel;
        private Panel _blackoutEnabledPanel;
        private CheckBox _blackoutEnabledCheckBox;
        private Panel _blackoutDurationPanel;
        private Label _durationLabel;
        private Label _toLabel;
        private Label _durationChooserHeaderLabel;
        private DateTimePicker _beginTimePicker;
        private DateTimePicker _endDateTimePicker;

        /// <summary>
        /// The Binding objects created in the constructor refresh their control when this event
        /// names their property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        [DefaultValue("[plugin type]")]
        [Description("Sets the plugin server name in the instructions panel."), Bindable(false), Browsable(true)]
        public string PluginServerType
        {
            // Tag is not assigned in InitializeComponent, so before the first set this returns
            // null.
            get { return (string)_descriptionText.Tag; }
            set 
            { 
                // Null becomes empty, so after any set the getter never returns null.
                _descriptionText.Tag = string.IsNullOrEmpty(value) ? string.Empty : value;
                // For example, "billing" gives "The billing server may not be accessible...". An
                // empty value leaves two spaces after "The".
                _descriptionText.Text = string.Format(SERVER_TEXT_FORMAT, _descriptionText.Tag);
            }
        }
        private bool _blackoutEnabledFlag;
        [DefaultValue(false)]
        [Description("Enables or disables the blackout period."), Bindable(true), Browsable(true), DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        public bool EnableBlackout
        {
            get { return _blackoutEnabledFlag; }
            set
            {
                // Stops the check box binding from re-entering this setter.
                if(value == _blackoutEnabledFlag)
                    return;
                
                // The field is updated before the check box, so the bound call that comes back
                // into this setter sees an equal value and returns.
                _blackoutEnabledFlag = value;
                _blackoutEnabledCheckBox.Checked = _blackoutEnabledFlag;
                // Turning blackout off only disables the duration panel. The picker values and
                // stored times are kept.
                _blackoutDurationPanel.Enabled = _blackoutEnabledCheckBox.Checked;
                NotifyPropertyChanged("EnableBlackout");
            }
        }
        [Description("Blackout period begin time."), Browsable(true), DebuggerBrowsable(DebuggerBrowsableState.Collapsed), Bindable(true)]
        public DateTime BlackoutBeginTime
        {
            get { return _beginTimeValue; }
            set
            {
                // MinValue and MaxValue are ignored and the current time is kept.
                if (value <= DateTime.MinValue || value >= DateTime.MaxValue)
                    return;

                // Setting the picker raises its ValueChanged event, which the binding pushes back
                // into this property. This equality check ends that round trip.
                if(value == _beginTimeValue)
                    return;

                // The field is stored before the picker is set, so the value pushed back by the
                // binding already matches.
                _beginTimeValue = value;
                _beginTimePicker.Value = _beginTimeValue;
                TimeValueChanged();
                NotifyPropertyChanged("BlackoutBeginTime");
            }
        }
        [Description("Blackout period end time."), Browsable(true), Bindable(true), DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        public DateTime BlackoutEndTime
        {
            get { return _endTimeValue; }
            set
            {
                // These are the same guards as in BlackoutBeginTime, in the other order. A stored
                // value has already passed the range check, so the order does not change the
                // result.
                if (value == _endTimeValue)
                    return;

                if (value <= DateTime.MinValue || value >= DateTime.MaxValue)
                    return;

                // End may be earlier in the day than begin. TimeValueChanged reads that as a
                // window that crosses midnight.
                _endTimeValue = value;
                _endDateTimePicker.Value = _endTimeValue;
                TimeValueChanged();
                NotifyPropertyChanged("BlackoutEndTime");
            }
        }

        #endregion
        #region Constructor
        public BlackoutPeriodPanel()
        {
            InitializeComponent();
            // No bindings exist yet, so these assignments set the controls directly without going
            // through the property setters.
            _blackoutEnabledCheckBox.Checked = _blackoutEnabledFlag;
            _blackoutDurationPanel.Enabled = _blackoutEnabledCheckBox.Checked;
            _beginTimePicker.Value = _beginTimeValue;
            _endDateTimePicker.Value = _endTimeValue;
            // With the defaults, begin 23:00 on the first day and end 05:00 on the next give a
            // span of 6 hours, so the label reads "(6 hours, 0 minutes, 0 seconds)".
            TimeValueChanged();

            // The bindings are added last. OnPropertyChanged writes to the property as soon as the
            // control value changes, not on validation.
            _blackoutEnabledCheckBox.DataBindings.Add(new Binding("Checked", this, "EnableBlackout", false, DataSourceUpdateMode.OnPropertyChanged));
            _beginTimePicker.DataBindings.Add(new Binding("Value", this, "BlackoutBeginTime", false, DataSourceUpdateMode.OnPropertyChanged));
            _endDateTimePicker.DataBindings.Add(new Binding("Value", this, "BlackoutEndTime", false, DataSourceUpdateMode.OnPropertyChanged));
        }
        #endregion
        private void TimeValueChanged()
        {
            // Only the time of day from each picker counts. Both are moved onto a fixed date so
            // the duration does not depend on the picker dates.
            DateTime begin = new DateTime(DEFAULT_YEAR, DEFAULT_MONTH, DEFAULT_DAY, _beginTimePicker.Value.Hour, _beginTimePicker.Value.Minute, _beginTimePicker.Value.Second);
            // DEFAULT_DAY + 1 must stay a valid day of DEFAULT_MONTH, or this constructor throws
            // ArgumentOutOfRangeException.
            DateTime end = new DateTime(DEFAULT_YEAR, DEFAULT_MONTH, DEFAULT_DAY + 1, _endDateTimePicker.Value.Hour, _endDateTimePicker.Value.Minute, _endDateTimePicker.Value.Second);

            TimeSpan ts = end.Subtract(begin);
            // Minutes and seconds come from the span's components, so each stays in 0–59. Only the
            // hours need the adjustment below.
            var hours = (int)(Math.Truncate(ts.TotalHours));
            // Begin is pinned to day 9 and end to day 10, so the span runs from 24 up to just
            // under 48 hours whenever end is at or after begin. Subtracting 24 brings it back into
            // one day. For example, 01:00 until 03:00 gives 26, which shows as 2 hours, and equal
            // times show as 0.
            hours = hours >= 24 ? Math.Abs(24 - hours) : hours;
            // For example, 23:30 until 01:15 gives a span of 1:45, which shows as "(1 hour, 45
            // minutes, 0 seconds)".
            var textValue = string.Format(DURATION_TEXT_FORMAT, hours, hours == 1 ? "" : "s", ts.Minutes, ts.Minutes == 1 ? "" : "s", ts.Seconds, ts.Seconds == 1 ? "" : "s");
            _durationLabel.Text = textValue;
            
            // Only a control sited in a container has its pickers rewritten to the normalized
            // dates. Otherwise only the label changes.
            if(this.Container == null)
                return;

            // The begin picker ends up on the fixed day and the end picker on the day after it.
            _beginTimePicker.Value = begin;
            _endDateTimePicker.Value = end;
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base class dispose
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Stacks the description label above a fixed-size panel. That panel holds the check box
        /// and, docked at its bottom, the duration panel with two time-only up-down pickers and the
        /// "until" and italic duration labels. The constructor overwrites the picker values set
        /// here, and PluginServerType replaces the resource text.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BlackoutPeriodPanel));
            this._descriptionText = new Label();
            this._mainLayoutPanel = new FlowLayoutPanel();
            this._blackoutEnabledPanel = new Panel();
            this._blackoutDurationPanel = new Panel();
            this._durationLabel = new Label();
            this._toLabel = new Label();
            this._durationChooserHeaderLabel = new Label();
            this._beginTimePicker = new DateTimePicker();
            this._endDateTimePicker = new DateTimePicker();
            this._blackoutEnabledCheckBox = new CheckBox();
            this._mainLayoutPanel.SuspendLayout();
            this._blackoutEnabledPanel.SuspendLayout();
            this._blackoutDurationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _descriptionText
            // 
            this._descriptionText.AutoSize = true;
            this._descriptionText.Location = new Point(4, 4);
            this._descriptionText.Margin = new Padding(4, 4, 4, 14);
            this._descriptionText.MinimumSize = new Size(0, 17);
            this._descriptionText.Name = "_descriptionText";
            this._descriptionText.Size = new Size(389, 68);
            this._descriptionText.TabIndex = 0;
            this._descriptionText.Text = resources.GetString("_descriptionText.Text");
            // 
            // _mainLayoutPanel
            // 
            this._mainLayoutPanel.AutoSize = true;
            this._mainLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._mainLayoutPanel.Controls.Add(this._descriptionText);
            this._mainLayoutPanel.Controls.Add(this._blackoutEnabledPanel);
            this._mainLayoutPanel.Dock = DockStyle.Fill;
            this._mainLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this._mainLayoutPanel.Location = new Point(0, 0);
            this._mainLayoutPanel.Margin = new Padding(0);
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.Size = new Size(403, 219);
            this._mainLayoutPanel.TabIndex = 0;
            this._mainLayoutPanel.WrapContents = false;
            // 
            // _blackoutEnabledPanel
            // 
            this._blackoutEnabledPanel.Controls.Add(this._blackoutDurationPanel);
            this._blackoutEnabledPanel.Controls.Add(this._blackoutEnabledCheckBox);
            this._blackoutEnabledPanel.Location = new Point(4, 90);
            this._blackoutEnabledPanel.Margin = new Padding(4);
            this._blackoutEnabledPanel.MaximumSize = new Size(355, 107);
            this._blackoutEnabledPanel.MinimumSize = new Size(355, 107);
            this._blackoutEnabledPanel.Name = "_blackoutEnabledPanel";
            this._blackoutEnabledPanel.Size = new Size(355, 107);
            this._blackoutEnabledPanel.TabIndex = 1;
            // 
            // _blackoutDurationPanel
            // 
            this._blackoutDurationPanel.Controls.Add(this._durationLabel);
            this._blackoutDurationPanel.Controls.Add(this._toLabel);
            this._blackoutDurationPanel.Controls.Add(this._durationChooserHeaderLabel);
            this._blackoutDurationPanel.Controls.Add(this._beginTimePicker);
            this._blackoutDurationPanel.Controls.Add(this._endDateTimePicker);
            this._blackoutDurationPanel.Dock = DockStyle.Bottom;
            this._blackoutDurationPanel.Location = new Point(0, 31);
            this._blackoutDurationPanel.Margin = new Padding(0);
            this._blackoutDurationPanel.Name = "_blackoutDurationPanel";
            this._blackoutDurationPanel.Size = new Size(355, 76);
            this._blackoutDurationPanel.TabIndex = 1;
            // 
            // _durationLabel
            // 
            this._durationLabel.Anchor = AnchorStyles.Top;
            this._durationLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this._durationLabel.Location = new Point(36, 59);
            this._durationLabel.Margin = new Padding(4, 0, 4, 0);
            this._durationLabel.Name = "_durationLabel";
            this._durationLabel.Size = new Size(283, 16);
            this._durationLabel.TabIndex = 3;
            this._durationLabel.Text = "Duration...";
            this._durationLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _toLabel
            // 
            this._toLabel.AutoSize = true;
            this._toLabel.Location = new Point(155, 31);
            this._toLabel.Margin = new Padding(4, 0, 4, 0);
            this._toLabel.Name = "_toLabel";
            this._toLabel.Size = new Size(34, 17);
            this._toLabel.TabIndex = 2;
            this._toLabel.Text = "until";
            this._toLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _durationChooserHeaderLabel
            // 
            this._durationChooserHeaderLabel.AutoSize = true;
            this._durationChooserHeaderLabel.Location = new Point(25, 4);
            this._durationChooserHeaderLabel.Margin = new Padding(4, 0, 4, 0);
            this._durationChooserHeaderLabel.Name = "_durationChooserHeaderLabel";
            this._durationChooserHeaderLabel.Size = new Size(305, 17);
            this._durationChooserHeaderLabel.TabIndex = 1;
            this._durationChooserHeaderLabel.Text = "Schedule synchronization will be disabled from:";
            // 
            // _beginTimePicker
            // 
            this._beginTimePicker.Format = DateTimePickerFormat.Time;
            this._beginTimePicker.Location = new Point(31, 26);
            this._beginTimePicker.Margin = new Padding(4);
            this._beginTimePicker.Name = "_beginTimePicker";
            this._beginTimePicker.ShowUpDown = true;
            this._beginTimePicker.Size = new Size(113, 22);
            this._beginTimePicker.TabIndex = 1;
            this._beginTimePicker.Value = new DateTime(2112, 6, 9, 23, 0, 0, 0);
            // 
            // _endDateTimePicker
            // 
            this._endDateTimePicker.Format = DateTimePickerFormat.Time;
            this._endDateTimePicker.Location = new Point(199, 26);
            this._endDateTimePicker.Margin = new Padding(4);
            this._endDateTimePicker.Name = "_endDateTimePicker";
            this._endDateTimePicker.RightToLeft = RightToLeft.No;
            this._endDateTimePicker.ShowUpDown = true;
            this._endDateTimePicker.Size = new Size(113, 22);
            this._endDateTimePicker.TabIndex = 2;
            this._endDateTimePicker.Value = new DateTime(2112, 6, 10, 5, 0, 0, 0);
            // 
            // _blackoutEnabledCheckBox
            // 
            this._blackoutEnabledCheckBox.AutoSize = true;
            this._blackoutEnabledCheckBox.Location = new Point(4, 4);
            this._blackoutEnabledCheckBox.Margin = new Padding(4);
            this._blackoutEnabledCheckBox.Name = "_blackoutEnabledCheckBox";
            this._blackoutEnabledCheckBox.Size = new Size(175, 21);
            this._blackoutEnabledCheckBox.TabIndex = 0;
            this._blackoutEnabledCheckBox.Text = "Enable blackout period";
            this._blackoutEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // BlackoutPeriodPanel
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new Padding(4);
            this.Name = "BlackoutPeriodPanel";
            this.Size = new Size(403, 219);
            this._mainLayoutPanel.ResumeLayout(false);
            this._mainLayoutPanel.PerformLayout();
            this._blackoutEnabledPanel.ResumeLayout(false);
            this._blackoutEnabledPanel.PerformLayout();
            this._blackoutDurationPanel.ResumeLayout(false);
            this._blackoutDurationPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }// class
}// namespace
