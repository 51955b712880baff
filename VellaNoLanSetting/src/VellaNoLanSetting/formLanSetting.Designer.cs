namespace VellaNoLanSetting
{
    partial class formLanSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formLanSetting));
            this.listView_PrpLanInfo = new System.Windows.Forms.ListView();
            this.groupBox_LanInfo = new System.Windows.Forms.GroupBox();
            this.textBox_newName = new System.Windows.Forms.TextBox();
            this.label_setNewName = new System.Windows.Forms.Label();
            this.button_apply = new System.Windows.Forms.Button();
            this.groupBox_LanInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_PrpLanInfo
            // 
            this.listView_PrpLanInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.listView_PrpLanInfo.Location = new System.Drawing.Point(6, 21);
            this.listView_PrpLanInfo.MultiSelect = false;
            this.listView_PrpLanInfo.Name = "listView_PrpLanInfo";
            this.listView_PrpLanInfo.Size = new System.Drawing.Size(577, 90);
            this.listView_PrpLanInfo.TabIndex = 0;
            this.listView_PrpLanInfo.UseCompatibleStateImageBehavior = false;
            this.listView_PrpLanInfo.SelectedIndexChanged += new System.EventHandler(this.listView_PrpLanInfo_SelectedIndexChanged);
            // 
            // groupBox_LanInfo
            // 
            this.groupBox_LanInfo.Controls.Add(this.textBox_newName);
            this.groupBox_LanInfo.Controls.Add(this.label_setNewName);
            this.groupBox_LanInfo.Controls.Add(this.listView_PrpLanInfo);
            this.groupBox_LanInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupBox_LanInfo.Location = new System.Drawing.Point(12, 12);
            this.groupBox_LanInfo.Name = "groupBox_LanInfo";
            this.groupBox_LanInfo.Size = new System.Drawing.Size(589, 162);
            this.groupBox_LanInfo.TabIndex = 1;
            this.groupBox_LanInfo.TabStop = false;
            this.groupBox_LanInfo.Text = "PRP Ethernet Connection Settings";
            // 
            // textBox_newName
            // 
            this.textBox_newName.Location = new System.Drawing.Point(194, 122);
            this.textBox_newName.Name = "textBox_newName";
            this.textBox_newName.Size = new System.Drawing.Size(150, 21);
            this.textBox_newName.TabIndex = 2;
            this.textBox_newName.TextChanged += new System.EventHandler(this.textBox_newName_TextChanged);
            // 
            // label_setNewName
            // 
            this.label_setNewName.AutoSize = true;
            this.label_setNewName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_setNewName.Location = new System.Drawing.Point(6, 125);
            this.label_setNewName.Name = "label_setNewName";
            this.label_setNewName.Size = new System.Drawing.Size(183, 15);
            this.label_setNewName.TabIndex = 1;
            this.label_setNewName.Text = "New Ethernet Connection Name";
            // 
            // button_apply
            // 
            this.button_apply.Location = new System.Drawing.Point(240, 190);
            this.button_apply.Name = "button_apply";
            this.button_apply.Size = new System.Drawing.Size(150, 30);
            this.button_apply.TabIndex = 2;
            this.button_apply.Text = "Apply";
            this.button_apply.UseVisualStyleBackColor = true;
            this.button_apply.Click += new System.EventHandler(this.button_apply_Click);
            // 
            // formLanSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 241);
            this.Controls.Add(this.button_apply);
            this.Controls.Add(this.groupBox_LanInfo);
            this.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "formLanSetting";
            this.Text = "Selmeria PPRHSR Ethernet Information";
            this.Load += new System.EventHandler(this.formLanSetting_Load);
            this.groupBox_LanInfo.ResumeLayout(false);
            this.groupBox_LanInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listView_PrpLanInfo;
        private System.Windows.Forms.GroupBox groupBox_LanInfo;
        private System.Windows.Forms.Button button_apply;
        private System.Windows.Forms.TextBox textBox_newName;
        private System.Windows.Forms.Label label_setNewName;
    }
}
