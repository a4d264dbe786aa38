// Stand-in for Xceed.Chart.Core.Chart (component library not served by any registry): one chart of
// a ChartControl with its axes and series, drawn flat as a cartesian (line/bar), pie or radar chart.
using System;
using System.Collections;
using System.Drawing;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Core
{
	public class Chart
	{
		private SeriesCollection m_Series = new SeriesCollection();
		private Axis m_XAxis = new Axis(AxisScaleMode.Dimension);
		private Axis m_YAxis = new Axis(AxisScaleMode.Numeric);
		private RadarAxis m_RadarAxis = new RadarAxis();
		private float m_fWidth = 100;
		private float m_fHeight = 100;
		private float m_fDepth = 20;

		// layout of the chart being painted
		private RectangleF m_Plot;
		private int m_nCount;
		private double m_dXLow, m_dXHigh, m_dYLow, m_dYHigh;
		private PointF m_Center;
		private float m_fRadius;

		public Axis Axis(StandardAxis axis)
		{
			switch(axis)
			{
				case StandardAxis.PrimaryX: return m_XAxis;
				case StandardAxis.Radar: return m_RadarAxis;
			}
			// This stub returns its single Y axis for any axis other than PrimaryX and Radar, so
			// the secondary axes and the depth axis share the primary Y axis's settings. The
			// library keeps a separate axis for each of these.
			return m_YAxis;
		}

		public SeriesCollection Series { get { return m_Series; } }
		/// <summary>Width of the chart in percent of the area left by titles and legend.</summary>
		public float Width { get { return m_fWidth; } set { m_fWidth = value; } }
		/// <summary>Height of the chart in percent of the area left by titles and legend.</summary>
		public float Height { get { return m_fHeight; } set { m_fHeight = value; } }
		/// <summary>Depth of a 3D chart; the stand-in draws charts flat.</summary>
		public float Depth { get { return m_fDepth; } set { m_fDepth = value; } }

		internal void Paint(Graphics g, RectangleF area, Font font)
		{
			float width = area.Width * m_fWidth / 100, height = area.Height * m_fHeight / 100;
			area = new RectangleF(area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
			Series first = m_Series.Count > 0 ? m_Series[0] : null;
			if(first is RadarSeries)
				PaintRadar(g, area, font);
			else if(first is PieSeries)
				PaintPie(g, area, font, (PieSeries)first);
			else
				PaintCartesian(g, area, font);
		}

		#region Cartesian

		private void PaintCartesian(Graphics g, RectangleF area, Font font)
		{
			int bars = 0;
			double yMin = double.MaxValue, yMax = double.MinValue, xMin = double.MaxValue, xMax = double.MinValue;
			m_nCount = 0;
			foreach(Series series in m_Series)
			{
				m_nCount = Math.Max(m_nCount, series.Values.Count);
				if(series is BarSeries)
				{
					bars++;
					yMin = Math.Min(yMin, 0);
					yMax = Math.Max(yMax, 0);
				}
				for(int i = 0; i < series.Values.Count; i++)
				{
					double x, y;
					if(!series.Values.TryGetValue(i, out y) || !GetX(series, i, out x))
						continue;
					yMin = Math.Min(yMin, y);
					yMax = Math.Max(yMax, y);
					xMin = Math.Min(xMin, x);
					xMax = Math.Max(xMax, x);
				}
			}
			if(yMin > yMax)
			{
				yMin = 0;
				yMax = 1;
				xMin = 0;
				xMax = 1;
			}
			double[] yTicks = m_YAxis.NumericScale.GetTicks(yMin, yMax, false, out m_dYLow, out m_dYHigh);
			double[] xTicks = null;
			if(m_XAxis.IsValued)
				xTicks = m_XAxis.ValueScale.GetTicks(xMin, xMax, m_XAxis.ScaleMode == AxisScaleMode.DateTime, out m_dXLow, out m_dXHigh);

			// x axis ticks and labels at index or value positions
			ArrayList tickAt = new ArrayList(), labelAt = new ArrayList(), labels = new ArrayList();
			if(xTicks != null)
			{
				foreach(double tick in xTicks)
				{
					tickAt.Add(tick);
					labelAt.Add(tick);
					labels.Add(m_XAxis.FormatValue(tick));
				}
			}
			else
			{
				AxisScale scale = m_XAxis.DimensionScale;
				for(int i = 0; i < m_nCount; i += Math.Max(1, scale.NumberOfDataPointsBetweenTicks))
					tickAt.Add((double)i);
				for(int i = 0; i < m_nCount; i += Math.Max(1, scale.NumberOfDataPointsBetweenLabels))
				{
					labelAt.Add((double)i);
					labels.Add(scale.AutoLabels ? PointLabel(i) : m_XAxis.Labels.Get(i));
				}
			}

			float lineHeight = font.GetHeight(g);
			float yLabelWidth = 0;
			foreach(double tick in yTicks)
				yLabelWidth = Math.Max(yLabelWidth, g.MeasureString(m_YAxis.FormatValue(tick), font).Width);
			float left = area.X + yLabelWidth + 6 + (m_YAxis.Title.Length > 0 ? lineHeight + 4 : 0);
			float right = area.Right - lineHeight;
			if(labels.Count > 0 && m_XAxis.Visible)
			{
				// the first and last x labels are centred on the ends of the axis: keep them inside
				left = Math.Max(left, area.X + g.MeasureString((string)labels[0], font).Width / 2);
				right = Math.Min(right, area.Right - g.MeasureString((string)labels[labels.Count - 1], font).Width / 2);
			}
			float bottom = area.Bottom - lineHeight * (m_XAxis.StaggerTexts ? 2 : 1) - 6 - (m_XAxis.Title.Length > 0 ? lineHeight + 4 : 0);
			m_Plot = RectangleF.FromLTRB(left, area.Y + lineHeight / 2, right, bottom);
			if(m_Plot.Width < 10 || m_Plot.Height < 10)
				return;

			StringFormat centered = new StringFormat();
			centered.Alignment = StringAlignment.Center;
			StringFormat rightAligned = new StringFormat();
			rightAligned.Alignment = StringAlignment.Far;
			rightAligned.LineAlignment = StringAlignment.Center;

			using(Pen grid = m_YAxis.MajorGridLine.CreatePen(m_YAxis.MajorGridLine.Width))
			{
				foreach(double tick in yTicks)
				{
					float y = YPos(tick);
					if(grid != null)
						g.DrawLine(grid, m_Plot.Left, y, m_Plot.Right, y);
					if(m_YAxis.Visible)
						g.DrawString(m_YAxis.FormatValue(tick), font, Brushes.Black, new RectangleF(area.X, y - lineHeight, left - 4 - area.X, 2 * lineHeight), rightAligned);
				}
			}
			using(Pen grid = m_XAxis.MajorGridLine.CreatePen(m_XAxis.MajorGridLine.Width))
			{
				foreach(double tick in tickAt)
					if(grid != null)
						g.DrawLine(grid, XPos(tick), m_Plot.Top, XPos(tick), m_Plot.Bottom);
			}
			if(m_YAxis.Visible)
				g.DrawLine(Pens.Black, m_Plot.Left, m_Plot.Top, m_Plot.Left, m_Plot.Bottom);
			if(m_XAxis.Visible)
			{
				g.DrawLine(Pens.Black, m_Plot.Left, m_Plot.Bottom, m_Plot.Right, m_Plot.Bottom);
				for(int i = 0; i < labels.Count; i++)
				{
					float x = XPos((double)labelAt[i]);
					g.DrawLine(Pens.Black, x, m_Plot.Bottom, x, m_Plot.Bottom + 3);
					float y = m_Plot.Bottom + 4 + (m_XAxis.StaggerTexts && i % 2 == 1 ? lineHeight : 0);
					g.DrawString((string)labels[i], font, Brushes.Black, x, y, centered);
				}
				if(m_XAxis.Title.Length > 0)
					g.DrawString(m_XAxis.Title, font, Brushes.Black, m_Plot.X + m_Plot.Width / 2, area.Bottom - lineHeight - 2, centered);
			}
			if(m_YAxis.Visible && m_YAxis.Title.Length > 0)
			{
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				g.TranslateTransform(area.X, m_Plot.Y + m_Plot.Height / 2);
				g.RotateTransform(-90);
				g.DrawString(m_YAxis.Title, font, Brushes.Black, 0, 0, centered);
				g.Restore(state);
			}

			foreach(AxisConstLine line in m_YAxis.ConstLines)
				if(line.Value >= m_dYLow && line.Value <= m_dYHigh)
					DrawLine(g, line.LineProperties, m_Plot.Left, YPos(line.Value), m_Plot.Right, YPos(line.Value));
			foreach(AxisConstLine line in m_XAxis.ConstLines)
			{
				float x = XPos(line.Value);
				if(x >= m_Plot.Left && x <= m_Plot.Right)
					DrawLine(g, line.LineProperties, x, m_Plot.Top, x, m_Plot.Bottom);
			}

			int bar = 0;
			foreach(Series series in m_Series)
			{
				if(series is BarSeries)
					PaintBars(g, font, series, bar++, bars);
				else if(series is LineSeries)
					PaintLine(g, font, (LineSeries)series);
			}
		}

		private void PaintBars(Graphics g, Font font, Series series, int bar, int bars)
		{
			float slot = m_Plot.Width / Math.Max(1, m_nCount);
			float width = slot * 0.7f / bars;
			float zero = YPos(Math.Max(m_dYLow, Math.Min(m_dYHigh, 0)));
			bool gradient = series.Appearance.FillMode == AppearanceFillMode.Gradient;
			for(int i = 0; i < series.Values.Count; i++)
			{
				double value;
				if(!series.Values.TryGetValue(i, out value))
					continue;
				float y = YPos(value);
				RectangleF rect = new RectangleF(m_Plot.X + i * slot + slot * 0.15f + bar * width, Math.Min(y, zero), width, Math.Abs(zero - y));
				using(Brush brush = series.GetFill(i).CreateBrush(rect, gradient))
					g.FillRectangle(brush, rect);
				LineProperties border = series.GetBorder(i);
				using(Pen pen = border.CreatePen(border.Width))
					if(pen != null)
						g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
				DrawDataLabel(g, font, series.GetDataLabel(i, true), rect.X + rect.Width / 2, rect.Y - font.GetHeight(g) - 1);
			}
		}

		private void PaintLine(Graphics g, Font font, LineSeries series)
		{
			bool markers = series.LineStyle == LineSeriesStyle.MarkersAndLines;
			ArrayList points = new ArrayList();
			using(Pen pen = series.LineBorder.CreatePen(Math.Max(1, series.LineWidth)))
			{
				for(int i = 0; i <= series.Values.Count; i++)
				{
					double x, y;
					if(i < series.Values.Count && series.Values.TryGetValue(i, out y) && GetX(series, i, out x))
					{
						points.Add(new PointF(XPos(x), YPos(y)));
						continue;
					}
					// an empty point (or the end) closes the segment drawn so far
					if(points.Count > 1)
						g.DrawLines(pen, (PointF[])points.ToArray(typeof(PointF)));
					points.Clear();
				}
				for(int i = 0; i < series.Values.Count; i++)
				{
					double x, y;
					if(!series.Values.TryGetValue(i, out y) || !GetX(series, i, out x))
						continue;
					RectangleF marker = new RectangleF(XPos(x) - 3, YPos(y) - 3, 6, 6);
					if(markers)
					{
						using(Brush brush = series.LineFillEffect.CreateBrush(marker, false))
							g.FillRectangle(brush, marker);
						g.DrawRectangle(Pens.Black, marker.X, marker.Y, marker.Width, marker.Height);
					}
					DrawDataLabel(g, font, series.GetDataLabel(i, markers), marker.X + 3, marker.Y - font.GetHeight(g));
				}
			}
		}

		/// <summary>X of a point: its X value on a valued axis when the series uses them, else its index.</summary>
		private bool GetX(Series series, int index, out double x)
		{
			LineSeries line = series as LineSeries;
			if(m_XAxis.IsValued && line != null && line.UseXValues)
				return line.XValues.TryGetValue(index, out x);
			x = index;
			return true;
		}

		private string PointLabel(int index)
		{
			foreach(Series series in m_Series)
				if(series.GetLabel(index).Length > 0)
					return series.GetLabel(index);
			return (index + 1).ToString();
		}

		private float XPos(double x)
		{
			if(m_XAxis.IsValued)
				return m_Plot.X + (float)((x - m_dXLow) / (m_dXHigh - m_dXLow)) * m_Plot.Width;
			if(m_XAxis.ScaleMode == AxisScaleMode.FitInRange)
				return m_nCount > 1 ? m_Plot.X + (float)x * m_Plot.Width / (m_nCount - 1) : m_Plot.X + m_Plot.Width / 2;
			return m_Plot.X + ((float)x + 0.5f) * m_Plot.Width / Math.Max(1, m_nCount);
		}

		private float YPos(double y)
		{
			return m_Plot.Bottom - (float)((y - m_dYLow) / (m_dYHigh - m_dYLow)) * m_Plot.Height;
		}

		#endregion

		#region Pie and radar

		private void PaintPie(Graphics g, RectangleF area, Font font, PieSeries series)
		{
			float lineHeight = font.GetHeight(g), labelWidth = 0;
			double total = 0, value;
			for(int i = 0; i < series.Values.Count; i++)
			{
				if(series.Values.TryGetValue(i, out value) && value > 0)
					total += value;
				string label = series.GetDataLabel(i, true);
				if(label != null)
					labelWidth = Math.Max(labelWidth, g.MeasureString(label, font).Width);
			}
			// room for the data labels around the pie
			float radius = Math.Min(area.Width / 2 - labelWidth - 4, area.Height / 2 - 2 * lineHeight);
			if(radius < 4)
				return;
			PointF center = new PointF(area.X + area.Width / 2, area.Y + area.Height / 2);
			if(total <= 0)
			{
				g.DrawEllipse(Pens.Gray, center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
				return;
			}
			bool gradient = series.Appearance.FillMode == AppearanceFillMode.Gradient;
			float start = -90;
			for(int i = 0; i < series.Values.Count; i++)
			{
				if(!series.Values.TryGetValue(i, out value) || value <= 0)
					continue;
				float sweep = (float)(value / total * 360);
				double middle = (start + sweep / 2) * Math.PI / 180;
				float explode = series.GetExplode(i);
				RectangleF rect = new RectangleF(center.X - radius + explode * (float)Math.Cos(middle),
					center.Y - radius + explode * (float)Math.Sin(middle), 2 * radius, 2 * radius);
				using(Brush brush = series.GetFill(i).CreateBrush(rect, gradient))
					g.FillPie(brush, rect.X, rect.Y, rect.Width, rect.Height, start, sweep);
				LineProperties border = series.GetBorder(i);
				using(Pen pen = border.CreatePen(border.Width))
					if(pen != null)
						g.DrawPie(pen, rect.X, rect.Y, rect.Width, rect.Height, start, sweep);
				string text = series.GetDataLabel(i, true);
				if(text != null)
				{
					// the label's box touches the pie's edge at the middle of the slice
					SizeF size = g.MeasureString(text, font);
					float distance = radius + explode + 4;
					DrawDataLabel(g, font, text, center.X + (distance + size.Width / 2) * (float)Math.Cos(middle),
						center.Y + (distance + size.Height / 2) * (float)Math.Sin(middle) - size.Height / 2);
				}
				start += sweep;
			}
		}

		private void PaintRadar(Graphics g, RectangleF area, Font font)
		{
			int spokes = 0;
			double max = 0, value;
			foreach(Series series in m_Series)
			{
				spokes = Math.Max(spokes, series.Values.Count);
				for(int i = 0; i < series.Values.Count; i++)
					if(series.Values.TryGetValue(i, out value))
						max = Math.Max(max, value);
			}
			spokes = Math.Max(3, spokes);
			float lineHeight = font.GetHeight(g);
			m_fRadius = Math.Min(area.Width, area.Height) / 2 - 2 * lineHeight;
			if(m_fRadius < 4)
				return;
			m_Center = new PointF(area.X + area.Width / 2, area.Y + area.Height / 2);
			double[] ticks = m_RadarAxis.NumericScale.GetTicks(0, max, false, out m_dYLow, out m_dYHigh);

			StringFormat centered = new StringFormat();
			centered.Alignment = StringAlignment.Center;
			using(Pen grid = m_RadarAxis.MajorGridLine.CreatePen(Math.Max(1, m_RadarAxis.MajorGridLine.Width)))
			{
				foreach(double tick in ticks)
					if(tick > m_dYLow)
						g.DrawPolygon(grid, RadarPolygon(null, spokes, tick));
			}
			for(int k = 0; k < spokes; k++)
			{
				PointF end = RadarPoint(k, spokes, m_dYHigh);
				g.DrawLine(Pens.Gray, m_Center, end);
				double angle = RadarAngle(k, spokes);
				float dx = -(float)Math.Sin(angle) * m_RadarAxis.MinorTickLength, dy = (float)Math.Cos(angle) * m_RadarAxis.MinorTickLength;
				foreach(double tick in ticks)
				{
					PointF at = RadarPoint(k, spokes, tick);
					g.DrawLine(Pens.Gray, at.X - dx, at.Y - dy, at.X + dx, at.Y + dy);
				}
				float distance = m_fRadius + lineHeight;
				g.DrawString(m_RadarAxis.RadarLabels.Get(k), font, Brushes.Black, m_Center.X + distance * (float)Math.Cos(angle),
					m_Center.Y + distance * (float)Math.Sin(angle) - lineHeight / 2, centered);
			}
			foreach(Series series in m_Series)
			{
				RadarSeries radar = series as RadarSeries;
				if(radar == null)
					continue;
				PointF[] points = RadarPolygon(radar, spokes, 0);
				if(radar.Style == RadarStyle.PolygonArea)
				{
					using(Brush brush = radar.RadarFillEffect.CreateBrush(RectangleF.Empty, false))
						g.FillPolygon(brush, points);
				}
				using(Pen pen = radar.RadarBorder.CreatePen(radar.RadarBorder.Width))
					if(pen != null)
						g.DrawPolygon(pen, points);
				for(int k = 0; k < points.Length; k++)
				{
					using(Brush brush = radar.Markers.FillEffect.CreateBrush(RectangleF.Empty, false))
						g.FillRectangle(brush, points[k].X - 3, points[k].Y - 3, 6, 6);
					DrawDataLabel(g, font, radar.GetDataLabel(k, true), points[k].X, points[k].Y - lineHeight - 2);
				}
			}
		}

		/// <summary>The series' values (empty ones at the centre) on every spoke, or the ring at value.</summary>
		private PointF[] RadarPolygon(RadarSeries series, int spokes, double value)
		{
			PointF[] points = new PointF[spokes];
			for(int k = 0; k < spokes; k++)
			{
				double v = value;
				if(series != null && !series.Values.TryGetValue(k, out v))
					v = m_dYLow;
				points[k] = RadarPoint(k, spokes, v);
			}
			return points;
		}

		private PointF RadarPoint(int spoke, int spokes, double value)
		{
			double angle = RadarAngle(spoke, spokes);
			float r = (float)((value - m_dYLow) / (m_dYHigh - m_dYLow)) * m_fRadius;
			return new PointF(m_Center.X + r * (float)Math.Cos(angle), m_Center.Y + r * (float)Math.Sin(angle));
		}

		/// <summary>The first spoke points up, the others follow clockwise.</summary>
		private static double RadarAngle(int spoke, int spokes)
		{
			return -Math.PI / 2 + 2 * Math.PI * spoke / spokes;
		}

		#endregion

		private static void DrawLine(Graphics g, LineProperties line, float x1, float y1, float x2, float y2)
		{
			using(Pen pen = line.CreatePen(line.Width))
				if(pen != null)
					g.DrawLine(pen, x1, y1, x2, y2);
		}

		private static void DrawDataLabel(Graphics g, Font font, string text, float x, float y)
		{
			if(text == null || text.Length == 0)
				return;
			StringFormat centered = new StringFormat();
			centered.Alignment = StringAlignment.Center;
			g.DrawString(text, font, Brushes.Black, x, y, centered);
		}
	}

	public class ChartCollection : CollectionBase
	{
		internal ChartCollection()
		{
			InnerList.Add(new Chart());
		}

		public Chart this[int index]
		{
			get { return (Chart)InnerList[index]; }
		}
	}
}
