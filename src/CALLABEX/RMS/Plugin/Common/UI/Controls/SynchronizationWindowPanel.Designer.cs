using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    public partial class SynchronizationWindowPanel
    {
        private IContainer _components = null;

        protected override void Dispose( Boolean disposing )
        {
            if ( disposing && _components != null )
            {
                _components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            ComponentResourceManager instructionsPanelResource = new ComponentResourceManager( typeof( SynchronizationWindowPanel ) );

            _mainLayoutPanel                                                                          = new System.Windows.Forms.FlowLayoutPanel();
            _descriptionText = new System.Windows.Forms.Label();
            _dateWindowPanel = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            _futureDaysSelector = new System.Windows.Forms.NumericUpDown();
            _pastDaysSelector = new System.Windows.Forms.NumericUpDown();
            _mainLayoutPanel.SuspendLayout();
            _dateWindowPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_futureDaysSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pastDaysSelector)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainLayoutPanel
            // 
            _mainLayoutPanel.Controls.Add(this._descriptionText);
            _mainLayoutPanel.Controls.Add(this._dateWindowPanel);
            _mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _mainLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _mainLayoutPanel.Location = new System.Drawing.Point(4, 4);
            _mainLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            _mainLayoutPanel.Name = "_mainLayoutPanel";
            _mainLayoutPanel.Size = new System.Drawing.Size(440, 174);
            _mainLayoutPanel.TabIndex = 0;
            _mainLayoutPanel.WrapContents = false;
            // 
            // _descriptionText
            // 
            this._descriptionText.AutoSize = true;
            this._descriptionText.Location = new System.Drawing.Point(4, 0);
            this._descriptionText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._descriptionText.MinimumSize = new System.Drawing.Size(0, 17);
            this._descriptionText.Name = "_descriptionText";
            this._descriptionText.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._descriptionText.Size = new System.Drawing.Size(435, 106);
            this._descriptionText.TabIndex = 0;
            this._descriptionText.Text = instructionsPanelResource.GetString( "_descriptionText.Text" );
            // 
            // _dateWindowPanel
            // 
            this._dateWindowPanel.Controls.Add(this.label3);
            this._dateWindowPanel.Controls.Add(this.label2);
            this._dateWindowPanel.Controls.Add(this.label1);
            this._dateWindowPanel.Controls.Add(this._futureDaysSelector);
            this._dateWindowPanel.Controls.Add(this._pastDaysSelector);
            this._dateWindowPanel.Location = new System.Drawing.Point(4, 110);
            this._dateWindowPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._dateWindowPanel.Name = "_dateWindowPanel";
            this._dateWindowPanel.Size = new System.Drawing.Size(436, 54);
            this._dateWindowPanel.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(308, 31);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "days in the future.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(77, 31);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "days in the past through";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(363, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "The schedule synchronization date window should span:";
            // 
            // _futureDaysSelector
            // 
            this._futureDaysSelector.Location = new System.Drawing.Point(244, 26);
            this._futureDaysSelector.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._futureDaysSelector.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this._futureDaysSelector.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._futureDaysSelector.Name = "_futureDaysSelector";
            this._futureDaysSelector.Size = new System.Drawing.Size(59, 22);
            this._futureDaysSelector.TabIndex = 2;
            this._futureDaysSelector.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // _pastDaysSelector
            // 
            this._pastDaysSelector.Location = new System.Drawing.Point(11, 26);
            this._pastDaysSelector.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._pastDaysSelector.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this._pastDaysSelector.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._pastDaysSelector.Name = "_pastDaysSelector";
            this._pastDaysSelector.Size = new System.Drawing.Size(59, 22);
            this._pastDaysSelector.TabIndex = 1;
            this._pastDaysSelector.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // SynchronizationWindowPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "SynchronizationWindowPanel";
            this.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Size = new System.Drawing.Size(448, 182);
            _mainLayoutPanel.ResumeLayout(false);
            _mainLayoutPanel.PerformLayout();
            this._dateWindowPanel.ResumeLayout(false);
            this._dateWindowPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._futureDaysSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pastDaysSelector)).EndInit();
            this.ResumeLayout(false);

        }

        private FlowLayoutPanel _mainLayoutPanel;
        private Label _descriptionText;
        private Panel _dateWindowPanel;
        private NumericUpDown _futureDaysSelector;
        private NumericUpDown _pastDaysSelector;
        private Label label3;
        private Label label2;
        private Label label1;
    }
}
