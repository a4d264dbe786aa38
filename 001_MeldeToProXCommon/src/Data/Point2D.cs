/*
 * Turns parallel arrays of keys and x/y values into Point2D objects ranked by how far each lies
 * from the typical point. The constructor finds the per-axis maxima. It then scales each
 * non-negative point by those maxima and feeds its distance from the origin to a TrendedData while
 * summing each axis. Finally it stores each point's standardized deviation and its share of each
 * axis total. Points compare by deviation, so sorting orders them from least to most deviating.
 */
using System;
using System.Collections;


namespace MeldeTo.ProX.Common.Data
{

	public class Point2D: IComparable
	{

		string _key;
		double _x;
		double _y;
		double _deviation;
		double _percentX;
		double _percentY;

		public string Key {
			get{ return _key; }
			set{ _key = value; }
		}
		public double X {
			get{ return _x; }
			set{ _x = value; }
		}
		public double Y {
			get{ return _y; }
			set{ _y = value; }
		}
		public double Deviation {
			get{ return _deviation; }
			set{ _deviation = value; }
		}
		public double PercentX {
			get{ return _percentX; }
			set{ _percentX = value; }
		}
		public double PercentY {
			get{ return _percentY; }
			set{ _percentY = value; }
		}

		internal Point2D(string key, double x, double y, double dev, double percentX, double percentY)
		{
			_key = key;
			_x = x;
			_y = y;
			_deviation = dev;
			_percentX = percentX;
			_percentY = percentY;
		}


		public int CompareTo(object obj)
		{
			Point2D p;
			try {
				p = (Point2D)obj;
			} 
			catch(Exception) {
				throw new ArgumentException("Type mismatch");
			}
			// Orders by Deviation alone, so ArrayList.Sort ranks points from lowest to highest
			// standardized distance, and equal deviations compare as 0.
			return _deviation.CompareTo(p._deviation);

		}
		
	}


	public class Point2DList: IEnumerable
	{
		ArrayList _points;
		TrendedData _trend;
		bool _sorted = false;
		
		public Point2D this[int idx] {
			get { return (Point2D)_points[idx]; }
		}

		public int Count {
			get { return (int)_points.Count; }
		}
		
		public IEnumerator GetEnumerator()
		{
			return _points.GetEnumerator();
		}
		
		public double DistanceAverage {
			get{ return _trend.Average; }
		}
		public double DistanceMin {
			get{ return _trend.Min; }
		}
		public double DistanceMax {
			get{ return _trend.Max; }
		}
		public double DistanceStdDev {
			get{ return _trend.StandardDeviation; }
		}
		

		public Point2DList(string[] key, double[] x, double[] y)
		{
			_points = new ArrayList(key.Length);

			if(key.Length == 0) return;  // handle empty case
			// Find max val of data set
			double maxX=0;
			double maxY=0;

			// Points with a negative coordinate are left out of the maxima, the statistics and the
			// totals; the three arrays are indexed together, so x and y must be at least as long
			// as key.
			for(int i=0; i<key.Length; i++) {
				if(x[i] < 0 || y[i] < 0) {
				} else {
					if (x[i]>maxX) maxX = x[i];
					if (y[i]>maxY) maxY = y[i];
				}

			}
			
			// total X and total Y needed for percent values
			double totalX = 0;
			double totalY = 0;
			// normalize the distances;
			double[] dist = new double[key.Length];
			_trend = new TrendedData();

			for(int i=0; i<key.Length; i++) {
				if(x[i] < 0 || y[i] < 0) {
				} else {
					// Each axis is scaled by its maximum, so a point at (maxX, maxY) gets distance
					// sqrt(2) ≈ 1.414; an axis whose maximum is 0 contributes 0.
					double normX = maxX == 0 ? 0 : x[i]/maxX;
					double normY = maxY == 0 ? 0 : y[i]/maxY;
					dist[i] = Math.Sqrt( normX*normX + normY*normY );
					_trend.AddSample(dist[i]);
					totalX += x[i];
					totalY += y[i];
				}
			}


			for(int i=0; i<key.Length; i++) {
				// Deviation is a z-score, (distance - average) / standard deviation; percent
				// values are shares of the axis total, e.g. x values 1, 3 and 4 give a total of 8
				// and PercentX 12.5, 37.5 and 50.
				Point2D p = new Point2D(key[i], x[i], y[i], (dist[i]-_trend.Average)/_trend.StandardDeviation, totalX == 0 ? 0 : x[i]/totalX*100, totalY == 0 ? 0 : y[i]/totalY*100 );
				_points.Add( p );
			}

				
		}
		
		public Point2D[] GetSortedListByDeviation(bool ascending) 
		{
			if(!_sorted) {
				// sort only if not sorted
				_points.Sort();
				_sorted = true;
			}
			// A fresh array is returned on each call, so reversing it for descending order leaves
			// the stored ascending order intact.
			Point2D[] arr = (Point2D[])_points.ToArray( typeof(Point2D) );

			// DESC and ASC doesn't work on Point2D objects. must reverse the array if desc
			if(!ascending) {
				// reverse array
				for(int i=0; i<arr.Length/2; i++) {
					Point2D tmp;
					tmp = arr[i];
					arr[i] = arr[arr.Length-i-1];
					arr[arr.Length-i-1] = tmp;

				}
			}

			return arr;
		}

	}
}
