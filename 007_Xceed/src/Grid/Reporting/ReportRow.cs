/*
 * Defines a horizontal group for grid reports that lays its elements out side by side and is drawn
 * by ReportRowRenderer. Both constructors route through Initialize, so every row gets the same
 * spacing, keep-together and size-limit settings.
 */
using System;
using Xceed.Grid;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	/// <summary>
	/// Groups a collection of elements together horizontally
	/// </summary>
	[DefaultRenderer(typeof(ReportRowRenderer))]
	internal class ReportRow : HorizontalGroup
	{
		internal static readonly int DefaultSpacing = 4 ; 
		/// <summary>
		/// The int is converted to float before the SpacingList cast, giving a spacing of 4.0.
		/// </summary>
		internal static readonly SpacingList DefaultSpacingList = ( SpacingList ) ( float ) ReportRow.DefaultSpacing ; //as float

		#region Constructor

		public ReportRow( Report report )
		{
			this.Initialize( report ); 
		}

		public ReportRow( Report report, ElementCollection elements ): base( elements )
		{
			this.Initialize( report ); 
		}

		#endregion Constructor

		private void Initialize( Report report )
		{
			// The report is only checked for null and never stored, so a null report throws before
			// any setting is applied.
			if( report == null )
				throw new ArgumentNullException( "report" ); 

			this.HorizontalSpacing = ReportRow.DefaultSpacingList; 
			this.KeepTogether = true; 
			this.UseRemovedChildrenSizeLimits = true; 
		}
	}

}
