/*
 * Represents a report as a component that holds its pages, a name and a flag for computing the
 * total page count. Every constructor wraps its input in a PageCollection and passes it to
 * Initialize. Initialize swaps a null collection for an empty one and clears the flag. The
 * attributes link the designer, the navigation tab and ReportRenderer by type name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	[ Designer( "Xceed.Reporting.Design.ReportDesigner, Xceed.Grid.Design,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( IRootDesigner ) ) ]
	[ DefaultRenderer( typeof( ReportRenderer ) ) ]
	[ System.ComponentModel.PropertyTabAttribute( "Xceed.Reporting.Design.NavigationTab, Xceed.Grid.Design,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", PropertyTabScope.Document) ]
	internal class Report : Component
	{
		protected PageCollection		PagesInternal;
		/// <summary>
		/// Public field, false after construction.
		/// </summary>
		public bool						CalculateTotalNumberOfPages;
		/// <summary>
		/// Public backing field of Name, writable directly as well as through the property.
		/// </summary>
		public string					NameInternal;

		public Report()
		{
			Initialize( null );
		}
		
		public Report( PageCollection pages )
		{
			Initialize( pages );
		}
		
		/// <summary>
		/// A single page becomes a one-element collection.
		/// </summary>
		public Report( Page page )
		{
			PageCollection pages = new PageCollection( new Page[] { page } );
			Initialize( pages );
		}

		public Report( Page[] pages )
		{
			PageCollection collection = new PageCollection( pages );
			Initialize( collection );
		}

		private void Initialize( PageCollection pages )
		{
			// Without this, the parameterless constructor would leave Pages null.
			if( pages == null )
			{
				pages = new PageCollection();
			}

			PagesInternal = pages;
			CalculateTotalNumberOfPages = false;
		}

		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public PageCollection Pages
		{
			get
			{
				return PagesInternal;
			}
		}

		public string Name
		{
			get
			{
				return NameInternal;
			}
			set
			{
				NameInternal = value;
			}
		}
	}
}
