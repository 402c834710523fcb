/*
 * Collects a card number and an MMYY expiry in a modal dialog and stores the card with ProtectPay
 * through two service calls. The first call creates a payer named from the customer and account
 * names, and the second adds the card as that payer's payment method. The caller fills oCC, sets
 * sURL and calls InitForEnterCard before showing the form, because cmdOK_Click uses all three. On
 * success the pair of IDs, a masked number and the expiry are written to oCC and the form closes
 * with OK. Any exception leaves the form open and shows a message.
 */
using System;
using System.Windows.Forms;
using DG.Controls;

namespace CCPInterface
{
    /// <summary>
    /// Takes a card number and expiry and stores the card with ProtectPay (the service at the
    /// company's ProtectPay URL) under a new payer, as "PayerAccountID;PaymentMethodID" in
    /// PaymentAccountID. Closes with OK once the card is stored.
    /// </summary>
    internal class ProPayFrame : Form
    {
        /// <summary>
        /// Shared with the caller: read for the names, and written with each call's result code and
        /// message and, on success, the stored card details.
        /// </summary>
        internal CCObject oCC;
        /// <summary>
        /// Service address, set by the caller rather than by this form and given to a new proxy on
        /// each OK.
        /// </summary>
        internal string sURL;
        /// <summary>
        /// Credentials sent with both service calls; null until InitForEnterCard runs.
        /// </summary>
        private ProPayAPI.ID _id;
        private DGTextbox txtCardNumber;
        private DGTextbox txtExpDate;

        internal ProPayFrame(CCObject CC)
        {
            oCC = CC;
            // Cells fill left to right, two per row, so the two fields take rows 0 and 1 and the
            // buttons go in column 1 of row 2.
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Padding = new Padding(9);
            this.txtCardNumber = AddField(tableLayoutPanel1, "&Card number:");
            this.txtExpDate = AddField(tableLayoutPanel1, "&Expiration (MMYY):");
            DGButton cmdOK = new DGButton();
            cmdOK.Text = "OK";
            cmdOK.Click += new EventHandler(this.cmdOK_Click);
            DGButton cmdCancel = new DGButton();
            cmdCancel.Text = "Cancel";
            // A button's DialogResult closes a modal form without a handler; OK has none, so it
            // closes only when cmdOK_Click sets DialogResult.
            cmdCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            // Right to left, so Cancel, added first, sits rightmost with OK to its left.
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.AutoSize = true;
            pnlButtons.Controls.Add(cmdCancel);
            pnlButtons.Controls.Add(cmdOK);
            tableLayoutPanel1.Controls.Add(pnlButtons, 1, 2);
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.Controls.Add(tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ProtectPay";
        }

        /// <summary>
        /// Builds a fresh ID on each call, replacing any earlier one.
        /// </summary>
        internal void InitForEnterCard(string sAuthToken, string sBillerID)
        {
            _id = new ProPayAPI.ID();
            _id.AuthenticationToken = sAuthToken;
            _id.BillerAccountId = sBillerID;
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

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // MMYY text "0827" gives year 2000 + 27 = 2027, month 8, day 1; text shorter than
                // four characters or with non-digits throws, and the catch reports it.
                DateTime dtExp = new DateTime(2000 + Convert.ToInt32(txtExpDate.Text.Substring(2, 2)), Convert.ToInt32(txtExpDate.Text.Substring(0, 2)), 1);
                ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
                spsClient.Url = sURL;
                ProPayAPI.PayerData payer = new ProPayAPI.PayerData();
                // Customer "A" and account name "B" give the payer name "A-B".
                payer.Name = oCC.CustomerName + "-" + oCC.NameOnAccount;
                ProPayAPI.CreateAccountInformationResult resPayer = spsClient.CreatePayerWithData(_id, payer);
                // SetResults records the code and message on oCC; a nonzero code throws with
                // oCC.ProcessingResults as the message, so no card is sent.
                oCC.SetResults(Convert.ToInt32(resPayer.RequestResult.ResultCode), resPayer.RequestResult.ResultMessage);
                if (oCC.ResultCode != 0) throw new ApplicationException(oCC.ProcessingResults);

                ProPayAPI.PaymentMethodAdd pm = new ProPayAPI.PaymentMethodAdd();
                // The card is tied to the payer through the ExternalAccountID returned by the
                // first call.
                pm.PayerAccountId = resPayer.ExternalAccountID;
                pm.AccountNumber = txtCardNumber.Text;
                // The expiry goes to the service as typed, while the parsed dtExp is what oCC
                // keeps.
                pm.ExpirationDate = txtExpDate.Text;
                pm.AccountName = oCC.NameOnAccount;
                ProPayAPI.CreatePaymentMethodResult resPayment = spsClient.CreatePaymentMethod(_id, pm);
                oCC.SetResults(Convert.ToInt32(resPayment.RequestResult.ResultCode), resPayment.RequestResult.ResultMessage);
                if (oCC.ResultCode != 0) throw new ApplicationException(oCC.ProcessingResults);

                // Payer ID "123" and method ID "456" are stored as "123;456".
                oCC.PaymentAccountID = resPayer.ExternalAccountID + ";" + resPayment.PaymentMethodId;
                string sCard = txtCardNumber.Text;
                // "4111111111111111" becomes twelve X's followed by "1111"; Math.Max keeps a
                // number shorter than four digits whole instead of throwing.
                oCC.MaskedCardNumber = "XXXXXXXXXXXX" + sCard.Substring(Math.Max(0, sCard.Length - 4));
                oCC.ExpDate = dtExp;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // The form stays open for another try, and oCC keeps the result of the last call
                // made.
                MessageBox.Show(this, "Could not store the card with ProtectPay.\r\n" + ex.Message, "ProtectPay");
            }
        }
    }
}
