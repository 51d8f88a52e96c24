namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    partial class ConfigurationPagePanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._instructionsPanel = new CALLABEX.RMS.Plugin.Common.UI.Controls.InstructionsPanel();
            this._mainLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainLayoutPanel
            // 
            this._mainLayoutPanel.ColumnCount = 1;
            this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainLayoutPanel.Controls.Add(this._instructionsPanel, 0, 0);
            this._mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._mainLayoutPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.RowCount = 2;
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainLayoutPanel.Size = new System.Drawing.Size(432, 359);
            this._mainLayoutPanel.TabIndex = 0;
            // 
            // _instructionsPanel
            // 
            this._instructionsPanel.BackColor = System.Drawing.SystemColors.Info;
            this._instructionsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._instructionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._instructionsPanel.ForeColor = System.Drawing.SystemColors.InfoText;
            this._instructionsPanel.Location = new System.Drawing.Point(5, 5);
            this._instructionsPanel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this._instructionsPanel.MinimumSize = new System.Drawing.Size(85, 46);
            this._instructionsPanel.Name = "_instructionsPanel";
            this._instructionsPanel.Size = new System.Drawing.Size(422, 76);
            this._instructionsPanel.TabIndex = 0;
            // 
            // ConfigurationPagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ConfigurationPagePanel";
            this.Size = new System.Drawing.Size(432, 359);
            this._mainLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _mainLayoutPanel;
        private InstructionsPanel _instructionsPanel;
    }
}
