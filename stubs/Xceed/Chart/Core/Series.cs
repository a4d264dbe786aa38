// Stand-in for the Xceed.Chart.Core series types (component library not served by any registry):
// line (XY), bar, pie and radar series holding their data points, labels and colours.
using System;
using System.Collections;
using System.Drawing;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Core
{
	public enum SeriesType { Bar, Line, Pie, Radar }

	/// <summary>ConstantLabel labels every point; LabelWhenPoints only points that are drawn as markers, bars or slices.</summary>
	public enum DataLabelsMode { None, ConstantLabel, LabelWhenPoints }

	/// <summary>
	/// Colour of points that were given no fill of their own: OneColor and Constant use the
	/// series colour, the others one palette colour per point; Gradient also shades each fill.
	/// </summary>
	public enum AppearanceFillMode { DataPoints, Multicolor, Gradient, OneColor, Constant }

	/// <summary>Line and Normal draw the line, MarkersAndLines also a marker on each point.</summary>
	public enum LineSeriesStyle { Line, Normal, MarkersAndLines }

	/// <summary>How several line series share the chart; a flat chart overlays them in both modes.</summary>
	public enum MultiLineMode { Simple, Series }

	/// <summary>Line draws the radar outline, PolygonArea also fills it.</summary>
	public enum RadarStyle { Line, PolygonArea }

	public class DataLabels
	{
		private DataLabelsMode m_nMode = DataLabelsMode.ConstantLabel;
		private string m_Format = "<value>";

		public DataLabelsMode Mode { get { return m_nMode; } set { m_nMode = value; } }
		/// <summary>Text of a label: &lt;value&gt; and &lt;label&gt; stand for the point's value and label.</summary>
		public string Format { get { return m_Format; } set { m_Format = value == null ? "" : value; } }
	}

	public class SeriesAppearance
	{
		private AppearanceFillMode m_nFillMode = AppearanceFillMode.DataPoints;

		public AppearanceFillMode FillMode { get { return m_nFillMode; } set { m_nFillMode = value; } }
	}

	public class Markers
	{
		private FillEffect m_FillEffect;

		internal Markers(Color color)
		{
			m_FillEffect = new FillEffect(color);
		}

		public FillEffect FillEffect { get { return m_FillEffect; } }
	}

	public abstract class Series
	{
		internal static readonly Color[] Palette = { Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.Gold,
			Color.MediumPurple, Color.DarkCyan, Color.Chocolate, Color.HotPink, Color.SlateGray, Color.Olive };

		private string m_Name = "";
		private DataSeries m_Values = new DataSeries();
		private DataSeries m_Labels = new DataSeries();
		private DataSeries m_FillEffects = new DataSeries();
		private DataSeries m_Borders = new DataSeries();
		private DataLabels m_DataLabels = new DataLabels();
		private SeriesAppearance m_Appearance = new SeriesAppearance();
		private Color m_Color;

		internal Series(Color color)
		{
			m_Color = color;
		}

		public string Name { get { return m_Name; } set { m_Name = value == null ? "" : value; } }
		public DataSeries Values { get { return m_Values; } }
		public DataLabels DataLabels { get { return m_DataLabels; } }
		public SeriesAppearance Appearance { get { return m_Appearance; } }

		/// <summary>
		/// The data series named in first, then (unless onlyFirst) every other one not named in skip;
		/// sorting the result sorts the points by the first one.
		/// </summary>
		public DataSeriesCollection GetDataSeries(DataSeriesMask first, DataSeriesMask skip, bool onlyFirst)
		{
			DataSeriesCollection result = new DataSeriesCollection();
			for(int pass = 0; pass < (onlyFirst ? 1 : 2); pass++)
			{
				for(int bit = 1; bit <= (int)DataSeriesMask.Explode; bit <<= 1)
				{
					DataSeriesMask mask = (DataSeriesMask)bit;
					bool wanted = pass == 0 ? (first & mask) != 0 : (first & mask) == 0 && (skip & mask) == 0;
					DataSeries series = GetDataSeries(mask);
					if(wanted && series != null)
						result.Add(series);
				}
			}
			return result;
		}

		internal virtual DataSeries GetDataSeries(DataSeriesMask mask)
		{
			switch(mask)
			{
				case DataSeriesMask.Value: return m_Values;
				case DataSeriesMask.Label: return m_Labels;
				case DataSeriesMask.FillEffect: return m_FillEffects;
				case DataSeriesMask.Border: return m_Borders;
			}
			return null;
		}

		internal void AddPoint(double value, string label, FillEffect fill, LineProperties border)
		{
			int count = m_Values.Count;
			m_Values.Add(value);
			Append(m_Labels, count, label);
			Append(m_FillEffects, count, fill);
			Append(m_Borders, count, border);
		}

		internal static void Append(DataSeries series, int index, object item)
		{
			while(series.Count < index)
				series.Add(null);
			series.Add(item);
		}

		internal string GetLabel(int index)
		{
			object label = m_Labels.Get(index);
			return label == null ? "" : label.ToString();
		}

		internal FillEffect GetFill(int index)
		{
			FillEffect fill = m_FillEffects.Get(index) as FillEffect;
			if(fill != null)
				return fill;
			AppearanceFillMode mode = m_Appearance.FillMode;
			return new FillEffect(mode == AppearanceFillMode.OneColor || mode == AppearanceFillMode.Constant
				? SeriesColor : Palette[index % Palette.Length]);
		}

		internal LineProperties GetBorder(int index)
		{
			LineProperties border = m_Borders.Get(index) as LineProperties;
			return border != null ? border : new LineProperties();
		}

		/// <summary>The data label of a point, or null when it is not shown.</summary>
		internal string GetDataLabel(int index, bool pointDrawn)
		{
			double value;
			if(!m_Values.TryGetValue(index, out value))
				return null;
			if(m_DataLabels.Mode == DataLabelsMode.None || (m_DataLabels.Mode == DataLabelsMode.LabelWhenPoints && !pointDrawn))
				return null;
			return m_DataLabels.Format.Replace("<value>", m_Values.ValueFormatting.FormatValue(value, false))
				.Replace("<label>", GetLabel(index));
		}

		/// <summary>Legend: the series by name, or (bar, pie) each labelled point.</summary>
		internal virtual void AddLegendEntries(ArrayList texts, ArrayList colors)
		{
			if(m_Name.Length == 0)
				return;
			texts.Add(m_Name);
			colors.Add(SeriesColor);
		}

		internal virtual Color SeriesColor
		{
			get { return m_Color; }
		}

		internal void AddPointLegendEntries(ArrayList texts, ArrayList colors)
		{
			for(int i = 0; i < m_Values.Count; i++)
			{
				if(GetLabel(i).Trim().Length == 0)
					continue;
				texts.Add(GetLabel(i));
				colors.Add(GetFill(i).Color);
			}
		}
	}

	public class LineSeries : Series
	{
		private LineProperties m_LineBorder;
		private FillEffect m_LineFillEffect = new FillEffect();
		private LineSeriesStyle m_nLineStyle = LineSeriesStyle.Line;
		private int m_nLineWidth = 1;
		private MultiLineMode m_nMultiLineMode = MultiLineMode.Simple;
		private bool m_bUseXValues;
		private DataSeries m_XValues = new DataSeries();

		internal LineSeries(Color color) : base(color)
		{
			m_LineBorder = new LineProperties(color, 1);
		}

		/// <summary>Colour and pattern of the line.</summary>
		public LineProperties LineBorder { get { return m_LineBorder; } }
		/// <summary>Fill of the markers.</summary>
		public FillEffect LineFillEffect { get { return m_LineFillEffect; } }
		public LineSeriesStyle LineStyle { get { return m_nLineStyle; } set { m_nLineStyle = value; } }
		public int LineWidth { get { return m_nLineWidth; } set { m_nLineWidth = value; } }
		public MultiLineMode MultiLineMode { get { return m_nMultiLineMode; } set { m_nMultiLineMode = value; } }
		/// <summary>On: a valued X axis places the points by XValues; off: by index.</summary>
		public bool UseXValues { get { return m_bUseXValues; } set { m_bUseXValues = value; } }
		public DataSeries XValues { get { return m_XValues; } }

		public void AddXY(double value, double xValue)
		{
			AddXY(value, xValue, "");
		}

		public void AddXY(double value, double xValue, string label)
		{
			Append(m_XValues, Values.Count, xValue);
			AddPoint(value, label, null, null);
		}

		internal override DataSeries GetDataSeries(DataSeriesMask mask)
		{
			return mask == DataSeriesMask.XValue ? m_XValues : base.GetDataSeries(mask);
		}

		internal override Color SeriesColor
		{
			get { return m_LineBorder.Color; }
		}
	}

	/// <summary>The line series that Series.Add(SeriesType.Line) makes: its points may carry X values.</summary>
	public class XYScatterSeries : LineSeries
	{
		internal XYScatterSeries(Color color) : base(color)
		{
		}
	}

	public class BarSeries : Series
	{
		internal BarSeries(Color color) : base(color)
		{
		}

		public void Add(double value, string label, FillEffect fillEffect, LineProperties border)
		{
			AddPoint(value, label, fillEffect, border);
		}

		internal override void AddLegendEntries(ArrayList texts, ArrayList colors)
		{
			AddPointLegendEntries(texts, colors);
		}
	}

	public class PieSeries : Series
	{
		private DataSeries m_Explodes = new DataSeries();

		internal PieSeries(Color color) : base(color)
		{
		}

		/// <summary>Adds a slice pulled out of the pie by explodeDistance pixels.</summary>
		public void AddPie(double value, int explodeDistance, string label, FillEffect fillEffect, LineProperties border)
		{
			Append(m_Explodes, Values.Count, explodeDistance);
			AddPoint(value, label, fillEffect, border);
		}

		internal int GetExplode(int index)
		{
			object explode = m_Explodes.Get(index);
			return explode == null ? 0 : (int)explode;
		}

		internal override DataSeries GetDataSeries(DataSeriesMask mask)
		{
			return mask == DataSeriesMask.Explode ? m_Explodes : base.GetDataSeries(mask);
		}

		internal override void AddLegendEntries(ArrayList texts, ArrayList colors)
		{
			AddPointLegendEntries(texts, colors);
		}
	}

	public class RadarSeries : Series
	{
		private Markers m_Markers;
		private LineProperties m_RadarBorder;
		private FillEffect m_RadarFillEffect;
		private RadarStyle m_nStyle = RadarStyle.Line;

		internal RadarSeries(Color color) : base(color)
		{
			m_Markers = new Markers(color);
			m_RadarBorder = new LineProperties(color, 1);
			m_RadarFillEffect = new FillEffect(color);
		}

		public Markers Markers { get { return m_Markers; } }
		public LineProperties RadarBorder { get { return m_RadarBorder; } }
		public FillEffect RadarFillEffect { get { return m_RadarFillEffect; } }
		public RadarStyle Style { get { return m_nStyle; } set { m_nStyle = value; } }

		internal override Color SeriesColor
		{
			get { return m_RadarBorder.Color; }
		}
	}

	public class SeriesCollection : CollectionBase
	{
		public Series Add(SeriesType type)
		{
			Color color = Series.Palette[Count % Series.Palette.Length];
			Series series;
			switch(type)
			{
				case SeriesType.Bar: series = new BarSeries(color); break;
				case SeriesType.Pie: series = new PieSeries(color); break;
				case SeriesType.Radar: series = new RadarSeries(color); break;
				default: series = new XYScatterSeries(color); break;
			}
			InnerList.Add(series);
			return series;
		}

		public Series this[int index]
		{
			get { return (Series)InnerList[index]; }
		}
	}
}
