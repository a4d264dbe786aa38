using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace MeldeTo.ProX.ProXiViewer
{
	public class GraphicsUtil
	{
		public GraphicsUtil()
		{
		}


		/**
		 * Draw a vertical bar gauge on the panel: green notches for the
		 * whole range, lime-green notches up to the current value, and,
		 * when the current value is numeric, the current value and the
		 * maximum written below the bar.
		 *
		 * @param current Current value, e.g. 100
		 *
		 * @param max Maximum Value, used to scale when isperc is false, e.g. 200
		 *
		 * @param isperc true if current is a percentage (0..100)
		 */
		public static void DrawMultiGauge( Panel panel, string current, string avg, string min, string max, string stddev, bool isperc )
		{
		try{
			Graphics gr = panel.CreateGraphics();
			Rectangle bounds = panel.ClientRectangle;

			int width 	= bounds.Width;
			int height 	= bounds.Height;

			gr.Clear( Color.Black );

			int border = 30;
			int min_y = 5; // So we don't draw over the value at top
			int LABEL_WIDTH = 15;
			int NOTCH_WIDTH = 15;
			int NOTCH_SMALL = 3;

			// Height of the drawable range between the bottom label margin and the top reserve.
			int box_height = height - border - min_y;
			Pen g = Pens.Green;
			Pen lg = Pens.LimeGreen;

			int start_y = height - border;
			int low_y = start_y;
			// Background notches every 3 pixels from the bottom of the box up to min_y.
			for( int i = low_y; i > min_y;  i = i - NOTCH_SMALL)  {
 			        gr.DrawLine(g, LABEL_WIDTH, i, width-NOTCH_WIDTH, i);
			}

			bool haveValue = false;
			double dat=0;
			try {
		                // A value not starting with a digit, such as "-5" or "N/A", sets
		                // haveValue, which here means there is no numeric value; the bar stays
		                // empty and no labels are drawn.
		                if( current.Length > 0 && (current[0] >= '0' && current[0] <= '9') ){
					dat  = Double.Parse( current, NumberFormatInfo.InvariantInfo );

				}else{ haveValue = true; }
			} catch( Exception e ) { haveValue=true;}

			// Default scale of 100 when max is blank or not numeric.
			double maxVal = 100;
			try {
		                if( max.Length > 0 && (max[0] >= '0' && max[0] <= '9') ){
				        maxVal  = Double.Parse( max, NumberFormatInfo.InvariantInfo );
				}
			} catch( Exception e ) { ProXiUtil.Print( "no max value" ); }

			float percentage_y;
			if( isperc ){
				percentage_y = (float)dat/100f;
			}else{
				// With current 100 and max 200 this gives 0.5, so the lit bar reaches half the box
				// height.
				percentage_y = (float)dat/(float)maxVal; // Scaled to 0..1
 			}
			// The +1 lets the notch at the exact top of the value still be drawn.
			int high_y = (int)(start_y - (box_height * percentage_y)) + 1;

			for( int i = low_y; i > min_y;  i = i - NOTCH_SMALL)  {
				if( i < high_y ) {
					break;
				}
			        gr.DrawLine(lg, LABEL_WIDTH, i, width - NOTCH_WIDTH, i);
			        // Each lit notch is two pixels thick, so the lit bar looks denser than the
			        // background.
			        gr.DrawLine(lg, LABEL_WIDTH, i-1, width - NOTCH_WIDTH, i-1);
			}

			// Draw the vertical center line
			Pen b = Pens.Black;
			gr.DrawLine(b, width/2, min_y, width/2,  low_y + 1);

		if( !haveValue ){
			// Draw the Current Value
			SizeF siz = gr.MeasureString( "" + current, DIAGFONT );
			Brush br = Brushes.LimeGreen;
			gr.DrawString( "" + current, DIAGFONT, br, width/2f - siz.Width/2, height - border + 2 );

			float cw = siz.Height;
			double mv = Math.Round( maxVal, 2 ); //cap to 2 decimal places
			// Maxima above 100 are shown as whole numbers, smaller ones with up to two decimals.
			if( maxVal > 100 ) mv = Math.Round( maxVal, 0 );
			string mmax = "Max: " + mv;
			siz = gr.MeasureString( mmax, DIAGSMALLFONT );

				// Written under the current value, 3 pixels closer than one full text line.
				gr.DrawString( mmax, DIAGSMALLFONT, br, width/2f - siz.Width/2, height - border + 2 + cw -3 );
		}
			gr.Dispose();
		}catch( Exception ex ){
		}
		}

		public static void DrawHistoryGraph( Panel panel, System.Collections.ArrayList values, int tick )
		{
		try{
			Graphics gr = panel.CreateGraphics();
			Rectangle bounds = panel.ClientRectangle;

			int width 	= bounds.Width;
			int height 	= bounds.Height;

			gr.Clear( Color.Black );
			int LABEL_WIDTH = 0;
			int NOTCH_WIDTH = 0;

			Pen lg = Pens.LightGreen;
			Pen g = Pens.Green;
			int box_height = height - 0;


			int low_y = height;

			//Horizontal Line
			int LINES = 5;
			// Splits the height into five bands; the same spacing sets the vertical grid pitch.
			int inc_y = (int)( height / LINES );
			int VERTLINES = (int)( inc_y / 6 );
			for( int i = 1; i < LINES; i++ ){
				gr.DrawLine(g, 0, i * inc_y, width, i * inc_y);
			}

			for( int j = 0; j < width;  j = j + inc_y)  {
				// Shifting the vertical lines left by tick makes the grid scroll as tick
				// increases.
				int val = j - (VERTLINES * tick);
				gr.DrawLine(g, val, 0, val, height);
			}

			// Needs at least two values; with one the division by zero is swallowed by the catch
			// and only the grid remains.
			int inc_x = (int)( width / ( values.Count - 1 ) );

			for( int i = 1; i < values.Count; i++ ){
				string prev = (string)values[i-1];
				string cur = (string)values[i];

				int lx = (i-1) * inc_x;
				// Values are percentages; 50 on a 100-pixel panel plots at y = 50, measured from
				// the top.
				int ly = height - System.Convert.ToInt32( (System.Convert.ToDouble( prev, NumberFormatInfo.InvariantInfo ) / (float)100 * box_height ) );

				int cx = i * inc_x;
				int cy = height - System.Convert.ToInt32( (System.Convert.ToDouble( cur, NumberFormatInfo.InvariantInfo ) / (float)100 * box_height ) );

				gr.DrawLine(lg, lx, ly, cx, cy);
			}

			gr.Dispose();
		}catch( Exception ex ){
		}
		}

		/** Font to use for label of gauge */
		private static  Font DIAGFONT = new System.Drawing.Font("Microsoft San Serif",	9.25f,  FontStyle.Regular, GraphicsUnit.Point);

		private static Font DIAGSMALLFONT = new System.Drawing.Font("Microsoft San Serif",	6.5f,  FontStyle.Regular, GraphicsUnit.Point);
	}
}
