/*
 * Collects GDI+ drawing helpers: a shared font, a text-rendering switch, etched 3D borders, YUV
 * and HSV color arithmetic, rounded and speech-bubble paths, color-matrix image filters and
 * regions taken from images. The border helpers work together: GetEtchedPensForColor derives
 * darker, lighter and highlight pens by shifting YUV luma, and DrawBorder3D paints with them after
 * WipeBorder has reset the two outer pixel rings to the background color. All color conversions go
 * through the private float structs RGB, HSV and YUV, and RGBClip keeps every channel in 0..255 on
 * the way back to Color.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DG.Common.Utils.Drawing
{
	public class Tools
	{
		/// <summary>
		/// Created on the first read of Font and then shared by every caller; nothing here disposes
		/// it.
		/// </summary>
		private static System.Drawing.Font _Font;
		public static System.Drawing.Font Font
		{
			get
			{
				if (_Font == null) _Font = new System.Drawing.Font("Tahoma", 8.5f);
				return _Font;
			}
		}

		public static void SetTextRenderingHint(System.Drawing.Graphics g, bool bUseVisualStyles)
		{
			if (bUseVisualStyles)
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			else
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
		}


		#region 3D EDGING STYLES

		/// <summary>
		/// Only the Sunken member is compared against; any other value takes the raised branch of
		/// DrawBorder3D.
		/// </summary>
		public enum DepthDirection { Sunken = 1, Raised = -1 };

		/// <summary>
		/// Returns four new pens that the caller owns and must dispose. The sign of iDepth is
		/// ignored: the darker pen is luma minus |iDepth| and the lighter pen is luma plus
		/// |iDepth|. The highlight pen shades the already clipped lighter color once more, so
		/// iDepth 10 gives luma offsets of about -10, +10 and +20.
		/// </summary>
		public static void GetEtchedPensForColor(System.Drawing.Color clPrimary, int iDepth,
			out System.Drawing.Pen pnPrimary,
			out System.Drawing.Pen pnDarker, out System.Drawing.Pen pnLighter, out System.Drawing.Pen pnHighLight)
		{
			pnDarker = new System.Drawing.Pen(ColorShade(clPrimary, -Math.Abs(iDepth)));
			pnLighter = new System.Drawing.Pen(ColorShade(clPrimary, Math.Abs(iDepth)));

			pnHighLight = new System.Drawing.Pen(ColorShade(pnLighter.Color, Math.Abs(iDepth)));
			pnPrimary = new System.Drawing.Pen(clPrimary);
		}

		/// <summary>
		/// Paints a bevel up to two pixels deep inside rectangle. Width and Height drop by one
		/// because a one-pixel DrawRectangle covers Width+1 by Height+1 pixels. Inflate(-1, -1)
		/// then reaches the inner ring. The thick style draws both rings. The thin style draws only
		/// the inner ring, and sunken and raised swap the shadow and light edges.
		/// </summary>
		public static void DrawBorder3D(Graphics g, Rectangle rectangle, System.Drawing.Color clBackColor,
			System.Drawing.Pen pnBorder, System.Drawing.Pen pnBorderShadow, System.Drawing.Pen pnBorderLight, System.Drawing.Pen pnBorderHighLight, 
			DepthDirection enmDepthDirection, bool bThinStyle)
		{
			// Resets both rings to clBackColor first, so pixels that a style leaves undrawn show
			// the background and not an earlier border.
			WipeBorder(g, rectangle, clBackColor);
			Rectangle rc = rectangle;

			Point pt1, pt2, pt3, pt4;
			if (!bThinStyle)
			{
				if (enmDepthDirection == DepthDirection.Sunken)
				{
					rc.Width--; rc.Height--;
					g.DrawRectangle(pnBorderHighLight, rc);

					GetRectCorners(rc, out pt1, out pt2, out pt3, out pt4); // TL, TR, BR, BL

					//top line
					g.DrawLine(pnBorder, pt1, pt2);
					g.DrawLine(pnBorder, pt1, pt4);

					//inside out, 1px
					rc.Inflate(-1, -1);
					GetRectCorners(rc, out pt1, out pt2, out pt3, out pt4); // TL, TR, BR, BL
					g.DrawLine(pnBorderShadow, pt1, pt2);
					g.DrawLine(pnBorderShadow, pt1, pt4);
					g.DrawLine(pnBorderLight, pt4, pt3);
					g.DrawLine(pnBorderLight, pt3, pt2);
				}
				else
				{
					// Raised style shrinks by one as well, so its outline stays inside the
					// rectangle.
					rc.Width--; rc.Height--;
					g.DrawRectangle(pnBorderLight, rc);

					GetRectCorners(rc, out pt1, out pt2, out pt3, out pt4); // TL, TR, BR, BL

					g.DrawLine(pnBorderShadow, pt4, pt3);
					g.DrawLine(pnBorderShadow, pt2, pt3);

					// The inner ring only darkens the bottom and right edges again, which deepens
					// the raised look on that side.
					rc.Inflate(-1, -1);
					GetRectCorners(rc, out pt1, out pt2, out pt3, out pt4); // TL, TR, BR, BL

					g.DrawLine(pnBorder, pt4, pt3);
					g.DrawLine(pnBorder, pt2, pt3);
				}
			}
			else
			{
				// The thin style moves straight to the inner ring; the outer ring keeps the
				// background color that WipeBorder gave it.
				rc.Width--; rc.Height--;
				rc.Inflate(-1, -1);
				if (enmDepthDirection == DepthDirection.Sunken)
				{
					GetRectCorners(rc, out pt1, out pt2, out pt3, out pt4); // TL, TR, BR, BL

					g.DrawLine(pnBorderShadow, pt1, pt2);
					g.DrawLine(pnBorder, pt1, pt4);
					g.DrawLine(pnBorder, pt2, pt3);
					g.DrawLine(pnBorderLight, pt4, pt3);

				}
				else
				{
					GetRectCorners(rc, out pt1, out pt2, out pt3, out pt4); // TL, TR, BR, BL

					g.DrawLine(pnBorderLight, pt1, pt2);
					g.DrawLine(pnBorder, pt1, pt4);
					g.DrawLine(pnBorder, pt2, pt3);
					g.DrawLine(pnBorderShadow, pt4, pt3);

				}
			}
		}

		/// <summary>
		/// Each corner is the Location plus Width and/or Height; for example, {0,0,9,9} gives TL
		/// (0,0), TR (9,0), BR (9,9) and BL (0,9).
		/// </summary>
		private static void GetRectCorners(Rectangle rc, out Point ptTL, out Point ptTR, out Point ptBR, out Point ptBL)
		{
			ptTL = new Point(); ptTR = new Point(); ptBR = new Point(); ptBL = new Point();
			ptTL = ptTR = ptBL = rc.Location;
			ptBL.Y += rc.Height;
			ptTR.X += rc.Width;
			ptBR = ptTR; ptBR.Y += rc.Height;

		}

		public static void DrawBorder(Graphics g, Rectangle rectangle)
		{
			DrawBorder(g, rectangle, SystemColors.Control, SystemPens.ButtonShadow);
		}

		/// <summary>
		/// rectangle is a struct copy, so shrinking it here leaves the caller's value unchanged.
		/// </summary>
		public static void DrawBorder(Graphics g, Rectangle rectangle, System.Drawing.Color clBackColor, System.Drawing.Pen pnBorder)
		{
			WipeBorder(g, rectangle, clBackColor);

			rectangle.Width--; rectangle.Height--;
			g.DrawRectangle(pnBorder, rectangle);
		}

		/// <summary>
		/// Draws two concentric one-pixel outlines in clBackColor, the outermost ring and the one
		/// just inside, which are the pixels DrawBorder3D may paint.
		/// </summary>
		public static void WipeBorder(Graphics g, Rectangle rectangle, System.Drawing.Color clBackColor)
		{
			Rectangle rc = rectangle;
			rc.Width--; rc.Height--;
			using (Pen pn = new Pen(clBackColor))
			{
				g.DrawRectangle(pn, rc);
				rc.Inflate(-1, -1);

				g.DrawRectangle(pn, rc);
			}
		}

		#endregion

		#region COLOR COEFFs

		/// <summary>
		/// Shifts only luma. For example, gray (128,128,128) gives y=126, and a shade of +20 gives
		/// y=146, which converts back to (151,151,151).
		/// </summary>
		public static System.Drawing.Color ColorShade(System.Drawing.Color clSource, int iShadeValue)
		{
			YUV srcClr = RGB2YUV(RGB.FromColor(clSource));
			srcClr.y += iShadeValue;

			return YUV2RGB(srcClr).ToColor();
		}

		private static YUV RGB2YUV(RGB cl)
		{
			YUV yuv = new YUV();
			// Fixed-point math: the coefficients are scaled by 256, +128 rounds and >>8 rescales,
			// so black maps to y=16 and white to y=235.
			yuv.y = ((int)(66 * cl.r + 129 * cl.g + 25 * cl.b + 128) >> 8) + 16;
			yuv.u = ((int)(-38 * cl.r - 74 * cl.g + 112 * cl.b + 128) >> 8) + 128;
			yuv.v = ((int)(112 * cl.r - 94 * cl.g - 18 * cl.b + 128) >> 8) + 128;
			yuv.a = cl.a;
			return yuv;
		}

		private static RGB YUV2RGB(YUV y)
		{
			float c1 = (y.y - 16);
			float c2 = (y.u - 128);
			float c3 = (y.v - 128);

			RGB c_;

			// Inverse of RGB2YUV with the same rounding. Results outside 0..255 are clipped, so
			// large shade values saturate at black or white.
			c_.r = RGBClip((int)(298 * c1 + 409 * c3 + 128) >> 8);
			c_.g = RGBClip((int)(298 * c1 - 100 * c2 - 208 * c3 + 128) >> 8);
			c_.b = RGBClip((int)(298 * c1 + 516 * c2 + 128) >> 8);

			c_.a = y.a;
			return c_;
		}

		/// <summary>
		/// Expects h in degrees, s in 0..1 and v in channel units. Hue is wrapped into 0..360 and
		/// turned into linear ramps capped at 1, which are blended toward full by (1 - s) and
		/// scaled by v. For example, h=60, s=1 and v=255 give ramps of 1, 1 and 0, so the result is
		/// (255,255,0).
		/// </summary>
		private static RGB HSV2RGB(HSV c1)
		{
			while (c1.h < 0) c1.h += 360;
			while (c1.h > 360) c1.h -= 360;

			RGB c2, c;
			if (c1.h < 120)
			{
				c2.r = (120 - c1.h) / 60;
				c2.g = c1.h / 60;
				c2.b = 0;
			}
			else if (c1.h < 240)
			{
				c2.r = 0;
				c2.g = (240 - c1.h) / 60;
				c2.b = (c1.h - 120) / 60;
			}
			else
			{
				c2.r = (c1.h - 240) / 60;
				c2.g = 0;
				c2.b = (360 - c1.h) / 60;
			}

			c2.r = Math.Min(c2.r, 1);
			c2.g = Math.Min(c2.g, 1);
			c2.b = Math.Min(c2.b, 1);

			c.r = (1 - c1.s + c1.s * c2.r) * c1.v;
			c.g = (1 - c1.s + c1.s * c2.g) * c1.v;
			c.b = (1 - c1.s + c1.s * c2.b) * c1.v;
			c.a = c1.a;

			return c;
		}

		/// <summary>
		/// v is the largest channel and s is (max - min)/max. Grays get h=0 and black gets s=0, and
		/// h can come out negative, which HSV2RGB wraps. The second condition on each sector stops
		/// a tie between two maxima from adding two terms: r=g=255 with b=0 uses only the green
		/// sector and gives h=60.
		/// </summary>
		private static HSV RGB2HSV(RGB c1)
		{
			float iMin = Math.Min(c1.r, Math.Min(c1.g, c1.b));
			float iMax = Math.Max(c1.r, Math.Max(c1.g, c1.b));
			float iDelta = iMax - iMin;
			HSV c;
			c.v = iMax;
			c.s = 0;
			if (iMax > 0) c.s = iDelta / iMax;
			c.h = 0;
			if (iDelta > 0)
			{
				if (iMax == c1.r && iMax != c1.g) c.h += (c1.g - c1.b) / iDelta;
				if (iMax == c1.g && iMax != c1.b) c.h += 2 + (c1.b - c1.r) / iDelta;
				if (iMax == c1.b && iMax != c1.r) c.h += 4 + (c1.r - c1.g) / iDelta;
				c.h *= 60;
			}
			c.a = c1.a;
			return c;
		}

		/// <summary>
		/// Clamps to 0..255; for example, 300 becomes 255 and -4 becomes 0.
		/// </summary>
		private static int RGBClip(int iInput)
		{
			return Math.Max(Math.Min(0xff, iInput), 0);
		}

		#endregion

		#region ROUNDED CORNERS

		/// <summary>
		/// Builds a rounded rectangle in which the arc at iCorner (1 top-left, 2 top-right, 3
		/// bottom-right, 4 bottom-left) is replaced by a pointer. The pointer runs from 3 pixels
		/// along one edge out to the marker and back to 3 pixels along the other edge.
		/// ptBubbleMarker holds positive outward distances that are mirrored for each corner. Any
		/// other iCorner gives a plain rounded rectangle.
		/// </summary>
		public static GraphicsPath GetSpeechBubble(Rectangle rc, Point ptBubbleMarker, int iCorner)
		{
			Point pt1 = System.Drawing.Point.Empty, ptEnd = System.Drawing.Point.Empty, ptMarker = System.Drawing.Point.Empty;
			int iSunkOffset = 3, iSunkOffset2 = 3;
			if (iCorner == 3)
			{
				pt1 = new Point(rc.Right, rc.Bottom - iSunkOffset);
				ptEnd = new Point(rc.Right - iSunkOffset2, rc.Bottom);
				ptMarker = new Point(rc.Right + ptBubbleMarker.X, rc.Bottom + ptBubbleMarker.Y);
			}
			else if (iCorner == 4)
			{
				pt1 = new Point(rc.Left + iSunkOffset2, rc.Bottom);
				ptEnd = new Point(rc.Left, rc.Bottom - iSunkOffset);
				ptMarker = new Point(rc.Left - ptBubbleMarker.X, rc.Bottom + ptBubbleMarker.Y);
			}
			else if (iCorner == 2)
			{
				pt1 = new Point(rc.Right - iSunkOffset2, rc.Top);
				ptEnd = new Point(rc.Right, rc.Top + iSunkOffset);
				ptMarker = new Point(rc.Right + ptBubbleMarker.X, rc.Top - ptBubbleMarker.Y);
			}
			else if (iCorner == 1)
			{
				pt1 = new Point(rc.Left, rc.Top + iSunkOffset);
				ptEnd = new Point(rc.Left + iSunkOffset2, rc.Top);
				ptMarker = new Point(rc.Left - ptBubbleMarker.X, rc.Top - ptBubbleMarker.Y);
			}

			int iADiv = 2;
			GraphicsPath gp = new GraphicsPath();
			// The arc diameter is half the shorter side and at least 1; for example, a 40x20
			// rectangle gives 10.
			int iA = Math.Min(rc.Width, rc.Height) / iADiv;
			if (iA < 1) iA = 1;

			if (iCorner != 1)
				gp.AddArc(rc.X, rc.Y, iA, iA, 180, 90);
			else
			{
				gp.AddLine(pt1, ptMarker);
				gp.AddLine(ptMarker, ptEnd);
			}
			if (iCorner != 2)
				gp.AddArc(rc.X + rc.Width - iA, rc.Y, iA, iA, 270, 90);
			else
			{
				gp.AddLine(pt1, ptMarker);
				gp.AddLine(ptMarker, ptEnd);
			}
			if (iCorner != 3)
				gp.AddArc(rc.X + rc.Width - iA, rc.Y + rc.Height - iA, iA, iA, 0, 90);
			else
			{
				gp.AddLine(pt1, ptMarker);
				gp.AddLine(ptMarker, ptEnd);
			}
			if (iCorner != 4)
				gp.AddArc(rc.X, rc.Y + rc.Height - iA, iA, iA, 90, 90);
			else
			{
				gp.AddLine(pt1, ptMarker);
				gp.AddLine(ptMarker, ptEnd);
			}
			// The path links consecutive arcs and lines with straight edges, and CloseAllFigures
			// adds the last edge back to the start.
			gp.CloseAllFigures();

			return gp;
		}

		public static GraphicsPath GetRoundedRectangle(Rectangle r)
		{
			return GetRoundedRectangle(r, 2);
		}

		/// <summary>
		/// iSharpness divides the shorter side to give the arc diameter, and values below 1 become
		/// 1. A value of 1 makes the arcs as wide as the shorter side, and larger values give
		/// tighter corners. The caller owns the returned path.
		/// </summary>
		public static GraphicsPath GetRoundedRectangle(Rectangle r, int iSharpness)
		{
			if (iSharpness < 1) iSharpness = 1;
			GraphicsPath gp = new GraphicsPath();
			int iA = Math.Min(r.Width, r.Height) / iSharpness;
			if (iA < 1) iA = 1;
			gp.AddArc(r.X, r.Y, iA, iA, 180, 90);
			gp.AddArc(r.X + r.Width - iA, r.Y, iA, iA, 270, 90);
			gp.AddArc(r.X + r.Width - iA, r.Y + r.Height - iA, iA, iA, 0, 90);
			gp.AddArc(r.X, r.Y + r.Height - iA, iA, iA, 90, 90);
			gp.CloseAllFigures();

			return gp;
		}
		#endregion

		#region OTHER

		/// <summary>
		/// Returns a clone of img that is cleared to transparent and redrawn from a separate Bitmap
		/// copy through cm, so img itself is not drawn into. The caller owns the result.
		/// Graphics.FromImage throws for indexed pixel formats.
		/// </summary>
		public static Image ApplyColorMatrix(Image img, ColorMatrix cm)
		{
			using (Bitmap bmp = new Bitmap(img))
			using (ImageAttributes iattr = new ImageAttributes())
			{
				iattr.SetColorMatrix(cm);

				Rectangle r = new Rectangle(0, 0, img.Width, img.Height);
				Image img2 = (Image)img.Clone();

				using (Graphics g = Graphics.FromImage(img2))
				{
					g.Clear(System.Drawing.Color.Transparent);
					g.DrawImage(bmp, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, iattr);
				}

				return img2;
			}
		}

		/// <summary>
		/// Draws the shadow first and the image over it. The shadow is the grayscale image at half
		/// brightness with alpha scaled by iAlpha/255, offset by iShift pixels right and down;
		/// iAlpha 128 makes opaque pixels about half transparent. Both temporary images are
		/// disposed here.
		/// </summary>
		public static void DrawImageShadowed(Graphics g, Image img, int iShift, int iAlpha)
		{
			Image gray = Grayscale(img);

			ColorMatrix cm = new ColorMatrix(
				new float[][] { 
					new float[] { .5f, 0, 0, 0, 0 }, 
					new float[] { 0, .5f, 0, 0, 0 }, 
					new float[] { 0, 0, .5f, 0, 0 }, 
					new float[] { 0, 0, 0, iAlpha / 255f, 0 }, 
					new float[] { 0, 0, 0, 0, 1 } }
			);

			Image shadow;
			try { shadow = ApplyColorMatrix(gray, cm); }
			finally { gray.Dispose(); }

			using (shadow)
				g.DrawImageUnscaled(shadow, iShift, iShift);
			g.DrawImageUnscaled(img, 0, 0);
		}

		public static Image Grayscale(Image img)
		{
			// Each row is an input channel, so every output channel becomes 0.299 R + 0.587 G +
			// 0.114 B while alpha is kept.
			ColorMatrix cm = new ColorMatrix(
				new float[][] { 
					new float[] { .299f, .299f, .299f, 0, 0 }, 
					new float[] { .587f, .587f, .587f, 0, 0 }, 
					new float[] { .114f, .114f, .114f, 0, 0 }, 
					new float[] { 0, 0, 0, 1, 0 }, 
					new float[] { 0, 0, 0, 0, 1 } }
			);
			return ApplyColorMatrix(img, cm);
		}
		#endregion

		/// <summary>
		/// Hue comes from the integer mean of the two colors' RGB channels. Saturation and value
		/// are the means of each color's own s and v. Alpha comes from cl, because only h, s and v
		/// of ca2 are replaced.
		/// </summary>
		public static System.Drawing.Color ColorAverage(System.Drawing.Color cl, System.Drawing.Color c2)
		{
			float s1, v;

			RGB ca = new RGB();
			ca.r = (cl.R + c2.R) / 2;
			ca.g = (cl.G + c2.G) / 2;
			ca.b = (cl.B + c2.B) / 2;
			HSV ca2 = Tools.RGB2HSV(Tools.RGB.FromColor(cl));
			HSV c22 = Tools.RGB2HSV(Tools.RGB.FromColor(c2));

			s1 = (ca2.s + c22.s) / 2;
			v = (ca2.v + c22.v) / 2;

			c22 = Tools.RGB2HSV(ca);

			ca2.h = c22.h; ca2.s = s1; ca2.v = v;

			return Tools.HSV2RGB(ca2).ToColor();
		}

		/// <summary>
		/// Alpha is dropped, so the result is always opaque; pure red gives (76,76,76).
		/// </summary>
		public static System.Drawing.Color Grayscale(System.Drawing.Color cl)
		{
			int iAvg = (int)(cl.R * 0.3 + cl.G * 0.59 + cl.B * 0.11);
			return System.Drawing.Color.FromArgb(iAvg, iAvg, iAvg);
		}

		public static Region GetRegionFromImage(Image img)
		{
			return GetRegionFromImage(img, System.Drawing.Color.Empty);
		}

		/// <summary>
		/// Starts from the full image rectangle and excludes each pixel whose ARGB equals
		/// transparentColor, one 1x1 rectangle at a time. Color.Empty means the top-left pixel's
		/// color is used. img must be a Bitmap or the cast throws, and each pixel is read with
		/// GetPixel, so the cost grows with the image area.
		/// </summary>
		public static Region GetRegionFromImage(Image img, System.Drawing.Color transparentColor)
		{
			Region rg = new Region(new Rectangle(0, 0, img.Width, img.Height));
			Bitmap bmp = (Bitmap)img;

			if (transparentColor == System.Drawing.Color.Empty)
				transparentColor = bmp.GetPixel(0, 0);
			for (int y = 0; y < bmp.Height; y++)
			{
				for (int x = 0; x < bmp.Width; x++)
				{
					if (bmp.GetPixel(x, y).ToArgb() == transparentColor.ToArgb())
						rg.Exclude(new Rectangle(x, y, 1, 1));
				}
			}
			return rg;
		}

		/// <summary>
		/// Float channels in 0..255 let intermediate math leave the range. ToColor truncates and
		/// clips every channel, alpha included.
		/// </summary>
		private struct RGB
		{
			public float r, g, b, a;
			public static RGB FromColor(System.Drawing.Color c)
			{
				RGB c2 = new RGB();
				c2.r = (float)c.R;
				c2.g = (float)c.G;
				c2.b = (float)c.B;
				c2.a = (float)c.A;

				return c2;
			}

			public System.Drawing.Color ToColor()
			{
				return System.Drawing.Color.FromArgb(RGBClip((int)a), RGBClip((int)r), RGBClip((int)g), RGBClip((int)b));
			}
		}

		/// <summary>
		/// h is in degrees, s is in 0..1, and v and a are in channel units of 0..255.
		/// </summary>
		private struct HSV { public float h; public float s; public float v; public float a; }

		private struct YUV { public float y, u, v, a; }
	}
}
