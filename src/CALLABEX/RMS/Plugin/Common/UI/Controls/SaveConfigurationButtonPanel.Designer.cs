using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    public partial class SaveConfigurationButtonPanel
    {
        private IContainer _components = null;

        #region Dispose()...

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
            this._buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._saveButton = new System.Windows.Forms.Button();
            this._buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonPanel
            // 
            this._buttonPanel.AutoSize = true;
            this._buttonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._buttonPanel.Controls.Add(this._cancelButton);
            this._buttonPanel.Controls.Add(this._saveButton);
            this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._buttonPanel.Location = new System.Drawing.Point(0, 0);
            this._buttonPanel.Margin = new System.Windows.Forms.Padding(0);
            this._buttonPanel.MinimumSize = new System.Drawing.Size(279, 49);
            this._buttonPanel.Name = "_buttonPanel";
            this._buttonPanel.Padding = new System.Windows.Forms.Padding(0, 14, 0, 0);
            this._buttonPanel.Size = new System.Drawing.Size(292, 49);
            this._buttonPanel.TabIndex = 0;
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.AutoSize = true;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(141, 18);
            this._cancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._cancelButton.MaximumSize = new System.Drawing.Size(147, 28);
            this._cancelButton.MinimumSize = new System.Drawing.Size(147, 28);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(147, 28);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "E&xit without saving";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _saveButton
            // 
            this._saveButton.AutoSize = true;
            this._saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._saveButton.Enabled = false;
            this._saveButton.Location = new System.Drawing.Point(13, 18);
            this._saveButton.Margin = new System.Windows.Forms.Padding(4, 4, 9, 4);
            this._saveButton.MaximumSize = new System.Drawing.Size(115, 28);
            this._saveButton.MinimumSize = new System.Drawing.Size(115, 28);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(115, 28);
            this._saveButton.TabIndex = 0;
            this._saveButton.Text = "&Save and exit";
            this._saveButton.UseVisualStyleBackColor = true;
            // 
            // SaveConfigurationButtonPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._buttonPanel);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(292, 49);
            this.Name = "SaveConfigurationButtonPanel";
            this.Size = new System.Drawing.Size(292, 49);
            this._buttonPanel.ResumeLayout(false);
            this._buttonPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #region Private members...

        private FlowLayoutPanel _buttonPanel;
        private Button _cancelButton;
        private Button _saveButton;

        #endregion
    }
}
