namespace ERPManager
{
    partial class ERPMain
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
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
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.메뉴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.접속ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.프로그램종료ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelERP = new System.Windows.Forms.Panel();
            this.tbERPStatus = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnERPInsert = new System.Windows.Forms.Button();
            this.btnBackUp = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnJsonBackup = new System.Windows.Forms.Button();
            this.btnJsonAuto = new System.Windows.Forms.Button();
            this.panelNotice = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLb = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusDBCon = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelERP.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelNotice.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.메뉴ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(494, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 메뉴ToolStripMenuItem
            // 
            this.메뉴ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.접속ToolStripMenuItem,
            this.프로그램종료ToolStripMenuItem1});
            this.메뉴ToolStripMenuItem.Name = "메뉴ToolStripMenuItem";
            this.메뉴ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.메뉴ToolStripMenuItem.Text = "메뉴";
            // 
            // 접속ToolStripMenuItem
            // 
            this.접속ToolStripMenuItem.Name = "접속ToolStripMenuItem";
            this.접속ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.접속ToolStripMenuItem.Text = "접속";
            this.접속ToolStripMenuItem.Click += new System.EventHandler(this.접속ToolStripMenuItem_Click);
            // 
            // 프로그램종료ToolStripMenuItem1
            // 
            this.프로그램종료ToolStripMenuItem1.Name = "프로그램종료ToolStripMenuItem1";
            this.프로그램종료ToolStripMenuItem1.Size = new System.Drawing.Size(150, 22);
            this.프로그램종료ToolStripMenuItem1.Text = "프로그램 종료";
            this.프로그램종료ToolStripMenuItem1.Click += new System.EventHandler(this.프로그램종료ToolStripMenuItem1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelNotice);
            this.panelMain.Controls.Add(this.panelERP);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 24);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(494, 190);
            this.panelMain.TabIndex = 1;
            // 
            // panelERP
            // 
            this.panelERP.Controls.Add(this.tbERPStatus);
            this.panelERP.Controls.Add(this.panel3);
            this.panelERP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelERP.Location = new System.Drawing.Point(0, 0);
            this.panelERP.Name = "panelERP";
            this.panelERP.Size = new System.Drawing.Size(494, 190);
            this.panelERP.TabIndex = 0;
            // 
            // tbERPStatus
            // 
            this.tbERPStatus.BackColor = System.Drawing.Color.White;
            this.tbERPStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbERPStatus.Location = new System.Drawing.Point(0, 31);
            this.tbERPStatus.Multiline = true;
            this.tbERPStatus.Name = "tbERPStatus";
            this.tbERPStatus.ReadOnly = true;
            this.tbERPStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbERPStatus.Size = new System.Drawing.Size(494, 159);
            this.tbERPStatus.TabIndex = 24;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnERPInsert);
            this.panel3.Controls.Add(this.btnBackUp);
            this.panel3.Controls.Add(this.btnClear);
            this.panel3.Controls.Add(this.btnJsonBackup);
            this.panel3.Controls.Add(this.btnJsonAuto);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(494, 31);
            this.panel3.TabIndex = 23;
            // 
            // btnERPInsert
            // 
            this.btnERPInsert.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnERPInsert.Location = new System.Drawing.Point(131, 3);
            this.btnERPInsert.Name = "btnERPInsert";
            this.btnERPInsert.Size = new System.Drawing.Size(125, 24);
            this.btnERPInsert.TabIndex = 57;
            this.btnERPInsert.Text = "ERP연동정보 복구";
            this.btnERPInsert.UseVisualStyleBackColor = false;
            this.btnERPInsert.Click += new System.EventHandler(this.btnERPAuto_Click);
            // 
            // btnBackUp
            // 
            this.btnBackUp.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackUp.Location = new System.Drawing.Point(5, 3);
            this.btnBackUp.Name = "btnBackUp";
            this.btnBackUp.Size = new System.Drawing.Size(125, 24);
            this.btnBackUp.TabIndex = 56;
            this.btnBackUp.Text = "ERP연동정보 백업";
            this.btnBackUp.UseVisualStyleBackColor = false;
            this.btnBackUp.Click += new System.EventHandler(this.btnBackUp_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(426, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(65, 24);
            this.btnClear.TabIndex = 55;
            this.btnClear.Text = "초기화";
            this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnJsonBackup
            // 
            this.btnJsonBackup.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnJsonBackup.Location = new System.Drawing.Point(296, 3);
            this.btnJsonBackup.Name = "btnJsonBackup";
            this.btnJsonBackup.Size = new System.Drawing.Size(65, 24);
            this.btnJsonBackup.TabIndex = 54;
            this.btnJsonBackup.Text = "json백업";
            this.btnJsonBackup.UseVisualStyleBackColor = false;
            this.btnJsonBackup.Visible = false;
            this.btnJsonBackup.Click += new System.EventHandler(this.btnJSONBackup_Click);
            // 
            // btnJsonAuto
            // 
            this.btnJsonAuto.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnJsonAuto.Location = new System.Drawing.Point(361, 3);
            this.btnJsonAuto.Name = "btnJsonAuto";
            this.btnJsonAuto.Size = new System.Drawing.Size(65, 24);
            this.btnJsonAuto.TabIndex = 53;
            this.btnJsonAuto.Text = "json복구";
            this.btnJsonAuto.UseVisualStyleBackColor = false;
            this.btnJsonAuto.Visible = false;
            this.btnJsonAuto.Click += new System.EventHandler(this.btnJSONAuto_Click);
            // 
            // panelNotice
            // 
            this.panelNotice.Controls.Add(this.label10);
            this.panelNotice.Controls.Add(this.label9);
            this.panelNotice.Controls.Add(this.label8);
            this.panelNotice.Controls.Add(this.label2);
            this.panelNotice.Controls.Add(this.label1);
            this.panelNotice.Controls.Add(this.label7);
            this.panelNotice.Controls.Add(this.label6);
            this.panelNotice.Controls.Add(this.label5);
            this.panelNotice.Controls.Add(this.label4);
            this.panelNotice.Controls.Add(this.label3);
            this.panelNotice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelNotice.Location = new System.Drawing.Point(0, 0);
            this.panelNotice.Name = "panelNotice";
            this.panelNotice.Size = new System.Drawing.Size(494, 190);
            this.panelNotice.TabIndex = 24;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(13, 171);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(202, 12);
            this.label10.TabIndex = 11;
            this.label10.Text = "   GERP_MAP_RFC_PARAM_CODE";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(176, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(237, 12);
            this.label9.TabIndex = 10;
            this.label9.Text = ": BelbevexBank\\InsideBank\\ERPBackup";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(16, 51);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(413, 12);
            this.label8.TabIndex = 9;
            this.label8.Text = "- ERPConInfo_{생성날짜시간}.txt : ERP연동설정정보 ( SQL문 구분자 : | )";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(7, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "* 연동대상 Table";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(16, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "- log.txt : 프로그램 실행로그";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(13, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(405, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "   GCUSTSVC_AUTH_INFO, GSYS_ENV_CO, GERP_MAP_RFC_PARAM";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(13, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(469, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "   GERP_MAP_TABLE_CODE, GERP_MAP_SERVICE_EX, GSCHED_SERVICE_CFG";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(16, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(380, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "- GERP_DSN_INFO, GERP_MAP_TABLE, GERP_MAP_TABLE_DTL";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(7, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(170, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "* 백업시 백업파일 생성경로";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(7, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "* 생성파일";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLb,
            this.statusDBCon});
            this.statusStrip1.Location = new System.Drawing.Point(0, 214);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(494, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLb
            // 
            this.statusLb.Name = "statusLb";
            this.statusLb.Size = new System.Drawing.Size(82, 17);
            this.statusLb.Text = "준비중입니다.";
            // 
            // statusDBCon
            // 
            this.statusDBCon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusDBCon.Name = "statusDBCon";
            this.statusDBCon.Size = new System.Drawing.Size(143, 17);
            this.statusDBCon.Text = " - DB접속정보 : 연결안됨";
            // 
            // ERPMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 236);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(510, 275);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(510, 275);
            this.Name = "ERPMain";
            this.Text = "ERPMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ERPMain_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelERP.ResumeLayout(false);
            this.panelERP.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panelNotice.ResumeLayout(false);
            this.panelNotice.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 메뉴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 접속ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 프로그램종료ToolStripMenuItem1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelERP;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLb;
        private System.Windows.Forms.ToolStripStatusLabel statusDBCon;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnJsonAuto;
        private System.Windows.Forms.TextBox tbERPStatus;
        private System.Windows.Forms.Button btnJsonBackup;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Panel panelNotice;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnERPInsert;
        private System.Windows.Forms.Button btnBackUp;
        private System.Windows.Forms.Label label10;
    }
}
