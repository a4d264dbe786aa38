/*
 * Draws a ruler scale: tick marks scaled to the MinValue..MaxValue span, plus an optional line at
 * the pointer position. The caller sets Position, MinValue, MaxValue and Horz, feeds the pointer
 * offset through SetMouseTrack, then calls OnPaint. OnPaint renders into an offscreen bitmap the
 * size of Position and copies it to Position's location in one DrawImage call.
 */
#define LIBPROJECT
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Standard
{
	#region internal class Ruler
	internal class Ruler
	{
		#region Public Methods and Properties
		public Ruler()
		{
			m_nMouseTrack = 0;
			m_bNeedRepaintMouseTrack = false;

			m_nMinorTickSize = 3;
			m_nMajorTickSize = 7;

			m_bHorz = false;
			m_bDrawMouseTrack = true;

			m_nMaxValue = 0;
			m_nMinValue = 100;
			m_nMouseTrack = 0;
		}

		
		public Rectangle Position
		{
			get { return m_rcPosition; }
			set { m_rcPosition = value; }
		}

		public int MaxValue
		{
			get { return m_nMaxValue; }
			set { m_nMaxValue = value; }
		}

		public int MinValue
		{
			get { return m_nMinValue; }
			set { m_nMinValue = value; }
		}

		public bool Horz
		{
			get { return m_bHorz; }
			set { m_bHorz = value; }
		}

		public void OnPaint(Graphics graphics)
		{
			Rectangle rcRuler = new Rectangle(0,0,m_rcPosition.Width, m_rcPosition.Height);
			
			Bitmap bitmap = new Bitmap(m_rcPosition.Width, 
				m_rcPosition.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(bitmap);
			
			g.FillRectangle(Brushes.White, rcRuler);

			int nValues = MaxValue - MinValue;
			int nStep = 1;
			int nStepCount;
			// Finds the first power of ten whose step count over the span is at most one; for a
			// span of 100 the loop runs at 10 (count 10), then at 100 (count 1), and stops.
			do 
			{
				nStep *= 10;
				nStepCount = nValues / nStep;
			}
			while(nStepCount > 1);

			

			// Backing off one power and halving gives the tick step: 100 becomes 10, then 5. A
			// span of 0 or less stops at 10 and halves to 0, so the step is raised to 1.
			nStep /= 10;
			nStep /= 2;

			if(nStep < 1)
				nStep = 1;

			if(m_bHorz)
			{
				int nPixel;
				float fRatio = rcRuler.Width / (float)(MaxValue - MinValue);

				int nStepIndex = 0;
				// Ticks are counted from 0 up to MaxValue and placed by the pixels-per-unit ratio.
				// Every fifth tick (indices 0, 5, 10...) is major, so with a step of 5 the long
				// ticks fall every 25 units. Horizontal ticks rise from the bottom edge; vertical
				// ones below extend left from the right edge.
				for(int i=0; i < MaxValue; i += nStep)
				{
					nPixel = (int)(i * fRatio);

					if(nStepIndex % 5 != 0)
						g.DrawLine(Pens.Black, nPixel, rcRuler.Bottom, nPixel, rcRuler.Bottom - m_nMinorTickSize);
					else
						g.DrawLine(Pens.Black, nPixel, rcRuler.Bottom, nPixel, rcRuler.Bottom - m_nMajorTickSize);

					nStepIndex ++;
				}
			}
			else
			{
				int nPixel;
				float fRatio = rcRuler.Height / (float)(MaxValue - MinValue);

				int nStepIndex = 0;
				for(int i=0; i < MaxValue; i += nStep)
				{
					nPixel = (int)(i * fRatio);

					if(nStepIndex % 5 != 0)
						g.DrawLine(Pens.Black, rcRuler.Right, nPixel, rcRuler.Right - m_nMinorTickSize, nPixel);
					else
						g.DrawLine(Pens.Black, rcRuler.Right, nPixel, rcRuler.Right - m_nMajorTickSize, nPixel);

					nStepIndex ++;
				}
			}

			if(m_bDrawMouseTrack)
			{
				if(m_bHorz)
				{
					g.DrawLine(Pens.Black, m_nMouseTrack, rcRuler.Top, m_nMouseTrack, rcRuler.Bottom + 1);
				}
				else
				{
					g.DrawLine(Pens.Black, rcRuler.Left, m_nMouseTrack, rcRuler.Right + 1, m_nMouseTrack);
				}
			}

			graphics.DrawImage(bitmap, m_rcPosition, 
				0, 0, m_rcPosition.Width, m_rcPosition.Height, 
				GraphicsUnit.Pixel); 

			bitmap.Dispose();
			g.Dispose();
		}

		public void SetMouseTrack(int nMouseTrack)
		{
			// Clamps the track to 0..the length of the ruler's long side. With Width 200, 250
			// becomes 200 and -5 becomes 0. The upper bound is applied first, then the lower.
			m_nMouseTrack = nMouseTrack;

			if(m_bHorz)
			{
				if(m_nMouseTrack > m_rcPosition.Width)
					m_nMouseTrack = m_rcPosition.Width;
			}
			else
			{
				if(m_nMouseTrack > m_rcPosition.Height)
					m_nMouseTrack = m_rcPosition.Height;
			}

			if(m_nMouseTrack < 0)
				m_nMouseTrack = 0;
		}
		#endregion

		#region Protected Methods and Properties
	
		private void Ruler_Paint(object sender, 
			System.Windows.Forms.PaintEventArgs e)
		{
			OnPaint(e.Graphics); 
		}
		#endregion

		#region Protected Member Variables
		protected int m_nMinorTickSize;
		protected int m_nMajorTickSize;

		protected int m_nMaxValue;
		protected int m_nMinValue;

		protected int m_nMouseTrack;

		protected bool m_bDrawMouseTrack;
		protected bool m_bNeedRepaintMouseTrack;

		protected bool m_bHorz;

		protected System.Drawing.Rectangle m_rcPosition;
		#endregion
	}
	#endregion

}
