/*
 * Modal dialog that lets the user pick an outcome. Show sets the message, shows either the Succeed
 * and Fail pair or OK alone, blocks until the dialog closes, and returns the choice set by the
 * button handlers.
 */
using System;
using System.Windows.Forms;

namespace CCPInterface
{
	public partial class Msgbox : Form
	{
		/// <summary>
		/// Never reset between calls. If the dialog closes without a button click, Show returns
		/// enmOK on first use, or the previous choice if the form is reused.
		/// </summary>
		private mbResults _mbResult;

		public enum mbResults
			{
			enmOK = 0,
			enmSucceed = 1,
			enmFail = 2
			};

		// _________________________________________________________________
		public Msgbox()
		{
			InitializeComponent();
		}

		// _________________________________________________________________
		public mbResults Show(IWin32Window _frmParent, bool OKOnly, string msg)
			{
			this.lblMessage.Text = msg;
			this.cmdFail.Visible = !OKOnly;
			this.cmdSucceed.Visible = !OKOnly;
			this.cmdOK.Visible = OKOnly;
			this.ShowDialog(_frmParent);
			return this._mbResult;
			}

		private void cmdSucceed_Click(object sender, EventArgs e)
			{
			_mbResult = mbResults.enmSucceed;
			this.Close();
			}

		private void cmdFail_Click(object sender, EventArgs e)
			{
			_mbResult = mbResults.enmFail;
			this.Close();
			}

		private void cmdOK_Click(object sender, EventArgs e)
			{
			_mbResult = mbResults.enmOK;
			this.Close();
			}
	}
}
