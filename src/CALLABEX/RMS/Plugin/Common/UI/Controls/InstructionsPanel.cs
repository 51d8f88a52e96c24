/*
 * Shows an instruction message next to an icon on an info-coloured panel. Both properties write
 * straight to the labels that InitializeComponent creates, so they are usable only after the
 * constructor has run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    [ToolboxBitmap( typeof( InstructionsPanel ) )]
    public partial class InstructionsPanel : UserControl
    {
        #region Public members...
      #region Instructions property...

        [Description( "Instruction message displayed to the user." )]
        [DebuggerBrowsable( DebuggerBrowsableState.Collapsed )]
        [DefaultValue( "Instructions go here." )]
        [Browsable( true )]
        public String Instructions
        {
            get { return _instructionsLabel.Text; }
            set 
            {
                // Null and empty input both become an empty string.
                _instructionsLabel.Text = string.IsNullOrEmpty( value ) ? string.Empty : value;

                // Invalidate marks the panel dirty and Update repaints it at once, so the new text
                // appears without waiting for the message loop.
                Invalidate();
                Update();
            }
        }

        #endregion

      #region IconVisible property...

        [Browsable( true )]
        [Description( "Shows or hides the icon." )]
        [DefaultValue( true )]
        [DebuggerBrowsable( DebuggerBrowsableState.Collapsed )]
        public Boolean IconVisible
        {
            get { return _iconVisible; }
            set 
            { 
                _iconVisible = value;

                // Only the label is hidden, so the fixed 48-pixel icon column stays in the layout.
                _iconLabel.Visible = _iconVisible;
                Update();
            }
        }

        private Boolean _iconVisible = true;

        #endregion

      #region Constructor...

        public InstructionsPanel()
        {
            InitializeComponent();
        }

        #endregion
        #endregion
    }
}
