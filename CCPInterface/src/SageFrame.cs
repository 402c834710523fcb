/*
 * Shows a fixed-size window whose embedded browser posts a Sage request to the hosted page at the
 * caller's URL. A caller builds it with the card object, then calls one Init method.
 * InitForEnterCard builds a vault request that stores a new card under the GUID. The charge and
 * auth methods build a transaction request of type SALE or AUTHONLY through TransactionRequest.
 * Every Init path ends in Navigate, which form-encodes the request's XML and posts it. The Close
 * button or Escape dismisses the window with Cancel.
 */
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace CCPInterface
{
    /// <summary>
    /// Sage Exchange's hosted payment page, where the card is keyed in. The page is given the
    /// operation and a GUID; after the window closes, Sage queries the outcome by that GUID.
    /// </summary>
    internal class SageFrame : Form
    {
        private WebBrowser wbMain;
        /// <summary>
        /// Card data for the transactions; TransactionRequest reads its Amount, so it must be set
        /// before a charge or auth Init call.
        /// </summary>
        internal CCObject oCC;

        internal SageFrame(CCObject CC)
        {
            oCC = CC;
            this.wbMain = new WebBrowser();
            this.wbMain.Dock = DockStyle.Fill;
            Button cmdClose = new Button();
            cmdClose.Text = "&Close";
            cmdClose.Dock = DockStyle.Bottom;
            // Clicking this button closes the form with Cancel when it is shown as a dialog.
            cmdClose.DialogResult = DialogResult.Cancel;
            // The browser is added before the bottom-docked button, so the button's strip is laid
            // out first and the browser fills only the rest.
            this.Controls.Add(this.wbMain);
            this.Controls.Add(cmdClose);
            // Escape triggers the same button, so it gives the same Cancel result.
            this.CancelButton = cmdClose;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sage";
        }

        /// <summary>
        /// Stores a new card in the vault under sGuid.
        /// </summary>
        internal void InitForEnterCard(string sMerchantID, string sMerchantKey, string sURL, string sGuid)
        {
            Request_v1 request = new Request_v1();
            request.Application = new ApplicationType();
            request.VaultOperation = new VaultOperationType();
            request.VaultOperation.Merchant = new MerchantType(sMerchantID, sMerchantKey);
            request.VaultOperation.VaultStorage = new VaultStorageType();
            request.VaultOperation.VaultStorage.GUID = sGuid;
            request.VaultOperation.VaultStorage.Service = VaultServiceType.CREATE;
            Navigate(sURL, request);
        }

        /// <summary>
        /// Same flow as the auth call below, except that the operation sent is SALE.
        /// </summary>
        internal void InitForChargeCard(string sMerchantID, string sMerchantKey, string sURL, string sGuid)
        {
            Navigate(sURL, TransactionRequest(sMerchantID, sMerchantKey, sGuid, "SALE"));
        }

        internal void InitForAuthCard(string sMerchantID, string sMerchantKey, string sURL, string sGuid)
        {
            Navigate(sURL, TransactionRequest(sMerchantID, sMerchantKey, sGuid, "AUTHONLY"));
        }

        /// <summary>
        /// Builds a transaction rather than a vault operation. The GUID goes in as the
        /// TransactionID, so the outcome can later be looked up under the same value that was
        /// passed in.
        /// </summary>
        private Request_v1 TransactionRequest(string sMerchantID, string sMerchantKey, string sGuid, string sOperation)
        {
            Request_v1 request = new Request_v1();
            request.Application = new ApplicationType();
            request.Transaction = new TransactionRequestType();
            request.Transaction.Merchant = new MerchantType(sMerchantID, sMerchantKey);
            request.Transaction.TransactionID = sGuid;
            request.Transaction.Operation = sOperation;
            // The amount is sent with exactly two decimals; an Amount of 12.5 is sent as "12.50".
            request.Transaction.Amount = oCC.Amount.ToString("0.00");
            return request;
        }

        /// <summary>
        /// Opens the page with the request posted as its "request" form field.
        /// </summary>
        private void Navigate(string sURL, Request_v1 request)
        {
            // The XML is URL-encoded before it becomes the value of the single "request" field, so
            // its angle brackets and ampersands don't break the form body.
            byte[] postData = Encoding.UTF8.GetBytes("request=" + HttpUtility.UrlEncode(request.ToXml()));
            // Passing post data makes the browser send a POST rather than a GET; the header string
            // must end in CRLF to be taken as a complete header line.
            this.wbMain.Navigate(sURL, "", postData, "Content-Type: application/x-www-form-urlencoded\r\n");
        }
    }
}
