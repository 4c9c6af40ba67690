namespace Tellenia.DeskList
{
	partial class FormSettings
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
		private void InitializeComponent()
		{
			System.Windows.Forms.GroupBox groupBox4;
			System.Windows.Forms.Label label8;
			System.Windows.Forms.Label label6;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.GroupBox groupBox6;
			System.Windows.Forms.GroupBox groupBox5;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label9;
			System.Windows.Forms.Label lblProxyPort;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.Label lblProxyHost;
			System.Windows.Forms.Label label11;
			System.Windows.Forms.Label lblUsername;
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Add To-Do",
            "(none)"}, -1);
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Show Sticky Notes",
            "(none)"}, -1);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
			this.uxHeight = new System.Windows.Forms.NumericUpDown();
			this.uxNoteButton = new System.Windows.Forms.CheckBox();
			this.uxEditButton = new System.Windows.Forms.CheckBox();
			this.uxMarkAsDoneButton = new System.Windows.Forms.CheckBox();
			this.uxThemePicker = new System.Windows.Forms.ComboBox();
			this.uxOpacity = new System.Windows.Forms.NumericUpDown();
			this.uxEnableSync = new System.Windows.Forms.Button();
			this.uxEnableAutoSync = new System.Windows.Forms.CheckBox();
			this.uxLeafClickAction = new System.Windows.Forms.Button();
			this.uxStartOnWindowsStartup = new System.Windows.Forms.CheckBox();
			this.uxSortByPriority = new System.Windows.Forms.CheckBox();
			this.uxLeafPlacing = new System.Windows.Forms.ComboBox();
			this.uxTabProxy = new System.Windows.Forms.TabPage();
			this.uxProxyDisableAuthenticationPrompt = new System.Windows.Forms.CheckBox();
			this.uxProxyGroup = new System.Windows.Forms.GroupBox();
			this.uxProxyPort = new System.Windows.Forms.TextBox();
			this.uxProxyHost = new System.Windows.Forms.TextBox();
			this.uxUseProxyAuthentication = new System.Windows.Forms.CheckBox();
			this.uxProxyDomain = new System.Windows.Forms.TextBox();
			this.uxProxyPassword = new System.Windows.Forms.TextBox();
			this.uxProxyUsername = new System.Windows.Forms.TextBox();
			this.uxProxyCustomProxy = new System.Windows.Forms.RadioButton();
			this.uxProxyDetectProxyAutomatically = new System.Windows.Forms.RadioButton();
			this.uxTabGeneral = new System.Windows.Forms.TabPage();
			this.uxTabHotkeys = new System.Windows.Forms.TabPage();
			this.uxEditHotkeyButton = new System.Windows.Forms.Button();
			this.uxHotkeyGrid = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.uxTabAppearance = new System.Windows.Forms.TabPage();
			this.uxUseCustomTheme = new System.Windows.Forms.CheckBox();
			this.uxCustomThemeGroup = new System.Windows.Forms.GroupBox();
			this.uxUserFont = new System.Windows.Forms.Button();
			this.uxUserBackground = new System.Windows.Forms.Button();
			this.uxOk = new System.Windows.Forms.Button();
			this.uxCancel = new System.Windows.Forms.Button();
			this.uxTabs = new System.Windows.Forms.TabControl();
			groupBox4 = new System.Windows.Forms.GroupBox();
			label8 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			groupBox6 = new System.Windows.Forms.GroupBox();
			groupBox5 = new System.Windows.Forms.GroupBox();
			label7 = new System.Windows.Forms.Label();
			groupBox2 = new System.Windows.Forms.GroupBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			lblProxyPort = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			lblProxyHost = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			lblUsername = new System.Windows.Forms.Label();
			groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOpacity)).BeginInit();
			groupBox6.SuspendLayout();
			groupBox5.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox1.SuspendLayout();
			this.uxTabProxy.SuspendLayout();
			this.uxProxyGroup.SuspendLayout();
			this.uxTabGeneral.SuspendLayout();
			this.uxTabHotkeys.SuspendLayout();
			this.uxTabAppearance.SuspendLayout();
			this.uxCustomThemeGroup.SuspendLayout();
			this.uxTabs.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox4
			// 
			groupBox4.Controls.Add(this.uxHeight);
			groupBox4.Controls.Add(label8);
			groupBox4.Controls.Add(this.uxNoteButton);
			groupBox4.Controls.Add(this.uxEditButton);
			groupBox4.Controls.Add(this.uxMarkAsDoneButton);
			groupBox4.Controls.Add(label6);
			groupBox4.Controls.Add(this.uxThemePicker);
			groupBox4.Controls.Add(label2);
			groupBox4.Controls.Add(this.uxOpacity);
			groupBox4.Controls.Add(label5);
			groupBox4.Location = new System.Drawing.Point(6, 6);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(363, 183);
			groupBox4.TabIndex = 13;
			groupBox4.TabStop = false;
			groupBox4.Text = "Sticky Notes Appearance";
			// 
			// uxHeight
			// 
			this.uxHeight.Location = new System.Drawing.Point(99, 77);
			this.uxHeight.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
			this.uxHeight.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.uxHeight.Name = "uxHeight";
			this.uxHeight.Size = new System.Drawing.Size(66, 20);
			this.uxHeight.TabIndex = 25;
			this.uxHeight.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(41, 79);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(41, 13);
			label8.TabIndex = 24;
			label8.Text = "Height:";
			// 
			// uxNoteButton
			// 
			this.uxNoteButton.AutoSize = true;
			this.uxNoteButton.Location = new System.Drawing.Point(99, 154);
			this.uxNoteButton.Name = "uxNoteButton";
			this.uxNoteButton.Size = new System.Drawing.Size(131, 17);
			this.uxNoteButton.TabIndex = 23;
			this.uxNoteButton.Text = "E&xtended Note Button";
			this.uxNoteButton.UseVisualStyleBackColor = true;
			// 
			// uxEditButton
			// 
			this.uxEditButton.AutoSize = true;
			this.uxEditButton.Location = new System.Drawing.Point(99, 131);
			this.uxEditButton.Name = "uxEditButton";
			this.uxEditButton.Size = new System.Drawing.Size(78, 17);
			this.uxEditButton.TabIndex = 22;
			this.uxEditButton.Text = "&Edit Button";
			this.uxEditButton.UseVisualStyleBackColor = true;
			// 
			// uxMarkAsDoneButton
			// 
			this.uxMarkAsDoneButton.AutoSize = true;
			this.uxMarkAsDoneButton.Location = new System.Drawing.Point(99, 108);
			this.uxMarkAsDoneButton.Name = "uxMarkAsDoneButton";
			this.uxMarkAsDoneButton.Size = new System.Drawing.Size(128, 17);
			this.uxMarkAsDoneButton.TabIndex = 21;
			this.uxMarkAsDoneButton.Text = "&Mark As Done Button";
			this.uxMarkAsDoneButton.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(7, 108);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(75, 13);
			label6.TabIndex = 20;
			label6.Text = "Show buttons:";
			// 
			// uxThemePicker
			// 
			this.uxThemePicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxThemePicker.FormattingEnabled = true;
			this.uxThemePicker.Items.AddRange(new object[] {
            "custom",
            "Dark",
            "Light",
            "Sky"});
			this.uxThemePicker.Location = new System.Drawing.Point(99, 19);
			this.uxThemePicker.Name = "uxThemePicker";
			this.uxThemePicker.Size = new System.Drawing.Size(134, 21);
			this.uxThemePicker.TabIndex = 19;
			this.uxThemePicker.SelectedIndexChanged += new System.EventHandler(this.uxThemePicker_SelectedIndexChanged);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(39, 22);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(43, 13);
			label2.TabIndex = 18;
			label2.Text = "T&heme:";
			// 
			// uxOpacity
			// 
			this.uxOpacity.Location = new System.Drawing.Point(99, 48);
			this.uxOpacity.Name = "uxOpacity";
			this.uxOpacity.Size = new System.Drawing.Size(66, 20);
			this.uxOpacity.TabIndex = 17;
			this.uxOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(19, 50);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(63, 13);
			label5.TabIndex = 16;
			label5.Text = "&Opacity (%):";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(21, 53);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(31, 13);
			label4.TabIndex = 11;
			label4.Text = "Font:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(21, 24);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(68, 13);
			label3.TabIndex = 10;
			label3.Text = "Background:";
			// 
			// groupBox6
			// 
			groupBox6.Controls.Add(this.uxEnableSync);
			groupBox6.Controls.Add(this.uxEnableAutoSync);
			groupBox6.Location = new System.Drawing.Point(6, 174);
			groupBox6.Name = "groupBox6";
			groupBox6.Size = new System.Drawing.Size(364, 65);
			groupBox6.TabIndex = 3;
			groupBox6.TabStop = false;
			groupBox6.Text = "Synchronization";
			// 
			// uxEnableSync
			// 
			this.uxEnableSync.Location = new System.Drawing.Point(16, 25);
			this.uxEnableSync.Name = "uxEnableSync";
			this.uxEnableSync.Size = new System.Drawing.Size(157, 23);
			this.uxEnableSync.TabIndex = 1;
			this.uxEnableSync.Text = "Enable Synchroni&zation";
			this.uxEnableSync.UseVisualStyleBackColor = true;
			this.uxEnableSync.Click += new System.EventHandler(this.uxEnableSync_Click);
			// 
			// uxEnableAutoSync
			// 
			this.uxEnableAutoSync.AutoSize = true;
			this.uxEnableAutoSync.Location = new System.Drawing.Point(16, 29);
			this.uxEnableAutoSync.Name = "uxEnableAutoSync";
			this.uxEnableAutoSync.Size = new System.Drawing.Size(184, 17);
			this.uxEnableAutoSync.TabIndex = 0;
			this.uxEnableAutoSync.Text = "Enable automatic &synchronization";
			this.uxEnableAutoSync.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			groupBox5.Controls.Add(this.uxLeafClickAction);
			groupBox5.Controls.Add(label7);
			groupBox5.Location = new System.Drawing.Point(6, 104);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new System.Drawing.Size(364, 64);
			groupBox5.TabIndex = 2;
			groupBox5.TabStop = false;
			groupBox5.Text = "Sticky Notes Click Action";
			// 
			// uxLeafClickAction
			// 
			this.uxLeafClickAction.Location = new System.Drawing.Point(58, 25);
			this.uxLeafClickAction.Name = "uxLeafClickAction";
			this.uxLeafClickAction.Size = new System.Drawing.Size(191, 23);
			this.uxLeafClickAction.TabIndex = 1;
			this.uxLeafClickAction.Text = "Change Sticky Note &Click Action";
			this.uxLeafClickAction.UseVisualStyleBackColor = true;
			this.uxLeafClickAction.Click += new System.EventHandler(this.uxLeafActionButton_Click);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(13, 30);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(40, 13);
			label7.TabIndex = 0;
			label7.Text = "Action:";
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.uxStartOnWindowsStartup);
			groupBox2.Location = new System.Drawing.Point(6, 245);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(364, 64);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "Windows Startup";
			// 
			// uxStartOnWindowsStartup
			// 
			this.uxStartOnWindowsStartup.AutoSize = true;
			this.uxStartOnWindowsStartup.Location = new System.Drawing.Point(16, 28);
			this.uxStartOnWindowsStartup.Name = "uxStartOnWindowsStartup";
			this.uxStartOnWindowsStartup.Size = new System.Drawing.Size(209, 17);
			this.uxStartOnWindowsStartup.TabIndex = 4;
			this.uxStartOnWindowsStartup.Text = "Start automatically on &Windows startup";
			this.uxStartOnWindowsStartup.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.uxSortByPriority);
			groupBox1.Controls.Add(this.uxLeafPlacing);
			groupBox1.Controls.Add(label1);
			groupBox1.Location = new System.Drawing.Point(6, 6);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(364, 92);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Program Behavior";
			// 
			// uxSortByPriority
			// 
			this.uxSortByPriority.AutoSize = true;
			this.uxSortByPriority.Location = new System.Drawing.Point(16, 60);
			this.uxSortByPriority.Name = "uxSortByPriority";
			this.uxSortByPriority.Size = new System.Drawing.Size(151, 17);
			this.uxSortByPriority.TabIndex = 3;
			this.uxSortByPriority.Text = "&Sort sticky notes by priority";
			this.uxSortByPriority.UseVisualStyleBackColor = true;
			// 
			// uxLeafPlacing
			// 
			this.uxLeafPlacing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxLeafPlacing.FormattingEnabled = true;
			this.uxLeafPlacing.Items.AddRange(new object[] {
            "Bottom right",
            "Bottom left",
            "Top right",
            "Top left"});
			this.uxLeafPlacing.Location = new System.Drawing.Point(134, 25);
			this.uxLeafPlacing.Name = "uxLeafPlacing";
			this.uxLeafPlacing.Size = new System.Drawing.Size(121, 21);
			this.uxLeafPlacing.TabIndex = 2;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(13, 28);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(105, 13);
			label1.TabIndex = 1;
			label1.Text = "Sticky Notes &Placing";
			// 
			// uxTabProxy
			// 
			this.uxTabProxy.Controls.Add(this.uxProxyDisableAuthenticationPrompt);
			this.uxTabProxy.Controls.Add(this.uxProxyGroup);
			this.uxTabProxy.Controls.Add(this.uxProxyCustomProxy);
			this.uxTabProxy.Controls.Add(this.uxProxyDetectProxyAutomatically);
			this.uxTabProxy.Location = new System.Drawing.Point(4, 22);
			this.uxTabProxy.Name = "uxTabProxy";
			this.uxTabProxy.Size = new System.Drawing.Size(376, 315);
			this.uxTabProxy.TabIndex = 3;
			this.uxTabProxy.Text = "Proxy";
			this.uxTabProxy.UseVisualStyleBackColor = true;
			// 
			// uxProxyDisableAuthenticationPrompt
			// 
			this.uxProxyDisableAuthenticationPrompt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.uxProxyDisableAuthenticationPrompt.Location = new System.Drawing.Point(7, 270);
			this.uxProxyDisableAuthenticationPrompt.Name = "uxProxyDisableAuthenticationPrompt";
			this.uxProxyDisableAuthenticationPrompt.Size = new System.Drawing.Size(366, 42);
			this.uxProxyDisableAuthenticationPrompt.TabIndex = 22;
			this.uxProxyDisableAuthenticationPrompt.Text = "Don't ask me for proxy authentication when checking for updates";
			this.uxProxyDisableAuthenticationPrompt.UseVisualStyleBackColor = true;
			// 
			// uxProxyGroup
			// 
			this.uxProxyGroup.Controls.Add(this.uxProxyPort);
			this.uxProxyGroup.Controls.Add(this.uxProxyHost);
			this.uxProxyGroup.Controls.Add(label9);
			this.uxProxyGroup.Controls.Add(this.uxUseProxyAuthentication);
			this.uxProxyGroup.Controls.Add(this.uxProxyDomain);
			this.uxProxyGroup.Controls.Add(lblProxyPort);
			this.uxProxyGroup.Controls.Add(label10);
			this.uxProxyGroup.Controls.Add(lblProxyHost);
			this.uxProxyGroup.Controls.Add(this.uxProxyPassword);
			this.uxProxyGroup.Controls.Add(this.uxProxyUsername);
			this.uxProxyGroup.Controls.Add(label11);
			this.uxProxyGroup.Controls.Add(lblUsername);
			this.uxProxyGroup.Enabled = false;
			this.uxProxyGroup.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.uxProxyGroup.Location = new System.Drawing.Point(16, 63);
			this.uxProxyGroup.Name = "uxProxyGroup";
			this.uxProxyGroup.Size = new System.Drawing.Size(342, 204);
			this.uxProxyGroup.TabIndex = 21;
			this.uxProxyGroup.TabStop = false;
			this.uxProxyGroup.Text = "Proxy settings";
			// 
			// uxProxyPort
			// 
			this.uxProxyPort.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxProxyPort.Location = new System.Drawing.Point(277, 25);
			this.uxProxyPort.Name = "uxProxyPort";
			this.uxProxyPort.Size = new System.Drawing.Size(54, 20);
			this.uxProxyPort.TabIndex = 23;
			// 
			// uxProxyHost
			// 
			this.uxProxyHost.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxProxyHost.Location = new System.Drawing.Point(52, 25);
			this.uxProxyHost.Name = "uxProxyHost";
			this.uxProxyHost.Size = new System.Drawing.Size(179, 20);
			this.uxProxyHost.TabIndex = 17;
			// 
			// label9
			// 
			label9.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label9.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			label9.Location = new System.Drawing.Point(118, 177);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(213, 15);
			label9.TabIndex = 16;
			label9.Text = "Leave blank if unsure";
			// 
			// uxUseProxyAuthentication
			// 
			this.uxUseProxyAuthentication.AutoSize = true;
			this.uxUseProxyAuthentication.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.uxUseProxyAuthentication.Location = new System.Drawing.Point(14, 66);
			this.uxUseProxyAuthentication.Name = "uxUseProxyAuthentication";
			this.uxUseProxyAuthentication.Size = new System.Drawing.Size(183, 20);
			this.uxUseProxyAuthentication.TabIndex = 4;
			this.uxUseProxyAuthentication.Text = "Proxy requires &authentication:";
			this.uxUseProxyAuthentication.UseVisualStyleBackColor = true;
			this.uxUseProxyAuthentication.CheckedChanged += new System.EventHandler(this.uxUseProxyAuthentication_CheckedChanged);
			// 
			// uxProxyDomain
			// 
			this.uxProxyDomain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxProxyDomain.Location = new System.Drawing.Point(118, 154);
			this.uxProxyDomain.Name = "uxProxyDomain";
			this.uxProxyDomain.Size = new System.Drawing.Size(213, 20);
			this.uxProxyDomain.TabIndex = 15;
			// 
			// lblProxyPort
			// 
			lblProxyPort.AutoSize = true;
			lblProxyPort.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			lblProxyPort.Location = new System.Drawing.Point(237, 28);
			lblProxyPort.Name = "lblProxyPort";
			lblProxyPort.Size = new System.Drawing.Size(34, 16);
			lblProxyPort.TabIndex = 2;
			lblProxyPort.Text = "Port:";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label10.Location = new System.Drawing.Point(13, 157);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(99, 16);
			label10.TabIndex = 14;
			label10.Text = "&Domain (optional):";
			// 
			// lblProxyHost
			// 
			lblProxyHost.AutoSize = true;
			lblProxyHost.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			lblProxyHost.Location = new System.Drawing.Point(11, 27);
			lblProxyHost.Name = "lblProxyHost";
			lblProxyHost.Size = new System.Drawing.Size(35, 16);
			lblProxyHost.TabIndex = 0;
			lblProxyHost.Text = "Host:";
			// 
			// uxProxyPassword
			// 
			this.uxProxyPassword.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxProxyPassword.Location = new System.Drawing.Point(83, 123);
			this.uxProxyPassword.Name = "uxProxyPassword";
			this.uxProxyPassword.Size = new System.Drawing.Size(248, 20);
			this.uxProxyPassword.TabIndex = 13;
			this.uxProxyPassword.UseSystemPasswordChar = true;
			// 
			// uxProxyUsername
			// 
			this.uxProxyUsername.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uxProxyUsername.Location = new System.Drawing.Point(83, 92);
			this.uxProxyUsername.Name = "uxProxyUsername";
			this.uxProxyUsername.Size = new System.Drawing.Size(248, 20);
			this.uxProxyUsername.TabIndex = 11;
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label11.Location = new System.Drawing.Point(13, 126);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(59, 16);
			label11.TabIndex = 12;
			label11.Text = "&Password:";
			// 
			// lblUsername
			// 
			lblUsername.AutoSize = true;
			lblUsername.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblUsername.Location = new System.Drawing.Point(13, 95);
			lblUsername.Name = "uxUsername";
			lblUsername.Size = new System.Drawing.Size(64, 16);
			lblUsername.TabIndex = 10;
			lblUsername.Text = "&User name:";
			// 
			// uxProxyCustomProxy
			// 
			this.uxProxyCustomProxy.AutoSize = true;
			this.uxProxyCustomProxy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.uxProxyCustomProxy.Location = new System.Drawing.Point(3, 34);
			this.uxProxyCustomProxy.Name = "uxProxyCustomProxy";
			this.uxProxyCustomProxy.Size = new System.Drawing.Size(146, 20);
			this.uxProxyCustomProxy.TabIndex = 20;
			this.uxProxyCustomProxy.Text = "&Use the following proxy:";
			this.uxProxyCustomProxy.UseVisualStyleBackColor = true;
			this.uxProxyCustomProxy.CheckedChanged += new System.EventHandler(this.uxProxyCustomProxy_CheckedChanged);
			// 
			// uxProxyDetectProxyAutomatically
			// 
			this.uxProxyDetectProxyAutomatically.AutoSize = true;
			this.uxProxyDetectProxyAutomatically.Checked = true;
			this.uxProxyDetectProxyAutomatically.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.uxProxyDetectProxyAutomatically.Location = new System.Drawing.Point(3, 6);
			this.uxProxyDetectProxyAutomatically.Name = "uxProxyDetectProxyAutomatically";
			this.uxProxyDetectProxyAutomatically.Size = new System.Drawing.Size(163, 20);
			this.uxProxyDetectProxyAutomatically.TabIndex = 19;
			this.uxProxyDetectProxyAutomatically.TabStop = true;
			this.uxProxyDetectProxyAutomatically.Text = "&Detect proxy automatically";
			this.uxProxyDetectProxyAutomatically.UseVisualStyleBackColor = true;
			// 
			// uxTabGeneral
			// 
			this.uxTabGeneral.Controls.Add(groupBox6);
			this.uxTabGeneral.Controls.Add(groupBox5);
			this.uxTabGeneral.Controls.Add(groupBox2);
			this.uxTabGeneral.Controls.Add(groupBox1);
			this.uxTabGeneral.Location = new System.Drawing.Point(4, 22);
			this.uxTabGeneral.Name = "uxTabGeneral";
			this.uxTabGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.uxTabGeneral.Size = new System.Drawing.Size(376, 315);
			this.uxTabGeneral.TabIndex = 0;
			this.uxTabGeneral.Text = "General Settings";
			this.uxTabGeneral.UseVisualStyleBackColor = true;
			// 
			// uxTabHotkeys
			// 
			this.uxTabHotkeys.Controls.Add(this.uxEditHotkeyButton);
			this.uxTabHotkeys.Controls.Add(this.uxHotkeyGrid);
			this.uxTabHotkeys.Location = new System.Drawing.Point(4, 22);
			this.uxTabHotkeys.Name = "uxTabHotkeys";
			this.uxTabHotkeys.Padding = new System.Windows.Forms.Padding(3);
			this.uxTabHotkeys.Size = new System.Drawing.Size(376, 315);
			this.uxTabHotkeys.TabIndex = 1;
			this.uxTabHotkeys.Text = "Hotkeys";
			this.uxTabHotkeys.UseVisualStyleBackColor = true;
			// 
			// uxEditHotkeyButton
			// 
			this.uxEditHotkeyButton.Location = new System.Drawing.Point(295, 286);
			this.uxEditHotkeyButton.Name = "uxEditHotkeyButton";
			this.uxEditHotkeyButton.Size = new System.Drawing.Size(75, 23);
			this.uxEditHotkeyButton.TabIndex = 1;
			this.uxEditHotkeyButton.Text = "&Edit";
			this.uxEditHotkeyButton.UseVisualStyleBackColor = true;
			this.uxEditHotkeyButton.Click += new System.EventHandler(this.uxEditHotkeyButton_Click);
			// 
			// uxHotkeyGrid
			// 
			this.uxHotkeyGrid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.uxHotkeyGrid.FullRowSelect = true;
			listViewItem2.Tag = "";
			this.uxHotkeyGrid.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
			this.uxHotkeyGrid.Location = new System.Drawing.Point(6, 6);
			this.uxHotkeyGrid.MultiSelect = false;
			this.uxHotkeyGrid.Name = "uxHotkeyGrid";
			this.uxHotkeyGrid.Size = new System.Drawing.Size(364, 274);
			this.uxHotkeyGrid.TabIndex = 0;
			this.uxHotkeyGrid.UseCompatibleStateImageBehavior = false;
			this.uxHotkeyGrid.View = System.Windows.Forms.View.Details;
			this.uxHotkeyGrid.DoubleClick += new System.EventHandler(this.uxHotkeyGrid_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Action";
			this.columnHeader1.Width = 196;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Hotkey";
			this.columnHeader2.Width = 136;
			// 
			// uxTabAppearance
			// 
			this.uxTabAppearance.Controls.Add(this.uxUseCustomTheme);
			this.uxTabAppearance.Controls.Add(groupBox4);
			this.uxTabAppearance.Controls.Add(this.uxCustomThemeGroup);
			this.uxTabAppearance.Location = new System.Drawing.Point(4, 22);
			this.uxTabAppearance.Name = "uxTabAppearance";
			this.uxTabAppearance.Size = new System.Drawing.Size(376, 315);
			this.uxTabAppearance.TabIndex = 2;
			this.uxTabAppearance.Text = "Appearance";
			this.uxTabAppearance.UseVisualStyleBackColor = true;
			// 
			// uxUseCustomTheme
			// 
			this.uxUseCustomTheme.AutoSize = true;
			this.uxUseCustomTheme.Location = new System.Drawing.Point(16, 204);
			this.uxUseCustomTheme.Name = "uxUseCustomTheme";
			this.uxUseCustomTheme.Size = new System.Drawing.Size(114, 17);
			this.uxUseCustomTheme.TabIndex = 14;
			this.uxUseCustomTheme.Text = "&Use custom theme";
			this.uxUseCustomTheme.UseVisualStyleBackColor = true;
			this.uxUseCustomTheme.CheckedChanged += new System.EventHandler(this.uxUseCustomTheme_CheckedChanged);
			// 
			// uxCustomThemeGroup
			// 
			this.uxCustomThemeGroup.Controls.Add(this.uxUserFont);
			this.uxCustomThemeGroup.Controls.Add(this.uxUserBackground);
			this.uxCustomThemeGroup.Controls.Add(label4);
			this.uxCustomThemeGroup.Controls.Add(label3);
			this.uxCustomThemeGroup.Location = new System.Drawing.Point(7, 226);
			this.uxCustomThemeGroup.Name = "uxCustomThemeGroup";
			this.uxCustomThemeGroup.Size = new System.Drawing.Size(362, 84);
			this.uxCustomThemeGroup.TabIndex = 12;
			this.uxCustomThemeGroup.TabStop = false;
			this.uxCustomThemeGroup.Text = "Custom Theme";
			// 
			// uxUserFont
			// 
			this.uxUserFont.Location = new System.Drawing.Point(101, 48);
			this.uxUserFont.Name = "uxUserFont";
			this.uxUserFont.Size = new System.Drawing.Size(132, 23);
			this.uxUserFont.TabIndex = 14;
			this.uxUserFont.Text = "&Font settings...";
			this.uxUserFont.UseVisualStyleBackColor = true;
			this.uxUserFont.Click += new System.EventHandler(this.uxUserFont_Click);
			// 
			// uxUserBackground
			// 
			this.uxUserBackground.Location = new System.Drawing.Point(101, 19);
			this.uxUserBackground.Name = "uxUserBackground";
			this.uxUserBackground.Size = new System.Drawing.Size(132, 23);
			this.uxUserBackground.TabIndex = 13;
			this.uxUserBackground.Text = "&Background settings...";
			this.uxUserBackground.UseVisualStyleBackColor = true;
			this.uxUserBackground.Click += new System.EventHandler(this.uxUserBackground_Click);
			// 
			// uxOk
			// 
			this.uxOk.Location = new System.Drawing.Point(236, 354);
			this.uxOk.Name = "uxOk";
			this.uxOk.Size = new System.Drawing.Size(75, 23);
			this.uxOk.TabIndex = 0;
			this.uxOk.Text = "&OK";
			this.uxOk.UseVisualStyleBackColor = true;
			this.uxOk.Click += new System.EventHandler(this.uxOk_Click);
			// 
			// uxCancel
			// 
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Location = new System.Drawing.Point(317, 354);
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Size = new System.Drawing.Size(75, 23);
			this.uxCancel.TabIndex = 1;
			this.uxCancel.Text = "&Cancel";
			this.uxCancel.UseVisualStyleBackColor = true;
			this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
			// 
			// uxTabs
			// 
			this.uxTabs.Controls.Add(this.uxTabGeneral);
			this.uxTabs.Controls.Add(this.uxTabHotkeys);
			this.uxTabs.Controls.Add(this.uxTabAppearance);
			this.uxTabs.Controls.Add(this.uxTabProxy);
			this.uxTabs.Location = new System.Drawing.Point(8, 6);
			this.uxTabs.Name = "uxTabs";
			this.uxTabs.SelectedIndex = 0;
			this.uxTabs.Size = new System.Drawing.Size(384, 341);
			this.uxTabs.TabIndex = 3;
			// 
			// FormSettings
			// 
			this.AcceptButton = this.uxOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxCancel;
			this.ClientSize = new System.Drawing.Size(398, 386);
			this.Controls.Add(this.uxTabs);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Settings";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Handle_FormClosed);
			this.Load += new System.EventHandler(this.Handle_Load);
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOpacity)).EndInit();
			groupBox6.ResumeLayout(false);
			groupBox6.PerformLayout();
			groupBox5.ResumeLayout(false);
			groupBox5.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.uxTabProxy.ResumeLayout(false);
			this.uxTabProxy.PerformLayout();
			this.uxProxyGroup.ResumeLayout(false);
			this.uxProxyGroup.PerformLayout();
			this.uxTabGeneral.ResumeLayout(false);
			this.uxTabHotkeys.ResumeLayout(false);
			this.uxTabAppearance.ResumeLayout(false);
			this.uxTabAppearance.PerformLayout();
			this.uxCustomThemeGroup.ResumeLayout(false);
			this.uxCustomThemeGroup.PerformLayout();
			this.uxTabs.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button uxOk;
		private System.Windows.Forms.Button uxCancel;
		private System.Windows.Forms.TabControl uxTabs;
		private System.Windows.Forms.Button uxEditHotkeyButton;
		private System.Windows.Forms.ListView uxHotkeyGrid;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ComboBox uxLeafPlacing;
		private System.Windows.Forms.ComboBox uxThemePicker;
		private System.Windows.Forms.NumericUpDown uxOpacity;
		private System.Windows.Forms.GroupBox uxCustomThemeGroup;
		private System.Windows.Forms.Button uxUserFont;
		private System.Windows.Forms.Button uxUserBackground;
		private System.Windows.Forms.CheckBox uxUseCustomTheme;
		private System.Windows.Forms.CheckBox uxNoteButton;
		private System.Windows.Forms.CheckBox uxEditButton;
		private System.Windows.Forms.CheckBox uxMarkAsDoneButton;
		private System.Windows.Forms.Button uxLeafClickAction;
		private System.Windows.Forms.CheckBox uxSortByPriority;
		private System.Windows.Forms.NumericUpDown uxHeight;
		private System.Windows.Forms.CheckBox uxStartOnWindowsStartup;
		private System.Windows.Forms.CheckBox uxEnableAutoSync;
		private System.Windows.Forms.Button uxEnableSync;
		private System.Windows.Forms.TextBox uxProxyPort;
		internal System.Windows.Forms.CheckBox uxProxyDisableAuthenticationPrompt;
		private System.Windows.Forms.TextBox uxProxyHost;
		internal System.Windows.Forms.CheckBox uxUseProxyAuthentication;
		private System.Windows.Forms.TextBox uxProxyDomain;
		private System.Windows.Forms.TextBox uxProxyPassword;
		private System.Windows.Forms.TextBox uxProxyUsername;
		internal System.Windows.Forms.RadioButton uxProxyCustomProxy;
		internal System.Windows.Forms.RadioButton uxProxyDetectProxyAutomatically;
		internal System.Windows.Forms.GroupBox uxProxyGroup;
		private System.Windows.Forms.TabPage uxTabGeneral;
		private System.Windows.Forms.TabPage uxTabHotkeys;
		private System.Windows.Forms.TabPage uxTabAppearance;
		private System.Windows.Forms.TabPage uxTabProxy;
	}
}
