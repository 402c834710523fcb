/*
 * Edits the three ProtectPay account values in a modal dialog, prefilled from the constructor. OK
 * closes with DialogResult.OK only when every field has text. Otherwise RequiredCheck names the
 * empty fields in one message and focuses the first of them. The caller reads the values back
 * through the internal text boxes after an OK result. Each text box's Tag holds the field name
 * used in that message.
 */
using System;
using System.Windows.Forms;
using DG.Controls;

namespace CCPInterface
{
    /// <summary>
    /// ProtectPay account settings: the service URL, the authentication token and the biller ID,
    /// all three required.
    /// </summary>
    public class ProPaySettings : Form
    {
        /// <summary>
        /// Owner window of the required-fields message box.
        /// </summary>
        private IWin32Window _frmParent = null;

        internal DGTextbox txtURL;
        internal DGTextbox txtAuthToken;
        internal DGTextbox txtBillerID;
        private DGButton cmdOK;
        private DGButton cmdCancel;

        internal ProPaySettings(string sURL, string sAuthToken, string sBillerID, IWin32Window frmParent)
        {
            InitializeComponent();
            this.txtURL.Text = sURL;
            this.txtAuthToken.Text = sAuthToken;
            this.txtBillerID.Text = sBillerID;
            _frmParent = frmParent;
        }

        /// <summary>
        /// Esc reaches this handler too, through CancelButton, because the button itself carries no
        /// DialogResult.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open while a required field is empty.
            if (RequiredCheck()) return;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns true if any field is empty, after listing the empty ones in one message and
        /// focusing the first of them.
        /// </summary>
        private bool RequiredCheck()
        {
            string sRequiredMessage = "The following fields are required:\r\n\r\n";
            Control ctlFocusField = null;
            foreach (Control ctl in new Control[] { txtURL, txtAuthToken, txtBillerID })
            {
                // Only exactly empty text counts, so a field holding spaces passes.
                if (ctl.Text == "")
                {
                    // With URL and Biller ID empty, the message lists " - URL" and " - Biller ID",
                    // and focus goes to URL, the first in loop order.
                    sRequiredMessage += " - " + ctl.Tag + "\r\n";
                    if (ctlFocusField == null) ctlFocusField = ctl;
                }
            }

            if (ctlFocusField != null)
            {
                MessageBox.Show(_frmParent, sRequiredMessage, "Attention required",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ctlFocusField.Focus();
            }

            return ctlFocusField != null;
        }

        private void InitializeComponent()
        {
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Padding = new Padding(9);
            this.txtURL = AddField(tableLayoutPanel1, "&URL:", "URL");
            this.txtAuthToken = AddField(tableLayoutPanel1, "&Authentication token:", "Authentication token");
            this.txtBillerID = AddField(tableLayoutPanel1, "&Biller ID:", "Biller ID");

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.AutoSize = true;
            pnlButtons.Anchor = AnchorStyles.Right;
            this.cmdCancel = new DGButton();
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.cmdOK = new DGButton();
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            pnlButtons.Controls.Add(this.cmdCancel);
            pnlButtons.Controls.Add(this.cmdOK);
            tableLayoutPanel1.Controls.Add(pnlButtons, 1, 3);

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 140);
            this.Controls.Add(tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProPaySettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ProtectPay account settings";
        }

        /// <summary>
        /// Adds a required caption and its text box as the next row; sName names the field in the
        /// required-fields message.
        /// </summary>
        private static DGTextbox AddField(TableLayoutPanel tableLayoutPanel, string sCaption, string sName)
        {
            DGLabel lbl = new DGLabel();
            lbl.AutoSize = true;
            lbl.Anchor = AnchorStyles.Left;
            lbl.Text = sCaption;
            lbl.Required = true;
            DGTextbox txt = new DGTextbox();
            txt.Width = 300;
            // RequiredCheck prints this Tag when the box is empty.
            txt.Tag = sName;
            tableLayoutPanel.Controls.Add(lbl);
            tableLayoutPanel.Controls.Add(txt);
            return txt;
        }
    }
}
