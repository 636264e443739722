namespace TapasApp.UserForms
{
    partial class ConnectionStatusControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnConnect = new DevExpress.XtraEditors.SimpleButton();
            this.btnExtendedSession = new DevExpress.XtraEditors.SimpleButton();
            this.btnProgrammingMode = new DevExpress.XtraEditors.SimpleButton();
            this.btnNormalSession = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.ddlBaudrate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.btnDisconnect = new DevExpress.XtraEditors.SimpleButton();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.chkPeriodicTester = new System.Windows.Forms.CheckBox();
            this.chkSupress = new System.Windows.Forms.CheckBox();
            this.BaseId = new DevExpress.XtraEditors.LabelControl();
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ddlBaudrate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(4, 156);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(281, 28);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect CAN";
            this.btnConnect.Visible = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnExtendedSession
            // 
            this.btnExtendedSession.Location = new System.Drawing.Point(4, 332);
            this.btnExtendedSession.Margin = new System.Windows.Forms.Padding(4);
            this.btnExtendedSession.Name = "btnExtendedSession";
            this.btnExtendedSession.Size = new System.Drawing.Size(281, 28);
            this.btnExtendedSession.TabIndex = 3;
            this.btnExtendedSession.Text = "Enable Extended Session";
            this.btnExtendedSession.Visible = false;
            this.btnExtendedSession.Click += new System.EventHandler(this.btnExtendedSession_Click);
            // 
            // btnProgrammingMode
            // 
            this.btnProgrammingMode.Location = new System.Drawing.Point(4, 296);
            this.btnProgrammingMode.Margin = new System.Windows.Forms.Padding(4);
            this.btnProgrammingMode.Name = "btnProgrammingMode";
            this.btnProgrammingMode.Size = new System.Drawing.Size(281, 28);
            this.btnProgrammingMode.TabIndex = 4;
            this.btnProgrammingMode.Text = "Enable Programming Session";
            this.btnProgrammingMode.Visible = false;
            this.btnProgrammingMode.Click += new System.EventHandler(this.btnProgrammingMode_Click);
            // 
            // btnNormalSession
            // 
            this.btnNormalSession.Location = new System.Drawing.Point(4, 368);
            this.btnNormalSession.Margin = new System.Windows.Forms.Padding(4);
            this.btnNormalSession.Name = "btnNormalSession";
            this.btnNormalSession.Size = new System.Drawing.Size(281, 28);
            this.btnNormalSession.TabIndex = 5;
            this.btnNormalSession.Text = "Normal Session";
            this.btnNormalSession.Visible = false;
            this.btnNormalSession.Click += new System.EventHandler(this.btnNormalSession_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 73);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(51, 16);
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Baudrate";
            // 
            // ddlBaudrate
            // 
            this.ddlBaudrate.Location = new System.Drawing.Point(107, 70);
            this.ddlBaudrate.Margin = new System.Windows.Forms.Padding(4);
            this.ddlBaudrate.Name = "ddlBaudrate";
            this.ddlBaudrate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlBaudrate.Properties.Items.AddRange(new object[] {
            "250 kBit/sec",
            "500 kBit/sec"});
            this.ddlBaudrate.Size = new System.Drawing.Size(176, 22);
            this.ddlBaudrate.TabIndex = 10;
            this.ddlBaudrate.SelectedIndexChanged += new System.EventHandler(this.ddlBaudrate_SelectedIndexChanged);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Location = new System.Drawing.Point(4, 192);
            this.btnDisconnect.Margin = new System.Windows.Forms.Padding(4);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(281, 28);
            this.btnDisconnect.TabIndex = 15;
            this.btnDisconnect.Text = "Disconnect CAN";
            this.btnDisconnect.Visible = false;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(2, 260);
            this.btnReset.Margin = new System.Windows.Forms.Padding(4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(281, 28);
            this.btnReset.TabIndex = 16;
            this.btnReset.Text = "Reset ECU";
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // chkPeriodicTester
            // 
            this.chkPeriodicTester.AutoSize = true;
            this.chkPeriodicTester.Location = new System.Drawing.Point(4, 422);
            this.chkPeriodicTester.Margin = new System.Windows.Forms.Padding(4);
            this.chkPeriodicTester.Name = "chkPeriodicTester";
            this.chkPeriodicTester.Size = new System.Drawing.Size(237, 21);
            this.chkPeriodicTester.TabIndex = 17;
            this.chkPeriodicTester.Text = "Activate Periodic Tester Present ";
            this.chkPeriodicTester.UseVisualStyleBackColor = true;
            this.chkPeriodicTester.Visible = false;
            this.chkPeriodicTester.CheckedChanged += new System.EventHandler(this.chkPeriodicTester_CheckedChanged);
            // 
            // chkSupress
            // 
            this.chkSupress.AutoSize = true;
            this.chkSupress.Location = new System.Drawing.Point(4, 451);
            this.chkSupress.Margin = new System.Windows.Forms.Padding(4);
            this.chkSupress.Name = "chkSupress";
            this.chkSupress.Size = new System.Drawing.Size(156, 21);
            this.chkSupress.TabIndex = 18;
            this.chkSupress.Text = "Suppress Feedback";
            this.chkSupress.UseVisualStyleBackColor = true;
            this.chkSupress.Visible = false;
            // 
            // BaseId
            // 
            this.BaseId.Location = new System.Drawing.Point(11, 114);
            this.BaseId.Margin = new System.Windows.Forms.Padding(4);
            this.BaseId.Name = "BaseId";
            this.BaseId.Size = new System.Drawing.Size(43, 16);
            this.BaseId.TabIndex = 19;
            this.BaseId.Text = "Base ID";
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.Location = new System.Drawing.Point(107, 108);
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.Size = new System.Drawing.Size(178, 22);
            this.maskedTextBox1.TabIndex = 21;
            this.maskedTextBox1.Text = "0x300";
            // 
            // ConnectionStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.maskedTextBox1);
            this.Controls.Add(this.BaseId);
            this.Controls.Add(this.chkSupress);
            this.Controls.Add(this.chkPeriodicTester);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnDisconnect);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.ddlBaudrate);
            this.Controls.Add(this.btnExtendedSession);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.btnProgrammingMode);
            this.Controls.Add(this.btnNormalSession);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ConnectionStatusControl";
            this.Size = new System.Drawing.Size(844, 774);
            ((System.ComponentModel.ISupportInitialize)(this.ddlBaudrate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnConnect;
        private DevExpress.XtraEditors.SimpleButton btnExtendedSession;
        private DevExpress.XtraEditors.SimpleButton btnProgrammingMode;
        private DevExpress.XtraEditors.SimpleButton btnNormalSession;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit ddlBaudrate;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraEditors.SimpleButton btnDisconnect;
        private DevExpress.XtraEditors.SimpleButton btnReset;
        private System.Windows.Forms.CheckBox chkPeriodicTester;
        private System.Windows.Forms.CheckBox chkSupress;
        private DevExpress.XtraEditors.LabelControl BaseId;
        private System.Windows.Forms.MaskedTextBox maskedTextBox1;
    }
}
