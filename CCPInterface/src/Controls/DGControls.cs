using System.Windows.Forms;

namespace DG.Controls
{
	/// <summary>
	/// Text box of the settings dialogs.
	/// </summary>
	public class DGTextbox : TextBox
	{
	}

	/// <summary>
	/// Button of the settings dialogs.
	/// </summary>
	public class DGButton : Button
	{
	}

	/// <summary>
	/// Caption of a settings field. Required marks the caption of a field that must be filled;
	/// ReserveSpace and WordWrapWidth are layout hints kept for the designer.
	/// </summary>
	public class DGLabel : Label
	{
		private bool _bRequired;

		public bool Required
		{
			get { return _bRequired; }
			set
			{
				_bRequired = value;
				Font = new System.Drawing.Font(Font, value ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
			}
		}

		public bool ReserveSpace { get; set; }

		public int WordWrapWidth { get; set; }
	}
}
