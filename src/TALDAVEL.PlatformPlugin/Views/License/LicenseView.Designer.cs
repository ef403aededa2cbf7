namespace TALDAVEL.PlatformPlugin.Views.License
{
    partial class LicenseView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseView));
            this.groupControl1 = new System.Windows.Forms.GroupBox();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.labelControl1 = new System.Windows.Forms.Label();
            this.BtnSeleLicFile = new System.Windows.Forms.Button();
            this.checkFile = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.checkdog = new System.Windows.Forms.RadioButton();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.txtFile);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.BtnSeleLicFile);
            this.groupControl1.Location = new System.Drawing.Point(11, 30);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(420, 54);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.TabStop = false;
            this.groupControl1.Text = "文件授权";
            // 
            // txtFile
            // 
            this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFile.Location = new System.Drawing.Point(70, 23);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(304, 21);
            this.txtFile.TabIndex = 1;
            this.txtFile.Text = "请选择授权文件……";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(20, 25);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(45, 12);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "授权文件:";
            // 
            // BtnSeleLicFile
            // 
            this.BtnSeleLicFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSeleLicFile.Location = new System.Drawing.Point(376, 22);
            this.BtnSeleLicFile.Name = "BtnSeleLicFile";
            this.BtnSeleLicFile.Size = new System.Drawing.Size(40, 22);
            this.BtnSeleLicFile.TabIndex = 4;
            this.BtnSeleLicFile.Text = "选择";
            this.BtnSeleLicFile.Click += new System.EventHandler(this.BtnSeleLicFile_Click);
            // 
            // checkFile
            // 
            this.checkFile.Checked = true;
            this.checkFile.Location = new System.Drawing.Point(11, 7);
            this.checkFile.Name = "checkFile";
            this.checkFile.Size = new System.Drawing.Size(76, 16);
            this.checkFile.TabIndex = 2;
            this.checkFile.TabStop = true;
            this.checkFile.Text = "文件授权";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(294, 140);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(64, 20);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "确定";
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(366, 140);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(64, 20);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "取消";
            // 
            // checkdog
            // 
            this.checkdog.Location = new System.Drawing.Point(103, 7);
            this.checkdog.Name = "checkdog";
            this.checkdog.Size = new System.Drawing.Size(64, 16);
            this.checkdog.TabIndex = 6;
            this.checkdog.Text = "加密狗";
            this.checkdog.Visible = false;
            // 
            // LicenseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 171);
            this.Controls.Add(this.checkdog);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.checkFile);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "授权管理";
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupControl1;
        private System.Windows.Forms.RadioButton checkFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Label labelControl1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.RadioButton checkdog;
        private System.Windows.Forms.Button BtnSeleLicFile;
    }
}
