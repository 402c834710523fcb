/*
 * A modal dialog for editing Sage account settings. The constructor fills ten text boxes: six
 * URLs, merchant ID, merchant key, originator ID and EIN. When OK is pressed, it checks that eight
 * of them are not empty, and closes with DialogResult.OK only if they all pass. The controls must
 * be created before anything touches them. So the order is InitializeComponent, then Localize,
 * then the constructor's text assignments. The text boxes are internal, so code elsewhere in the
 * assembly can read their edited Text once the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DG.Controls;

namespace CCPInterface
{
    public class SageSettings : Form
    {
        #region Private members
        private const int SAGE_VAULT_ID = 6;
        /// <summary>
        /// Owner window for the validation message box; it stays null until the constructor's last
        /// statement assigns it.
        /// </summary>
        private IWin32Window _frmParent = null;

        private System.ComponentModel.IContainer components;
        private DGButton cmdCancel;
        private DGButton cmdOK;
        internal DGTextbox txtMerchantKey;
        internal DGTextbox txtMerchantID;
        internal DGTextbox txtVaultURL;
        private DGLabel lblMerchantKey;
        private DGLabel lblMerchantID;
        private DGLabel lblVaultURL;
        internal DGTextbox txtCCVaultTransURL;
        private DGLabel lblCCVaultTransURL;
        internal DGTextbox txtHostedPaymentsURL;
        private DGLabel lblHostedPaymentsURL;
        private TableLayoutPanel tableLayoutPanel1;
        private DGLabel lblACHVaultTransURL;
        private DGLabel lblTransURL;
        private DGLabel lblReportingURL;
        internal DGTextbox txtReportingURL;
        internal DGTextbox txtTransURL;
        internal DGTextbox txtACHVaultTransURL;
        /// <summary>
        /// Originator ID and EIN are optional: RequiredCheck skips them and their labels are built
        /// with Required false.
        /// </summary>
        internal DGTextbox txtOriginatorID;
        private DGLabel lblOriginatorID;
        internal DGTextbox txtEIN;
        private DGLabel lblEIN;
        #endregion

        #region Public Subroutines and Functions
        /// <summary>
        /// Each string is copied straight into its matching text box, with no validation at
        /// construction time.
        /// </summary>
        internal SageSettings(
            string sVaultURL, 
            string sCreditCardVaultTransURL,
            string sACHVaultTransURL,
            string sTransURL, 
            string sReportingURL, 
            string sHostedPaymentsURL,
            string sMerchantID, 
            string sMerchantKey,
            string sOriginatorID, 
            string sEIN,
            IWin32Window frmParent)
        {
            // Must run first: Localize and the assignments below dereference controls that exist
            // only after this call, and would throw NullReferenceException otherwise.
            InitializeComponent();
            // Replaces the bracketed placeholder captions set by InitializeComponent, such as
            // "[OK]", with the displayed text.
            Localize();
            this.txtVaultURL.Text = sVaultURL;
            this.txtCCVaultTransURL.Text = sCreditCardVaultTransURL;
            this.txtACHVaultTransURL.Text = sACHVaultTransURL;
            this.txtTransURL.Text = sTransURL;
            this.txtReportingURL.Text = sReportingURL;
            this.txtHostedPaymentsURL.Text = sHostedPaymentsURL;
            this.txtMerchantID.Text = sMerchantID;
            this.txtMerchantKey.Text = sMerchantKey;
            this.txtOriginatorID.Text = sOriginatorID;
            this.txtEIN.Text = sEIN;

            // Kept so the required-field message box in RequiredCheck is owned by the caller's
            // window.
            _frmParent = frmParent;
        }
        #endregion

        #region Events
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Return DialogResult.Cancel if the user clicked the Cancel button.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs for clicks and for Enter, since cmdOK is the AcceptButton. cmdOK has no
        /// DialogResult of its own, so the form stays open unless this handler closes it.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // RequiredCheck returns true when something is missing, so this return leaves the
            // dialog open for the user to correct input.
            if (RequiredCheck()) return;

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        #endregion

        #region Private Subroutines and Functions
        /// <summary>
        /// Checks the eight required boxes in tab order and builds one message listing every empty
        /// field. The first empty box gets focus. Example: if only the credit card vault and
        /// merchant key boxes are empty, the message gets two lines and focus goes to
        /// txtCCVaultTransURL.
        /// </summary>
        private bool RequiredCheck()
        {
            bool bRequiredValuesMissing = false;
            // Each missing field appends a line of the form " - name" plus CRLF to this header.
            string sRequiredMessage = "The following fields are required:\r\n\r\n";
            bool bFocusFieldFound = false;
            Control ctlFocusField = null;

            // Only an exactly empty string counts as missing; text made of spaces passes.
            if (this.txtVaultURL.Text == "")
            {
                sRequiredMessage += " - Vault URL\r\n";

                // This guard keeps the earliest empty box in check order as the focus target;
                // later empty boxes are only added to the message.
                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtVaultURL;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtCCVaultTransURL.Text == "")
            {
                sRequiredMessage += " - Credit card vault transactions URL\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtCCVaultTransURL;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtACHVaultTransURL.Text == "")
            {
                sRequiredMessage += " - ACH vault transactions URL\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtACHVaultTransURL;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtTransURL.Text == "")
            {
                sRequiredMessage += " - Transactions URL\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtTransURL;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtReportingURL.Text == "")
            {
                sRequiredMessage += " - Reporting URL\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtReportingURL;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtHostedPaymentsURL.Text == "")
            {
                sRequiredMessage += " - Hosted payments URL\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtHostedPaymentsURL;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtMerchantID.Text == "")
            {
                sRequiredMessage += " - Merchant ID\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtMerchantID;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            if (this.txtMerchantKey.Text == "")
            {
                sRequiredMessage += " - Merchant key\r\n";

                if (!bFocusFieldFound)
                {
                    ctlFocusField = this.txtMerchantKey;
                    bFocusFieldFound = true;
                }

                bRequiredValuesMissing = true;
            }

            // ctlFocusField is never null here, because every branch that sets
            // bRequiredValuesMissing also sets it on the first hit.
            if (bRequiredValuesMissing)
            {
                MessageBox.Show(_frmParent, sRequiredMessage, "Attention required",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                ctlFocusField.Focus();
            }

            return bRequiredValuesMissing;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The debugger steps over this method rather than into it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void Localize()
        {
            this.Text = "Sage account settings";
            this.cmdOK.Text = "OK";
            this.cmdCancel.Text = "Cancel";
            this.lblVaultURL.Text = "&Vault URL:";
            this.lblCCVaultTransURL.Text = "&Credit card vault transactions URL:";
            this.lblACHVaultTransURL.Text = "&ACH vault transactions URL:";
            this.lblTransURL.Text = "&Transactions URL:";
            this.lblReportingURL.Text = "&Reporting URL:";
            this.lblHostedPaymentsURL.Text = "&Sage Exchange URL:";
            this.lblMerchantID.Text = "&Merchant ID:";
            this.lblMerchantKey.Text = "&Merchant key:";
            this.lblOriginatorID.Text = "&Originator ID:";
            this.lblEIN.Text = "&EIN:";
        }
        
        /// <summary>
        /// Disposes the designer's component container only when called through Dispose() rather
        /// than a finalizer, then always lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.cmdCancel = new DGButton();
            this.cmdOK = new DGButton();
            this.txtMerchantKey = new DGTextbox();
            this.txtMerchantID = new DGTextbox();
            this.txtVaultURL = new DGTextbox();
            this.lblMerchantKey = new DGLabel();
            this.lblMerchantID = new DGLabel();
            this.lblVaultURL = new DGLabel();
            this.txtCCVaultTransURL = new DGTextbox();
            this.lblCCVaultTransURL = new DGLabel();
            this.txtHostedPaymentsURL = new DGTextbox();
            this.lblHostedPaymentsURL = new DGLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtEIN = new DGTextbox();
            this.txtOriginatorID = new DGTextbox();
            this.txtReportingURL = new DGTextbox();
            this.txtTransURL = new DGTextbox();
            this.txtACHVaultTransURL = new DGTextbox();
            this.lblACHVaultTransURL = new DGLabel();
            this.lblTransURL = new DGLabel();
            this.lblReportingURL = new DGLabel();
            this.lblOriginatorID = new DGLabel();
            this.lblEIN = new DGLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.AutoSize = true;
            this.cmdCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdCancel.Location = new System.Drawing.Point(413, 263);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(6, 15, 0, 0);
            this.cmdCancel.MaximumSize = new System.Drawing.Size(0, 24);
            this.cmdCancel.MinimumSize = new System.Drawing.Size(70, 24);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(70, 24);
            this.cmdCancel.TabIndex = 21;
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
            this.cmdOK.Location = new System.Drawing.Point(337, 263);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(6, 15, 0, 0);
            this.cmdOK.MaximumSize = new System.Drawing.Size(0, 24);
            this.cmdOK.MinimumSize = new System.Drawing.Size(70, 24);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(70, 24);
            this.cmdOK.TabIndex = 20;
            this.cmdOK.Text = "[OK]";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtMerchantKey
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtMerchantKey, 2);
            this.txtMerchantKey.Location = new System.Drawing.Point(195, 179);
            this.txtMerchantKey.Margin = new System.Windows.Forms.Padding(0);
            this.txtMerchantKey.Name = "txtMerchantKey";
            this.txtMerchantKey.Size = new System.Drawing.Size(288, 21);
            this.txtMerchantKey.TabIndex = 15;
            // 
            // txtMerchantID
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtMerchantID, 2);
            this.txtMerchantID.Location = new System.Drawing.Point(195, 156);
            this.txtMerchantID.Margin = new System.Windows.Forms.Padding(0);
            this.txtMerchantID.Name = "txtMerchantID";
            this.txtMerchantID.Size = new System.Drawing.Size(288, 21);
            this.txtMerchantID.TabIndex = 13;
            // 
            // txtVaultURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtVaultURL, 2);
            this.txtVaultURL.Location = new System.Drawing.Point(195, 0);
            this.txtVaultURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtVaultURL.Name = "txtVaultURL";
            this.txtVaultURL.Size = new System.Drawing.Size(288, 21);
            this.txtVaultURL.TabIndex = 1;
            // 
            // lblMerchantKey
            // 
            this.lblMerchantKey.AutoSize = true;
            this.lblMerchantKey.Location = new System.Drawing.Point(0, 181);
            this.lblMerchantKey.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblMerchantKey.Name = "lblMerchantKey";
            this.lblMerchantKey.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblMerchantKey.Required = true;
            this.lblMerchantKey.ReserveSpace = true;
            this.lblMerchantKey.Size = new System.Drawing.Size(96, 17);
            this.lblMerchantKey.TabIndex = 14;
            this.lblMerchantKey.Text = "[Merchant key:]";
            this.lblMerchantKey.WordWrapWidth = 0;
            // 
            // lblMerchantID
            // 
            this.lblMerchantID.AutoSize = true;
            this.lblMerchantID.Location = new System.Drawing.Point(0, 158);
            this.lblMerchantID.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblMerchantID.Name = "lblMerchantID";
            this.lblMerchantID.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblMerchantID.Required = true;
            this.lblMerchantID.ReserveSpace = true;
            this.lblMerchantID.Size = new System.Drawing.Size(90, 17);
            this.lblMerchantID.TabIndex = 12;
            this.lblMerchantID.Text = "[Merchant ID:]";
            this.lblMerchantID.WordWrapWidth = 0;
            // 
            // lblVaultURL
            // 
            this.lblVaultURL.AutoSize = true;
            this.lblVaultURL.Location = new System.Drawing.Point(0, 2);
            this.lblVaultURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblVaultURL.Name = "lblVaultURL";
            this.lblVaultURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblVaultURL.Required = true;
            this.lblVaultURL.ReserveSpace = true;
            this.lblVaultURL.Size = new System.Drawing.Size(77, 17);
            this.lblVaultURL.TabIndex = 0;
            this.lblVaultURL.Text = "[&Vault URL:]";
            this.lblVaultURL.WordWrapWidth = 0;
            // 
            // txtCCVaultTransURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtCCVaultTransURL, 2);
            this.txtCCVaultTransURL.Location = new System.Drawing.Point(195, 23);
            this.txtCCVaultTransURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtCCVaultTransURL.Name = "txtCCVaultTransURL";
            this.txtCCVaultTransURL.Size = new System.Drawing.Size(288, 21);
            this.txtCCVaultTransURL.TabIndex = 3;
            // 
            // lblCCVaultTransURL
            // 
            this.lblCCVaultTransURL.AutoSize = true;
            this.lblCCVaultTransURL.Location = new System.Drawing.Point(0, 25);
            this.lblCCVaultTransURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblCCVaultTransURL.Name = "lblCCVaultTransURL";
            this.lblCCVaultTransURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblCCVaultTransURL.Required = true;
            this.lblCCVaultTransURL.ReserveSpace = true;
            this.lblCCVaultTransURL.Size = new System.Drawing.Size(195, 17);
            this.lblCCVaultTransURL.TabIndex = 2;
            this.lblCCVaultTransURL.Text = "[&Credit card vault transactions URL:]";
            this.lblCCVaultTransURL.WordWrapWidth = 0;
            // 
            // txtHostedPaymentsURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtHostedPaymentsURL, 2);
            this.txtHostedPaymentsURL.Location = new System.Drawing.Point(195, 115);
            this.txtHostedPaymentsURL.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.txtHostedPaymentsURL.Name = "txtHostedPaymentsURL";
            this.txtHostedPaymentsURL.Size = new System.Drawing.Size(288, 21);
            this.txtHostedPaymentsURL.TabIndex = 11;
            // 
            // lblHostedPaymentsURL
            // 
            this.lblHostedPaymentsURL.AutoSize = true;
            this.lblHostedPaymentsURL.Location = new System.Drawing.Point(0, 117);
            this.lblHostedPaymentsURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblHostedPaymentsURL.Name = "lblHostedPaymentsURL";
            this.lblHostedPaymentsURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblHostedPaymentsURL.Required = true;
            this.lblHostedPaymentsURL.ReserveSpace = true;
            this.lblHostedPaymentsURL.Size = new System.Drawing.Size(127, 17);
            this.lblHostedPaymentsURL.TabIndex = 10;
            this.lblHostedPaymentsURL.Text = "[&Sage Exchange URL:]";
            this.lblHostedPaymentsURL.WordWrapWidth = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.txtEIN, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.txtOriginatorID, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.txtReportingURL, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtTransURL, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtACHVaultTransURL, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmdCancel, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.cmdOK, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.lblVaultURL, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtHostedPaymentsURL, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.txtVaultURL, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtMerchantKey, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblHostedPaymentsURL, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblMerchantKey, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.txtMerchantID, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblCCVaultTransURL, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtCCVaultTransURL, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMerchantID, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblACHVaultTransURL, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTransURL, 0, 3);            
            this.tableLayoutPanel1.Controls.Add(this.lblReportingURL, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblOriginatorID, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblEIN, 0, 9);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 11);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(483, 287);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // txtEIN
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtEIN, 2);
            this.txtEIN.Location = new System.Drawing.Point(195, 225);
            this.txtEIN.Margin = new System.Windows.Forms.Padding(0);
            this.txtEIN.Name = "txtEIN";
            this.txtEIN.Size = new System.Drawing.Size(288, 21);
            this.txtEIN.TabIndex = 19;
            // 
            // txtOriginatorID
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtOriginatorID, 2);
            this.txtOriginatorID.Location = new System.Drawing.Point(195, 202);
            this.txtOriginatorID.Margin = new System.Windows.Forms.Padding(0);
            this.txtOriginatorID.Name = "txtOriginatorID";
            this.txtOriginatorID.Size = new System.Drawing.Size(288, 21);
            this.txtOriginatorID.TabIndex = 17;
            // 
            // txtReportingURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtReportingURL, 2);
            this.txtReportingURL.Location = new System.Drawing.Point(195, 92);
            this.txtReportingURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtReportingURL.Name = "txtReportingURL";
            this.txtReportingURL.Size = new System.Drawing.Size(288, 21);
            this.txtReportingURL.TabIndex = 9;
            // 
            // txtTransURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtTransURL, 2);
            this.txtTransURL.Location = new System.Drawing.Point(195, 69);
            this.txtTransURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtTransURL.Name = "txtTransURL";
            this.txtTransURL.Size = new System.Drawing.Size(288, 21);
            this.txtTransURL.TabIndex = 7;
            // 
            // txtACHVaultTransURL
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtACHVaultTransURL, 2);
            this.txtACHVaultTransURL.Location = new System.Drawing.Point(195, 46);
            this.txtACHVaultTransURL.Margin = new System.Windows.Forms.Padding(0);
            this.txtACHVaultTransURL.Name = "txtACHVaultTransURL";
            this.txtACHVaultTransURL.Size = new System.Drawing.Size(288, 21);
            this.txtACHVaultTransURL.TabIndex = 5;
            // 
            // lblACHVaultTransURL
            // 
            this.lblACHVaultTransURL.AutoSize = true;
            this.lblACHVaultTransURL.Location = new System.Drawing.Point(0, 48);
            this.lblACHVaultTransURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblACHVaultTransURL.Name = "lblACHVaultTransURL";
            this.lblACHVaultTransURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblACHVaultTransURL.Required = true;
            this.lblACHVaultTransURL.ReserveSpace = true;
            this.lblACHVaultTransURL.Size = new System.Drawing.Size(163, 17);
            this.lblACHVaultTransURL.TabIndex = 4;
            this.lblACHVaultTransURL.Text = "[&ACH vault transactions URL:]";
            this.lblACHVaultTransURL.WordWrapWidth = 0;
            // 
            // lblTransURL
            // 
            this.lblTransURL.AutoSize = true;
            this.lblTransURL.Location = new System.Drawing.Point(0, 71);
            this.lblTransURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblTransURL.Name = "lblTransURL";
            this.lblTransURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblTransURL.Required = true;
            this.lblTransURL.ReserveSpace = true;
            this.lblTransURL.Size = new System.Drawing.Size(114, 17);
            this.lblTransURL.TabIndex = 6;
            this.lblTransURL.Text = "[&Transactions URL:]";
            this.lblTransURL.WordWrapWidth = 0;
            // 
            // lblReportingURL
            // 
            this.lblReportingURL.AutoSize = true;
            this.lblReportingURL.Location = new System.Drawing.Point(0, 94);
            this.lblReportingURL.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblReportingURL.Name = "lblReportingURL";
            this.lblReportingURL.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblReportingURL.Required = true;
            this.lblReportingURL.ReserveSpace = true;
            this.lblReportingURL.Size = new System.Drawing.Size(100, 17);
            this.lblReportingURL.TabIndex = 8;
            this.lblReportingURL.Text = "[&Reporting URL:]";
            this.lblReportingURL.WordWrapWidth = 0;
            // 
            // lblOriginatorID
            // 
            this.lblOriginatorID.AutoSize = true;
            this.lblOriginatorID.Location = new System.Drawing.Point(0, 204);
            this.lblOriginatorID.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblOriginatorID.Name = "lblOriginatorID";
            this.lblOriginatorID.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblOriginatorID.Required = false;
            this.lblOriginatorID.ReserveSpace = true;
            this.lblOriginatorID.Size = new System.Drawing.Size(93, 17);
            this.lblOriginatorID.TabIndex = 16;
            this.lblOriginatorID.Text = "[Originator ID:]";
            this.lblOriginatorID.WordWrapWidth = 0;
            // 
            // lblEIN
            // 
            this.lblEIN.AutoSize = true;
            this.lblEIN.Location = new System.Drawing.Point(0, 227);
            this.lblEIN.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblEIN.Name = "lblEIN";
            this.lblEIN.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.lblEIN.Required = false;
            this.lblEIN.ReserveSpace = true;
            this.lblEIN.Size = new System.Drawing.Size(48, 17);
            this.lblEIN.TabIndex = 18;
            this.lblEIN.Text = "[EIN:]";
            this.lblEIN.WordWrapWidth = 0;
            // 
            // SageSettings
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(502, 310);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SageSettings";
            this.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sage Settings";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
