/*
 * Provides a right-aligned save and cancel button pair that carries OK and Cancel dialog results.
 * Both buttons close the hosting form, and saving stays off until a caller sets SaveButtonEnabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    [ToolboxBitmap( typeof( SaveConfigurationButtonPanel ) )]
    public partial class SaveConfigurationButtonPanel : UserControl
    {
        #region Private members...
      #region SaveButtonEnabled property...

        private Boolean _saveButtonEnabledFlag = false;

        #endregion
        #endregion
        #region Public members...
      #region SaveButtonEnabled property...

        [DefaultValue( false )]
        [Description( "Enables or disables the save and exit button." )]
        [Bindable( false )]
        [Browsable( true )]
        public Boolean SaveButtonEnabled
        {
            get { return _saveButtonEnabledFlag; }
            set 
            {
                // Writing the current value again does nothing, so the button is touched only on a
                // real change.
                if ( value == _saveButtonEnabledFlag )
                {
                    return;
                }
                _saveButtonEnabledFlag = value;
                _saveButton.Enabled    = _saveButtonEnabledFlag;
            }
        }

        #endregion

      #region Constructor...

        public SaveConfigurationButtonPanel()
        {
            InitializeComponent();

            // This matches the false backing field, so callers must set SaveButtonEnabled to true
            // before the user can save.
            _saveButton.Enabled = false;

            _saveButton.Click   += new EventHandler( ButtonClick );
            _cancelButton.Click += new EventHandler( ButtonClick );
        }

        #endregion

      #region Callbacks...

        /// <summary>
        /// Both buttons share this handler. Callers tell save from cancel by the DialogResult
        /// values set on the buttons. The panel must sit on a form, because ParentForm is null
        /// otherwise.
        /// </summary>
        private void ButtonClick( object sender, EventArgs e )
        {
            ParentForm.Close();
        }

        #endregion
        #endregion
    }
}
