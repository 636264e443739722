namespace TapasApp.UserForms
{
    partial class SignalsControl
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
            this.components = new System.ComponentModel.Container();
            this.lblRteFile = new System.Windows.Forms.Label();
            this.txtRteFile = new System.Windows.Forms.TextBox();
            this.btnRteFile = new System.Windows.Forms.Button();
            this.lblMapFile = new System.Windows.Forms.Label();
            this.txtMapFile = new System.Windows.Forms.TextBox();
            this.btnMapFile = new System.Windows.Forms.Button();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.txtLogFile = new System.Windows.Forms.TextBox();
            this.btnLogFile = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.treeSignals = new System.Windows.Forms.TreeView();
            this.btnRead = new System.Windows.Forms.Button();
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnWrite = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.heartBeatTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblRteFile
            // 
            this.lblRteFile.AutoSize = true;
            this.lblRteFile.Location = new System.Drawing.Point(8, 15);
            this.lblRteFile.Name = "lblRteFile";
            this.lblRteFile.Size = new System.Drawing.Size(80, 17);
            this.lblRteFile.TabIndex = 0;
            this.lblRteFile.Text = "RTE header";
            // 
            // txtRteFile
            // 
            this.txtRteFile.Location = new System.Drawing.Point(100, 12);
            this.txtRteFile.Name = "txtRteFile";
            this.txtRteFile.Size = new System.Drawing.Size(452, 22);
            this.txtRteFile.TabIndex = 1;
            // 
            // btnRteFile
            // 
            this.btnRteFile.Location = new System.Drawing.Point(558, 9);
            this.btnRteFile.Name = "btnRteFile";
            this.btnRteFile.Size = new System.Drawing.Size(80, 28);
            this.btnRteFile.TabIndex = 2;
            this.btnRteFile.Text = "Browse...";
            this.btnRteFile.UseVisualStyleBackColor = true;
            this.btnRteFile.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblMapFile
            // 
            this.lblMapFile.AutoSize = true;
            this.lblMapFile.Location = new System.Drawing.Point(8, 47);
            this.lblMapFile.Name = "lblMapFile";
            this.lblMapFile.Size = new System.Drawing.Size(80, 17);
            this.lblMapFile.TabIndex = 3;
            this.lblMapFile.Text = "Map file";
            // 
            // txtMapFile
            // 
            this.txtMapFile.Location = new System.Drawing.Point(100, 44);
            this.txtMapFile.Name = "txtMapFile";
            this.txtMapFile.Size = new System.Drawing.Size(452, 22);
            this.txtMapFile.TabIndex = 4;
            // 
            // btnMapFile
            // 
            this.btnMapFile.Location = new System.Drawing.Point(558, 41);
            this.btnMapFile.Name = "btnMapFile";
            this.btnMapFile.Size = new System.Drawing.Size(80, 28);
            this.btnMapFile.TabIndex = 5;
            this.btnMapFile.Text = "Browse...";
            this.btnMapFile.UseVisualStyleBackColor = true;
            this.btnMapFile.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblLogFile
            // 
            this.lblLogFile.AutoSize = true;
            this.lblLogFile.Location = new System.Drawing.Point(8, 79);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.Size = new System.Drawing.Size(80, 17);
            this.lblLogFile.TabIndex = 6;
            this.lblLogFile.Text = "Log file";
            // 
            // txtLogFile
            // 
            this.txtLogFile.Location = new System.Drawing.Point(100, 76);
            this.txtLogFile.Name = "txtLogFile";
            this.txtLogFile.Size = new System.Drawing.Size(452, 22);
            this.txtLogFile.TabIndex = 7;
            // 
            // btnLogFile
            // 
            this.btnLogFile.Location = new System.Drawing.Point(558, 73);
            this.btnLogFile.Name = "btnLogFile";
            this.btnLogFile.Size = new System.Drawing.Size(80, 28);
            this.btnLogFile.TabIndex = 8;
            this.btnLogFile.Text = "Browse...";
            this.btnLogFile.UseVisualStyleBackColor = true;
            this.btnLogFile.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(100, 108);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(160, 28);
            this.btnLoad.TabIndex = 9;
            this.btnLoad.Text = "Load signals";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // treeSignals
            // 
            this.treeSignals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.treeSignals.CheckBoxes = true;
            this.treeSignals.HideSelection = false;
            this.treeSignals.Location = new System.Drawing.Point(8, 144);
            this.treeSignals.Name = "treeSignals";
            this.treeSignals.Size = new System.Drawing.Size(630, 380);
            this.treeSignals.TabIndex = 10;
            // 
            // btnRead
            // 
            this.btnRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRead.Location = new System.Drawing.Point(8, 532);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(160, 28);
            this.btnRead.TabIndex = 11;
            this.btnRead.Text = "Read checked signals";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // lblValue
            // 
            this.lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(250, 538);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(44, 17);
            this.lblValue.TabIndex = 12;
            this.lblValue.Text = "Value";
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtValue.Location = new System.Drawing.Point(300, 535);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(120, 22);
            this.txtValue.TabIndex = 13;
            // 
            // btnWrite
            // 
            this.btnWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWrite.Location = new System.Drawing.Point(428, 532);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(210, 28);
            this.btnWrite.TabIndex = 14;
            this.btnWrite.Text = "Write to selected signal";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // heartBeatTimer
            // 
            this.heartBeatTimer.Enabled = true;
            this.heartBeatTimer.Tick += new System.EventHandler(this.heartBeatTimer_Tick);
            // 
            // SignalsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.treeSignals);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnLogFile);
            this.Controls.Add(this.txtLogFile);
            this.Controls.Add(this.lblLogFile);
            this.Controls.Add(this.btnMapFile);
            this.Controls.Add(this.txtMapFile);
            this.Controls.Add(this.lblMapFile);
            this.Controls.Add(this.btnRteFile);
            this.Controls.Add(this.txtRteFile);
            this.Controls.Add(this.lblRteFile);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SignalsControl";
            this.Size = new System.Drawing.Size(650, 570);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblRteFile;
        private System.Windows.Forms.TextBox txtRteFile;
        private System.Windows.Forms.Button btnRteFile;
        private System.Windows.Forms.Label lblMapFile;
        private System.Windows.Forms.TextBox txtMapFile;
        private System.Windows.Forms.Button btnMapFile;
        private System.Windows.Forms.Label lblLogFile;
        private System.Windows.Forms.TextBox txtLogFile;
        private System.Windows.Forms.Button btnLogFile;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.TreeView treeSignals;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Timer heartBeatTimer;
    }
}
