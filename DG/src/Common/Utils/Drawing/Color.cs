/*
 * Supplies two derived system colors: a button face lightened by 20 per channel, which is computed
 * on first read and cached, and a divider text color that is read from the system palette on every
 * call.
 */
using System.Drawing;

namespace DG.Common.Utils.Drawing
{
	public class Color
	{

		private static System.Drawing.Color _clLightBtnFace = System.Drawing.Color.Empty;
		public static System.Drawing.Color LightBtnFace
		{
			get{
				if(_clLightBtnFace.IsEmpty){
					int iR = System.Drawing.SystemColors.ButtonFace.R + 0x14;
					int iG = System.Drawing.SystemColors.ButtonFace.G + 0x14;
					int iB = System.Drawing.SystemColors.ButtonFace.B + 0x14;
					// Each channel is clamped so that bright faces stay valid; for example, a
					// ButtonFace channel of 240 becomes 260 and is capped at 255.
					if(iR > 0xff) iR = 0xff;
					if(iG > 0xff) iG = 0xff;
					if(iB > 0xff) iB = 0xff;
					_clLightBtnFace = System.Drawing.Color.FromArgb(iR, iG, iB);
				}
				return _clLightBtnFace;
			}
		}

		public static System.Drawing.Color DividerText
		{
			get{
				return System.Drawing.SystemColors.ControlDarkDark;
			}
		}
	}
}
