using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// The element containers whose settings style the intermediate groups (rows or columns) a
	/// layouter makes, one after the other; the last sequence repeats.
	/// </summary>
	internal class ElementContainerList : RepeatedList
	{
		protected override RepeatedSequence CreateSequence()
		{
			return new RepeatedSequence( new ArrayList() );
		}

		protected override int AddToSequence( object value, RepeatedSequence sequence )
		{
			return sequence.List.Add( (ElementContainer)value );
		}

		protected override void InsertToSequence( int index, object value, RepeatedSequence sequence )
		{
			sequence.List.Insert( index, (ElementContainer)value );
		}
	}
}
