namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    partial class CertificateValidationOptionsPanel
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
            this.components = new System.ComponentModel.Container();
            this._mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._allowInvalidCertificatesRadioButton = new System.Windows.Forms.RadioButton();
            this._enforceStrictCertificateValidationRadioButton = new System.Windows.Forms.RadioButton();
            this._allowedValidationFailuresPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._xAllowUntrustedCert = new System.Windows.Forms.CheckBox();
            this._xAllowRevokedCert = new System.Windows.Forms.CheckBox();
            this._xAllowExpiredCert = new System.Windows.Forms.CheckBox();
            this._xAllowInvalidSignature = new System.Windows.Forms.CheckBox();
            this._xAllowInvalidKeyUsage = new System.Windows.Forms.CheckBox();
            this._xAllowInvalidCRL = new System.Windows.Forms.CheckBox();
            this._xAllowInvalidCTL = new System.Windows.Forms.CheckBox();
            this._xAllowInvalidConstraints = new System.Windows.Forms.CheckBox();
            this._xAllowInvalidChain = new System.Windows.Forms.CheckBox();
            this._noSSLValidationRadioButton = new System.Windows.Forms.RadioButton();
            this.checkedStatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._mainLayoutPanel.SuspendLayout();
            this._allowedValidationFailuresPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedStatesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainLayoutPanel
            // 
            this._mainLayoutPanel.AutoSize = true;
            this._mainLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainLayoutPanel.ColumnCount = 1;
            this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainLayoutPanel.Controls.Add(this._allowInvalidCertificatesRadioButton, 0, 3);
            this._mainLayoutPanel.Controls.Add(this._enforceStrictCertificateValidationRadioButton, 0, 2);
            this._mainLayoutPanel.Controls.Add(this._allowedValidationFailuresPanel, 0, 4);
            this._mainLayoutPanel.Controls.Add(this._noSSLValidationRadioButton, 0, 1);
            this._mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainLayoutPanel.Location = new System.Drawing.Point(4, 4);
            this._mainLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this._mainLayoutPanel.MinimumSize = new System.Drawing.Size(387, 0);
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.RowCount = 4;
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayoutPanel.Size = new System.Drawing.Size(674, 368);
            this._mainLayoutPanel.TabIndex = 0;
            this._mainLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this._mainLayoutPanel_Paint);
            // 
            // _allowInvalidCertificatesRadioButton
            // 
            this._allowInvalidCertificatesRadioButton.AutoSize = true;
            this._allowInvalidCertificatesRadioButton.Location = new System.Drawing.Point(4, 62);
            this._allowInvalidCertificatesRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this._allowInvalidCertificatesRadioButton.Name = "_allowInvalidCertificatesRadioButton";
            this._allowInvalidCertificatesRadioButton.Size = new System.Drawing.Size(403, 21);
            this._allowInvalidCertificatesRadioButton.TabIndex = 1;
            this._allowInvalidCertificatesRadioButton.Text = "Accept SSL certificates that fail validation for these reasons";
            this._allowInvalidCertificatesRadioButton.UseVisualStyleBackColor = true;
            // 
            // _enforceStrictCertificateValidationRadioButton
            // 
            this._enforceStrictCertificateValidationRadioButton.AutoSize = true;
            this._enforceStrictCertificateValidationRadioButton.Location = new System.Drawing.Point(4, 33);
            this._enforceStrictCertificateValidationRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this._enforceStrictCertificateValidationRadioButton.Name = "_enforceStrictCertificateValidationRadioButton";
            this._enforceStrictCertificateValidationRadioButton.Size = new System.Drawing.Size(282, 21);
            this._enforceStrictCertificateValidationRadioButton.TabIndex = 0;
            this._enforceStrictCertificateValidationRadioButton.Text = "Strictly enforce SSL certificate validation";
            this._enforceStrictCertificateValidationRadioButton.UseVisualStyleBackColor = true;
            this._enforceStrictCertificateValidationRadioButton.CheckedChanged += new System.EventHandler(this._enforceStrictCertificateValidationRadioButton_CheckedChanged);
            // 
            // _allowedValidationFailuresPanel
            // 
            this._allowedValidationFailuresPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowUntrustedCert);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowRevokedCert);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowExpiredCert);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowInvalidSignature);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowInvalidKeyUsage);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowInvalidCRL);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowInvalidCTL);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowInvalidConstraints);
            this._allowedValidationFailuresPanel.Controls.Add(this._xAllowInvalidChain);
            this._allowedValidationFailuresPanel.Enabled = false;
            this._allowedValidationFailuresPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._allowedValidationFailuresPanel.Location = new System.Drawing.Point(15, 91);
            this._allowedValidationFailuresPanel.Margin = new System.Windows.Forms.Padding(15, 4, 4, 4);
            this._allowedValidationFailuresPanel.MinimumSize = new System.Drawing.Size(0, 148);
            this._allowedValidationFailuresPanel.Name = "_allowedValidationFailuresPanel";
            this._allowedValidationFailuresPanel.Size = new System.Drawing.Size(655, 268);
            this._allowedValidationFailuresPanel.TabIndex = 6;
            // 
            // _xAllowUntrustedCert
            // 
            this._xAllowUntrustedCert.AutoSize = true;
            this._xAllowUntrustedCert.Location = new System.Drawing.Point(4, 4);
            this._xAllowUntrustedCert.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowUntrustedCert.Name = "_xAllowUntrustedCert";
            this._xAllowUntrustedCert.Size = new System.Drawing.Size(276, 21);
            this._xAllowUntrustedCert.TabIndex = 0;
            this._xAllowUntrustedCert.Text = "Root certificate is untrusted/self-signed";
            this._xAllowUntrustedCert.UseVisualStyleBackColor = true;
            // 
            // _xAllowRevokedCert
            // 
            this._xAllowRevokedCert.AutoSize = true;
            this._xAllowRevokedCert.Location = new System.Drawing.Point(4, 33);
            this._xAllowRevokedCert.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowRevokedCert.Name = "_xAllowRevokedCert";
            this._xAllowRevokedCert.Size = new System.Drawing.Size(211, 21);
            this._xAllowRevokedCert.TabIndex = 1;
            this._xAllowRevokedCert.Text = "Certificate has been revoked";
            this._xAllowRevokedCert.UseVisualStyleBackColor = true;
            // 
            // _xAllowExpiredCert
            // 
            this._xAllowExpiredCert.AutoSize = true;
            this._xAllowExpiredCert.Location = new System.Drawing.Point(4, 62);
            this._xAllowExpiredCert.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowExpiredCert.Name = "_xAllowExpiredCert";
            this._xAllowExpiredCert.Size = new System.Drawing.Size(170, 21);
            this._xAllowExpiredCert.TabIndex = 2;
            this._xAllowExpiredCert.Text = "Certificate has expired";
            this._xAllowExpiredCert.UseVisualStyleBackColor = true;
            // 
            // _xAllowInvalidSignature
            // 
            this._xAllowInvalidSignature.AutoSize = true;
            this._xAllowInvalidSignature.Location = new System.Drawing.Point(4, 91);
            this._xAllowInvalidSignature.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowInvalidSignature.Name = "_xAllowInvalidSignature";
            this._xAllowInvalidSignature.Size = new System.Drawing.Size(214, 21);
            this._xAllowInvalidSignature.TabIndex = 3;
            this._xAllowInvalidSignature.Text = "Certificate signature is invalid";
            this._xAllowInvalidSignature.UseVisualStyleBackColor = true;
            // 
            // _xAllowInvalidKeyUsage
            // 
            this._xAllowInvalidKeyUsage.AutoSize = true;
            this._xAllowInvalidKeyUsage.Location = new System.Drawing.Point(4, 120);
            this._xAllowInvalidKeyUsage.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowInvalidKeyUsage.Name = "_xAllowInvalidKeyUsage";
            this._xAllowInvalidKeyUsage.Size = new System.Drawing.Size(155, 21);
            this._xAllowInvalidKeyUsage.TabIndex = 4;
            this._xAllowInvalidKeyUsage.Text = "Key usage is invalid";
            this._xAllowInvalidKeyUsage.UseVisualStyleBackColor = true;
            // 
            // _xAllowInvalidCRL
            // 
            this._xAllowInvalidCRL.AutoSize = true;
            this._xAllowInvalidCRL.Location = new System.Drawing.Point(4, 149);
            this._xAllowInvalidCRL.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowInvalidCRL.Name = "_xAllowInvalidCRL";
            this._xAllowInvalidCRL.Size = new System.Drawing.Size(283, 21);
            this._xAllowInvalidCRL.TabIndex = 5;
            this._xAllowInvalidCRL.Text = "Certificate revocation list (CRL) is invalid";
            this._xAllowInvalidCRL.UseVisualStyleBackColor = true;
            // 
            // _xAllowInvalidCTL
            // 
            this._xAllowInvalidCTL.AutoSize = true;
            this._xAllowInvalidCTL.Location = new System.Drawing.Point(4, 178);
            this._xAllowInvalidCTL.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowInvalidCTL.Name = "_xAllowInvalidCTL";
            this._xAllowInvalidCTL.Size = new System.Drawing.Size(244, 21);
            this._xAllowInvalidCTL.TabIndex = 6;
            this._xAllowInvalidCTL.Text = "Certificate trust list (CTL) is invalid";
            this._xAllowInvalidCTL.UseVisualStyleBackColor = true;
            // 
            // _xAllowInvalidConstraints
            // 
            this._xAllowInvalidConstraints.AutoSize = true;
            this._xAllowInvalidConstraints.Location = new System.Drawing.Point(4, 207);
            this._xAllowInvalidConstraints.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowInvalidConstraints.Name = "_xAllowInvalidConstraints";
            this._xAllowInvalidConstraints.Size = new System.Drawing.Size(235, 21);
            this._xAllowInvalidConstraints.TabIndex = 7;
            this._xAllowInvalidConstraints.Text = "Certificate constraints are invalid";
            this._xAllowInvalidConstraints.UseVisualStyleBackColor = true;
            // 
            // _xAllowInvalidChain
            // 
            this._xAllowInvalidChain.AutoSize = true;
            this._xAllowInvalidChain.Location = new System.Drawing.Point(4, 236);
            this._xAllowInvalidChain.Margin = new System.Windows.Forms.Padding(4);
            this._xAllowInvalidChain.Name = "_xAllowInvalidChain";
            this._xAllowInvalidChain.Size = new System.Drawing.Size(189, 21);
            this._xAllowInvalidChain.TabIndex = 8;
            this._xAllowInvalidChain.Text = "Certificate chain is invalid";
            this._xAllowInvalidChain.UseVisualStyleBackColor = true;
            // 
            // _noSSLValidationRadioButton
            // 
            this._noSSLValidationRadioButton.AutoSize = true;
            this._noSSLValidationRadioButton.Checked = true;
            this._noSSLValidationRadioButton.Location = new System.Drawing.Point(4, 4);
            this._noSSLValidationRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this._noSSLValidationRadioButton.Name = "_noSSLValidationRadioButton";
            this._noSSLValidationRadioButton.Size = new System.Drawing.Size(206, 21);
            this._noSSLValidationRadioButton.TabIndex = 7;
            this._noSSLValidationRadioButton.TabStop = true;
            this._noSSLValidationRadioButton.Text = "No SSL certificate validation";
            this._noSSLValidationRadioButton.UseVisualStyleBackColor = true;
            // 
            // checkedStatesBindingSource
            // 
            this.checkedStatesBindingSource.CurrentChanged += new System.EventHandler(this.checkedStatesBindingSource_CurrentChanged);
            // 
            // CertificateValidationOptionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(400, 0);
            this.Name = "CertificateValidationOptionsPanel";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(682, 376);
            this._mainLayoutPanel.ResumeLayout(false);
            this._mainLayoutPanel.PerformLayout();
            this._allowedValidationFailuresPanel.ResumeLayout(false);
            this._allowedValidationFailuresPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedStatesBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _mainLayoutPanel;
        private System.Windows.Forms.RadioButton _enforceStrictCertificateValidationRadioButton;
        private System.Windows.Forms.FlowLayoutPanel _allowedValidationFailuresPanel;
        private System.Windows.Forms.CheckBox _xAllowUntrustedCert;
        private System.Windows.Forms.CheckBox _xAllowRevokedCert;
        private System.Windows.Forms.CheckBox _xAllowExpiredCert;
        private System.Windows.Forms.CheckBox _xAllowInvalidSignature;
        private System.Windows.Forms.CheckBox _xAllowInvalidKeyUsage;
        private System.Windows.Forms.CheckBox _xAllowInvalidCRL;
        private System.Windows.Forms.CheckBox _xAllowInvalidCTL;
        private System.Windows.Forms.CheckBox _xAllowInvalidConstraints;
        private System.Windows.Forms.CheckBox _xAllowInvalidChain;
        private System.Windows.Forms.RadioButton _allowInvalidCertificatesRadioButton;
        private System.Windows.Forms.BindingSource checkedStatesBindingSource;
        private System.Windows.Forms.RadioButton _noSSLValidationRadioButton;

    }
}
