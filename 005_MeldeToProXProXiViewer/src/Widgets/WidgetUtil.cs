using System.Drawing;
using System.Drawing.Drawing2D;

namespace MeldeTo.ProX.ProXiViewer.Widgets {
	/// <summary>
	/// Contains static utility methods for custom widget drawing.
	/// </summary>
	public class WidgetUtil {
		/// <summary>
		/// All members are static, so callers never need an instance.
		/// </summary>
		public WidgetUtil() {
		}

		/// <summary>
		/// Draws a filled box with a border around the given string.
		/// Makes sure that the string doesn't overlap the start of another string. 
		/// </summary>
		/// <param name="g">The given graphics object to draw inside.</param>
		/// <param name="word">The word to draw.</param>
		/// <param name="f">The font to use.</param>
		/// <param name="fontColor">The brush containing the font color.</param>
		/// <param name="x">The x location of box.</param>
		/// <param name="y">The y location of the box.</param>
		/// <param name="boxColor">The pen to use to outline the box in.</param>
		/// <param name="boxFillColor">The brush containing the fill color.</param>
		/// <returns>The height of the box, plus one pixel for spacing.</returns>
		public static float drawBoxedString(Graphics g, string word, Font f, Brush fontColor, int x, int y, Pen boxColor, Brush boxFillColor) {
			// The box is one pixel wider and taller than the measured text so the border does not
			// cut through the glyphs.
			SizeF stringSize = g.MeasureString(word, f);
			// Fill the box with boxFill color.
			g.FillRectangle(boxFillColor, x, y, stringSize.Width + 1, stringSize.Height + 1);
			// Draw a border around the drawn box.
			g.DrawRectangle(boxColor, x, y, stringSize.Width + 1, stringSize.Height + 1);
			
			// Write the string on top of the box with fontColor.
			g.DrawString(word, f, fontColor, x, y);

			// Add 1 pixel for spacing.
			return stringSize.Height + 1;
		}

		/// <summary>
		/// Draws a filled box with a border around the given string.
		/// Makes sure that the string doesn't overlap the start of another string. 
		/// </summary>
		/// <param name="g">The given graphics object to draw inside.</param>
		/// <param name="word">The word to draw.</param>
		/// <param name="f">The font to use.</param>
		/// <param name="fontColor">The brush containing the font color.</param>
		/// <param name="x">The x location of box.</param>
		/// <param name="y">The y location of the box.</param>
		/// <param name="boxColor">The pen to use to outline the box in.</param>
		/// <param name="boxFillColor">The brush containing the fill color.</param>
		/// <param name="width">The width of the box.</param>
		/// <returns>The height of the box, plus one pixel for spacing.</returns>
		public static float drawBoxedString(Graphics g, string word, Font f, Brush fontColor, int x, int y, Pen boxColor, Brush boxFillColor, int width) {
			// The box width comes from the caller, not the text, so text wider than width is drawn
			// past the right border.
			SizeF stringSize = g.MeasureString(word, f);

			// Fill the box with boxFill color.
			g.FillRectangle(boxFillColor, x, y, width, stringSize.Height + 1);
			// Draw a border around the drawn box.
			g.DrawRectangle(boxColor, x, y, width, stringSize.Height + 1);
			
			// Write the string on top of the box with fontColor.
			g.DrawString(word, f, fontColor, x, y);

			// Add 1 pixel for spacing.
			return stringSize.Height + 1;
		}

		/// <summary>
		/// Draws a string rotated at the given angle, and with a filled bounding box.
		/// </summary>
		/// <param name="g">The given graphics object to draw inside.</param>
		/// <param name="word">The word to draw.</param>
		/// <param name="f">The font to use.</param>
		/// <param name="fontColor">The brush containing the font color.</param>
		/// <param name="x">The x location of box.</param>
		/// <param name="y">The y location of the box.</param>
		/// <param name="boxColor">The pen to use to outline the box in.</param>
		/// <param name="boxFillColor">The brush containing the fill color.</param>
		/// <param name="angle">The angle of the rotation.</param>
		public static void drawRotatedBoxedString(Graphics g, string word, Font f, Brush fontColor, int x, int y, Pen boxColor, Brush boxFillColor, int angle) {

			// Retain the previous matrix so the graphics can be returned to "normal;"
			Matrix saved = g.Transform;

			//Create a matrix
			Matrix matrix = new Matrix();
			
			//Rotate the matrix
			matrix.Rotate(angle, MatrixOrder.Append);
			
			//Transform the graphics object with this matrix
			g.Transform = matrix;
			
			//Translate the graphics object
			g.TranslateTransform(x, y, MatrixOrder.Append);

			// Rotation is applied first and translation appended, so the box turns about its own
			// top-left corner, which lands at x,y. The angle is in degrees.
			SizeF stringSize = g.MeasureString(word, f);
			
			//Fill the rectangle to be drawn with boxFill color
			g.FillRectangle(boxFillColor, 0, 0, stringSize.Width + 1, stringSize.Height + 1);
			// Draw a border around the drawn box.
			g.DrawRectangle(boxColor, 0, 0, stringSize.Width + 1, stringSize.Height + 1);
			
			// Write the string on top of the box with fontColor.
			g.DrawString(word, f, fontColor, 0, 0);
			
			// Return the graphics back to normal.
			g.Transform = saved;

			// This leaves the identity transform, so a transform the caller had set before the
			// call does not survive it.
			g.ResetTransform();
		}

	}
}
