namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Tags a layouter that lays its children out on both axes (rows of columns).
	/// </summary>
	internal interface I2DLayouter
	{
	}

	/// <summary>
	/// Tags a border placed beside its element on the horizontal axis (left, right).
	/// </summary>
	internal interface IHorizontalBorder
	{
	}

	/// <summary>
	/// Tags a border placed beside its element on the vertical axis (top, bottom).
	/// </summary>
	internal interface IVerticalBorder
	{
	}

	/// <summary>
	/// Tags a border laid over or under its element (a layer).
	/// </summary>
	internal interface ILayeredBorder
	{
	}

	/// <summary>
	/// A position in a list, handed out by an IPositionedEnumerator so that enumeration can resume
	/// there later.
	/// </summary>
	internal interface IListPosition
	{
	}
}
