/*
 * Computes the ratio by which the grid's printed column widths are scaled so that they fit between
 * the page margins. CreatingElementRenderer first sets the shared PropertyManager's AutoFitMargin
 * to zero and then calls CalculateRatio. CalculateRatio adds one side margin per group nesting
 * depth to AutoFitMargin and sums the widths of the visible columns. It then stores (available
 * width - margins) / total width in AutoFitRatio.
 */
using System;
using Xceed.Reporting.Paper;
using Xceed.Grid;

namespace Xceed.Grid.Reporting
{
	class AutoFitHandler
	{
		private GridControl		m_gridControl = null;
		private PropertyManager	m_properties = null;

		public AutoFitHandler( GridControl gridControl, PropertyManager properties )
		{
			m_gridControl = gridControl;
			m_properties = properties;
		}

		public void CreatingElementRenderer( object sender, ElementRendererEventArgs eventArgs )
		{
			// CalculateRatio adds to AutoFitMargin instead of assigning it, so the total is zeroed
			// here first. Without this, each renderer creation would stack the margins again.
			m_properties.AutoFitMargin = 0;
			CalculateRatio( m_gridControl.DataRowTemplate.ParentGrid, m_properties, eventArgs.Environment );
		}

		public static void CalculateRatio( DetailGrid detailGrid, PropertyManager properties, Xceed.Reporting.Paper.Render.Environment environment )
		{
			// Adjust the paper width to the Margins :
			int availableWidth = environment.MarginBounds.Width - 1;
			double totalWidth = 0;

			int sideMarginWidth = Report.GroupReportStyleDefaults.SideMarginWidth;

			// Only the first child group at each level is followed, so one margin is counted per
			// nesting depth. With two levels that each use a side margin of 10, AutoFitMargin ends
			// at 20.
			Group currentGroup = null;
			if( detailGrid.Groups.Count > 0 )
				currentGroup = detailGrid.Groups[ 0 ];

			while( currentGroup != null )
			{
				// For each level the default is overridden by the grid style's entry for that
				// level, and that is overridden by the group's own report style. A margin picked
				// at one level carries down to deeper levels that define none.
				if( properties.GridReportStyle.GroupLevelCount > currentGroup.Level
					&& properties.GridReportStyle.GroupLevels[ currentGroup.Level ].IsSideMarginWidthDefined )
					sideMarginWidth = properties.GridReportStyle.GroupLevels[ currentGroup.Level ].SideMarginWidth;

				if( currentGroup.ReportStyle.IsSideMarginWidthDefined )
					sideMarginWidth = currentGroup.ReportStyle.SideMarginWidth;

				properties.AutoFitMargin += sideMarginWidth;

				if( currentGroup.Groups.Count > 0 )
					currentGroup = currentGroup.Groups[ 0 ];
				else
					currentGroup = null;
			}

			for( int i = 0; i < detailGrid.Columns.Count; i++ )
			{
				Column column = detailGrid.Columns.GetColumnAtVisibleIndex( i );
				// A Visible value defined on the column's report style overrides
				// VisibleNonAmbient.
				bool visible = column.VisibleNonAmbient;

				ColumnReportStyle reportstyle = null;
				if( column.IsReportStyleDefined )
					reportstyle = column.ReportStyle;
				
				if( reportstyle != null && reportstyle.IsVisibleDefined )
					visible = reportstyle.Visible;

				if( visible )
				{
					// Spacing is taken only before columns that come after some width has been
					// counted, so three visible columns cost two spacings.
					if( totalWidth > 0 )
						availableWidth -= ReportRow.DefaultSpacing;

					if( reportstyle != null && reportstyle.IsWidthDefined )
						totalWidth += reportstyle.Width;
					else
						totalWidth += Report.ConvertWidth( column.Width );
				}
			}

			// If no width was counted, AutoFitRatio keeps its previous value and no division by
			// zero occurs. Example: 799 available, two spacings of 5, margin 20 and widths summing
			// 400 give (789 - 20) / 400 = 1.9225.
			if( totalWidth > 0 )
				properties.AutoFitRatio = ( availableWidth - properties.AutoFitMargin ) / totalWidth;
		}
	}
}
