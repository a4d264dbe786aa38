using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// The spaces between successive children of a group: the first value goes between the first
	/// two children, the next between the next two, and the last sequence repeats.
	/// </summary>
	internal class SpacingList : RepeatedList
	{
		public SpacingList( params float[] values )
		{
			foreach( float val in values )
				this.AddToSequence( val );
		}

		public static explicit operator SpacingList( float value )
		{
			return new SpacingList( value );
		}

		protected override RepeatedSequence CreateSequence()
		{
			return new RepeatedSequence( new ArrayList() );
		}

		protected override int AddToSequence( object value, RepeatedSequence sequence )
		{
			return sequence.List.Add( (float)value );
		}

		protected override void InsertToSequence( int index, object value, RepeatedSequence sequence )
		{
			sequence.List.Insert( index, (float)value );
		}
	}
}
