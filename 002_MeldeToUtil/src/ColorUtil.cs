using System;
using System.Drawing;

namespace MeldeTo.Util
{
	/// <summary>
	/// Colours the program uses: a palette of distinct series colours (index i picks the i-th,
	/// wrapping round), their light tints for cell backgrounds, and the alarm severity colours.
	/// </summary>
	public class ColorUtil
	{
		public static readonly Color CRITICAL = Color.FromArgb(204, 0, 0);
		public static readonly Color WARNING = Color.FromArgb(255, 204, 0);
		public static readonly Color INFORMATION = Color.FromArgb(0, 102, 204);

		private static readonly Color[] StandardColors = new Color[] {
			Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal,
			Color.Brown, Color.Magenta, Color.Olive, Color.Navy, Color.Maroon, Color.DarkCyan,
			Color.Goldenrod, Color.SlateGray, Color.DeepPink, Color.LimeGreen
		};

		public Color GetStandardColor(int i)
		{
			return StandardColors[Math.Abs(i) % StandardColors.Length];
		}

		/// <summary>
		/// The standard colour blended three parts to one with white.
		/// </summary>
		public Color GetLightStandardColor(int i)
		{
			Color c = GetStandardColor(i);
			return Color.FromArgb(191 + c.R / 4, 191 + c.G / 4, 191 + c.B / 4);
		}
	}
}
