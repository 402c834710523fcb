/*
 * Shows a modal dialog for editing seven account and endpoint settings. The constructor builds the
 * controls, replaces their captions, then fills each box from its string argument. OK runs
 * RequiredCheck. If any box is empty, it warns the user, moves focus to the first empty box and
 * keeps the dialog open. Otherwise OK and Cancel close the dialog with the matching DialogResult.
 * Code in the same assembly reads the edited values back through the internal text box fields.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace CCPInterface
	{
	public partial class ElementSettings : Form
		{
		/// <summary>
		/// Owner window for the warning box shown by RequiredCheck; set last in the constructor.
		/// </summary>
		private IWin32Window _frmParent; // for message boxes

		/// <summary>
		/// Internal rather than private so calling code in this assembly can read the edited values
		/// after the dialog closes.
		/// </summary>
		internal DG.Controls.DGTextbox txtAccountToken;
		internal DG.Controls.DGTextbox txtAccountID;
		internal DG.Controls.DGTextbox txtTransactionURL;
		internal DG.Controls.DGTextbox txtAcceptorID;
		internal DG.Controls.DGTextbox txtServiceURL;
		internal DG.Controls.DGTextbox txtHostedPaymentsURL;
		internal DG.Controls.DGTextbox txtTerminalID;
		
		private DG.Controls.DGButton	cmdCancel;
		private DG.Controls.DGButton	cmdOK;
		private DG.Controls.DGLabel		lblAccountToken;
		private DG.Controls.DGLabel		lblAccountID;
		private DG.Controls.DGLabel		lblTransactionURL;
		private DG.Controls.DGLabel		lblAcceptorID;
		private DG.Controls.DGLabel		lblServiceURL;
		private DG.Controls.DGLabel		lblHostedPaymentsURL;
		private DG.Controls.DGLabel		lblTerminalID;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private const int ELEMENT_VAULT_ID = 1;

		/// <summary>
		/// Order matters here: InitializeComponent creates the controls, and Localize writes to
		/// them, so it must come second. The passed values are copied in only after that. An empty
		/// argument leaves its box blank, which RequiredCheck later rejects.
		/// </summary>
		internal ElementSettings(
									string sTransactionURL,
									string sServiceURL,
									string sHostedPaymentsURL,
									string sAccountID,
									string sAccountToken,
									string sAcceptorID,
									string sTerminalID,
									System.Windows.Forms.IWin32Window frmParent)
			{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();
			this.txtTransactionURL.Text = sTransactionURL;
			this.txtServiceURL.Text = sServiceURL;
			this.txtHostedPaymentsURL.Text = sHostedPaymentsURL;
			this.txtAccountID.Text = sAccountID;
			this.txtAccountToken.Text = sAccountToken;
			this.txtAcceptorID.Text = sAcceptorID;
			this.txtTerminalID.Text = sTerminalID;
			this._frmParent = frmParent;
			}


		#region Events to handle

		void cmdCancel_Click(object sender, System.EventArgs e)
			{
			// Reports Cancel to the caller and closes without running any field check.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
			}

		void cmdOK_Click(object sender, System.EventArgs e)
			{
			
			// When a field is missing, return without setting DialogResult, so the dialog stays
			// open and focus sits on the first empty box.
			if (RequiredCheck() )
				{
				return;
				}

			this.DialogResult = DialogResult.OK;
			this.Close();
			}

		#endregion

		
		/// <summary>
		/// Checks the boxes top to bottom in form order and adds one line per empty field. Only an
		/// exact empty string counts as missing, so a box holding only spaces passes. Example: with
		/// Service URL and Terminal ID empty, both are listed and focus goes to Service URL.
		/// </summary>
		bool RequiredCheck()
		// Returns rtnError = true if any required entry fields are not filled.
		{
			bool rtnError = false;
			string rtnMessage = "The following fields are required:\n\r" + "\n\r";
			bool setFocus = false;
			Control ctlFocus = null;
			
			if (this.txtTransactionURL.Text == "")
			{
				rtnMessage = rtnMessage + " - Transaction URL" + "\r\n";

				// setFocus keeps the earliest empty box as the focus target; later empty boxes are
				// only listed.
				if (!setFocus) 
				{
					ctlFocus = txtTransactionURL;
                    setFocus = true;
				}
				
				rtnError = true;
			}

			if (this.txtServiceURL.Text == "")
			{
				rtnMessage = rtnMessage + " - Service URL" + "\r\n";

				if (!setFocus) 
				{
					ctlFocus = txtServiceURL;
					setFocus = true;
				}
				
				rtnError = true;
			}

			if (this.txtHostedPaymentsURL.Text == "")
			{
				rtnMessage = rtnMessage + " - Hosted payments URL" + "\r\n";

				if (!setFocus) 
				{
					ctlFocus = txtHostedPaymentsURL;
					setFocus = true;
				}
				
				rtnError = true;
			}
			
			if (this.txtAccountID.Text == "")
			{
				rtnMessage = rtnMessage + " - Account ID" + "\r\n";

				if (!setFocus) 
				{
					ctlFocus = txtAccountID;
					setFocus = true;
				}
				
				rtnError = true;
			}

			if (this.txtAccountToken.Text == "")
			{
				rtnMessage = rtnMessage + " - Account token" + "\r\n";
				
				if (!setFocus)
				{
					ctlFocus = txtAccountToken;
					setFocus = true;
				}
				
				rtnError = true;
			}

			if (this.txtAcceptorID.Text == "")
			{
				rtnMessage = rtnMessage + " - Acceptor ID" + "\r\n";
				
				if (!setFocus)
				{
					ctlFocus = txtAcceptorID;
					setFocus = true;
				}
				
				rtnError = true;
			}

			if (this.txtTerminalID.Text == "")
			{
				rtnMessage = rtnMessage + " - Terminal ID" + "\r\n";
				
				if (!setFocus)
				{
					ctlFocus = txtTerminalID;
					setFocus = true;
				}
				
				rtnError = true;
			}
			
			if (rtnError)
			{
				MessageBox.Show
					(
                    _frmParent,
					rtnMessage,
					"Attention required",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation
					);
				// ctlFocus is not null here, because every branch that sets rtnError also records
				// a focus target on its first hit.
				ctlFocus.Focus();
			}

			return rtnError;
		}

		/// <summary>
		/// Replaces the bracketed designer captions with display text; the &amp; marks each label's
		/// access key. DebuggerStepThrough makes the debugger step over this method.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		void Localize()
		{
			Text = "Element account settings";
			cmdOK.Text = "OK";
			cmdCancel.Text = "Cancel";
			lblTransactionURL.Text = "&Transaction URL:";
			lblServiceURL.Text = "&Service URL:";
			lblHostedPaymentsURL.Text = "&Hosted payments URL:";
			lblAccountID.Text = "&Account ID:";
			lblAccountToken.Text = "&Account token:";
			lblAcceptorID.Text = "&Acceptor ID";
			lblTerminalID.Text = "&Terminal ID:";
		}
		}
	}
