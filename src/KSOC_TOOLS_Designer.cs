/*
 * Designer half of the KSOC_TOOLS form. InitializeComponent creates each control, places it and
 * wires its events, and Dispose releases the components container. The visible layout is a logo
 * picture box above a tab control with Flash Program, Dump Flash and Log pages; the menu strip and
 * its items are created hidden. BtnLoadFwFile and BtnProgramming start disabled until detection or
 * file selection enables them. BtnEraseExrom and checkBoxUpdateAllFlash start hidden until the
 * constructor or UpdateFWUI shows them.
 */
using KSOC_Lib;
using LibUsbDotNet;
using System.Windows.Forms;

namespace KSOC_USB_Tools
{
    partial class KSOC_TOOLS
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds container-owned parts such as timer1, so disposing it stops and
            // releases the logo timer together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.BtnEraseFlashOnly = new System.Windows.Forms.Button();
            this.BtnDumpFlash = new System.Windows.Forms.Button();
            this.msg_rtb = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.utilityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToCypressSPIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToVirtualComPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.disconnectDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label14 = new System.Windows.Forms.Label();
            this.rfic_reg_value_tb = new System.Windows.Forms.TextBox();
            this.rfic_reg_address_tb = new System.Windows.Forms.TextBox();
            this.rfic_reg_write_bt = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.rfic_reg_read_bt = new System.Windows.Forms.Button();
            this.rfic_enable_15but_address_cb = new System.Windows.Forms.CheckBox();
            this.reg_value_tb = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.reg_address_tb = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.reg_write_bt = new System.Windows.Forms.Button();
            this.reg_read_bt = new System.Windows.Forms.Button();
            this.num_of_words_tb = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.Gesture_polling_stop_bt = new System.Windows.Forms.Button();
            this.get_gesture_data_bt = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.info_bt = new System.Windows.Forms.Button();
            this.ges_proc_start_normal_bt = new System.Windows.Forms.Button();
            this.ges_proc_start_test_bt = new System.Windows.Forms.Button();
            this.get_raw_data_bt = new System.Windows.Forms.Button();
            this.reg_log_enable_cb = new System.Windows.Forms.CheckBox();
            this.test_vcp_connect_bt = new System.Windows.Forms.Button();
            this.test_vcp_pkg_bt = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabPage_log = new System.Windows.Forms.TabPage();
            this.button_clr_log = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBar2 = new KSOC_USB_Tools.TextProgressBar();
            this.BtnStartDumpFlash = new System.Windows.Forms.Button();
            this.label112 = new System.Windows.Forms.Label();
            this.txtDumpFlashFolder = new System.Windows.Forms.TextBox();
            this.BtnDumpFlashFolder = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label_ai_ver = new System.Windows.Forms.Label();
            this.label_fw_ver = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.BtnEraseExrom = new System.Windows.Forms.Button();
            this.label_not_user = new System.Windows.Forms.Label();
            this.label_file_name = new System.Windows.Forms.Label();
            this.progressBar1 = new KSOC_USB_Tools.TextProgressBar();
            this.checkBoxNotUpdateUserTable = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdateAllFlash = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnProgramming = new System.Windows.Forms.Button();
            this.BtnLoadFwFile = new System.Windows.Forms.Button();
            this.main_tabControl = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.tabPage_log.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.main_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::KSOC_FW_UP_Tools.Properties.Resources.evdeto_33;
            this.pictureBox1.Location = new System.Drawing.Point(421, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(154, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // BtnEraseFlashOnly
            // 
            this.BtnEraseFlashOnly.Location = new System.Drawing.Point(625, 47);
            this.BtnEraseFlashOnly.Margin = new System.Windows.Forms.Padding(2);
            this.BtnEraseFlashOnly.Name = "BtnEraseFlashOnly";
            this.BtnEraseFlashOnly.Size = new System.Drawing.Size(115, 38);
            this.BtnEraseFlashOnly.TabIndex = 4;
            this.BtnEraseFlashOnly.Text = "Erase Flash only";
            this.BtnEraseFlashOnly.UseVisualStyleBackColor = true;
            this.BtnEraseFlashOnly.Visible = false;
            this.BtnEraseFlashOnly.Click += new System.EventHandler(this.BtnEraseFlashOnly_Click);
            // 
            // BtnDumpFlash
            // 
            this.BtnDumpFlash.Location = new System.Drawing.Point(625, 95);
            this.BtnDumpFlash.Margin = new System.Windows.Forms.Padding(2);
            this.BtnDumpFlash.Name = "BtnDumpFlash";
            this.BtnDumpFlash.Size = new System.Drawing.Size(115, 38);
            this.BtnDumpFlash.TabIndex = 3;
            this.BtnDumpFlash.Text = "Dump Flash to File";
            this.BtnDumpFlash.UseVisualStyleBackColor = true;
            this.BtnDumpFlash.Visible = false;
            this.BtnDumpFlash.Click += new System.EventHandler(this.BtnDumpFlash_Click);
            // 
            // msg_rtb
            // 
            this.msg_rtb.Location = new System.Drawing.Point(0, 0);
            this.msg_rtb.Name = "msg_rtb";
            this.msg_rtb.Size = new System.Drawing.Size(100, 96);
            this.msg_rtb.TabIndex = 0;
            this.msg_rtb.Text = "";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.utilityToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(502, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // utilityToolStripMenuItem
            // 
            this.utilityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceInfoToolStripMenuItem,
            this.connectToCypressSPIToolStripMenuItem,
            this.connectToVirtualComPortToolStripMenuItem,
            this.toolStripSeparator1,
            this.disconnectDeviceToolStripMenuItem,
            this.exitToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutToolStripMenuItem});
            this.utilityToolStripMenuItem.Name = "utilityToolStripMenuItem";
            this.utilityToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.utilityToolStripMenuItem.Text = "Help";
            this.utilityToolStripMenuItem.Click += new System.EventHandler(this.utilityToolStripMenuItem_Click);
            // 
            // deviceInfoToolStripMenuItem
            // 
            this.deviceInfoToolStripMenuItem.Name = "deviceInfoToolStripMenuItem";
            this.deviceInfoToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.deviceInfoToolStripMenuItem.Text = "Device Info...";
            this.deviceInfoToolStripMenuItem.Visible = false;
            this.deviceInfoToolStripMenuItem.Click += new System.EventHandler(this.deviceInfoToolStripMenuItem_Click);
            // 
            // connectToCypressSPIToolStripMenuItem
            // 
            this.connectToCypressSPIToolStripMenuItem.Name = "connectToCypressSPIToolStripMenuItem";
            this.connectToCypressSPIToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.connectToCypressSPIToolStripMenuItem.Text = "Connect To Cypress SPI";
            this.connectToCypressSPIToolStripMenuItem.Visible = false;
            this.connectToCypressSPIToolStripMenuItem.Click += new System.EventHandler(this.connectToCypressSPIToolStripMenuItem_Click);
            // 
            // connectToVirtualComPortToolStripMenuItem
            // 
            this.connectToVirtualComPortToolStripMenuItem.Name = "connectToVirtualComPortToolStripMenuItem";
            this.connectToVirtualComPortToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.connectToVirtualComPortToolStripMenuItem.Text = "Connect To Virtual Com Port";
            this.connectToVirtualComPortToolStripMenuItem.Visible = false;
            this.connectToVirtualComPortToolStripMenuItem.Click += new System.EventHandler(this.connectToVirtualComPortToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(231, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // disconnectDeviceToolStripMenuItem
            // 
            this.disconnectDeviceToolStripMenuItem.Name = "disconnectDeviceToolStripMenuItem";
            this.disconnectDeviceToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.disconnectDeviceToolStripMenuItem.Text = "Disconnect Device";
            this.disconnectDeviceToolStripMenuItem.Visible = false;
            this.disconnectDeviceToolStripMenuItem.Click += new System.EventHandler(this.disconnectDeviceToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Visible = false;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(231, 6);
            this.toolStripSeparator2.Visible = false;
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Visible = false;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 30);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(157, 18);
            this.label14.TabIndex = 64;
            // 
            // rfic_reg_value_tb
            // 
            this.rfic_reg_value_tb.Location = new System.Drawing.Point(171, 60);
            this.rfic_reg_value_tb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rfic_reg_value_tb.Name = "rfic_reg_value_tb";
            this.rfic_reg_value_tb.Size = new System.Drawing.Size(91, 22);
            this.rfic_reg_value_tb.TabIndex = 65;
            // 
            // rfic_reg_address_tb
            // 
            this.rfic_reg_address_tb.Location = new System.Drawing.Point(171, 28);
            this.rfic_reg_address_tb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rfic_reg_address_tb.Name = "rfic_reg_address_tb";
            this.rfic_reg_address_tb.Size = new System.Drawing.Size(91, 22);
            this.rfic_reg_address_tb.TabIndex = 63;
            // 
            // rfic_reg_write_bt
            // 
            this.rfic_reg_write_bt.Location = new System.Drawing.Point(270, 58);
            this.rfic_reg_write_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rfic_reg_write_bt.Name = "rfic_reg_write_bt";
            this.rfic_reg_write_bt.Size = new System.Drawing.Size(81, 26);
            this.rfic_reg_write_bt.TabIndex = 63;
            this.rfic_reg_write_bt.Text = "Write";
            this.rfic_reg_write_bt.UseVisualStyleBackColor = true;
            this.rfic_reg_write_bt.Click += new System.EventHandler(this.rfic_reg_write_bt_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 62);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(142, 18);
            this.label13.TabIndex = 66;
            // 
            // rfic_reg_read_bt
            // 
            this.rfic_reg_read_bt.Location = new System.Drawing.Point(270, 26);
            this.rfic_reg_read_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rfic_reg_read_bt.Name = "rfic_reg_read_bt";
            this.rfic_reg_read_bt.Size = new System.Drawing.Size(81, 26);
            this.rfic_reg_read_bt.TabIndex = 64;
            this.rfic_reg_read_bt.Text = "Read";
            this.rfic_reg_read_bt.UseVisualStyleBackColor = true;
            this.rfic_reg_read_bt.Click += new System.EventHandler(this.rfic_reg_read_bt_Click);
            // 
            // rfic_enable_15but_address_cb
            // 
            this.rfic_enable_15but_address_cb.AutoSize = true;
            this.rfic_enable_15but_address_cb.Enabled = false;
            this.rfic_enable_15but_address_cb.Location = new System.Drawing.Point(16, 90);
            this.rfic_enable_15but_address_cb.Name = "rfic_enable_15but_address_cb";
            this.rfic_enable_15but_address_cb.Size = new System.Drawing.Size(181, 22);
            this.rfic_enable_15but_address_cb.TabIndex = 67;
            this.rfic_enable_15but_address_cb.Text = "Enable 15bit Address";
            this.rfic_enable_15but_address_cb.UseVisualStyleBackColor = true;
            this.rfic_enable_15but_address_cb.CheckedChanged += new System.EventHandler(this.rfic_enable_15but_address_cb_CheckedChanged);
            // 
            // reg_value_tb
            // 
            this.reg_value_tb.Location = new System.Drawing.Point(154, 60);
            this.reg_value_tb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reg_value_tb.Name = "reg_value_tb";
            this.reg_value_tb.Size = new System.Drawing.Size(91, 22);
            this.reg_value_tb.TabIndex = 55;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(115, 18);
            this.label9.TabIndex = 55;
            // 
            // reg_address_tb
            // 
            this.reg_address_tb.Location = new System.Drawing.Point(154, 28);
            this.reg_address_tb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reg_address_tb.Name = "reg_address_tb";
            this.reg_address_tb.Size = new System.Drawing.Size(91, 22);
            this.reg_address_tb.TabIndex = 54;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 18);
            this.label10.TabIndex = 57;
            // 
            // reg_write_bt
            // 
            this.reg_write_bt.Location = new System.Drawing.Point(253, 60);
            this.reg_write_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reg_write_bt.Name = "reg_write_bt";
            this.reg_write_bt.Size = new System.Drawing.Size(81, 26);
            this.reg_write_bt.TabIndex = 59;
            this.reg_write_bt.Text = "Write";
            this.reg_write_bt.UseVisualStyleBackColor = true;
            this.reg_write_bt.Click += new System.EventHandler(this.reg_write_bt_Click);
            // 
            // reg_read_bt
            // 
            this.reg_read_bt.Location = new System.Drawing.Point(253, 92);
            this.reg_read_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reg_read_bt.Name = "reg_read_bt";
            this.reg_read_bt.Size = new System.Drawing.Size(81, 26);
            this.reg_read_bt.TabIndex = 60;
            this.reg_read_bt.Text = "Read";
            this.reg_read_bt.UseVisualStyleBackColor = true;
            this.reg_read_bt.Click += new System.EventHandler(this.reg_read_bt_Click);
            // 
            // num_of_words_tb
            // 
            this.num_of_words_tb.Location = new System.Drawing.Point(154, 92);
            this.num_of_words_tb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.num_of_words_tb.Name = "num_of_words_tb";
            this.num_of_words_tb.Size = new System.Drawing.Size(91, 22);
            this.num_of_words_tb.TabIndex = 61;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 96);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(148, 18);
            this.label12.TabIndex = 62;
            // 
            // Gesture_polling_stop_bt
            // 
            this.Gesture_polling_stop_bt.Location = new System.Drawing.Point(144, 42);
            this.Gesture_polling_stop_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Gesture_polling_stop_bt.Name = "Gesture_polling_stop_bt";
            this.Gesture_polling_stop_bt.Size = new System.Drawing.Size(89, 56);
            this.Gesture_polling_stop_bt.TabIndex = 68;
            this.Gesture_polling_stop_bt.Text = "stop";
            this.Gesture_polling_stop_bt.UseVisualStyleBackColor = true;
            this.Gesture_polling_stop_bt.Click += new System.EventHandler(this.Gesture_polling_stop_bt_Click);
            // 
            // get_gesture_data_bt
            // 
            this.get_gesture_data_bt.Location = new System.Drawing.Point(22, 102);
            this.get_gesture_data_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.get_gesture_data_bt.Name = "get_gesture_data_bt";
            this.get_gesture_data_bt.Size = new System.Drawing.Size(114, 32);
            this.get_gesture_data_bt.TabIndex = 69;
            this.get_gesture_data_bt.Text = "get data";
            this.get_gesture_data_bt.UseVisualStyleBackColor = true;
            this.get_gesture_data_bt.Click += new System.EventHandler(this.get_gesture_data_bt_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(152, 18);
            this.label6.TabIndex = 67;
            // 
            // info_bt
            // 
            this.info_bt.Location = new System.Drawing.Point(143, 102);
            this.info_bt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.info_bt.Name = "info_bt";
            this.info_bt.Size = new System.Drawing.Size(90, 32);
            this.info_bt.TabIndex = 70;
            this.info_bt.Text = "info";
            this.info_bt.UseVisualStyleBackColor = true;
            this.info_bt.Click += new System.EventHandler(this.info_bt_Click);
            // 
            // ges_proc_start_normal_bt
            // 
            this.ges_proc_start_normal_bt.Enabled = false;
            this.ges_proc_start_normal_bt.Location = new System.Drawing.Point(22, 43);
            this.ges_proc_start_normal_bt.Name = "ges_proc_start_normal_bt";
            this.ges_proc_start_normal_bt.Size = new System.Drawing.Size(114, 26);
            this.ges_proc_start_normal_bt.TabIndex = 71;
            this.ges_proc_start_normal_bt.Text = "Start Normal";
            this.ges_proc_start_normal_bt.UseVisualStyleBackColor = true;
            this.ges_proc_start_normal_bt.Click += new System.EventHandler(this.ges_proc_start_normal_bt_Click);
            // 
            // ges_proc_start_test_bt
            // 
            this.ges_proc_start_test_bt.Location = new System.Drawing.Point(24, 71);
            this.ges_proc_start_test_bt.Name = "ges_proc_start_test_bt";
            this.ges_proc_start_test_bt.Size = new System.Drawing.Size(114, 26);
            this.ges_proc_start_test_bt.TabIndex = 72;
            this.ges_proc_start_test_bt.Text = "Start Test";
            this.ges_proc_start_test_bt.UseVisualStyleBackColor = true;
            this.ges_proc_start_test_bt.Click += new System.EventHandler(this.ges_proc_start_test_bt_Click);
            // 
            // get_raw_data_bt
            // 
            this.get_raw_data_bt.Location = new System.Drawing.Point(28, 24);
            this.get_raw_data_bt.Name = "get_raw_data_bt";
            this.get_raw_data_bt.Size = new System.Drawing.Size(350, 36);
            this.get_raw_data_bt.TabIndex = 58;
            this.get_raw_data_bt.Text = "Drawing Mass Chart Start";
            this.get_raw_data_bt.UseVisualStyleBackColor = true;
            this.get_raw_data_bt.Click += new System.EventHandler(this.get_raw_data_bt_Click);
            // 
            // reg_log_enable_cb
            // 
            this.reg_log_enable_cb.AutoSize = true;
            this.reg_log_enable_cb.Location = new System.Drawing.Point(7, 24);
            this.reg_log_enable_cb.Name = "reg_log_enable_cb";
            this.reg_log_enable_cb.Size = new System.Drawing.Size(144, 22);
            this.reg_log_enable_cb.TabIndex = 68;
            this.reg_log_enable_cb.Text = "Reg Log Enable";
            this.reg_log_enable_cb.UseVisualStyleBackColor = true;
            this.reg_log_enable_cb.CheckedChanged += new System.EventHandler(this.reg_log_enable_cb_CheckedChanged);
            // 
            // test_vcp_connect_bt
            // 
            this.test_vcp_connect_bt.Location = new System.Drawing.Point(7, 58);
            this.test_vcp_connect_bt.Name = "test_vcp_connect_bt";
            this.test_vcp_connect_bt.Size = new System.Drawing.Size(165, 51);
            this.test_vcp_connect_bt.TabIndex = 72;
            this.test_vcp_connect_bt.Text = "Test VCP connect/disconnect";
            this.test_vcp_connect_bt.UseVisualStyleBackColor = true;
            this.test_vcp_connect_bt.Click += new System.EventHandler(this.test_vcp_connect_bt_Click);
            // 
            // test_vcp_pkg_bt
            // 
            this.test_vcp_pkg_bt.Location = new System.Drawing.Point(7, 116);
            this.test_vcp_pkg_bt.Name = "test_vcp_pkg_bt";
            this.test_vcp_pkg_bt.Size = new System.Drawing.Size(165, 33);
            this.test_vcp_pkg_bt.TabIndex = 74;
            this.test_vcp_pkg_bt.Text = "Test VCP pkg";
            this.test_vcp_pkg_bt.UseVisualStyleBackColor = true;
            this.test_vcp_pkg_bt.Click += new System.EventHandler(this.test_vcp_pkg_bt_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(127, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 16);
            this.label8.TabIndex = 8;
            this.label8.Text = "K60xxx";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tabPage_log
            // 
            this.tabPage_log.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage_log.Controls.Add(this.button_clr_log);
            this.tabPage_log.Controls.Add(this.richTextBox1);
            this.tabPage_log.Location = new System.Drawing.Point(4, 25);
            this.tabPage_log.Name = "tabPage_log";
            this.tabPage_log.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_log.Size = new System.Drawing.Size(566, 324);
            this.tabPage_log.TabIndex = 3;
            this.tabPage_log.Text = "Log";
            // 
            // button_clr_log
            // 
            this.button_clr_log.Location = new System.Drawing.Point(433, 290);
            this.button_clr_log.Name = "button_clr_log";
            this.button_clr_log.Size = new System.Drawing.Size(130, 28);
            this.button_clr_log.TabIndex = 1;
            this.button_clr_log.Text = "Clear";
            this.button_clr_log.UseVisualStyleBackColor = true;
            this.button_clr_log.Click += new System.EventHandler(this.button_clr_log_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.richTextBox1.Font = new System.Drawing.Font("Century", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.ForeColor = System.Drawing.Color.LimeGreen;
            this.richTextBox1.Location = new System.Drawing.Point(3, 6);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(560, 278);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(566, 324);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Dump Flash";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBar2);
            this.groupBox1.Controls.Add(this.BtnStartDumpFlash);
            this.groupBox1.Controls.Add(this.label112);
            this.groupBox1.Controls.Add(this.txtDumpFlashFolder);
            this.groupBox1.Controls.Add(this.BtnDumpFlashFolder);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(557, 312);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // progressBar2
            // 
            this.progressBar2.CustomText = "";
            this.progressBar2.Location = new System.Drawing.Point(15, 259);
            this.progressBar2.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.ProgressColor = System.Drawing.Color.LightGreen;
            this.progressBar2.Size = new System.Drawing.Size(525, 39);
            this.progressBar2.TabIndex = 3;
            this.progressBar2.TextColor = System.Drawing.Color.Red;
            this.progressBar2.TextFont = new System.Drawing.Font("Century", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progressBar2.VisualMode = ProgressBarDisplayMode.CustomText;
            // 
            // BtnStartDumpFlash
            // 
            this.BtnStartDumpFlash.Location = new System.Drawing.Point(15, 113);
            this.BtnStartDumpFlash.Name = "BtnStartDumpFlash";
            this.BtnStartDumpFlash.Size = new System.Drawing.Size(198, 45);
            this.BtnStartDumpFlash.TabIndex = 6;
            this.BtnStartDumpFlash.Text = "Start Dump Flash";
            this.BtnStartDumpFlash.UseVisualStyleBackColor = true;
            this.BtnStartDumpFlash.Click += new System.EventHandler(this.BtnStartDumpFlash_Click);
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(15, 18);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(174, 16);
            this.label112.TabIndex = 5;
            this.label112.Text = "Select a folder for flash dump:";
            // 
            // txtDumpFlashFolder
            // 
            this.txtDumpFlashFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDumpFlashFolder.Enabled = false;
            this.txtDumpFlashFolder.Location = new System.Drawing.Point(15, 43);
            this.txtDumpFlashFolder.Multiline = true;
            this.txtDumpFlashFolder.Name = "txtDumpFlashFolder";
            this.txtDumpFlashFolder.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDumpFlashFolder.Size = new System.Drawing.Size(423, 32);
            this.txtDumpFlashFolder.TabIndex = 0;
            // 
            // BtnDumpFlashFolder
            // 
            this.BtnDumpFlashFolder.Location = new System.Drawing.Point(444, 43);
            this.BtnDumpFlashFolder.Name = "BtnDumpFlashFolder";
            this.BtnDumpFlashFolder.Size = new System.Drawing.Size(96, 32);
            this.BtnDumpFlashFolder.TabIndex = 1;
            this.BtnDumpFlashFolder.Text = "Select Folder";
            this.BtnDumpFlashFolder.UseVisualStyleBackColor = true;
            this.BtnDumpFlashFolder.Click += new System.EventHandler(this.btnDumpFlashFolder_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(566, 324);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Flash Program";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label_ai_ver);
            this.groupBox2.Controls.Add(this.label_fw_ver);
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(9, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(550, 88);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Device Info.";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(52, 20);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 16);
            this.label11.TabIndex = 20;
            this.label11.Text = "Chip Type : ";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label11.UseWaitCursor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(7, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(117, 16);
            this.label7.TabIndex = 17;
            this.label7.Text = "AI Weight Version :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(7, 40);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "Firmware Version : ";
            this.label3.UseWaitCursor = true;
            // 
            // label_ai_ver
            // 
            this.label_ai_ver.AutoSize = true;
            this.label_ai_ver.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ai_ver.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label_ai_ver.Location = new System.Drawing.Point(127, 60);
            this.label_ai_ver.Name = "label_ai_ver";
            this.label_ai_ver.Size = new System.Drawing.Size(80, 16);
            this.label_ai_ver.TabIndex = 19;
            this.label_ai_ver.Text = "label_ai_ver";
            // 
            // label_fw_ver
            // 
            this.label_fw_ver.AutoSize = true;
            this.label_fw_ver.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_fw_ver.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label_fw_ver.Location = new System.Drawing.Point(127, 40);
            this.label_fw_ver.Name = "label_fw_ver";
            this.label_fw_ver.Size = new System.Drawing.Size(84, 16);
            this.label_fw_ver.TabIndex = 18;
            this.label_fw_ver.Text = "label_fw_ver";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(119, 159);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 16);
            this.label5.TabIndex = 4;
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.BtnEraseExrom);
            this.groupBox3.Controls.Add(this.label_not_user);
            this.groupBox3.Controls.Add(this.label_file_name);
            this.groupBox3.Controls.Add(this.progressBar1);
            this.groupBox3.Controls.Add(this.checkBoxNotUpdateUserTable);
            this.groupBox3.Controls.Add(this.checkBoxUpdateAllFlash);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.BtnProgramming);
            this.groupBox3.Controls.Add(this.BtnLoadFwFile);
            this.groupBox3.ForeColor = System.Drawing.Color.Green;
            this.groupBox3.Location = new System.Drawing.Point(9, 103);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(550, 212);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Update Bin File";
            // 
            // BtnEraseExrom
            // 
            this.BtnEraseExrom.Enabled = false;
            this.BtnEraseExrom.ForeColor = System.Drawing.Color.Red;
            this.BtnEraseExrom.Location = new System.Drawing.Point(195, 103);
            this.BtnEraseExrom.Margin = new System.Windows.Forms.Padding(2);
            this.BtnEraseExrom.Name = "BtnEraseExrom";
            this.BtnEraseExrom.Size = new System.Drawing.Size(160, 45);
            this.BtnEraseExrom.TabIndex = 22;
            this.BtnEraseExrom.Text = "Erase ExROM";
            this.BtnEraseExrom.UseVisualStyleBackColor = true;
            this.BtnEraseExrom.Visible = false;
            this.BtnEraseExrom.Click += new System.EventHandler(this.BtnEraseExrom_Click);
            // 
            // label_not_user
            // 
            this.label_not_user.AutoSize = true;
            this.label_not_user.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_not_user.ForeColor = System.Drawing.Color.Green;
            this.label_not_user.Location = new System.Drawing.Point(169, 50);
            this.label_not_user.Name = "label_not_user";
            this.label_not_user.Size = new System.Drawing.Size(38, 16);
            this.label_not_user.TabIndex = 21;
            this.label_not_user.Text = "      ";
            // 
            // label_file_name
            // 
            this.label_file_name.AutoSize = true;
            this.label_file_name.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_file_name.ForeColor = System.Drawing.Color.Green;
            this.label_file_name.Location = new System.Drawing.Point(77, 25);
            this.label_file_name.Name = "label_file_name";
            this.label_file_name.Size = new System.Drawing.Size(73, 16);
            this.label_file_name.TabIndex = 20;
            this.label_file_name.Text = "             ";
            // 
            // progressBar1
            // 
            this.progressBar1.CustomText = "";
            this.progressBar1.Location = new System.Drawing.Point(10, 161);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.ProgressColor = System.Drawing.Color.LightGreen;
            this.progressBar1.Size = new System.Drawing.Size(530, 34);
            this.progressBar1.TabIndex = 2;
            this.progressBar1.TextColor = System.Drawing.Color.Red;
            this.progressBar1.TextFont = new System.Drawing.Font("Century Gothic", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progressBar1.VisualMode = ProgressBarDisplayMode.CustomText;
            // 
            // checkBoxNotUpdateUserTable
            // 
            this.checkBoxNotUpdateUserTable.AutoSize = true;
            this.checkBoxNotUpdateUserTable.ForeColor = System.Drawing.Color.Black;
            this.checkBoxNotUpdateUserTable.Location = new System.Drawing.Point(12, 50);
            this.checkBoxNotUpdateUserTable.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxNotUpdateUserTable.Name = "checkBoxNotUpdateUserTable";
            this.checkBoxNotUpdateUserTable.Size = new System.Drawing.Size(158, 20);
            this.checkBoxNotUpdateUserTable.TabIndex = 16;
            this.checkBoxNotUpdateUserTable.Text = "Not Update User Table";
            this.checkBoxNotUpdateUserTable.UseVisualStyleBackColor = true;
            this.checkBoxNotUpdateUserTable.CheckedChanged += new System.EventHandler(this.checkBoxNotUpdateUserTable_CheckedChanged);
            // 
            // checkBoxUpdateAllFlash
            // 
            this.checkBoxUpdateAllFlash.AutoSize = true;
            this.checkBoxUpdateAllFlash.ForeColor = System.Drawing.Color.Black;
            this.checkBoxUpdateAllFlash.Location = new System.Drawing.Point(12, 72);
            this.checkBoxUpdateAllFlash.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxUpdateAllFlash.Name = "checkBoxUpdateAllFlash";
            this.checkBoxUpdateAllFlash.Size = new System.Drawing.Size(124, 20);
            this.checkBoxUpdateAllFlash.TabIndex = 15;
            this.checkBoxUpdateAllFlash.Text = "Update All Flash";
            this.checkBoxUpdateAllFlash.UseVisualStyleBackColor = true;
            this.checkBoxUpdateAllFlash.Visible = false;
            this.checkBoxUpdateAllFlash.CheckedChanged += new System.EventHandler(this.checkBoxUpdateAllFlash_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(111, 33);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 16);
            this.label4.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AllowDrop = true;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 17);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(7, 25);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 16);
            this.label1.TabIndex = 11;
            this.label1.Text = "File Name :";
            // 
            // BtnProgramming
            // 
            this.BtnProgramming.Enabled = false;
            this.BtnProgramming.Location = new System.Drawing.Point(380, 103);
            this.BtnProgramming.Margin = new System.Windows.Forms.Padding(2);
            this.BtnProgramming.Name = "BtnProgramming";
            this.BtnProgramming.Size = new System.Drawing.Size(160, 45);
            this.BtnProgramming.TabIndex = 2;
            this.BtnProgramming.Text = "Start Programming";
            this.BtnProgramming.UseVisualStyleBackColor = true;
            this.BtnProgramming.Click += new System.EventHandler(this.BtnProgramming_Click);
            // 
            // BtnLoadFwFile
            // 
            this.BtnLoadFwFile.Enabled = false;
            this.BtnLoadFwFile.Location = new System.Drawing.Point(10, 103);
            this.BtnLoadFwFile.Margin = new System.Windows.Forms.Padding(2);
            this.BtnLoadFwFile.Name = "BtnLoadFwFile";
            this.BtnLoadFwFile.Size = new System.Drawing.Size(160, 45);
            this.BtnLoadFwFile.TabIndex = 1;
            this.BtnLoadFwFile.Text = "Select Bin File";
            this.BtnLoadFwFile.UseVisualStyleBackColor = true;
            this.BtnLoadFwFile.Click += new System.EventHandler(this.BtnLoadFwFile_Click);
            // 
            // main_tabControl
            // 
            this.main_tabControl.Controls.Add(this.tabPage2);
            this.main_tabControl.Controls.Add(this.tabPage1);
            this.main_tabControl.Controls.Add(this.tabPage_log);
            this.main_tabControl.Font = new System.Drawing.Font("Century", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.main_tabControl.Location = new System.Drawing.Point(5, 11);
            this.main_tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.main_tabControl.Name = "main_tabControl";
            this.main_tabControl.SelectedIndex = 0;
            this.main_tabControl.Size = new System.Drawing.Size(574, 353);
            this.main_tabControl.TabIndex = 0;
            this.main_tabControl.SelectedIndexChanged += new System.EventHandler(this.main_tabControl_SelectedIndexChanged);
            // 
            // KSOC_TOOLS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(584, 370);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.BtnEraseFlashOnly);
            this.Controls.Add(this.BtnDumpFlash);
            this.Controls.Add(this.main_tabControl);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "KSOC_TOOLS";
            this.Text = "EVK FW Update Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KSOC_TOOLS_FormClosing);
            this.Load += new System.EventHandler(this.KSOC_TOOLS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabPage_log.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.main_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private RichTextBox msg_rtb;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem utilityToolStripMenuItem;
        private ToolStripMenuItem deviceInfoToolStripMenuItem;
        private ToolStripMenuItem connectToCypressSPIToolStripMenuItem;
        private ToolStripMenuItem connectToVirtualComPortToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem disconnectDeviceToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private Button BtnDumpFlash;
        private Button BtnEraseFlashOnly;
        private Label label14;
        private TextBox rfic_reg_value_tb;
        private TextBox rfic_reg_address_tb;
        private Button rfic_reg_write_bt;
        private Label label13;
        private Button rfic_reg_read_bt;
        private CheckBox rfic_enable_15but_address_cb;
        private TextBox reg_value_tb;
        private Label label9;
        private TextBox reg_address_tb;
        private Label label10;
        private Button reg_write_bt;
        private Button reg_read_bt;
        private TextBox num_of_words_tb;
        private Label label12;
        private Button get_raw_data_bt;
        private Button Gesture_polling_stop_bt;
        private Button get_gesture_data_bt;
        private Label label6;
        private Button info_bt;
        private Button ges_proc_start_normal_bt;
        private Button ges_proc_start_test_bt;
        private CheckBox reg_log_enable_cb;
        private Button test_vcp_connect_bt;
        private Button test_vcp_pkg_bt;
        private Label label8;
        private PictureBox pictureBox1;
        /// <summary>
        /// Created through the components container and enabled at design time with a 1000 ms
        /// interval, so it drives timer1_Tick as soon as the form's message loop runs.
        /// </summary>
        private Timer timer1;
        private TabPage tabPage_log;
        private Button button_clr_log;
        private RichTextBox richTextBox1;
        private TabPage tabPage1;
        private TextProgressBar progressBar2;
        private GroupBox groupBox1;
        private Button BtnStartDumpFlash;
        private Label label112;
        private TextBox txtDumpFlashFolder;
        private Button BtnDumpFlashFolder;
        private TabPage tabPage2;
        private Label label5;
        /// <summary>
        /// Both progress bars are TextProgressBar instances set to CustomText display mode. The
        /// code writes status messages such as "Erasing ..." and "Done" into CustomText.
        /// </summary>
        private TextProgressBar progressBar1;
        private GroupBox groupBox3;
        private Label label_not_user;
        private Label label_file_name;
        private Label label_ai_ver;
        private Label label_fw_ver;
        private Label label7;
        private CheckBox checkBoxNotUpdateUserTable;
        /// <summary>
        /// Starts hidden. Its CheckedChanged handler and that of checkBoxNotUpdateUserTable both
        /// end in checkBoxNotUpdateUserTable_CheckedChanged_items.
        /// </summary>
        private CheckBox checkBoxUpdateAllFlash;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private Button BtnLoadFwFile;
        private TabControl main_tabControl;
        private Button BtnProgramming;
        private GroupBox groupBox2;
        private Label label11;
        private Button BtnEraseExrom;
    }
}
