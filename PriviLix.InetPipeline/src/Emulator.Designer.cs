namespace PriviLix.InetPipeline
{
    partial class Emulator
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._clientTextBox = new System.Windows.Forms.TextBox();
            this._serverTextBox = new System.Windows.Forms.TextBox();
            this._clearClientWindowButton = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._methodTreeView = new System.Windows.Forms.TreeView();
            this._parameterGridView = new System.Windows.Forms.DataGridView();
            this._invokeMethodButton = new System.Windows.Forms.Button();
            this._stopButton = new System.Windows.Forms.Button();
            this._startButton = new System.Windows.Forms.Button();
            this._clearServerWindowButton = new System.Windows.Forms.Button();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._parameterGridView)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _clientTextBox
            // 
            this._clientTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._clientTextBox.BackColor = System.Drawing.Color.Black;
            this._clientTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._clientTextBox.ForeColor = System.Drawing.Color.White;
            this._clientTextBox.Location = new System.Drawing.Point(0, 2);
            this._clientTextBox.Multiline = true;
            this._clientTextBox.Name = "_clientTextBox";
            this._clientTextBox.ReadOnly = true;
            this._clientTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._clientTextBox.Size = new System.Drawing.Size(587, 215);
            this._clientTextBox.TabIndex = 0;
            this._clientTextBox.WordWrap = false;
            // 
            // _serverTextBox
            // 
            this._serverTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._serverTextBox.BackColor = System.Drawing.Color.Black;
            this._serverTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._serverTextBox.ForeColor = System.Drawing.Color.White;
            this._serverTextBox.Location = new System.Drawing.Point(0, 0);
            this._serverTextBox.Multiline = true;
            this._serverTextBox.Name = "_serverTextBox";
            this._serverTextBox.ReadOnly = true;
            this._serverTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._serverTextBox.Size = new System.Drawing.Size(587, 199);
            this._serverTextBox.TabIndex = 0;
            this._serverTextBox.WordWrap = false;
            // 
            // _clearClientWindowButton
            // 
            this._clearClientWindowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._clearClientWindowButton.Location = new System.Drawing.Point(3, 223);
            this._clearClientWindowButton.Name = "_clearClientWindowButton";
            this._clearClientWindowButton.Size = new System.Drawing.Size(120, 27);
            this._clearClientWindowButton.TabIndex = 1;
            this._clearClientWindowButton.Text = "Clear Window";
            this._clearClientWindowButton.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this._methodTreeView);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this._parameterGridView);
            this.splitContainer2.Panel2.Controls.Add(this._invokeMethodButton);
            this.splitContainer2.Size = new System.Drawing.Size(333, 492);
            this.splitContainer2.SplitterDistance = 264;
            this.splitContainer2.TabIndex = 5;
            // 
            // _methodTreeView
            // 
            this._methodTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._methodTreeView.HideSelection = false;
            this._methodTreeView.Location = new System.Drawing.Point(0, 0);
            this._methodTreeView.Name = "_methodTreeView";
            this._methodTreeView.Size = new System.Drawing.Size(333, 264);
            this._methodTreeView.TabIndex = 0;
            // 
            // _parameterGridView
            // 
            this._parameterGridView.AllowUserToAddRows = false;
            this._parameterGridView.AllowUserToDeleteRows = false;
            this._parameterGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._parameterGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._parameterGridView.Location = new System.Drawing.Point(0, 3);
            this._parameterGridView.MultiSelect = false;
            this._parameterGridView.Name = "_parameterGridView";
            this._parameterGridView.Size = new System.Drawing.Size(333, 185);
            this._parameterGridView.TabIndex = 0;
            // 
            // _invokeMethodButton
            // 
            this._invokeMethodButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._invokeMethodButton.Location = new System.Drawing.Point(3, 194);
            this._invokeMethodButton.Name = "_invokeMethodButton";
            this._invokeMethodButton.Size = new System.Drawing.Size(167, 27);
            this._invokeMethodButton.TabIndex = 1;
            this._invokeMethodButton.Text = "Invoke Object Method";
            this._invokeMethodButton.UseVisualStyleBackColor = true;
            // 
            // _stopButton
            // 
            this._stopButton.Location = new System.Drawing.Point(138, 12);
            this._stopButton.Name = "_stopButton";
            this._stopButton.Size = new System.Drawing.Size(75, 27);
            this._stopButton.TabIndex = 1;
            this._stopButton.Text = "Stop";
            this._stopButton.UseVisualStyleBackColor = true;
            // 
            // _startButton
            // 
            this._startButton.Location = new System.Drawing.Point(12, 12);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(120, 27);
            this._startButton.TabIndex = 0;
            this._startButton.Text = "Start Services";
            this._startButton.UseVisualStyleBackColor = true;
            // 
            // _clearServerWindowButton
            // 
            this._clearServerWindowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._clearServerWindowButton.Location = new System.Drawing.Point(3, 205);
            this._clearServerWindowButton.Name = "_clearServerWindowButton";
            this._clearServerWindowButton.Size = new System.Drawing.Size(120, 27);
            this._clearServerWindowButton.TabIndex = 1;
            this._clearServerWindowButton.Text = "Clear Window";
            this._clearServerWindowButton.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this._clearServerWindowButton);
            this.splitContainer3.Panel1.Controls.Add(this._serverTextBox);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this._clientTextBox);
            this.splitContainer3.Panel2.Controls.Add(this._clearClientWindowButton);
            this.splitContainer3.Size = new System.Drawing.Size(587, 492);
            this.splitContainer3.SplitterDistance = 235;
            this.splitContainer3.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(12, 45);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(924, 492);
            this.splitContainer1.SplitterDistance = 587;
            this.splitContainer1.TabIndex = 8;
            // 
            // Emulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 549);
            this.Controls.Add(this._stopButton);
            this.Controls.Add(this._startButton);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Emulator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Emulator";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._parameterGridView)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox _clientTextBox;
        private System.Windows.Forms.TextBox _serverTextBox;
        private System.Windows.Forms.Button _clearClientWindowButton;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView _methodTreeView;
        private System.Windows.Forms.DataGridView _parameterGridView;
        private System.Windows.Forms.Button _invokeMethodButton;
        private System.Windows.Forms.Button _stopButton;
        private System.Windows.Forms.Button _startButton;
        private System.Windows.Forms.Button _clearServerWindowButton;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
