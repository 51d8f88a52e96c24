namespace RMSExchangeEWSPlugin {
	partial class GlobalConfigurationDialog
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalConfigurationDialog));
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.buttonTest = new System.Windows.Forms.Button();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.txtCabinet = new System.Windows.Forms.TextBox();
			this.btnSelectEventContainer = new System.Windows.Forms.Button();
			this.txtCabinetType = new System.Windows.Forms.TextBox();
			this.btnSelectEventType = new System.Windows.Forms.Button();
			this.txtEventType = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.cboEventState = new System.Windows.Forms.ComboBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.lblWindow = new System.Windows.Forms.Label();
			this.dtEnd = new System.Windows.Forms.DateTimePicker();
			this.dtStart = new System.Windows.Forms.DateTimePicker();
			this.cbBlackout = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._cancelButton = new System.Windows.Forms.Button();
			this._configurationTabControl = new System.Windows.Forms.TabControl();
			this._webServiceTab = new System.Windows.Forms.TabPage();
			this.saveStatusLabelWebService = new System.Windows.Forms.Label();
			this.testServerGroupBox = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this._okSaveButton = new System.Windows.Forms.Button();
			this._testWebserviceConfigurationButton = new System.Windows.Forms.Button();
			this.sslOptionsGroupBox = new System.Windows.Forms.GroupBox();
			this.wsCertificateValidationOptionPanel = new CALLABEX.RMS.Plugin.Common.UI.Controls.CertificateValidationOptionsPanel();
			this.wsPageInstructionBox = new CALLABEX.RMS.Plugin.Common.UI.Controls.InstructionsPanel();
			this.rmsServiceAccountAuthGroupBox = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.useWinLogonRadioBtn = new System.Windows.Forms.RadioButton();
			this.winLogonAuthPanel = new System.Windows.Forms.Panel();
			this.label36 = new System.Windows.Forms.Label();
			this._webServicePasswordText = new System.Windows.Forms.TextBox();
			this._webServiceLoginIDText = new System.Windows.Forms.TextBox();
			this._webServiceDomainText = new System.Windows.Forms.TextBox();
			this.useCertificateRadioBtn = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.selectCertificateBtn = new System.Windows.Forms.Button();
			this.certificatePathTextBox = new System.Windows.Forms.TextBox();
			this._webServiceURLText = new System.Windows.Forms.TextBox();
			this._blackoutTab = new System.Windows.Forms.TabPage();
			this.syncDelayGroupBox = new System.Windows.Forms.GroupBox();
			this.label33 = new System.Windows.Forms.Label();
			this.saveSyncDelayTimeLabel = new System.Windows.Forms.Label();
			this.syncDelaySaveBtn = new System.Windows.Forms.Button();
			this.label32 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this._syncDelayNumeric = new RMSExchangeEWSPlugin.Common_Utilities.CustomNumericUpDown();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.saveBlackoutLabel = new System.Windows.Forms.Label();
			this.btnSaveBlackout = new System.Windows.Forms.Button();
			this._blackoutPeriodCheckBox = new System.Windows.Forms.CheckBox();
			this._blackoutPeriodEndDateTime = new System.Windows.Forms.DateTimePicker();
			this._blackoutPeriodStartDateTime = new System.Windows.Forms.DateTimePicker();
			this.nudFuture = new System.Windows.Forms.NumericUpDown();
			this.nudPast = new System.Windows.Forms.NumericUpDown();
			this.tabServer = new System.Windows.Forms.TabPage();
			this.tabReservations = new System.Windows.Forms.TabPage();
			this.tabDateWindow = new System.Windows.Forms.TabPage();
			this.tabBlackout = new System.Windows.Forms.TabPage();
			System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label14 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox4 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label22 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label23 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label24 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label25 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label26 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label27 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label28 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label29 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label30 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			groupBox4.SuspendLayout();
			groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			groupBox2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this._configurationTabControl.SuspendLayout();
			this._webServiceTab.SuspendLayout();
			this.testServerGroupBox.SuspendLayout();
			this.sslOptionsGroupBox.SuspendLayout();
			this.rmsServiceAccountAuthGroupBox.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.winLogonAuthPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this._blackoutTab.SuspendLayout();
			this.syncDelayGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._syncDelayNumeric)).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFuture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPast)).BeginInit();
			this.tabServer.SuspendLayout();
			this.tabReservations.SuspendLayout();
			this.tabDateWindow.SuspendLayout();
			this.tabBlackout.SuspendLayout();
			this.SuspendLayout();
			// 
			// label13
			// 
			label13.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label13.Location = new System.Drawing.Point(21, 160);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(213, 28);
			label13.TabIndex = 15;
			label13.Text = "Number of days after current date that RMS should query and syncronize R25 events." +
    "  ";
			// 
			// label12
			// 
			label12.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label12.Location = new System.Drawing.Point(21, 75);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(313, 55);
			label12.TabIndex = 14;
			label12.Text = resources.GetString("label12.Text");
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label5.Location = new System.Drawing.Point(14, 139);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(168, 14);
			label5.TabIndex = 11;
			label5.Text = "Number of days in the future:";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label6.Location = new System.Drawing.Point(14, 52);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(158, 14);
			label6.TabIndex = 10;
			label6.Text = "Number of days in the past:";
			// 
			// label7
			// 
			label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label7.Location = new System.Drawing.Point(14, 14);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(268, 31);
			label7.TabIndex = 0;
			label7.Text = "Configure the date window for RMS to synchronize R25 events.";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.txtPassword);
			groupBox1.Controls.Add(this.txtUserName);
			groupBox1.Controls.Add(label8);
			groupBox1.Controls.Add(label14);
			groupBox1.Controls.Add(label15);
			groupBox1.Controls.Add(this.buttonTest);
			groupBox1.Controls.Add(this.txtUrl);
			groupBox1.Controls.Add(label16);
			groupBox1.Location = new System.Drawing.Point(4, 3);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(349, 193);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(85, 119);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(250, 22);
			this.txtPassword.TabIndex = 2;
			this.txtPassword.UseSystemPasswordChar = true;
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(85, 96);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(250, 22);
			this.txtUserName.TabIndex = 1;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label8.Location = new System.Drawing.Point(16, 123);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(73, 16);
			label8.TabIndex = 7;
			label8.Text = "Password:";
			// 
			// label14
			// 
			label14.AutoSize = true;
			label14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label14.Location = new System.Drawing.Point(16, 100);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(81, 16);
			label14.TabIndex = 5;
			label14.Text = "User Name:";
			// 
			// label15
			// 
			label15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label15.Location = new System.Drawing.Point(14, 14);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(319, 31);
			label15.TabIndex = 0;
			label15.Text = "Configure the R25 Web Service URL and authentication credentials:";
			label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonTest
			// 
			this.buttonTest.Location = new System.Drawing.Point(218, 155);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(117, 23);
			this.buttonTest.TabIndex = 3;
			this.buttonTest.Text = "&Test Connection";
			// 
			// txtUrl
			// 
			this.txtUrl.Location = new System.Drawing.Point(16, 67);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(319, 22);
			this.txtUrl.TabIndex = 0;
			// 
			// label16
			// 
			label16.AutoSize = true;
			label16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label16.Location = new System.Drawing.Point(13, 52);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(85, 16);
			label16.TabIndex = 3;
			label16.Text = "Server URL:";
			// 
			// groupBox4
			// 
			groupBox4.Controls.Add(this.txtFolder);
			groupBox4.Controls.Add(this.label18);
			groupBox4.Controls.Add(this.label17);
			groupBox4.Controls.Add(this.txtCabinet);
			groupBox4.Controls.Add(this.btnSelectEventContainer);
			groupBox4.Controls.Add(this.txtCabinetType);
			groupBox4.Controls.Add(this.btnSelectEventType);
			groupBox4.Controls.Add(this.txtEventType);
			groupBox4.Controls.Add(this.label19);
			groupBox4.Controls.Add(this.label20);
			groupBox4.Controls.Add(this.label21);
			groupBox4.Controls.Add(this.cboEventState);
			groupBox4.Controls.Add(label22);
			groupBox4.Location = new System.Drawing.Point(4, 3);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(349, 193);
			groupBox4.TabIndex = 8;
			groupBox4.TabStop = false;
			// 
			// txtFolder
			// 
			this.txtFolder.BackColor = System.Drawing.Color.White;
			this.txtFolder.Location = new System.Drawing.Point(103, 161);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.ReadOnly = true;
			this.txtFolder.Size = new System.Drawing.Size(179, 22);
			this.txtFolder.TabIndex = 27;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(11, 164);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(52, 17);
			this.label18.TabIndex = 26;
			this.label18.Text = "Folder:";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(11, 142);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(60, 17);
			this.label17.TabIndex = 25;
			this.label17.Text = "Cabinet:";
			// 
			// txtCabinet
			// 
			this.txtCabinet.BackColor = System.Drawing.Color.White;
			this.txtCabinet.Location = new System.Drawing.Point(103, 139);
			this.txtCabinet.Name = "txtCabinet";
			this.txtCabinet.ReadOnly = true;
			this.txtCabinet.Size = new System.Drawing.Size(179, 22);
			this.txtCabinet.TabIndex = 24;
			// 
			// btnSelectEventContainer
			// 
			this.btnSelectEventContainer.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSelectEventContainer.Location = new System.Drawing.Point(287, 117);
			this.btnSelectEventContainer.Name = "btnSelectEventContainer";
			this.btnSelectEventContainer.Size = new System.Drawing.Size(51, 20);
			this.btnSelectEventContainer.TabIndex = 23;
			this.btnSelectEventContainer.Text = "Select";
			this.btnSelectEventContainer.UseVisualStyleBackColor = true;
			// 
			// txtCabinetType
			// 
			this.txtCabinetType.BackColor = System.Drawing.Color.White;
			this.txtCabinetType.Location = new System.Drawing.Point(103, 117);
			this.txtCabinetType.Name = "txtCabinetType";
			this.txtCabinetType.ReadOnly = true;
			this.txtCabinetType.Size = new System.Drawing.Size(179, 22);
			this.txtCabinetType.TabIndex = 22;
			// 
			// btnSelectEventType
			// 
			this.btnSelectEventType.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSelectEventType.Location = new System.Drawing.Point(287, 82);
			this.btnSelectEventType.Name = "btnSelectEventType";
			this.btnSelectEventType.Size = new System.Drawing.Size(51, 20);
			this.btnSelectEventType.TabIndex = 21;
			this.btnSelectEventType.Text = "Select";
			this.btnSelectEventType.UseVisualStyleBackColor = true;
			// 
			// txtEventType
			// 
			this.txtEventType.BackColor = System.Drawing.Color.White;
			this.txtEventType.Location = new System.Drawing.Point(103, 82);
			this.txtEventType.Name = "txtEventType";
			this.txtEventType.ReadOnly = true;
			this.txtEventType.Size = new System.Drawing.Size(179, 22);
			this.txtEventType.TabIndex = 20;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(11, 121);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(96, 17);
			this.label19.TabIndex = 19;
			this.label19.Text = "Cabinet Type:";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(11, 86);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(84, 17);
			this.label20.TabIndex = 18;
			this.label20.Text = "Event Type:";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(11, 54);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(85, 17);
			this.label21.TabIndex = 17;
			this.label21.Text = "Event State:";
			// 
			// cboEventState
			// 
			this.cboEventState.FormattingEnabled = true;
			this.cboEventState.Items.AddRange(new object[] {
            "Draft",
            "Tenative",
            "Confirmed",
            "Sealed"});
			this.cboEventState.Location = new System.Drawing.Point(103, 51);
			this.cboEventState.Name = "cboEventState";
			this.cboEventState.Size = new System.Drawing.Size(235, 25);
			this.cboEventState.TabIndex = 16;
			// 
			// label22
			// 
			label22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label22.Location = new System.Drawing.Point(14, 14);
			label22.Name = "label22";
			label22.Size = new System.Drawing.Size(268, 31);
			label22.TabIndex = 0;
			label22.Text = "Define event properties for RMS created R25 events: ";
			label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(label23);
			groupBox3.Controls.Add(label24);
			groupBox3.Controls.Add(this.numericUpDown1);
			groupBox3.Controls.Add(this.numericUpDown2);
			groupBox3.Controls.Add(label25);
			groupBox3.Controls.Add(label26);
			groupBox3.Controls.Add(label27);
			groupBox3.Location = new System.Drawing.Point(4, 3);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(349, 193);
			groupBox3.TabIndex = 1;
			groupBox3.TabStop = false;
			// 
			// label23
			// 
			label23.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label23.Location = new System.Drawing.Point(21, 160);
			label23.Name = "label23";
			label23.Size = new System.Drawing.Size(213, 28);
			label23.TabIndex = 15;
			label23.Text = "Number of days after current date that RMS should query and syncronize R25 events." +
    "  ";
			// 
			// label24
			// 
			label24.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label24.Location = new System.Drawing.Point(21, 75);
			label24.Name = "label24";
			label24.Size = new System.Drawing.Size(313, 55);
			label24.TabIndex = 14;
			label24.Text = resources.GetString("label24.Text");
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(234, 136);
			this.numericUpDown1.Maximum = new decimal(new int[] {
            9125,
            0,
            0,
            0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(97, 22);
			this.numericUpDown1.TabIndex = 13;
			this.numericUpDown1.Value = new decimal(new int[] {
            365,
            0,
            0,
            0});
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(234, 49);
			this.numericUpDown2.Maximum = new decimal(new int[] {
            9125,
            0,
            0,
            0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(97, 22);
			this.numericUpDown2.TabIndex = 12;
			this.numericUpDown2.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
			// 
			// label25
			// 
			label25.AutoSize = true;
			label25.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label25.Location = new System.Drawing.Point(14, 139);
			label25.Name = "label25";
			label25.Size = new System.Drawing.Size(212, 16);
			label25.TabIndex = 11;
			label25.Text = "Number of days in the future:";
			// 
			// label26
			// 
			label26.AutoSize = true;
			label26.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label26.Location = new System.Drawing.Point(14, 52);
			label26.Name = "label26";
			label26.Size = new System.Drawing.Size(199, 16);
			label26.TabIndex = 10;
			label26.Text = "Number of days in the past:";
			// 
			// label27
			// 
			label27.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label27.Location = new System.Drawing.Point(14, 14);
			label27.Name = "label27";
			label27.Size = new System.Drawing.Size(268, 31);
			label27.TabIndex = 0;
			label27.Text = "Configure the date window for RMS to synchronize R25 events.";
			label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.lblWindow);
			groupBox2.Controls.Add(this.dtEnd);
			groupBox2.Controls.Add(this.dtStart);
			groupBox2.Controls.Add(label28);
			groupBox2.Controls.Add(label29);
			groupBox2.Controls.Add(this.cbBlackout);
			groupBox2.Controls.Add(label30);
			groupBox2.Location = new System.Drawing.Point(4, 3);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(347, 193);
			groupBox2.TabIndex = 0;
			groupBox2.TabStop = false;
			// 
			// lblWindow
			// 
			this.lblWindow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWindow.Location = new System.Drawing.Point(10, 171);
			this.lblWindow.Name = "lblWindow";
			this.lblWindow.Size = new System.Drawing.Size(327, 19);
			this.lblWindow.TabIndex = 6;
			this.lblWindow.Text = "(6 hour blackout window)";
			this.lblWindow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dtEnd
			// 
			this.dtEnd.Enabled = false;
			this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtEnd.Location = new System.Drawing.Point(181, 144);
			this.dtEnd.Name = "dtEnd";
			this.dtEnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.dtEnd.ShowUpDown = true;
			this.dtEnd.Size = new System.Drawing.Size(108, 22);
			this.dtEnd.TabIndex = 2;
			this.dtEnd.Value = new System.DateTime(2007, 8, 2, 5, 0, 0, 0);
			// 
			// dtStart
			// 
			this.dtStart.Enabled = false;
			this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtStart.Location = new System.Drawing.Point(181, 118);
			this.dtStart.Name = "dtStart";
			this.dtStart.ShowUpDown = true;
			this.dtStart.Size = new System.Drawing.Size(108, 22);
			this.dtStart.TabIndex = 1;
			this.dtStart.Value = new System.DateTime(2007, 8, 2, 23, 0, 0, 0);
			// 
			// label28
			// 
			label28.AutoSize = true;
			label28.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label28.Location = new System.Drawing.Point(58, 148);
			label28.Name = "label28";
			label28.Size = new System.Drawing.Size(140, 16);
			label28.TabIndex = 4;
			label28.Text = "End Blackout Period:";
			// 
			// label29
			// 
			label29.AutoSize = true;
			label29.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label29.Location = new System.Drawing.Point(58, 122);
			label29.Name = "label29";
			label29.Size = new System.Drawing.Size(145, 16);
			label29.TabIndex = 2;
			label29.Text = "Start Blackout Period:";
			// 
			// cbBlackout
			// 
			this.cbBlackout.AutoSize = true;
			this.cbBlackout.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbBlackout.Location = new System.Drawing.Point(58, 96);
			this.cbBlackout.Name = "cbBlackout";
			this.cbBlackout.Size = new System.Drawing.Size(223, 20);
			this.cbBlackout.TabIndex = 0;
			this.cbBlackout.Text = "Enable R25 Blackout Period";
			this.cbBlackout.UseVisualStyleBackColor = true;
			// 
			// label30
			// 
			label30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label30.Location = new System.Drawing.Point(23, 11);
			label30.Name = "label30";
			label30.Size = new System.Drawing.Size(300, 82);
			label30.TabIndex = 0;
			label30.Text = resources.GetString("label30.Text");
			label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label1.Location = new System.Drawing.Point(19, 28);
			label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(532, 81);
			label1.TabIndex = 0;
			label1.Text = resources.GetString("label1.Text");
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new System.Drawing.Point(65, 148);
			label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(145, 16);
			label2.TabIndex = 2;
			label2.Text = "Start Blackout Period:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label3.Location = new System.Drawing.Point(72, 180);
			label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(140, 16);
			label3.TabIndex = 4;
			label3.Text = "End Blackout Period:";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label11.Location = new System.Drawing.Point(27, 10);
			label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(64, 16);
			label11.TabIndex = 3;
			label11.Text = "Login ID:";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label10.Location = new System.Drawing.Point(18, 40);
			label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(73, 16);
			label10.TabIndex = 5;
			label10.Text = "Password:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label4.Location = new System.Drawing.Point(13, 111);
			label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(123, 16);
			label4.TabIndex = 1;
			label4.Text = "Web Service URL:";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._configurationTabControl, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(971, 664);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this._cancelButton, 1, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(4, 625);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(963, 35);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// _cancelButton
			// 
			this._cancelButton.Dock = System.Windows.Forms.DockStyle.Left;
			this._cancelButton.Location = new System.Drawing.Point(485, 4);
			this._cancelButton.Margin = new System.Windows.Forms.Padding(4);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(100, 27);
			this._cancelButton.TabIndex = 1;
			this._cancelButton.Text = "Close";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _configurationTabControl
			// 
			this._configurationTabControl.Controls.Add(this._webServiceTab);
			this._configurationTabControl.Controls.Add(this._blackoutTab);
			this._configurationTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._configurationTabControl.Location = new System.Drawing.Point(4, 4);
			this._configurationTabControl.Margin = new System.Windows.Forms.Padding(4);
			this._configurationTabControl.Name = "_configurationTabControl";
			this._configurationTabControl.SelectedIndex = 0;
			this._configurationTabControl.Size = new System.Drawing.Size(963, 613);
			this._configurationTabControl.TabIndex = 0;
			// 
			// _webServiceTab
			// 
			this._webServiceTab.Controls.Add(this.saveStatusLabelWebService);
			this._webServiceTab.Controls.Add(this.testServerGroupBox);
			this._webServiceTab.Controls.Add(this.sslOptionsGroupBox);
			this._webServiceTab.Controls.Add(this.wsPageInstructionBox);
			this._webServiceTab.Controls.Add(this.rmsServiceAccountAuthGroupBox);
			this._webServiceTab.Controls.Add(this._webServiceURLText);
			this._webServiceTab.Controls.Add(label4);
			this._webServiceTab.Location = new System.Drawing.Point(4, 25);
			this._webServiceTab.Margin = new System.Windows.Forms.Padding(4);
			this._webServiceTab.Name = "_webServiceTab";
			this._webServiceTab.Padding = new System.Windows.Forms.Padding(4);
			this._webServiceTab.Size = new System.Drawing.Size(955, 584);
			this._webServiceTab.TabIndex = 0;
			this._webServiceTab.Text = "Web Service Configuration";
			this._webServiceTab.UseVisualStyleBackColor = true;
			// 
			// saveStatusLabelWebService
			// 
			this.saveStatusLabelWebService.AutoSize = true;
			this.saveStatusLabelWebService.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.saveStatusLabelWebService.ForeColor = System.Drawing.Color.Green;
			this.saveStatusLabelWebService.Location = new System.Drawing.Point(9, 551);
			this.saveStatusLabelWebService.Name = "saveStatusLabelWebService";
			this.saveStatusLabelWebService.Size = new System.Drawing.Size(260, 17);
			this.saveStatusLabelWebService.TabIndex = 13;
			this.saveStatusLabelWebService.Text = "Changes were successfully saved !";
			// 
			// testServerGroupBox
			// 
			this.testServerGroupBox.Controls.Add(this.label9);
			this.testServerGroupBox.Controls.Add(this._okSaveButton);
			this.testServerGroupBox.Controls.Add(this._testWebserviceConfigurationButton);
			this.testServerGroupBox.Location = new System.Drawing.Point(13, 459);
			this.testServerGroupBox.Name = "testServerGroupBox";
			this.testServerGroupBox.Size = new System.Drawing.Size(471, 80);
			this.testServerGroupBox.TabIndex = 12;
			this.testServerGroupBox.TabStop = false;
			this.testServerGroupBox.Text = "Service Management";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(176, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(246, 15);
			this.label9.TabIndex = 10;
			this.label9.Text = "*Test connection before saving any changes";
			// 
			// _okSaveButton
			// 
			this._okSaveButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._okSaveButton.Enabled = false;
			this._okSaveButton.Location = new System.Drawing.Point(343, 41);
			this._okSaveButton.Margin = new System.Windows.Forms.Padding(4);
			this._okSaveButton.Name = "_okSaveButton";
			this._okSaveButton.Size = new System.Drawing.Size(119, 28);
			this._okSaveButton.TabIndex = 0;
			this._okSaveButton.Text = "Save Settings";
			this._okSaveButton.UseVisualStyleBackColor = true;
			this._okSaveButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _testWebserviceConfigurationButton
			// 
			this._testWebserviceConfigurationButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._testWebserviceConfigurationButton.ForeColor = System.Drawing.Color.Black;
			this._testWebserviceConfigurationButton.Location = new System.Drawing.Point(212, 41);
			this._testWebserviceConfigurationButton.Margin = new System.Windows.Forms.Padding(4);
			this._testWebserviceConfigurationButton.Name = "_testWebserviceConfigurationButton";
			this._testWebserviceConfigurationButton.Size = new System.Drawing.Size(123, 28);
			this._testWebserviceConfigurationButton.TabIndex = 9;
			this._testWebserviceConfigurationButton.Text = "Test Connection";
			this._testWebserviceConfigurationButton.UseVisualStyleBackColor = true;
			this._testWebserviceConfigurationButton.Click += new System.EventHandler(this._testWebserviceConfigurationButton_Click);
			// 
			// sslOptionsGroupBox
			// 
			this.sslOptionsGroupBox.Controls.Add(this.wsCertificateValidationOptionPanel);
			this.sslOptionsGroupBox.Location = new System.Drawing.Point(490, 140);
			this.sslOptionsGroupBox.Name = "sslOptionsGroupBox";
			this.sslOptionsGroupBox.Size = new System.Drawing.Size(450, 399);
			this.sslOptionsGroupBox.TabIndex = 11;
			this.sslOptionsGroupBox.TabStop = false;
			this.sslOptionsGroupBox.Text = "SSL certificate validation policy";
			// 
			// wsCertificateValidationOptionPanel
			// 
			this.wsCertificateValidationOptionPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.wsCertificateValidationOptionPanel.Location = new System.Drawing.Point(7, 18);
			this.wsCertificateValidationOptionPanel.Margin = new System.Windows.Forms.Padding(4);
			this.wsCertificateValidationOptionPanel.MinimumSize = new System.Drawing.Size(400, 0);
			this.wsCertificateValidationOptionPanel.Name = "wsCertificateValidationOptionPanel";
			this.wsCertificateValidationOptionPanel.Padding = new System.Windows.Forms.Padding(4);
			this.wsCertificateValidationOptionPanel.Size = new System.Drawing.Size(430, 365);
			this.wsCertificateValidationOptionPanel.TabIndex = 12;
			this.wsCertificateValidationOptionPanel.Load += new System.EventHandler(this.wsCertificateValidationOptionPanel_Load);
			// 
			// wsPageInstructionBox
			// 
			this.wsPageInstructionBox.BackColor = System.Drawing.SystemColors.Info;
			this.wsPageInstructionBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.wsPageInstructionBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.wsPageInstructionBox.Instructions = resources.GetString("wsPageInstructionBox.Instructions");
			this.wsPageInstructionBox.Location = new System.Drawing.Point(13, 16);
			this.wsPageInstructionBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.wsPageInstructionBox.MinimumSize = new System.Drawing.Size(85, 46);
			this.wsPageInstructionBox.Name = "wsPageInstructionBox";
			this.wsPageInstructionBox.Size = new System.Drawing.Size(927, 76);
			this.wsPageInstructionBox.TabIndex = 0;
			// 
			// rmsServiceAccountAuthGroupBox
			// 
			this.rmsServiceAccountAuthGroupBox.Controls.Add(this.flowLayoutPanel1);
			this.rmsServiceAccountAuthGroupBox.Location = new System.Drawing.Point(13, 140);
			this.rmsServiceAccountAuthGroupBox.Name = "rmsServiceAccountAuthGroupBox";
			this.rmsServiceAccountAuthGroupBox.Size = new System.Drawing.Size(471, 313);
			this.rmsServiceAccountAuthGroupBox.TabIndex = 10;
			this.rmsServiceAccountAuthGroupBox.TabStop = false;
			this.rmsServiceAccountAuthGroupBox.Text = "RMS service account authentication method";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.Controls.Add(this.useWinLogonRadioBtn);
			this.flowLayoutPanel1.Controls.Add(this.winLogonAuthPanel);
			this.flowLayoutPanel1.Controls.Add(this.useCertificateRadioBtn);
			this.flowLayoutPanel1.Controls.Add(this.panel1);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 21);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(462, 289);
			this.flowLayoutPanel1.TabIndex = 10;
			// 
			// useWinLogonRadioBtn
			// 
			this.useWinLogonRadioBtn.AutoSize = true;
			this.useWinLogonRadioBtn.Checked = true;
			this.useWinLogonRadioBtn.Location = new System.Drawing.Point(3, 3);
			this.useWinLogonRadioBtn.Name = "useWinLogonRadioBtn";
			this.useWinLogonRadioBtn.Size = new System.Drawing.Size(278, 21);
			this.useWinLogonRadioBtn.TabIndex = 10;
			this.useWinLogonRadioBtn.TabStop = true;
			this.useWinLogonRadioBtn.Text = "Directory Account using Windows logon";
			this.useWinLogonRadioBtn.UseVisualStyleBackColor = true;
			this.useWinLogonRadioBtn.CheckedChanged += new System.EventHandler(this.useWinLogonRadioBtn_CheckedChanged);
			// 
			// winLogonAuthPanel
			// 
			this.winLogonAuthPanel.Controls.Add(label10);
			this.winLogonAuthPanel.Controls.Add(this.label36);
			this.winLogonAuthPanel.Controls.Add(label11);
			this.winLogonAuthPanel.Controls.Add(this._webServicePasswordText);
			this.winLogonAuthPanel.Controls.Add(this._webServiceLoginIDText);
			this.winLogonAuthPanel.Controls.Add(this._webServiceDomainText);
			this.winLogonAuthPanel.Location = new System.Drawing.Point(3, 30);
			this.winLogonAuthPanel.Name = "winLogonAuthPanel";
			this.winLogonAuthPanel.Size = new System.Drawing.Size(456, 104);
			this.winLogonAuthPanel.TabIndex = 10;
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(31, 67);
			this.label36.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(60, 17);
			this.label36.TabIndex = 7;
			this.label36.Text = "Domain:";
			// 
			// _webServicePasswordText
			// 
			this._webServicePasswordText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._webServicePasswordText.Location = new System.Drawing.Point(95, 37);
			this._webServicePasswordText.Margin = new System.Windows.Forms.Padding(4);
			this._webServicePasswordText.Name = "_webServicePasswordText";
			this._webServicePasswordText.Size = new System.Drawing.Size(356, 24);
			this._webServicePasswordText.TabIndex = 6;
			this._webServicePasswordText.UseSystemPasswordChar = true;
			// 
			// _webServiceLoginIDText
			// 
			this._webServiceLoginIDText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._webServiceLoginIDText.Location = new System.Drawing.Point(95, 7);
			this._webServiceLoginIDText.Margin = new System.Windows.Forms.Padding(4);
			this._webServiceLoginIDText.Name = "_webServiceLoginIDText";
			this._webServiceLoginIDText.Size = new System.Drawing.Size(356, 24);
			this._webServiceLoginIDText.TabIndex = 4;
			// 
			// _webServiceDomainText
			// 
			this._webServiceDomainText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._webServiceDomainText.Location = new System.Drawing.Point(95, 67);
			this._webServiceDomainText.Margin = new System.Windows.Forms.Padding(4);
			this._webServiceDomainText.Name = "_webServiceDomainText";
			this._webServiceDomainText.Size = new System.Drawing.Size(356, 24);
			this._webServiceDomainText.TabIndex = 8;
			// 
			// useCertificateRadioBtn
			// 
			this.useCertificateRadioBtn.AutoSize = true;
			this.useCertificateRadioBtn.Location = new System.Drawing.Point(3, 140);
			this.useCertificateRadioBtn.Name = "useCertificateRadioBtn";
			this.useCertificateRadioBtn.Size = new System.Drawing.Size(293, 21);
			this.useCertificateRadioBtn.TabIndex = 11;
			this.useCertificateRadioBtn.Text = "Exchange certificate-based authentication";
			this.useCertificateRadioBtn.UseVisualStyleBackColor = true;
			this.useCertificateRadioBtn.CheckedChanged += new System.EventHandler(this.useCertificateRadioBtn_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.selectCertificateBtn);
			this.panel1.Controls.Add(this.certificatePathTextBox);
			this.panel1.Location = new System.Drawing.Point(3, 167);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(456, 119);
			this.panel1.TabIndex = 12;
			// 
			// selectCertificateBtn
			// 
			this.selectCertificateBtn.Enabled = false;
			this.selectCertificateBtn.Location = new System.Drawing.Point(304, 83);
			this.selectCertificateBtn.Name = "selectCertificateBtn";
			this.selectCertificateBtn.Size = new System.Drawing.Size(149, 28);
			this.selectCertificateBtn.TabIndex = 1;
			this.selectCertificateBtn.Text = "Select Certificate";
			this.selectCertificateBtn.UseVisualStyleBackColor = true;
			this.selectCertificateBtn.Click += new System.EventHandler(this.selectCertificateBtn_Click);
			// 
			// certificatePathTextBox
			// 
			this.certificatePathTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.certificatePathTextBox.Enabled = false;
			this.certificatePathTextBox.Location = new System.Drawing.Point(3, 3);
			this.certificatePathTextBox.Multiline = true;
			this.certificatePathTextBox.Name = "certificatePathTextBox";
			this.certificatePathTextBox.ReadOnly = true;
			this.certificatePathTextBox.Size = new System.Drawing.Size(450, 58);
			this.certificatePathTextBox.TabIndex = 0;
			this.certificatePathTextBox.TextChanged += new System.EventHandler(this.certificatePathTextBox_TextChanged);
			// 
			// _webServiceURLText
			// 
			this._webServiceURLText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._webServiceURLText.Location = new System.Drawing.Point(135, 108);
			this._webServiceURLText.Margin = new System.Windows.Forms.Padding(4);
			this._webServiceURLText.Name = "_webServiceURLText";
			this._webServiceURLText.Size = new System.Drawing.Size(805, 24);
			this._webServiceURLText.TabIndex = 2;
			// 
			// _blackoutTab
			// 
			this._blackoutTab.Controls.Add(this.syncDelayGroupBox);
			this._blackoutTab.Controls.Add(this.groupBox5);
			this._blackoutTab.Location = new System.Drawing.Point(4, 25);
			this._blackoutTab.Margin = new System.Windows.Forms.Padding(4);
			this._blackoutTab.Name = "_blackoutTab";
			this._blackoutTab.Padding = new System.Windows.Forms.Padding(4);
			this._blackoutTab.Size = new System.Drawing.Size(955, 584);
			this._blackoutTab.TabIndex = 1;
			this._blackoutTab.Text = "Options";
			this._blackoutTab.UseVisualStyleBackColor = true;
			// 
			// syncDelayGroupBox
			// 
			this.syncDelayGroupBox.Controls.Add(this.label33);
			this.syncDelayGroupBox.Controls.Add(this.saveSyncDelayTimeLabel);
			this.syncDelayGroupBox.Controls.Add(this.syncDelaySaveBtn);
			this.syncDelayGroupBox.Controls.Add(this.label32);
			this.syncDelayGroupBox.Controls.Add(this.label31);
			this.syncDelayGroupBox.Controls.Add(this._syncDelayNumeric);
			this.syncDelayGroupBox.Location = new System.Drawing.Point(20, 355);
			this.syncDelayGroupBox.Name = "syncDelayGroupBox";
			this.syncDelayGroupBox.Size = new System.Drawing.Size(571, 163);
			this.syncDelayGroupBox.TabIndex = 8;
			this.syncDelayGroupBox.TabStop = false;
			this.syncDelayGroupBox.Text = "Synchronization Settings";
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label33.Location = new System.Drawing.Point(38, 62);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(348, 15);
			this.label33.TabIndex = 5;
			this.label33.Text = "* Values less than 5 or greater than 30 minutes are not allowed";
			// 
			// saveSyncDelayTimeLabel
			// 
			this.saveSyncDelayTimeLabel.AutoSize = true;
			this.saveSyncDelayTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.saveSyncDelayTimeLabel.ForeColor = System.Drawing.Color.Green;
			this.saveSyncDelayTimeLabel.Location = new System.Drawing.Point(19, 126);
			this.saveSyncDelayTimeLabel.Name = "saveSyncDelayTimeLabel";
			this.saveSyncDelayTimeLabel.Size = new System.Drawing.Size(260, 17);
			this.saveSyncDelayTimeLabel.TabIndex = 4;
			this.saveSyncDelayTimeLabel.Text = "Changes were successfully saved !";
			// 
			// syncDelaySaveBtn
			// 
			this.syncDelaySaveBtn.Location = new System.Drawing.Point(449, 116);
			this.syncDelaySaveBtn.Name = "syncDelaySaveBtn";
			this.syncDelaySaveBtn.Size = new System.Drawing.Size(112, 27);
			this.syncDelaySaveBtn.TabIndex = 3;
			this.syncDelaySaveBtn.Text = "Save Settings";
			this.syncDelaySaveBtn.UseVisualStyleBackColor = true;
			this.syncDelaySaveBtn.Click += new System.EventHandler(this.syncDelaySaveBtn_Click);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(317, 31);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(65, 17);
			this.label32.TabIndex = 2;
			this.label32.Text = "[minutes]";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(37, 31);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(202, 17);
			this.label31.TabIndex = 1;
			this.label31.Text = "Synchronization Cycles Delay :";
			// 
			// _syncDelayNumeric
			// 
			this._syncDelayNumeric.Location = new System.Drawing.Point(241, 29);
			this._syncDelayNumeric.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this._syncDelayNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._syncDelayNumeric.Name = "_syncDelayNumeric";
			this._syncDelayNumeric.Size = new System.Drawing.Size(71, 22);
			this._syncDelayNumeric.TabIndex = 0;
			this._syncDelayNumeric.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this._syncDelayNumeric.ValueChanged += new System.EventHandler(this.syncDelayNumeric_ValueChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.saveBlackoutLabel);
			this.groupBox5.Controls.Add(label1);
			this.groupBox5.Controls.Add(this.btnSaveBlackout);
			this.groupBox5.Controls.Add(this._blackoutPeriodCheckBox);
			this.groupBox5.Controls.Add(this._blackoutPeriodEndDateTime);
			this.groupBox5.Controls.Add(label2);
			this.groupBox5.Controls.Add(this._blackoutPeriodStartDateTime);
			this.groupBox5.Controls.Add(label3);
			this.groupBox5.Location = new System.Drawing.Point(20, 23);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(571, 293);
			this.groupBox5.TabIndex = 7;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Blackout Settings";
			// 
			// saveBlackoutLabel
			// 
			this.saveBlackoutLabel.AutoSize = true;
			this.saveBlackoutLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.saveBlackoutLabel.ForeColor = System.Drawing.Color.Green;
			this.saveBlackoutLabel.Location = new System.Drawing.Point(19, 255);
			this.saveBlackoutLabel.Name = "saveBlackoutLabel";
			this.saveBlackoutLabel.Size = new System.Drawing.Size(260, 17);
			this.saveBlackoutLabel.TabIndex = 7;
			this.saveBlackoutLabel.Text = "Changes were successfully saved !";
			// 
			// btnSaveBlackout
			// 
			this.btnSaveBlackout.Location = new System.Drawing.Point(449, 245);
			this.btnSaveBlackout.Name = "btnSaveBlackout";
			this.btnSaveBlackout.Size = new System.Drawing.Size(112, 27);
			this.btnSaveBlackout.TabIndex = 6;
			this.btnSaveBlackout.Text = "Save Settings";
			this.btnSaveBlackout.UseVisualStyleBackColor = true;
			this.btnSaveBlackout.Click += new System.EventHandler(this.btnSaveBlackout_Click);
			// 
			// _blackoutPeriodCheckBox
			// 
			this._blackoutPeriodCheckBox.AutoSize = true;
			this._blackoutPeriodCheckBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._blackoutPeriodCheckBox.Location = new System.Drawing.Point(42, 117);
			this._blackoutPeriodCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this._blackoutPeriodCheckBox.Name = "_blackoutPeriodCheckBox";
			this._blackoutPeriodCheckBox.Size = new System.Drawing.Size(177, 20);
			this._blackoutPeriodCheckBox.TabIndex = 1;
			this._blackoutPeriodCheckBox.Text = "Enable Blackout Period";
			this._blackoutPeriodCheckBox.UseVisualStyleBackColor = true;
			this._blackoutPeriodCheckBox.CheckedChanged += new System.EventHandler(this._blackoutPeriodCheckBox_CheckedChanged);
			// 
			// _blackoutPeriodEndDateTime
			// 
			this._blackoutPeriodEndDateTime.Enabled = false;
			this._blackoutPeriodEndDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this._blackoutPeriodEndDateTime.Location = new System.Drawing.Point(215, 176);
			this._blackoutPeriodEndDateTime.Margin = new System.Windows.Forms.Padding(4);
			this._blackoutPeriodEndDateTime.Name = "_blackoutPeriodEndDateTime";
			this._blackoutPeriodEndDateTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._blackoutPeriodEndDateTime.ShowUpDown = true;
			this._blackoutPeriodEndDateTime.Size = new System.Drawing.Size(113, 22);
			this._blackoutPeriodEndDateTime.TabIndex = 5;
			this._blackoutPeriodEndDateTime.Value = new System.DateTime(2007, 8, 2, 5, 0, 0, 0);
			this._blackoutPeriodEndDateTime.ValueChanged += new System.EventHandler(this._blackoutPeriodEndDateTime_ValueChanged);
			// 
			// _blackoutPeriodStartDateTime
			// 
			this._blackoutPeriodStartDateTime.Enabled = false;
			this._blackoutPeriodStartDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this._blackoutPeriodStartDateTime.Location = new System.Drawing.Point(215, 144);
			this._blackoutPeriodStartDateTime.Margin = new System.Windows.Forms.Padding(4);
			this._blackoutPeriodStartDateTime.Name = "_blackoutPeriodStartDateTime";
			this._blackoutPeriodStartDateTime.ShowUpDown = true;
			this._blackoutPeriodStartDateTime.Size = new System.Drawing.Size(113, 22);
			this._blackoutPeriodStartDateTime.TabIndex = 3;
			this._blackoutPeriodStartDateTime.Value = new System.DateTime(2007, 8, 2, 23, 0, 0, 0);
			this._blackoutPeriodStartDateTime.ValueChanged += new System.EventHandler(this._blackoutPeriodStartDateTime_ValueChanged);
			// 
			// nudFuture
			// 
			this.nudFuture.Location = new System.Drawing.Point(234, 136);
			this.nudFuture.Maximum = new decimal(new int[] {
            9125,
            0,
            0,
            0});
			this.nudFuture.Name = "nudFuture";
			this.nudFuture.Size = new System.Drawing.Size(97, 22);
			this.nudFuture.TabIndex = 13;
			this.nudFuture.Value = new decimal(new int[] {
            365,
            0,
            0,
            0});
			// 
			// nudPast
			// 
			this.nudPast.Location = new System.Drawing.Point(234, 49);
			this.nudPast.Maximum = new decimal(new int[] {
            9125,
            0,
            0,
            0});
			this.nudPast.Name = "nudPast";
			this.nudPast.Size = new System.Drawing.Size(97, 22);
			this.nudPast.TabIndex = 12;
			this.nudPast.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
			// 
			// tabServer
			// 
			this.tabServer.Controls.Add(groupBox1);
			this.tabServer.Location = new System.Drawing.Point(4, 22);
			this.tabServer.Name = "tabServer";
			this.tabServer.Padding = new System.Windows.Forms.Padding(3);
			this.tabServer.Size = new System.Drawing.Size(357, 202);
			this.tabServer.TabIndex = 0;
			this.tabServer.Text = "R25 Server";
			this.tabServer.UseVisualStyleBackColor = true;
			// 
			// tabReservations
			// 
			this.tabReservations.Controls.Add(groupBox4);
			this.tabReservations.Location = new System.Drawing.Point(4, 22);
			this.tabReservations.Name = "tabReservations";
			this.tabReservations.Padding = new System.Windows.Forms.Padding(3);
			this.tabReservations.Size = new System.Drawing.Size(357, 202);
			this.tabReservations.TabIndex = 3;
			this.tabReservations.Text = "R25 Events";
			this.tabReservations.UseVisualStyleBackColor = true;
			// 
			// tabDateWindow
			// 
			this.tabDateWindow.Controls.Add(groupBox3);
			this.tabDateWindow.Location = new System.Drawing.Point(4, 22);
			this.tabDateWindow.Name = "tabDateWindow";
			this.tabDateWindow.Padding = new System.Windows.Forms.Padding(3);
			this.tabDateWindow.Size = new System.Drawing.Size(357, 202);
			this.tabDateWindow.TabIndex = 2;
			this.tabDateWindow.Text = "Date Window";
			this.tabDateWindow.UseVisualStyleBackColor = true;
			// 
			// tabBlackout
			// 
			this.tabBlackout.Controls.Add(groupBox2);
			this.tabBlackout.Location = new System.Drawing.Point(4, 22);
			this.tabBlackout.Name = "tabBlackout";
			this.tabBlackout.Padding = new System.Windows.Forms.Padding(3);
			this.tabBlackout.Size = new System.Drawing.Size(357, 202);
			this.tabBlackout.TabIndex = 1;
			this.tabBlackout.Text = "Blackout Period";
			this.tabBlackout.UseVisualStyleBackColor = true;
			// 
			// GlobalConfigurationDialog
			// 
			this.AcceptButton = this._okSaveButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(971, 664);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GlobalConfigurationDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Exchange EWS Scheduling Plugin Configuration";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this._configurationTabControl.ResumeLayout(false);
			this._webServiceTab.ResumeLayout(false);
			this._webServiceTab.PerformLayout();
			this.testServerGroupBox.ResumeLayout(false);
			this.testServerGroupBox.PerformLayout();
			this.sslOptionsGroupBox.ResumeLayout(false);
			this.rmsServiceAccountAuthGroupBox.ResumeLayout(false);
			this.rmsServiceAccountAuthGroupBox.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.winLogonAuthPanel.ResumeLayout(false);
			this.winLogonAuthPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this._blackoutTab.ResumeLayout(false);
			this.syncDelayGroupBox.ResumeLayout(false);
			this.syncDelayGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._syncDelayNumeric)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFuture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPast)).EndInit();
			this.tabServer.ResumeLayout(false);
			this.tabReservations.ResumeLayout(false);
			this.tabDateWindow.ResumeLayout(false);
			this.tabBlackout.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Button _okSaveButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.NumericUpDown nudFuture;
		private System.Windows.Forms.NumericUpDown nudPast;
		private System.Windows.Forms.TabPage tabServer;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Button buttonTest;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.TabPage tabReservations;
		private System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtCabinet;
		private System.Windows.Forms.Button btnSelectEventContainer;
		private System.Windows.Forms.TextBox txtCabinetType;
		private System.Windows.Forms.Button btnSelectEventType;
		private System.Windows.Forms.TextBox txtEventType;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ComboBox cboEventState;
		private System.Windows.Forms.TabPage tabDateWindow;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.TabPage tabBlackout;
		private System.Windows.Forms.Label lblWindow;
		private System.Windows.Forms.DateTimePicker dtEnd;
		private System.Windows.Forms.DateTimePicker dtStart;
		private System.Windows.Forms.CheckBox cbBlackout;
		private System.Windows.Forms.TabControl _configurationTabControl;
		private System.Windows.Forms.TabPage _webServiceTab;
		private System.Windows.Forms.Button _testWebserviceConfigurationButton;
		private System.Windows.Forms.TextBox _webServicePasswordText;
		private System.Windows.Forms.TextBox _webServiceLoginIDText;
		private System.Windows.Forms.TextBox _webServiceURLText;
		private System.Windows.Forms.TabPage _blackoutTab;
		private System.Windows.Forms.DateTimePicker _blackoutPeriodEndDateTime;
		private System.Windows.Forms.DateTimePicker _blackoutPeriodStartDateTime;
		private System.Windows.Forms.CheckBox _blackoutPeriodCheckBox;
		private System.Windows.Forms.TextBox _webServiceDomainText;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.GroupBox rmsServiceAccountAuthGroupBox;
		private CALLABEX.RMS.Plugin.Common.UI.Controls.InstructionsPanel wsPageInstructionBox;
		private CALLABEX.RMS.Plugin.Common.UI.Controls.CertificateValidationOptionsPanel wsCertificateValidationOptionPanel;
		private System.Windows.Forms.GroupBox sslOptionsGroupBox;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.RadioButton useWinLogonRadioBtn;
		private System.Windows.Forms.Panel winLogonAuthPanel;
		private System.Windows.Forms.RadioButton useCertificateRadioBtn;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button selectCertificateBtn;
		private System.Windows.Forms.TextBox certificatePathTextBox;
		private System.Windows.Forms.GroupBox testServerGroupBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label saveStatusLabelWebService;
		private System.Windows.Forms.Button btnSaveBlackout;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label saveBlackoutLabel;
		private System.Windows.Forms.GroupBox syncDelayGroupBox;
		private System.Windows.Forms.Label label31;
		private RMSExchangeEWSPlugin.Common_Utilities.CustomNumericUpDown _syncDelayNumeric;
		private System.Windows.Forms.Label saveSyncDelayTimeLabel;
		private System.Windows.Forms.Button syncDelaySaveBtn;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
	}
}
