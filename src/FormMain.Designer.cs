namespace SuperHot_MultiProfileManager
{
    partial class FormMain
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
            this.listProfilesReg = new System.Windows.Forms.ListBox();
            this.btnReg_ActivateSelected = new System.Windows.Forms.Button();
            this.btnReg_NewProfile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnVR_NewProfile = new System.Windows.Forms.Button();
            this.btnVR_ActivateSelected = new System.Windows.Forms.Button();
            this.listProfilesVR = new System.Windows.Forms.ListBox();
            this.lblReg_Active = new System.Windows.Forms.Label();
            this.lblVR_Active = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtReg_NewProfile = new System.Windows.Forms.TextBox();
            this.txtVR_NewProfile = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // listProfilesReg
            // 
            this.listProfilesReg.FormattingEnabled = true;
            this.listProfilesReg.Location = new System.Drawing.Point(12, 38);
            this.listProfilesReg.Name = "listProfilesReg";
            this.listProfilesReg.Size = new System.Drawing.Size(157, 160);
            this.listProfilesReg.TabIndex = 0;
            // 
            // btnReg_ActivateSelected
            // 
            this.btnReg_ActivateSelected.Location = new System.Drawing.Point(12, 204);
            this.btnReg_ActivateSelected.Name = "btnReg_ActivateSelected";
            this.btnReg_ActivateSelected.Size = new System.Drawing.Size(76, 49);
            this.btnReg_ActivateSelected.TabIndex = 1;
            this.btnReg_ActivateSelected.Text = "Activate Selected";
            this.btnReg_ActivateSelected.UseVisualStyleBackColor = true;
            this.btnReg_ActivateSelected.Click += new System.EventHandler(this.btnReg_ActivateSelected_Click);
            // 
            // btnReg_NewProfile
            // 
            this.btnReg_NewProfile.Location = new System.Drawing.Point(94, 230);
            this.btnReg_NewProfile.Name = "btnReg_NewProfile";
            this.btnReg_NewProfile.Size = new System.Drawing.Size(75, 23);
            this.btnReg_NewProfile.TabIndex = 2;
            this.btnReg_NewProfile.Text = "New Profile";
            this.btnReg_NewProfile.UseVisualStyleBackColor = true;
            this.btnReg_NewProfile.Click += new System.EventHandler(this.btnReg_NewProfile_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "SUPERHOT";
            // 
            // btnVR_NewProfile
            // 
            this.btnVR_NewProfile.Location = new System.Drawing.Point(261, 230);
            this.btnVR_NewProfile.Name = "btnVR_NewProfile";
            this.btnVR_NewProfile.Size = new System.Drawing.Size(75, 23);
            this.btnVR_NewProfile.TabIndex = 6;
            this.btnVR_NewProfile.Text = "New Profile";
            this.btnVR_NewProfile.UseVisualStyleBackColor = true;
            this.btnVR_NewProfile.Click += new System.EventHandler(this.btnVR_NewProfile_Click);
            // 
            // btnVR_ActivateSelected
            // 
            this.btnVR_ActivateSelected.Location = new System.Drawing.Point(179, 204);
            this.btnVR_ActivateSelected.Name = "btnVR_ActivateSelected";
            this.btnVR_ActivateSelected.Size = new System.Drawing.Size(76, 49);
            this.btnVR_ActivateSelected.TabIndex = 5;
            this.btnVR_ActivateSelected.Text = "Activate Selected";
            this.btnVR_ActivateSelected.UseVisualStyleBackColor = true;
            this.btnVR_ActivateSelected.Click += new System.EventHandler(this.btnVR_ActivateSelected_Click);
            // 
            // listProfilesVR
            // 
            this.listProfilesVR.FormattingEnabled = true;
            this.listProfilesVR.Location = new System.Drawing.Point(179, 38);
            this.listProfilesVR.Name = "listProfilesVR";
            this.listProfilesVR.Size = new System.Drawing.Size(157, 160);
            this.listProfilesVR.TabIndex = 4;
            // 
            // lblReg_Active
            // 
            this.lblReg_Active.AutoSize = true;
            this.lblReg_Active.Location = new System.Drawing.Point(12, 22);
            this.lblReg_Active.Name = "lblReg_Active";
            this.lblReg_Active.Size = new System.Drawing.Size(79, 13);
            this.lblReg_Active.TabIndex = 8;
            this.lblReg_Active.Text = "Active: <none>";
            // 
            // lblVR_Active
            // 
            this.lblVR_Active.AutoSize = true;
            this.lblVR_Active.Location = new System.Drawing.Point(176, 22);
            this.lblVR_Active.Name = "lblVR_Active";
            this.lblVR_Active.Size = new System.Drawing.Size(79, 13);
            this.lblVR_Active.TabIndex = 10;
            this.lblVR_Active.Text = "Active: <none>";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(176, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "SUPERHOT VR";
            // 
            // txtReg_NewProfile
            // 
            this.txtReg_NewProfile.Location = new System.Drawing.Point(94, 204);
            this.txtReg_NewProfile.Name = "txtReg_NewProfile";
            this.txtReg_NewProfile.Size = new System.Drawing.Size(75, 20);
            this.txtReg_NewProfile.TabIndex = 11;
            this.txtReg_NewProfile.Text = "New Profile Name";
            // 
            // txtVR_NewProfile
            // 
            this.txtVR_NewProfile.Location = new System.Drawing.Point(261, 204);
            this.txtVR_NewProfile.Name = "txtVR_NewProfile";
            this.txtVR_NewProfile.Size = new System.Drawing.Size(75, 20);
            this.txtVR_NewProfile.TabIndex = 12;
            this.txtVR_NewProfile.Text = "New Profile Name";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 262);
            this.Controls.Add(this.txtVR_NewProfile);
            this.Controls.Add(this.txtReg_NewProfile);
            this.Controls.Add(this.lblVR_Active);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblReg_Active);
            this.Controls.Add(this.btnVR_NewProfile);
            this.Controls.Add(this.btnVR_ActivateSelected);
            this.Controls.Add(this.listProfilesVR);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnReg_NewProfile);
            this.Controls.Add(this.btnReg_ActivateSelected);
            this.Controls.Add(this.listProfilesReg);
            this.Name = "FormMain";
            this.Text = "SUPERHOT Multi Profile Manager";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
