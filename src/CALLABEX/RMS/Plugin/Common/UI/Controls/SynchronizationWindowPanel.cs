/*
 * Lets the user set how many past and future days a schedule synchronization window spans, using
 * two selectors limited to 1 through 120. Each selector's Value is bound both ways to one
 * property. The setter range-checks the value, writes it back to the selector and raises
 * PropertyChanged, which the binding listens to.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    [ToolboxBitmap( typeof( SynchronizationWindowPanel ) )]
    public partial class SynchronizationWindowPanel : UserControl, INotifyPropertyChanged
    {
        #region Private members...
      #region DateWindowPastDays property...

        /// <summary>
        /// Starts equal to the past-days selector's designer value of 30.
        /// </summary>
        private Int32 _pastDaysValue = 30;

        #endregion

      #region DateWindowFutureDays property....

        private Int32 _futureDaysValue = 60;

        #endregion

      #region NotifyPropertyChanged() method...

        private void NotifyPropertyChanged( String info )
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;

            if ( null != handler )
            {
                handler( this, new PropertyChangedEventArgs( info ) );
            }
        }

        #endregion
        #endregion
        #region Public members...
      #region PropertyChanged event...

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
      #region DateWindowPastDays property...

        [DebuggerBrowsable( DebuggerBrowsableState.Collapsed )]
        [Description( "Sets the date window past days value." )]
        [Bindable( true )]
        [Browsable( true )]
        [DefaultValue( 30 )]
        public Int32 DateWindowPastDays
        {
            get { return _pastDaysValue; }
            set 
            {
                // Out-of-range values are dropped silently; for example, 0 or 121 leaves 30 in
                // place instead of letting NumericUpDown throw.
                if ( value < ( Int32 )_pastDaysSelector.Minimum || value > ( Int32 )_pastDaysSelector.Maximum )
                {
                    return;
                }

                // An unchanged value returns here, so each real change is stored, written back and
                // announced once.
                if ( value == _pastDaysValue )
                {
                    return;
                }

                _pastDaysValue          = value;
                _pastDaysSelector.Value = _pastDaysValue;

                // The binding matches this event by name, so the string must equal the property
                // name exactly.
                NotifyPropertyChanged( "DateWindowPastDays" );
            }
        }

        #endregion

      #region DateWindowFutureDays property...

        [Browsable( true )]
        [Description( "Sets the date window future days value." )]
        [DebuggerBrowsable( DebuggerBrowsableState.Collapsed )]
        [Bindable( true )]
        [DefaultValue( 60 )]
        public Int32 DateWindowFutureDays
        {
            get {  return _futureDaysValue; }
            set 
            {
                // This is the same 1-to-120 guard as for past days.
                if ( value < ( Int32 )_futureDaysSelector.Minimum || value > ( Int32 )_futureDaysSelector.Maximum )
                {
                    return;
                }
                if ( value == _futureDaysValue )
                {
                    return;
                }
                if ( _futureDaysValue != value )
                {
                    _futureDaysValue             = value;
                    _futureDaysSelector.Value = _futureDaysValue;

                    NotifyPropertyChanged( "DateWindowFutureDays" );
                }
            }
        }

        #endregion

      #region Constructor...

        public SynchronizationWindowPanel()
        {
            InitializeComponent();

            // OnPropertyChanged pushes every selector change into the property immediately rather
            // than on validation. The quoted names must match the properties above.
            _pastDaysSelector.DataBindings.Add( new Binding( "Value", this, "DateWindowPastDays", false, DataSourceUpdateMode.OnPropertyChanged ) );
            _futureDaysSelector.DataBindings.Add( new Binding( "Value", this, "DateWindowFutureDays", false, DataSourceUpdateMode.OnPropertyChanged ) );
        }
        
      #endregion
        #endregion
    }
}
