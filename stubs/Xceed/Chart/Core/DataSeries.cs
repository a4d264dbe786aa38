// Stand-in for the Xceed.Chart.Core data series types (component library not served by any
// registry): one list per property of the data points (values, x values, labels, fills, borders),
// which a sort keeps in step.
using System;
using System.Collections;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	[Flags]
	public enum DataSeriesMask { NoMask = 0, Value = 1, XValue = 2, Label = 4, FillEffect = 8, Border = 16, Explode = 32 }

	public enum DataSeriesSortOrder { Ascending, Descending }

	/// <summary>None: an empty point (null or DBNull) gets no made-up value; it is left out and breaks the line.</summary>
	public enum EmptyDataPointsValueMode { None }

	public class EmptyDataPoints
	{
		private EmptyDataPointsValueMode m_nValueMode = EmptyDataPointsValueMode.None;

		public EmptyDataPointsValueMode ValueMode { get { return m_nValueMode; } set { m_nValueMode = value; } }
	}

	public class DataSeries
	{
		private ArrayList m_Items = new ArrayList();
		private EmptyDataPoints m_EmptyDataPoints = new EmptyDataPoints();
		private ValueFormatting m_ValueFormatting = new ValueFormatting();

		public void Add(object value)
		{
			m_Items.Add(value);
		}

		public object this[int index]
		{
			get { return m_Items[index]; }
			set { m_Items[index] = value; }
		}

		public int Count
		{
			get { return m_Items.Count; }
		}

		public EmptyDataPoints EmptyDataPoints { get { return m_EmptyDataPoints; } }
		public ValueFormatting ValueFormatting { get { return m_ValueFormatting; } }

		internal object Get(int index)
		{
			return index < m_Items.Count ? m_Items[index] : null;
		}

		/// <summary>The point as a number; false for an empty or missing point.</summary>
		internal bool TryGetValue(int index, out double value)
		{
			value = 0;
			object item = Get(index);
			if(item == null || item is DBNull)
				return false;
			value = Convert.ToDouble(item);
			return !double.IsNaN(value);
		}

		internal void Reorder(int[] order)
		{
			ArrayList items = new ArrayList(m_Items.Count);
			foreach(int index in order)
				items.Add(Get(index));
			for(int i = order.Length; i < m_Items.Count; i++)
				items.Add(m_Items[i]);
			m_Items = items;
		}
	}

	/// <summary>The data series of one chart series; the first one leads when sorting.</summary>
	public class DataSeriesCollection : CollectionBase
	{
		internal void Add(DataSeries series)
		{
			InnerList.Add(series);
		}

		/// <summary>Orders the points by the first data series (empty points last), moving the others with them.</summary>
		public void Sort(DataSeriesSortOrder order)
		{
			if(Count == 0)
				return;
			DataSeries keys = (DataSeries)InnerList[0];
			int[] indexes = new int[keys.Count];
			double[] values = new double[keys.Count];
			for(int i = 0; i < indexes.Length; i++)
			{
				indexes[i] = i;
				if(!keys.TryGetValue(i, out values[i]))
					values[i] = order == DataSeriesSortOrder.Descending ? double.NegativeInfinity : double.PositiveInfinity;
			}
			// insertion sort: stable, so equal points keep the order they were added in
			for(int i = 1; i < indexes.Length; i++)
			{
				int index = indexes[i];
				int j = i - 1;
				for(; j >= 0 && (order == DataSeriesSortOrder.Descending ? values[indexes[j]] < values[index] : values[indexes[j]] > values[index]); j--)
					indexes[j + 1] = indexes[j];
				indexes[j + 1] = index;
			}
			foreach(DataSeries series in InnerList)
				series.Reorder(indexes);
		}
	}
}
