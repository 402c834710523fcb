namespace CCPInterface
{
    partial class Msgbox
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
            this.cmdSucceed = new System.Windows.Forms.Button();
            this.cmdFail = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdSucceed
            // 
            this.cmdSucceed.BackColor = System.Drawing.Color.LightBlue;
            this.cmdSucceed.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSucceed.Location = new System.Drawing.Point(71, 139);
            this.cmdSucceed.Name = "cmdSucceed";
            this.cmdSucceed.Size = new System.Drawing.Size(122, 50);
            this.cmdSucceed.TabIndex = 1;
            this.cmdSucceed.Text = "&Succeed";
            this.cmdSucceed.UseVisualStyleBackColor = false;
            this.cmdSucceed.Click += new System.EventHandler(this.cmdSucceed_Click);
            // 
            // cmdFail
            // 
            this.cmdFail.BackColor = System.Drawing.Color.LightBlue;
            this.cmdFail.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdFail.Location = new System.Drawing.Point(216, 140);
            this.cmdFail.Name = "cmdFail";
            this.cmdFail.Size = new System.Drawing.Size(122, 50);
            this.cmdFail.TabIndex = 2;
            this.cmdFail.Text = "&Fail";
            this.cmdFail.UseVisualStyleBackColor = false;
            this.cmdFail.Click += new System.EventHandler(this.cmdFail_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = System.Drawing.Color.LightBlue;
            this.cmdOK.Location = new System.Drawing.Point(353, 166);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = false;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.PowderBlue;
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMessage.Location = new System.Drawing.Point(9, 50);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(420, 79);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "This where the message goes.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(23, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(396, 29);
            this.label1.TabIndex = 4;
            this.label1.Text = "You pretend to be the processor!";
            // 
            // Msgbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.ClientSize = new System.Drawing.Size(437, 197);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdFail);
            this.Controls.Add(this.cmdSucceed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Msgbox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DGVault";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdSucceed;
        private System.Windows.Forms.Button cmdFail;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label label1;
    }
}
