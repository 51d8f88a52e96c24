using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    public partial class InstructionsPanel
    {
        private IContainer _components = null;

      #region dispose()...

        protected override void Dispose( Boolean disposing )
        {
            if ( disposing && _components != null )
            {
                _components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion
      #region Instantiation...

        private void InitializeComponent()
        {
            ComponentResourceManager instructionsPanelResource = new ComponentResourceManager( typeof( InstructionsPanel ) );

            _mainLayoutPanel       = new TableLayoutPanel();
            _iconLabel             = new Label();
            _instructionsLabel     = new Label();

            _mainLayoutPanel.SuspendLayout();
            SuspendLayout();

            _mainLayoutPanel.AutoSize                                                                 = true;
            _mainLayoutPanel.AutoSizeMode                                                             = AutoSizeMode.GrowAndShrink;
            _mainLayoutPanel.ColumnCount                                                              = 2;
            _mainLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 48F ) );
            _mainLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            _mainLayoutPanel.Controls.Add( _iconLabel, 0, 0 );
            _mainLayoutPanel.Controls.Add( _instructionsLabel, 1, 0 );
            _mainLayoutPanel.Dock                                                                     = DockStyle.Fill;
            _mainLayoutPanel.Location                                                                 = new Point( 0, 0 );
            _mainLayoutPanel.MinimumSize                                                              = new Size( 0, 54 );
            _mainLayoutPanel.Name                                                                     = "_mainLayoutPanel";
            _mainLayoutPanel.RowCount                                                                 = 1;
            _mainLayoutPanel.RowStyles.Add( new RowStyle() );
            _mainLayoutPanel.Size                                                                     = new Size( 196, 62 );
            _mainLayoutPanel.TabIndex                                                                 = 4;

            _iconLabel.Anchor                                                                         = AnchorStyles.None;
            _iconLabel.Image                                                                          = ( ( Image )( instructionsPanelResource.GetObject( "_iconLabel.Image" ) ) );
            _iconLabel.Location                                                                       = new Point( 3, 15);
            _iconLabel.Margin                                                                         = new Padding(3);
            _iconLabel.MaximumSize                                                                    = new Size( 42, 32 );
            _iconLabel.MinimumSize                                                                    = new Size( 42, 32 );
            _iconLabel.Name                                                                           = "_iconLabel";
            _iconLabel.Size                                                                           = new Size( 42, 32 );
            _iconLabel.TabIndex                                                                       = 0;
            _iconLabel.TextAlign                                                                      = ContentAlignment.MiddleCenter;

            _instructionsLabel.Anchor                                                                 = AnchorStyles.Left;
            _instructionsLabel.AutoSize                                                               = true;
            _instructionsLabel.Font                                                                   = new Font( "Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ( ( Byte )( 0 ) ) );
            _instructionsLabel.Location                                                               = new Point( 51, 23 );
            _instructionsLabel.Margin                                                                 = new Padding( 3 );
            _instructionsLabel.Name                                                                   = "_instructionsLabel";
            _instructionsLabel.Size                                                                   = new Size( 115, 15 );
            _instructionsLabel.TabIndex                                                               = 1;
            _instructionsLabel.Text                                                                   = "Instructions go here.";

            AutoScaleDimensions                                                                       = new SizeF( 6F, 13F );
            AutoScaleMode                                                                             = AutoScaleMode.Font;
            BackColor                                                                                 = SystemColors.Info;
            BorderStyle                                                                               = BorderStyle.FixedSingle;
            Controls.Add( _mainLayoutPanel );
            DoubleBuffered                                                                            = true;
            ForeColor                                                                                 = SystemColors.InfoText;
            MinimumSize                                                                               = new Size( 64, 38 );
            Name                                                                                      = "InstructionsPanel";
            Size                                                                                      = new Size( 196, 62 );
            _mainLayoutPanel.ResumeLayout(false);
            _mainLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        #region Private members...

        private TableLayoutPanel _mainLayoutPanel;
        private Label _instructionsLabel;
        private Label _iconLabel;

        #endregion
    }
}
