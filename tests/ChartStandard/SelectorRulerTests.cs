/*
 * Paints a horizontal Ruler into a bitmap and samples pixels to check tick lengths and where the
 * mouse track is drawn. Checks that StateColorPanels sharing one ImageSelector act as a single
 * choice. Checks the zoom steps of ScollableImageSelector and the selector size that follows from
 * its panels.
 */
using System;
using System.Drawing;
using Xceed.Chart.Standard;
using Xunit;

namespace Tests.ChartStandard
{
	public class SelectorRulerTests
	{
		[Fact]
		public void RulerDrawsMinorAndMajorTicksAndTheMouseTrack()
		{
			Ruler ruler = new Ruler();
			ruler.Horz = true;
			ruler.MinValue = 0;
			ruler.MaxValue = 100;
			ruler.Position = new Rectangle(0, 0, 200, 20);
			// This track value lies below MinValue, and the last assert expects the track to be
			// drawn at x 0.
			ruler.SetMouseTrack(-4);
			using(Bitmap bitmap = new Bitmap(200, 20))
			{
				using(Graphics g = Graphics.FromImage(bitmap))
					ruler.OnPaint(g);
				// a tick every 5 units (10 pixels), every fifth one long
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(10, 18).ToArgb());
				// The scale is 200 pixels over 100 units, so 2 pixels per unit. y 18 lies on every
				// tick and y 14 only on long ticks. So x 10 (5 units) is black at 18 and white at
				// 14, x 50 (25 units, the fifth tick) is black at 14, and x 15 lies between ticks
				// and stays white.
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(10, 14).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(50, 14).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(15, 18).ToArgb());
				// the mouse track was clamped to 0
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(0, 3).ToArgb());
			}
		}

		/// <summary>
		/// Exposes OnClick so a test can click a panel without showing a window. Going by the
		/// asserts, red is the colour painted while selected and blue the colour otherwise.
		/// </summary>
		private class ClickablePanel : StateColorPanel
		{
			public ClickablePanel(ImageSelector selector) : base(selector, Color.Red, Color.Blue, 2)
			{
			}

			public void PerformClick()
			{
				OnClick(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Paints only the panel's contents into a bitmap of the panel's size and returns the
		/// middle pixel.
		/// </summary>
		private static Color CentreColour(ColorPanel panel)
		{
			using(Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
			{
				using(Graphics g = Graphics.FromImage(bitmap))
					panel.OnPanelPaintContents(g);
				return bitmap.GetPixel(panel.Width / 2, panel.Height / 2);
			}
		}

		[Fact]
		public void StatePanelPaintsItsCheckedColourOnlyWhileSelected()
		{
			ImageSelector selector = new ImageSelector();
			ClickablePanel first = new ClickablePanel(selector);
			ClickablePanel second = new ClickablePanel(selector);
			Assert.Equal(Color.Blue.ToArgb(), CentreColour(first).ToArgb());
			first.PerformClick();
			Assert.Equal(Color.Red.ToArgb(), CentreColour(first).ToArgb());
			// Clicking the second panel of the same selector is expected to deselect the first
			// one.
			second.PerformClick();
			Assert.Equal(Color.Blue.ToArgb(), CentreColour(first).ToArgb());
		}

		[Fact]
		public void ScrollableSelectorZoomsInStepsAndGrowsToItsPanels()
		{
			ScollableImageSelector scroller = new ScollableImageSelector();
			scroller.Size = new Size(200, 300);
			ImageSelector selector = new ImageSelector();
			selector.PanelSize = new Size(40, 40);
			for(int i = 0; i < 6; i++)
				new StateColorPanel(selector, Color.Red, Color.Blue, 1);
			scroller.ImageSelector = selector;
			// The width 180 is four 40 pixel panels plus five 4 pixel gaps (160 + 20). The height
			// 92 is two rows plus three gaps (80 + 12).
			Assert.Equal(180, selector.Width);
			// four 40 pixel panels a row with 4 pixel gaps: two rows
			Assert.Equal(92, selector.Height);

			scroller.ZoomIn();
			Assert.Equal(new Size(60, 60), selector.PanelSize);
			// At 60 pixels, the six panels need three rows: 3 × 60 + 4 × 4 = 196.
			Assert.Equal(196, selector.Height);

			// The first ZoomOut returns from 60 to 40. The second has no effect, and CanZoomOut
			// gives false, so 40 is the smallest step here.
			scroller.ZoomOut();
			scroller.ZoomOut();
			Assert.Equal(new Size(40, 40), selector.PanelSize);
			Assert.False(scroller.CanZoomOut());
			Assert.Equal(92, selector.Height);
		}
	}
}
