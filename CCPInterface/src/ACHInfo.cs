/*
 * Builds a modal bank-account dialog in code: a two-column table holds captioned boxes for the
 * account and routing numbers, a Checking/Savings pair and a row of OK and Cancel. The caller
 * reads txtAccountNumber, txtRoutingNumber and optChecking, which are internal so it can; Savings
 * is meant when optChecking is unchecked.
 */
using System;
using System.Windows.Forms;
using DG.Controls;

namespace CCPInterface
{
    /// <summary>
    /// Asks for a bank account: account number, routing number and checking or savings. The
    /// caller reads the fields after OK.
    /// </summary>
    public class ACHInfo : Form
    {
        internal DGTextbox txtAccountNumber;
        internal DGTextbox txtRoutingNumber;
        /// <summary>
        /// Both buttons have the table as parent, so checking one clears the other, and Checking
        /// starts checked.
        /// </summary>
        internal RadioButton optChecking;
        private RadioButton optSavings;

        public ACHInfo()
        {
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Padding = new Padding(9);
            // AddField adds caption and box with no cell given, so the table fills the next free
            // cells: the account number takes row 0 and the routing number row 1, leaving rows 2
            // to 4 for the controls placed below.
            this.txtAccountNumber = AddField(tableLayoutPanel1, "&Account number:");
            this.txtRoutingNumber = AddField(tableLayoutPanel1, "&Routing number:");
            this.optChecking = new RadioButton();
            this.optChecking.Text = "&Checking";
            this.optChecking.Checked = true;
            this.optSavings = new RadioButton();
            this.optSavings.Text = "&Savings";
            tableLayoutPanel1.Controls.Add(this.optChecking, 1, 2);
            tableLayoutPanel1.Controls.Add(this.optSavings, 1, 3);

            DGButton cmdOK = new DGButton();
            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            DGButton cmdCancel = new DGButton();
            cmdCancel.Text = "Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.AutoSize = true;
            // Right-to-left flow puts the first control added at the right, so Cancel sits right
            // of OK.
            pnlButtons.Controls.Add(cmdCancel);
            pnlButtons.Controls.Add(cmdOK);
            tableLayoutPanel1.Controls.Add(pnlButtons, 1, 4);

            // Enter clicks OK and Esc clicks Cancel; each button's DialogResult then closes the
            // modal dialog with that result.
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            this.ClientSize = new System.Drawing.Size(360, 170);
            this.Controls.Add(tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Bank account";
        }

        private static DGTextbox AddField(TableLayoutPanel tableLayoutPanel, string sCaption)
        {
            DGLabel lbl = new DGLabel();
            lbl.AutoSize = true;
            lbl.Anchor = AnchorStyles.Left;
            lbl.Text = sCaption;
            DGTextbox txt = new DGTextbox();
            txt.Width = 200;
            tableLayoutPanel.Controls.Add(lbl);
            tableLayoutPanel.Controls.Add(txt);
            return txt;
        }
    }
}
