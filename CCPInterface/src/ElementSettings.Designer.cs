using DG.Controls;

namespace CCPInterface
{
    partial class ElementSettings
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
            this.cmdCancel = new DGButton();
            this.cmdOK = new DGButton();
            this.txtAccountToken = new DGTextbox();
            this.txtAccountID = new DGTextbox();
            this.txtTransactionURL = new DGTextbox();
            this.lblAccountToken = new DGLabel();
            this.lblAccountID = new DGLabel();
            this.lblTransactionURL = new DGLabel();
            this.txtAcceptorID = new DGTextbox();
            this.lblAcceptorID = new DGLabel();
            this.txtServiceURL = new DGTextbox();
            this.lblServiceURL = new DGLabel();
            this.txtHostedPaymentsURL = new DGTextbox();
            this.lblHostedPaymentsURL = new DGLabel();
            this.txtTerminalID = new DGTextbox();
            this.lblTerminalID = new DGLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.AutoSize = true;
            this.cmdCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdCancel.Location = new System.Drawing.Point(355, 194);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(6, 15, 0, 0);
            this.cmdCancel.MaximumSize = new System.Drawing.Size(0, 24);
            this.cmdCancel.MinimumSize = new System.Drawing.Size(70, 24);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(70, 24);
            this.cmdCancel.TabIndex = 15;
            this.cmdCancel.Text = "[Cancel]";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.AutoSize = true;
            this.cmdOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cmdOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdOK.Location = new System.Drawing.Point(279, 194);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(6, 15, 0, 0);
            this.cmdOK.MaximumSize = new System.Drawing.Size(0, 24);
            this.cmdOK.MinimumSize = new System.Drawing.Size(70, 24);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(70, 24);
            this.cmdOK.TabIndex = 14;
            this.cmdOK.Text = "[OK]";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtAccountToken
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtAccountToken, 2);
            this.txtAccountToken.Location = new System.Drawing.Point(137, 110);
            this.txtAccountToken.Margin = new System.Windows.Forms.Padding(0);
            this.txtAccountToken.Name = "txtAccountToken";
            this.txtAccountToken.Size = new System.Drawing.Size(288, 21);
            this.txtAccountToken.TabIndex = 9;
            // 
            // txtAccountID
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtAccountID, 2);
            this.txtAccountID.Location = new System.Drawing.Point(137, 87);
            this.txtAccountID.Margin = new System.Windows.Forms.Padding(0);
            this.txtAccountID.Name = "txtAccountID";
            this.txtAccountID.Size = new System.Drawing.Size(288, 21);
            this.txtAccountID.TabIndex = 7;
            // 
            // txtTransactionURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtTransactionURL, 2);
            this.txtTransactionURL.Location = new System.Drawing.Point(137, 0);
            this.txtTransactionURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtTransactionURL.Name = "txtTransactionURL";
            this.txtTransactionURL.Size = new System.Drawing.Size(288, 21);
            this.txtTransactionURL.TabIndex = 1;
            // 
            // lblAccountToken
            // 
            this.lblAccountToken.AutoSize = true;
            this.lblAccountToken.Location = new System.Drawing.Point(0, 112);
            this.lblAccountToken.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblAccountToken.Name = "lblAccountToken";
            this.lblAccountToken.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblAccountToken.Required = true;
            this.lblAccountToken.ReserveSpace = true;
            this.lblAccountToken.Size = new System.Drawing.Size(100, 17);
            this.lblAccountToken.TabIndex = 8;
            this.lblAccountToken.Text = "[Account token:]";
            this.lblAccountToken.WordWrapWidth = 0;
            // 
            // lblAccountID
            // 
            this.lblAccountID.AutoSize = true;
            this.lblAccountID.Location = new System.Drawing.Point(0, 89);
            this.lblAccountID.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblAccountID.Name = "lblAccountID";
            this.lblAccountID.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblAccountID.Required = true;
            this.lblAccountID.ReserveSpace = true;
            this.lblAccountID.Size = new System.Drawing.Size(84, 17);
            this.lblAccountID.TabIndex = 6;
            this.lblAccountID.Text = "[Account ID:]";
            this.lblAccountID.WordWrapWidth = 0;
            // 
            // lblTransactionURL
            // 
            this.lblTransactionURL.AutoSize = true;
            this.lblTransactionURL.Location = new System.Drawing.Point(0, 2);
            this.lblTransactionURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblTransactionURL.Name = "lblTransactionURL";
            this.lblTransactionURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblTransactionURL.Required = true;
            this.lblTransactionURL.ReserveSpace = true;
            this.lblTransactionURL.Size = new System.Drawing.Size(109, 17);
            this.lblTransactionURL.TabIndex = 0;
            this.lblTransactionURL.Text = "[&Transaction URL:]";
            this.lblTransactionURL.WordWrapWidth = 0;
            // 
            // txtAcceptorID
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtAcceptorID, 2);
            this.txtAcceptorID.Location = new System.Drawing.Point(137, 133);
            this.txtAcceptorID.Margin = new System.Windows.Forms.Padding(0);
            this.txtAcceptorID.Name = "txtAcceptorID";
            this.txtAcceptorID.Size = new System.Drawing.Size(288, 21);
            this.txtAcceptorID.TabIndex = 11;
            // 
            // lblAcceptorID
            // 
            this.lblAcceptorID.AutoSize = true;
            this.lblAcceptorID.Location = new System.Drawing.Point(0, 135);
            this.lblAcceptorID.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblAcceptorID.Name = "lblAcceptorID";
            this.lblAcceptorID.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblAcceptorID.Required = true;
            this.lblAcceptorID.ReserveSpace = true;
            this.lblAcceptorID.Size = new System.Drawing.Size(88, 17);
            this.lblAcceptorID.TabIndex = 10;
            this.lblAcceptorID.Text = "[Acceptor ID:]";
            this.lblAcceptorID.WordWrapWidth = 0;
            // 
            // txtServiceURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtServiceURL, 2);
            this.txtServiceURL.Location = new System.Drawing.Point(137, 23);
            this.txtServiceURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtServiceURL.Name = "txtServiceURL";
            this.txtServiceURL.Size = new System.Drawing.Size(288, 21);
            this.txtServiceURL.TabIndex = 3;
            // 
            // lblServiceURL
            // 
            this.lblServiceURL.AutoSize = true;
            this.lblServiceURL.Location = new System.Drawing.Point(0, 25);
            this.lblServiceURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblServiceURL.Name = "lblServiceURL";
            this.lblServiceURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblServiceURL.Required = true;
            this.lblServiceURL.ReserveSpace = true;
            this.lblServiceURL.Size = new System.Drawing.Size(88, 17);
            this.lblServiceURL.TabIndex = 2;
            this.lblServiceURL.Text = "[&Service URL:]";
            this.lblServiceURL.WordWrapWidth = 0;
            // 
            // txtHostedPaymentsURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtHostedPaymentsURL, 2);
            this.txtHostedPaymentsURL.Location = new System.Drawing.Point(137, 46);
            this.txtHostedPaymentsURL.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.txtHostedPaymentsURL.Name = "txtHostedPaymentsURL";
            this.txtHostedPaymentsURL.Size = new System.Drawing.Size(288, 21);
            this.txtHostedPaymentsURL.TabIndex = 5;
            // 
            // lblHostedPaymentsURL
            // 
            this.lblHostedPaymentsURL.AutoSize = true;
            this.lblHostedPaymentsURL.Location = new System.Drawing.Point(0, 48);
            this.lblHostedPaymentsURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblHostedPaymentsURL.Name = "lblHostedPaymentsURL";
            this.lblHostedPaymentsURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblHostedPaymentsURL.Required = true;
            this.lblHostedPaymentsURL.ReserveSpace = true;
            this.lblHostedPaymentsURL.Size = new System.Drawing.Size(137, 17);
            this.lblHostedPaymentsURL.TabIndex = 4;
            this.lblHostedPaymentsURL.Text = "[&Hosted Payments URL:]";
            this.lblHostedPaymentsURL.WordWrapWidth = 0;
            // 
            // txtTerminalID
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtTerminalID, 2);
            this.txtTerminalID.Location = new System.Drawing.Point(137, 156);
            this.txtTerminalID.Margin = new System.Windows.Forms.Padding(0);
            this.txtTerminalID.Name = "txtTerminalID";
            this.txtTerminalID.Size = new System.Drawing.Size(288, 21);
            this.txtTerminalID.TabIndex = 13;
            // 
            // lblTerminalID
            // 
            this.lblTerminalID.AutoSize = true;
            this.lblTerminalID.Location = new System.Drawing.Point(0, 158);
            this.lblTerminalID.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblTerminalID.Name = "lblTerminalID";
            this.lblTerminalID.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblTerminalID.Required = true;
            this.lblTerminalID.ReserveSpace = true;
            this.lblTerminalID.Size = new System.Drawing.Size(85, 17);
            this.lblTerminalID.TabIndex = 12;
            this.lblTerminalID.Text = "[Terminal ID:]";
            this.lblTerminalID.WordWrapWidth = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.cmdCancel, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.txtTerminalID, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.cmdOK, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblTerminalID, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblTransactionURL, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtAcceptorID, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.txtHostedPaymentsURL, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblAcceptorID, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.txtTransactionURL, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtAccountToken, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblHostedPaymentsURL, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblAccountToken, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtAccountID, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblServiceURL, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtServiceURL, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblAccountID, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(13, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(425, 218);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ElementSettings
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(472, 278);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementSettings";
            this.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Element Settings";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
