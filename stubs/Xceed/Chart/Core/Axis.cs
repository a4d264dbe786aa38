// Stand-in for the Xceed.Chart.Core axis types (component library not served by any registry):
// axes with their scales, labels, grid lines and constant lines, and how a scale finds its range
// and ticks.
using System;
using System.Collections;
using System.Drawing;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	public enum StandardAxis { PrimaryY, PrimaryX, Radar }

	/// <summary>Dimension places points by index in slots, FitInRange by index edge to edge.</summary>
	public enum AxisScaleMode { Dimension, FitInRange, Numeric, DateTime }

	public enum MajorTickModeNumeric { Automatic, CustomStep }

	public class Axis
	{
		private AxisScaleMode m_nScaleMode;
		private AxisScale m_DimensionScale = new AxisScale();
		private AxisScaleValue m_NumericScale = new AxisScaleValue();
		private AxisScaleValue m_DateTimeScale = new AxisScaleValue();
		private AxisLabelCollection m_Labels = new AxisLabelCollection();
		private AxisConstLineCollection m_ConstLines = new AxisConstLineCollection();
		private LineProperties m_MajorGridLine = new LineProperties(Color.LightGray, 1);
		private ValueFormatting m_ValueFormatting = new ValueFormatting();
		private bool m_bStaggerTexts;
		private bool m_bVisible = true;
		private string m_Title = "";

		internal Axis(AxisScaleMode mode)
		{
			m_nScaleMode = mode;
		}

		public AxisScaleMode ScaleMode { get { return m_nScaleMode; } set { m_nScaleMode = value; } }
		public AxisScale DimensionScale { get { return m_DimensionScale; } }
		public AxisScaleValue NumericScale { get { return m_NumericScale; } }
		public AxisScaleValue DateTimeScale { get { return m_DateTimeScale; } }
		/// <summary>Texts of the data points when DimensionScale.AutoLabels is off.</summary>
		public AxisLabelCollection Labels { get { return m_Labels; } }
		public AxisConstLineCollection ConstLines { get { return m_ConstLines; } }
		public LineProperties MajorGridLine { get { return m_MajorGridLine; } }
		public ValueFormatting ValueFormatting { get { return m_ValueFormatting; } }
		/// <summary>Puts every other label one line lower so that long texts do not overlap.</summary>
		public bool StaggerTexts { get { return m_bStaggerTexts; } set { m_bStaggerTexts = value; } }
		public bool Visible { get { return m_bVisible; } set { m_bVisible = value; } }
		public string Title { get { return m_Title; } set { m_Title = value == null ? "" : value; } }

		internal bool IsValued
		{
			get { return m_nScaleMode == AxisScaleMode.Numeric || m_nScaleMode == AxisScaleMode.DateTime; }
		}

		internal AxisScaleValue ValueScale
		{
			get { return m_nScaleMode == AxisScaleMode.DateTime ? m_DateTimeScale : m_NumericScale; }
		}

		internal string FormatValue(double value)
		{
			return m_ValueFormatting.FormatValue(value, m_nScaleMode == AxisScaleMode.DateTime);
		}
	}

	public class RadarAxis : Axis
	{
		private AxisLabelCollection m_RadarLabels = new AxisLabelCollection();
		private int m_nMinorTickLength = 3;

		internal RadarAxis() : base(AxisScaleMode.Numeric)
		{
		}

		/// <summary>The texts at the ends of the spokes, by spoke.</summary>
		public AxisLabelCollection RadarLabels { get { return m_RadarLabels; } }
		/// <summary>Length of the marks where the value rings cross the spokes.</summary>
		public int MinorTickLength { get { return m_nMinorTickLength; } set { m_nMinorTickLength = value; } }
	}

	/// <summary>Scale of an axis whose points are placed by index.</summary>
	public class AxisScale
	{
		private bool m_bAutoLabels = true;
		private int m_nLabelStep = 1;
		private int m_nTickStep = 1;

		/// <summary>On: points are labelled with their own labels (or number); off: with the axis' Labels.</summary>
		public bool AutoLabels { get { return m_bAutoLabels; } set { m_bAutoLabels = value; } }
		public int NumberOfDataPointsBetweenLabels { get { return m_nLabelStep; } set { m_nLabelStep = value; } }
		public int NumberOfDataPointsBetweenTicks { get { return m_nTickStep; } set { m_nTickStep = value; } }
	}

	/// <summary>Scale of an axis whose points are placed by value.</summary>
	public class AxisScaleValue : AxisScale
	{
		private static readonly double[] s_DateSteps = { 1 / 1440.0, 5 / 1440.0, 15 / 1440.0, 30 / 1440.0,
			1 / 24.0, 2 / 24.0, 3 / 24.0, 6 / 24.0, 12 / 24.0, 1, 2, 7, 14, 30, 91, 182, 365 };
		private bool m_bAutoMin = true;
		private bool m_bAutoMax = true;
		private double m_dMin;
		private double m_dMax = 100;
		private MajorTickModeNumeric m_nMajorTickMode = MajorTickModeNumeric.Automatic;
		private double m_dCustomStep = 1;
		private int m_nMaxTickCount = 10;
		private bool m_bRoundToTickMin = true;
		private bool m_bRoundToTickMax = true;

		public bool AutoMin { get { return m_bAutoMin; } set { m_bAutoMin = value; } }
		public bool AutoMax { get { return m_bAutoMax; } set { m_bAutoMax = value; } }
		public double Min { get { return m_dMin; } set { m_dMin = value; } }
		public double Max { get { return m_dMax; } set { m_dMax = value; } }
		public MajorTickModeNumeric MajorTickMode { get { return m_nMajorTickMode; } set { m_nMajorTickMode = value; } }
		public double CustomStep { get { return m_dCustomStep; } set { m_dCustomStep = value; } }
		public int MaxTickCount { get { return m_nMaxTickCount; } set { m_nMaxTickCount = value; } }
		public bool RoundToTickMin { get { return m_bRoundToTickMin; } set { m_bRoundToTickMin = value; } }
		public bool RoundToTickMax { get { return m_bRoundToTickMax; } set { m_bRoundToTickMax = value; } }

		/// <summary>
		/// Range and major ticks for data from dataMin to dataMax: fixed ends where Auto is off,
		/// automatic ends widened to whole steps where RoundToTick is on.
		/// </summary>
		internal double[] GetTicks(double dataMin, double dataMax, bool dateTime, out double min, out double max)
		{
			min = m_bAutoMin ? dataMin : m_dMin;
			max = m_bAutoMax ? dataMax : m_dMax;
			if(max <= min)
			{
				if(m_bAutoMax)
					max = min + (dateTime ? 1 : Math.Max(1, Math.Abs(min)));
				else
					min = max - 1;
			}
			double step;
			if(m_nMajorTickMode == MajorTickModeNumeric.CustomStep && m_dCustomStep > 0)
				step = m_dCustomStep;
			else
				step = NiceStep((max - min) / Math.Max(1, m_nMaxTickCount - 1), dateTime);
			if(m_bAutoMin && m_bRoundToTickMin)
				min = Math.Floor(min / step) * step;
			if(m_bAutoMax && m_bRoundToTickMax)
				max = Math.Ceiling(max / step) * step;
			ArrayList ticks = new ArrayList();
			for(double tick = Math.Ceiling(min / step - 1e-9) * step; tick <= max + step * 1e-9 && ticks.Count < 1000; tick += step)
				ticks.Add(tick);
			return (double[])ticks.ToArray(typeof(double));
		}

		private static double NiceStep(double raw, bool dateTime)
		{
			if(dateTime)
			{
				foreach(double step in s_DateSteps)
					if(step >= raw)
						return step;
				return 365 * NiceStep(raw / 365, false);
			}
			double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double fraction = raw / power;
			return (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
		}
	}

	public class AxisLabelCollection : CollectionBase
	{
		public void Add(string label)
		{
			InnerList.Add(label);
		}

		public string this[int index]
		{
			get { return (string)InnerList[index]; }
			set { InnerList[index] = value; }
		}

		internal string Get(int index)
		{
			return index < InnerList.Count ? (string)InnerList[index] : "";
		}
	}

	/// <summary>A line across the chart at a value of the axis.</summary>
	public class AxisConstLine
	{
		private LineProperties m_LineProperties = new LineProperties();
		private double m_dValue;

		public LineProperties LineProperties { get { return m_LineProperties; } }
		public double Value { get { return m_dValue; } set { m_dValue = value; } }
	}

	public class AxisConstLineCollection : CollectionBase
	{
		public AxisConstLine Add()
		{
			AxisConstLine line = new AxisConstLine();
			InnerList.Add(line);
			return line;
		}

		public AxisConstLine this[int index]
		{
			get { return (AxisConstLine)InnerList[index]; }
		}
	}
}
