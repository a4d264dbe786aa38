/*
 * Carries the data of one layout event: the item being laid out, the layout phase, the collection
 * that holds the item and an untyped context object, all as public writable fields.
 */
using System;

namespace Xceed.Reporting.Paper
{
	internal class LayoutEventArgs : EventArgs
	{
		public LayoutEventArgs( ILayoutable layoutable, LayoutPhase layoutPhase, Xceed.Reporting.Paper.LayoutableCollection parentList, object context )
		{
			this.Layoutable = layoutable;
			this.ParentList = parentList;
			this.Context = context;
			this.LayoutPhase = layoutPhase;
		}

		public LayoutPhase LayoutPhase;
		public ILayoutable Layoutable;
		public Xceed.Reporting.Paper.LayoutableCollection ParentList;
		public object Context;
	}
}
