/*
 * Turns one grid row into the report elements that print it. EvaluateElementCollectionCore picks
 * the row by the shared index and emits page breaks. It then layers grid, data-row, row, column
 * and cell report styles onto a clone of the inherited properties, and branches on the row's kind:
 * cell, summary, text, group manager or spacer row. Every label, alignment and width helper reads
 * m_currentRowProperties at m_rowLocation, so the column loops swap that field per column and
 * restore it afterward. Summary and text row titles sit in horizontal groups whose step rules
 * record column widths, and the nested SummaryRowTitleGroup renderer trims those groups when space
 * runs short.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Grid;
using Xceed.Grid.Viewers;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Xceed.UI;

namespace Xceed.Grid.Reporting
{
    /// <summary>
    /// Element-collection expression for one row. It reads Index from the shared index object at
    /// each evaluation rather than at construction, so the row it produces follows whatever value
    /// that index holds at that moment.
    /// </summary>
    internal class RowCreatorExpression:ElementCollectionExpression
    {
        #region Constructor
        /// <summary>
        /// Stores the arguments as given. The evaluation method later writes the
        /// UseColumnManagerRow, UseGroupManagerRow and UseSummaryRow flags on this property set, so
        /// each evaluation changes the set passed here.
        /// </summary>
        public RowCreatorExpression( IndexForExpression indexForExpression, IList rowList, Report report, RowLocation rowLocation, PropertyManager properties )
        {
            m_indexForExpression = indexForExpression;
            m_rowList = rowList;
            m_report = report;
            m_rowLocation = rowLocation;
            m_inheritedProperties = properties;
        }
        #endregion

        #region EvaluationSchedule Property
        /// <summary>
        /// Always reports ExpressionSchedule.OnSetup as the time at which this collection is built.
        /// </summary>
        public override ExpressionSchedule EvaluationSchedule
        {
            get
            {
                return ExpressionSchedule.OnSetup;
            }
        }
        #endregion

        #region EvaluateElementCollectionCore Method
        /// <summary>
        /// Builds the row's elements in a fixed order: the previous row's after-break, then the
        /// current row's before-break, then the content. It returns null, not an empty collection,
        /// for an invisible renderer. It also has side effects the caller can observe: the
        /// inherited flags end up describing the current row, m_currentRowProperties is replaced,
        /// and for summary rows the renderer's Layouter or Height may be changed.
        /// </summary>
        protected override ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
        {
            // A hidden row therefore also skips the page-break checks and the DataRowIndex
            // increment below.
            if( !elementRenderer.Visible )
                return null;

            // Page breaks, title groups, labels and cells are added to this collection in output
            // order.
            ElementCollection elements = new ElementCollection();
            Row row = null;
            PageBreak pageBreak;
            RowReportStyle rowReportStyle;

            // PageBreak: AfterRow of the previous row
            if( m_indexForExpression.Index > 0 )
            {
                // The break after row N-1 is emitted here, at the head of row N's collection,
                // because each evaluation produces elements for one row only. The first row (Index
                // 0) has no predecessor and skips this block.
                pageBreak = PageBreak.None;

                row = (Row)m_rowList[m_indexForExpression.Index - 1];
                rowReportStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;
                // The flags describe the previous row so that the GetValue lookup below resolves
                // PageBreak for that row's kind. They are overwritten for the current row a few
                // lines later.
                m_inheritedProperties.UseColumnManagerRow = ( row is ColumnManagerRow );
                m_inheritedProperties.UseGroupManagerRow = ( row is GroupManagerRow );
                m_inheritedProperties.UseSummaryRow = ( row is SummaryRow );

                // A PageBreak set in the row's own ReportStyle wins. Otherwise the inherited value
                // for this row location is used, and a null lookup leaves PageBreak.None.
                if( ( rowReportStyle != null ) && ( rowReportStyle.IsPageBreakDefined ) )
                {
                    pageBreak = rowReportStyle.PageBreak;
                }
                else
                {
                    object value = m_inheritedProperties.GetValue( m_rowLocation, PropertyManager.PageBreak );
                    if( value != null )
                    {
                        pageBreak = (PageBreak)value;
                    }
                }

                if( pageBreak == PageBreak.AfterRow || pageBreak == PageBreak.BeforeAndAfterRow )
                {
                    // Fully qualified because the grid-side enum used for pageBreak is also named
                    // PageBreak.
                    Xceed.Reporting.Paper.PageBreak reportPageBreak = new Xceed.Reporting.Paper.PageBreak();
                    elements.Add( reportPageBreak );
                }
            }

            // PageBreak: BeforeRow
            pageBreak = PageBreak.None;

            // Index must be a valid position in m_rowList, and the cast expects every entry to be
            // a Row.
            row = (Row)m_rowList[ m_indexForExpression.Index ];
            rowReportStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;
            m_inheritedProperties.UseColumnManagerRow = ( row is ColumnManagerRow );
            m_inheritedProperties.UseGroupManagerRow = ( row is GroupManagerRow );
            m_inheritedProperties.UseSummaryRow = ( row is SummaryRow );

            // Same precedence as for the previous row: row style first, then the inherited value,
            // else None. Example: BeforeAndAfterRow on two consecutive rows puts two breaks back
            // to back at the head of the second row. The first comes from its predecessor's
            // after-break and the second from its own before-break.
            if( ( rowReportStyle != null ) && ( rowReportStyle.IsPageBreakDefined ) )
            {
                pageBreak = rowReportStyle.PageBreak;
            }
            else
            {
                object value = m_inheritedProperties.GetValue( m_rowLocation, PropertyManager.PageBreak );
                if( value != null )
                {
                    pageBreak = (PageBreak)value;
                }
            }

            if( pageBreak == PageBreak.BeforeRow || pageBreak == PageBreak.BeforeAndAfterRow )
            {
                Xceed.Reporting.Paper.PageBreak reportPageBreak = new Xceed.Reporting.Paper.PageBreak();
                elements.Add( reportPageBreak );
            }

            // Clones the properties
            m_currentRowProperties = m_inheritedProperties.Clone();

            // Row ReportStyle
            if( row is CellRow && ( row is DataRow ) )
            {
                // Data rows take alternating styles from the parent grid's DataRows list, picked
                // by DataRowIndex modulo the list size. With three data-row styles, DataRowIndex
                // values 0, 1, 2, 3 pick styles 0, 1, 2, 0.
                GridReportStyle gridReportStyle;
                DetailGrid parentDetailGrid = row.ParentGrid;
                gridReportStyle = ( parentDetailGrid.IsReportStyleDefined ) ? parentDetailGrid.ReportStyle : null;

                // The grid's own style is used only when it defines at least one data-row style. A
                // missing or empty list falls back to the GridReportStyle held by the current
                // properties.
                if( ( gridReportStyle == null ) || ( gridReportStyle.DataRowCount == 0 ) )
                {
                    gridReportStyle = m_currentRowProperties.GridReportStyle;
                }

                if( ( gridReportStyle != null ) && ( gridReportStyle.DataRowCount > 0 ) )
                {
                    // The chosen data-row style is merged into the BodyRow table before the row's
                    // own style, which is merged next.
                    PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, gridReportStyle.DataRows[ m_currentRowProperties.DataRowIndex % gridReportStyle.DataRows.Count ] );
                    // Non-ambient properties are stripped from the clone after this merge, and
                    // again after the row style is merged below.
                    m_currentRowProperties.RemoveNonAmbientProperties( m_rowLocation );
                }

                // Advanced for every data row, whether or not any data-row style was found.
                ++m_currentRowProperties.DataRowIndex;
            }

            // ReportStyle
            if( row.IsReportStyleDefined )
            {
                // The row's own style goes into the table matching the flags just set for the
                // current row: the column manager, group manager or summary table first. Otherwise
                // it goes into the header, footer or body table chosen by m_rowLocation.
                if( m_currentRowProperties.UseColumnManagerRow )
                    PropertyManager.UpdatePropertyTable( m_currentRowProperties.ColumnManagerRow, row.ReportStyle );
                else if( m_currentRowProperties.UseGroupManagerRow )
                    PropertyManager.UpdatePropertyTable( m_currentRowProperties.GroupManagerRow, row.ReportStyle );
                else if( m_currentRowProperties.UseSummaryRow )
                    PropertyManager.UpdatePropertyTable( m_currentRowProperties.SummaryRow, row.ReportStyle );
                else
                {
                    switch( m_rowLocation )
                    {
                        case RowLocation.Header:
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.HeaderRow, row.ReportStyle );
                            break;
                        case RowLocation.Footer:
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.FooterRow, row.ReportStyle );
                            break;
                        // Any location other than Header or Footer is treated as body.
                        default: // Body
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, row.ReportStyle );
                            break;
                    }
                }
            }

            // Runs whether or not the row has its own report style.
            m_currentRowProperties.RemoveNonAmbientProperties( m_rowLocation );

            // Row content
            if( row is CellRow )
            {
                // A non-summary cell row becomes one element per visible column through
                // AddCellRow. The exception is an InsertionRow, which yields no content beyond any
                // page breaks already added. Summary rows go through AddSummaryRow.
                SummaryRow summaryRow = row as SummaryRow;

                if( summaryRow == null )
                {
                    if( !( row is InsertionRow ) ) // Skip the InsertionRow...
                    {
                        AddCellRow( elements, ( row as CellRow ) );
                    }
                }
                else
                {
                    Border topBorder;
                    Border bottomBorder;

                    // A non-empty TextFormat gives the summary row a title label built from its
                    // Text. When at least one summary cell is visible, a nested ReportRow holding
                    // the cells follows it. The cells are built into their own collection so that
                    // ReportRow can wrap them.
                    if( summaryRow.TextFormat.Length > 0 )
                    {
                        ElementCollection cellCollection = new ElementCollection();

                        // Summary rows require the renderer to be a ReportRowRenderer, and the
                        // cast throws otherwise.
                        bool anyVisibleCell = this.AddSummaryRow( cellCollection, summaryRow, (ReportRowRenderer)elementRenderer, out topBorder, out bottomBorder );
                        // The stat-field spacer borders that AddSummaryRow returns through its out
                        // parameters are attached to the title label. This gives the title the
                        // same top and bottom spacing as the bordered cells.
                        Label titleLabel = this.CreateLabel( summaryRow.Text, StringType );
                        if( topBorder != null )
                        {
                            titleLabel.Borders.Add( topBorder );
                        }

                        if( bottomBorder != null )
                        {
                            titleLabel.Borders.Add( bottomBorder );
                        }

                        elements.Add( titleLabel );

                        // With no visible cell the row shows only the title label, and the
                        // renderer's layouter is left as it was.
                        if( anyVisibleCell )
                        {
                            // The layered layouter is set only when the cell row is added, so the
                            // title label and the nested ReportRow are laid out as layers of the
                            // same row.
                            elementRenderer.Layouter = Layouters.LayeredLayouter;

                            ReportRow titleRow = new ReportRow( m_report, cellCollection );

                            elements.Add( titleRow );
                        }
                    }
                    else
                    {
                        // Without TextFormat the cells and title groups go straight into the row's
                        // collection, and the returned borders are not used.
                        bool anyVisibleCell = this.AddSummaryRow( elements, summaryRow, (ReportRowRenderer)elementRenderer, out topBorder, out bottomBorder );
                        if( !anyVisibleCell )
                        {
                            // A summary row with no visible cell collapses to zero height instead
                            // of printing a blank band.
                            elementRenderer.Height = 0d;
                        }
                    }
                }
            }
            else
            {
                // For rows without cells, a TextRow gets a spanning title group, a GroupManagerRow
                // a single label of its Title, and a SpacerRow one spacer per visible column. Any
                // other row kind adds nothing beyond page breaks.
                Element specialContent = null;
                TextRow textRow = row as TextRow;

                // TextRow
                if( textRow != null )
                {
                    CreateTextRowElements( textRow, elements );
                }
                else
                {
                    GroupManagerRow groupManagerRow = row as GroupManagerRow;

                    // GroupManagerRow
                    if( groupManagerRow != null )
                    {
                        // The group title is labeled as a string, so it uses the alignment
                        // properties or, when those are Default or absent, left alignment.
                        specialContent = CreateLabel( groupManagerRow.Title, StringType );
                    }
                    else
                    {
                        SpacerRow spacerRow = row as SpacerRow;

                        // SpacerRow
                        if( spacerRow != null )
                        {
                            CreateSpacerRowElements( spacerRow, elements );
                        }
                    }
                }

                if( specialContent != null )
                {
                    elements.Add( specialContent );
                }
            }

            return elements;
        }
        #endregion

        #region CreateCell Method
        /// <summary>
        /// Builds one cell element. A visible cell becomes a label of its display text, possibly
        /// replaced by an image or an image-and-text group from its cell viewer, with background
        /// image and color layers added. An invisible cell becomes an empty label that still gets
        /// the column width, so it keeps its place. The first flag makes the width include group
        /// side margins.
        /// </summary>
        private Element CreateCell( Cell cell, Row row, bool visible, bool first )
        {
            Element reportCell;
            CellViewerManager viewer = cell.CellViewerManager;
            // Alignments are read from m_currentRowProperties, so the caller must have set that
            // field for this column and cell before calling.
            HorizontalAlignment horAlign = GetHorizontalAlignment( cell.ParentColumn.DataType );
            VerticalAlignment verAlign = GetVerticalAlignment( cell.ParentColumn.DataType );

            if( visible )
            {
                reportCell = CreateLabel( cell.GetDisplayText(), cell.ParentColumn.DataType, horAlign, verAlign );
            }
            else
            {
                reportCell = new Label( "" );
            }

            Column column = cell.ParentColumn;
            // Computed once and reused for the cell and for its background image layer.
            float initialColumnWidth = CalculateColumnWidth( column, row, first );
            ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ) ? column.ReportStyle : null;

            // CellViewer
            if( visible && ( viewer != null ) )
            {
                // Passed by ref because the viewer may replace the label with an image or a
                // HorizontalGroup. Whatever element comes back receives the width and layers
                // below.
                CreateElementFromCellViewer( ref reportCell, cell, viewer, verAlign, horAlign );
            }

            // Width is set after the viewer step so it lands on the final element, not on a label
            // that was replaced.
            reportCell.Width = initialColumnWidth;

            // Background
            if( visible )
            {
                // The row's style is passed so the background image height can follow the row's
                // height settings.
                Layer backgroundImageLayer = CreateBackgroundImageLayer( cell, ( row.IsReportStyleDefined ) ? row.ReportStyle : null );
                Layer backColorLayer = CreateBackColorLayer( cell );
                // The cell's own back color wins, and the column's back color is the fallback. A
                // color with alpha 0 produces no layer at all.
                if( ( backColorLayer == null ) && ( columnReportStyle != null ) && ( columnReportStyle.IsBackColorDefined ) )
                {
                    Color column_BackColor = columnReportStyle.BackColor;
                    if( column_BackColor.A > 0 )
                    {
                        backColorLayer = new Layer( new Fill( column_BackColor ) );
                    }
                }

                if( backgroundImageLayer != null )
                {
                    reportCell.Borders.Add( backgroundImageLayer );
                    // The image layer's element gets the same width as the cell.
                    backgroundImageLayer.Element.Width = initialColumnWidth;
                }

                if( backColorLayer != null )
                {
                    reportCell.Borders.Add( backColorLayer );
                }
            }
            return reportCell;
        }
        #endregion

        #region CalculateCellWidth Method
        /// <summary>
        /// Width of the cell's parent column, with the same side-margin rule as
        /// CalculateColumnWidth.
        /// </summary>
        private float CalculateCellWidth( Cell cell, Row row, bool first )
        {
            Column column = cell.ParentColumn;
            return CalculateColumnWidth( column, row, first );
        }
        #endregion

        #region CalculateColumnWidth Method
        /// <summary>
        /// Returns the width in report units. It starts from the column style's Width when the
        /// column has a style, else the grid width converted by Report.ConvertWidth, then scales by
        /// AutoFitRatio when AutoFit is on. For the first cell it also adds one side margin per
        /// nested group level below the row's parent group. Example: width 100 with ratio 0.8 gives
        /// 80. If the parent group has a first child group that itself has a first child group,
        /// with margins of 10 each, the result is 100.
        /// </summary>
        private float CalculateColumnWidth( Column column, Row row, bool first )
        {
            float columnWidth;
            ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ) ? column.ReportStyle : null;

            if( columnReportStyle != null )
            {
                columnWidth = columnReportStyle.Width;
            }
            else
            {
                columnWidth = Report.ConvertWidth( column.Width );
            }

            if( m_currentRowProperties.AutoFit == true )
            {
                columnWidth = (float)( columnWidth * m_currentRowProperties.AutoFitRatio );
            }

            if( first )
            {
                // Find the group side margin width
                GroupBase parentGroup = row.ParentGroup;
                Group group;

                // First try to find it in the non-ReportStyle properties
                int sideMarginWidth = Report.GroupReportStyleDefaults.SideMarginWidth;
                // The starting value is the report's group default, replaced by the grid style's
                // SideMarginWidth when defined. The climb below can replace it again.
                if( m_currentRowProperties.GridReportStyle.IsSideMarginWidthDefined )
                    sideMarginWidth = m_currentRowProperties.GridReportStyle.SideMarginWidth;

                // Climbs from the row's parent group toward the root and stops at the first group
                // that defines a margin. At each level the group's own style is checked before the
                // grid's GroupLevels entry for that level.
                while( parentGroup != null )
                {
                    GroupReportStyle sideMarginWidthSource = ( parentGroup.IsReportStyleDefined ) ? parentGroup.ReportStyle : null;
                    if( ( sideMarginWidthSource != null ) && ( sideMarginWidthSource.IsSideMarginWidthDefined ) )
                    {
                        sideMarginWidth = sideMarginWidthSource.SideMarginWidth;
                        break;
                    }

                    // A group whose Level is negative or beyond GroupLevelCount has no level
                    // entry, so it is judged by its own style alone.
                    if( ( parentGroup.Level >= 0 ) && ( m_currentRowProperties.GridReportStyle.GroupLevelCount > parentGroup.Level ) )
                    {
                        GroupReportStyle ambientProperties = m_currentRowProperties.GridReportStyle.GroupLevels[ parentGroup.Level ];

                        if( ambientProperties.IsSideMarginWidthDefined )
                        {
                            sideMarginWidth = ambientProperties.SideMarginWidth;
                            break;
                        }
                    }

                    parentGroup = parentGroup.ParentGroup;
                }

                // Descends only through the first child group at each level, never through
                // siblings. Each level may override the margin from its own style or its
                // GroupLevels entry. A level that defines neither reuses the last value.
                group = ( row.ParentGroup.Groups.Count > 0 ) ? row.ParentGroup.Groups[ 0 ] : null;
                while( group != null )
                {
                    GroupReportStyle gridReportStyle = ( group.IsReportStyleDefined ) ? group.ReportStyle : null;
                    if( ( gridReportStyle != null ) && ( gridReportStyle.IsSideMarginWidthDefined ) )
                    {
                        sideMarginWidth = gridReportStyle.SideMarginWidth;
                    }
                    else if( m_currentRowProperties.GridReportStyle.GroupLevelCount > group.Level )
                    {
                        GroupReportStyle nonReportStyleProperties = m_currentRowProperties.GridReportStyle.GroupLevels[ group.Level ];

                        if( nonReportStyleProperties.IsSideMarginWidthDefined )
                        {
                            sideMarginWidth = nonReportStyleProperties.SideMarginWidth;
                        }
                    }

                    // Added once per level after that level's value is settled, so the width grows
                    // with the depth of nesting below the row's group.
                    columnWidth += sideMarginWidth;
                    group = ( group.Groups.Count > 0 ) ? group.Groups[ 0 ] : null;
                }
            }

            return columnWidth;
        }
        #endregion

        #region CreateElementFromCellViewer Method
        /// <summary>
        /// Applies a cell viewer's look to reportCell. The viewer's image alignment, area, style
        /// and aspect-ratio settings are overridden one by one by its report style where defined.
        /// Text padding goes on the text element first. Then, unless the image area is None, an
        /// image is chosen, sized and positioned, and it either replaces the text or sits beside it
        /// in a HorizontalGroup.
        /// </summary>
        private void CreateElementFromCellViewer( ref Element reportCell, Cell cell, CellViewerManager cellViewer, VerticalAlignment verAlign, HorizontalAlignment horAlign )
        {
            CellViewerManagerReportStyle cellViewerReportStyle = ( cellViewer.IsReportStyleDefined ) ? cellViewer.ReportStyle : null;
            Margins padding = cellViewer.TextPadding;
            ImageArea imageArea = cellViewer.ImageArea;
            ViewerImageAlignment imageAlignment = cellViewer.ImageAlignment;
            SizeD imageSize = SizeD.Empty;
            ImageStyle imageStyle = cellViewer.ImageStyle;
            bool preserveAspectRatio = cellViewer.PreserveImageAspectRatio;
            // This is an exact type comparison, so a subclass of CheckBoxViewer is handled as an
            // ordinary image viewer.
            bool isCheckBoxViewer = cellViewer.GetType() == CheckBoxViewerType;

            if( cellViewerReportStyle != null )
            {
                if( cellViewerReportStyle.IsImageAlignmentDefined )
                    imageAlignment = cellViewerReportStyle.ImageAlignment;
                if( cellViewerReportStyle.IsImageAreaDefined )
                    imageArea = cellViewerReportStyle.ImageArea;
                if( cellViewerReportStyle.IsImageStyleDefined )
                    imageStyle = cellViewerReportStyle.ImageStyle;
                if( cellViewerReportStyle.IsPreserveImageAspectRatioDefined )
                    preserveAspectRatio = cellViewerReportStyle.PreserveImageAspectRatio;
            }

            bool paddingDefined = ( cellViewerReportStyle != null ) ? cellViewerReportStyle.IsTextPaddingDefined : false;
            // Padding is applied before any image wrapping, so it stays on the text label when
            // that label is kept inside a HorizontalGroup.
            AddPaddingToCellElement( cellViewer.TextPadding, paddingDefined ? cellViewerReportStyle.TextPadding : Margins.Empty, paddingDefined, reportCell );

            /////////////////////////
            // Adding Image
            if( isCheckBoxViewer )
                imageArea = ImageArea.OverText;

            // ImageArea.None leaves the text label as the only content. A checkbox viewer never
            // reaches that case because its area was forced to OverText.
            if( imageArea != ImageArea.None )
            {
                ContentAlignment autoOffset = ContentAlignment.TopLeft;
                System.Drawing.Image image = null;
                Xceed.Reporting.Paper.Image reportImage;

                // Auto derives the image offset from the cell's text alignments; for example,
                // Middle with Right gives MiddleRight. An alignment outside the listed cases keeps
                // the TopLeft start value.
                if( imageAlignment == ViewerImageAlignment.Auto )
                {
                    switch( verAlign )
                    {
                        case VerticalAlignment.Top:
                            switch( horAlign )
                            {
                                case HorizontalAlignment.Left: autoOffset = ContentAlignment.TopLeft; break;
                                case HorizontalAlignment.Center: autoOffset = ContentAlignment.TopCenter; break;
                                case HorizontalAlignment.Right: autoOffset = ContentAlignment.TopRight; break;
                            }
                            break;
                        case VerticalAlignment.Middle:
                            switch( horAlign )
                            {
                                case HorizontalAlignment.Left: autoOffset = ContentAlignment.MiddleLeft; break;
                                case HorizontalAlignment.Center: autoOffset = ContentAlignment.MiddleCenter; break;
                                case HorizontalAlignment.Right: autoOffset = ContentAlignment.MiddleRight; break;
                            }
                            break;
                        case VerticalAlignment.Bottom:
                            switch( horAlign )
                            {
                                case HorizontalAlignment.Left: autoOffset = ContentAlignment.BottomLeft; break;
                                case HorizontalAlignment.Center: autoOffset = ContentAlignment.BottomCenter; break;
                                case HorizontalAlignment.Right: autoOffset = ContentAlignment.BottomRight; break;
                            }
                            break;
                    }
                }
                else
                {
                    // The cast keeps the numeric value. It therefore matches the intended position
                    // only while each non-Auto ViewerImageAlignment member has the same value as
                    // the ContentAlignment member of that name.
                    autoOffset = (ContentAlignment)imageAlignment;
                }

                if( isCheckBoxViewer )
                {
                    object content = cell.Value;

                    // Only a non-null, non-DBNull value that unboxes to true shows the checked
                    // image, while null and DBNull show the unchecked one. A value that is not a
                    // boxed bool makes the cast throw.
                    if( ( content != null ) && ( content != System.DBNull.Value ) && ( (bool)content ) )
                    {
                        // Both checkbox bitmaps are loaded lazily from resources next to the
                        // Report type and kept in static fields, so every instance shares the same
                        // two Image objects.
                        if( s_checkedImage == null )
                            s_checkedImage = new System.Drawing.Bitmap( typeof( Report ), "CheckboxChecked.png" );
                        image = s_checkedImage;
                    }
                    else
                    {
                        if( s_uncheckedImage == null )
                            s_uncheckedImage = new System.Drawing.Bitmap( typeof( Report ), "CheckboxUnchecked.png" );
                        image = s_uncheckedImage;
                    }

                    // Checkbox images take no padding, and the style's ImagePadding is ignored for
                    // them below.
                    padding = Margins.Empty;
                }
                else
                {
                    image = cellViewer.GetImage( cell.Value );
                    padding = cellViewer.ImagePadding;

                    // Size precedence: the style's ImageSize is used as given. Otherwise a pixel
                    // size comes from the viewer's ImageSize, or from the image when the viewer's
                    // size is empty, and is converted by auto-size mode. With no image and no
                    // size, imageSize stays empty.
                    if( ( cellViewerReportStyle != null ) && ( cellViewerReportStyle.IsImageSizeDefined ) )
                    {
                        imageSize = (SizeD)cellViewerReportStyle.ImageSize;
                    }
                    else
                    {
                        Size sizeInPixels = Size.Empty;
                        ImageAutoSize autoSize = CellViewerManagerReportStyleDefaults.ImageAutoSize;

                        if( cellViewer.ImageSize.IsEmpty )
                        {
                            if( image != null )
                            {
                                sizeInPixels.Width = image.Width;
                                sizeInPixels.Height = image.Height;
                            }
                        }
                        else
                        {
                            sizeInPixels.Width = cellViewer.ImageSize.Width;
                            sizeInPixels.Height = cellViewer.ImageSize.Height;
                        }

                        if( ( cellViewerReportStyle != null ) && ( cellViewerReportStyle.IsImageAutoSizeDefined ) )
                        {
                            autoSize = cellViewerReportStyle.ImageAutoSize;
                        }

                        // KeepBoundingBox converts the pixel size with the report's unit
                        // conversion and ignores the image's DPI.
                        if( autoSize == ImageAutoSize.KeepBoundingBox )
                        {
                            imageSize = new SizeD( Report.ConvertWidth( sizeInPixels.Width ), Report.ConvertHeight( sizeInPixels.Height ) );
                        }
                        else if( image != null )
                        {
                            // Pixels times 100 over DPI gives hundredths of an inch. A
                            // 150-pixel-wide image at 300 DPI becomes 50.
                            imageSize = new SizeD( sizeInPixels.Width * 100d / image.HorizontalResolution, sizeInPixels.Height * 100d / image.VerticalResolution );
                        }
                    }
                }

                if( image != null )
                {
                    reportImage = new Xceed.Reporting.Paper.Image( image );
                    // Image padding follows the same rule as text padding. The style value applies
                    // when the style defines it and this is not a checkbox; otherwise the viewer's
                    // ImagePadding is converted by Report.ConvertWidth and ConvertHeight.
                    AddPaddingToCellElement( padding, ( ( cellViewerReportStyle != null ) && ( cellViewerReportStyle.IsImagePaddingDefined ) && ( !isCheckBoxViewer ) ) ? cellViewerReportStyle.ImagePadding : Margins.Empty, ( ( cellViewerReportStyle != null ) && ( cellViewerReportStyle.IsImagePaddingDefined ) && ( !isCheckBoxViewer ) ), reportImage );

                    if( imageArea == ImageArea.OverText )
                    {
                        // OverText replaces the text label outright, so the cell shows only the
                        // image.
                        reportCell = reportImage;
                    }
                    else
                    {
                        // Put into horizontal group
                        Element textLayoutable = reportCell;
                        // LeftOfText and RightOfText put text and image into a zero-spacing
                        // HorizontalGroup that becomes the cell. The image gets a weight of 0 and
                        // is added before or after the text according to the area.
                        HorizontalGroup reportGroup = new HorizontalGroup();
                        reportImage.Weight = 0;
                        reportCell = reportGroup;

                        // Spacing
                        reportGroup.Spacing = (SpacingList)0f;
                        reportGroup.FavorPhysicalHeight = true;

                        if( imageArea == ImageArea.LeftOfText )
                            reportGroup.Elements.Add( reportImage );
                        reportGroup.Elements.Add( textLayoutable );
                        if( imageArea == ImageArea.RightOfText )
                            reportGroup.Elements.Add( reportImage );
                    }

                    // An empty imageSize leaves the image at its own size.
                    if( !imageSize.IsEmpty() )
                        reportImage.ImageSize = imageSize;

                    reportImage.AutoOffset = autoOffset;
                    // Minimum, default and maximum image area all equal the image size, which pins
                    // the image area to the image.
                    reportImage.MinImageAreaWidth = ImageAreaSizing.ImageSize;
                    reportImage.MinImageAreaHeight = ImageAreaSizing.ImageSize;
                    reportImage.DefaultImageAreaWidth = ImageAreaSizing.ImageSize;
                    reportImage.DefaultImageAreaHeight = ImageAreaSizing.ImageSize;
                    reportImage.MaxImageAreaWidth = ImageAreaSizing.ImageSize;
                    reportImage.MaxImageAreaHeight = ImageAreaSizing.ImageSize;
                    reportImage.FavorPhysicalHeight = true;

                    // Fit centers the image and lets it scale, honoring preserveAspectRatio, and
                    // Repeat tiles it from the top-left corner. Any other style draws it at a
                    // fixed size, clamped, at autoOffset. Fit and Repeat discard the offset
                    // computed above.
                    switch( imageStyle )
                    {
                        case ImageStyle.Fit:
                            reportImage.AutoOffset = ContentAlignment.MiddleCenter;
                            reportImage.ImageSizing = ImageSizing.Flexible;
                            reportImage.PreserveAspectRatio = preserveAspectRatio;
                            break;
                        case ImageStyle.Repeat:
                            reportImage.AutoOffset = ContentAlignment.TopLeft;
                            reportImage.ImageSizing = ImageSizing.Flexible;
                            reportImage.WrapMode = WrapMode.Tile;
                            reportImage.FavorPhysicalHeight = true;
                            break;
                        default:
                            reportImage.ImageSizing = ImageSizing.Fixed;
                            reportImage.WrapMode = WrapMode.Clamp;
                            break;
                    }
                }
            }
        }
        #endregion

        #region AddPaddingToCellElement Method
        /// <summary>
        /// Padding defined in a report style is used as given. Otherwise each side of the viewer's
        /// padding is converted with Report.ConvertWidth or ConvertHeight and truncated to int. A
        /// side becomes a spacer border only when it exceeds 1, so Top 1 with Bottom 5 gives a
        /// single bottom spacer of 5.
        /// </summary>
        private void AddPaddingToCellElement( Margins viewerPadding, Margins stylePadding, bool stylePaddingDefined, Element element )
        {
            Margins padding;
            if( stylePaddingDefined )
                padding = stylePadding;
            else
                padding = new Margins( (int)Report.ConvertWidth( viewerPadding.Left ), (int)Report.ConvertWidth( viewerPadding.Right ), (int)Report.ConvertHeight( viewerPadding.Top ), (int)Report.ConvertHeight( viewerPadding.Bottom ) );

            if( !padding.IsEmpty )
            {
                if( padding.Top > 1 )
                    element.Borders.AddTopBorder( new Spacer( new SizeLimits( 0, padding.Top ) ), 0, true );
                if( padding.Bottom > 1 )
                    element.Borders.AddBottomBorder( new Spacer( new SizeLimits( 0, padding.Bottom ) ), 0, true );
                if( padding.Left > 1 )
                    element.Borders.AddLeftBorder( new Spacer( new SizeLimits( padding.Left, 0 ) ), 0, true );
                if( padding.Right > 1 )
                    element.Borders.AddRightBorder( new Spacer( new SizeLimits( padding.Right, 0 ) ), 0, true );
            }
        }
        #endregion

        #region GetHorizontalAlignment Method
        /// <summary>
        /// Uses the HorizontalAlignment property at this row location. When that is absent or
        /// Default, it falls back to the data-type default from GetDefaultHorizontalAlignment.
        /// </summary>
        private HorizontalAlignment GetHorizontalAlignment( Type dataType )
        {
            HorizontalAlignment horAlign = HorizontalAlignment.Default;
            object value;
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.HorizontalAlignment );
            if( value != null )
            {
                horAlign = (HorizontalAlignment)value;
            }

            if( horAlign == HorizontalAlignment.Default )
            {
                horAlign = GetDefaultHorizontalAlignment( dataType ); // DataType-specific default
            }
            return horAlign;
        }
        #endregion

        #region GetVerticalAlignment Method
        /// <summary>
        /// Same resolution for vertical alignment. The data-type default is Top for every type.
        /// </summary>
        private VerticalAlignment GetVerticalAlignment( Type dataType )
        {
            VerticalAlignment verAlign = VerticalAlignment.Default;
            object value;
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.VerticalAlignment );
            if( value != null )
            {
                verAlign = (VerticalAlignment)value;
            }

            if( verAlign == VerticalAlignment.Default )
            {
                verAlign = GetDefaultVerticalAlignment( dataType ); // DataType-specific default
            }
            return verAlign;
        }
        #endregion

        #region CreateLabel Method
        /// <summary>
        /// Uses both alignments as resolved from the current properties.
        /// </summary>
        private Label CreateLabel( string text, Type dataType )
        {
            return CreateLabel( text, dataType, GetHorizontalAlignment( dataType ), GetVerticalAlignment( dataType ) );
        }

        /// <summary>
        /// Default for forcedHorAlign means no override, and any other value replaces the resolved
        /// horizontal alignment. Title labels use this to align toward their cell.
        /// </summary>
        private Label CreateLabel( string text, Type dataType, HorizontalAlignment forcedHorAlign )
        {
            return CreateLabel( text, dataType, ( forcedHorAlign == HorizontalAlignment.Default ) ? GetHorizontalAlignment( dataType ) : forcedHorAlign, GetVerticalAlignment( dataType ) );
        }

        /// <summary>
        /// Builds a formatted label from m_currentRowProperties at m_rowLocation, starting from
        /// Report.RowReportStyleDefaults for word wrap, clipping and height expansion. Any
        /// RowHeightExpansion other than None yields a MultiLineLabel. A missing font falls back to
        /// Report.DefaultFont, while a missing color or trimming leaves the label's own values.
        /// </summary>
        private Label CreateLabel( string text, Type dataType, HorizontalAlignment horAlign, VerticalAlignment verAlign )
        {
            Label reportLabel = null;
            bool wordWrap = Report.RowReportStyleDefaults.WordWrap;
            bool clipPartialLine = Report.RowReportStyleDefaults.ClipPartialLine;
            RowHeightExpansion rowHeightExpansion = Report.RowReportStyleDefaults.RowHeightExpansion;

            object value;
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.WordWrap );
            if( value != null )
            {
                // This compares object references, so only the PropertyManager.TrueValue instance
                // reads as true. Any other non-null value turns word wrap off.
                wordWrap = ( value == PropertyManager.TrueValue );
            }

            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );
            if( value != null )
            {
                rowHeightExpansion = (RowHeightExpansion)value;
            }

            if( rowHeightExpansion != RowHeightExpansion.None )
            {
                reportLabel = new MultiLineLabel( text );
            }
            else
            {
                reportLabel = new Label( text );
            }

            reportLabel.FavorPhysicalHeight = true;

            // WordWrap
            reportLabel.WordWrap = wordWrap;

            // ClipPartialLine
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.ClipPartialLine );
            if( value != null )
            {
                // Same reference comparison as for word wrap.
                clipPartialLine = ( value == PropertyManager.TrueValue );
            }
            reportLabel.ClipPartialLine = clipPartialLine;

            // Color
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.ForeColor );
            if( value != null )
            {
                reportLabel.Color = (Color)value;
            }

            // Font
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Font );
            if( value != null )
            {
                reportLabel.Font = (System.Drawing.Font)value;
            }
            else
            {
                reportLabel.Font = Report.DefaultFont;
            }

            // StringTrimming (only for labels ?)
            value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Trimming );
            if( value != null )
            {
                reportLabel.Trimming = (System.Drawing.StringTrimming)value;
            }

            // Left, Center and Right map to Near, Center and Far, and any other value leaves the
            // label's alignment unchanged. The vertical switch below works the same way.
            switch( horAlign )
            {
                case HorizontalAlignment.Left: reportLabel.HorizontalAlignment = StringAlignment.Near; break;
                case HorizontalAlignment.Center: reportLabel.HorizontalAlignment = StringAlignment.Center; break;
                case HorizontalAlignment.Right: reportLabel.HorizontalAlignment = StringAlignment.Far; break;
            }

            switch( verAlign )
            {
                case VerticalAlignment.Top: reportLabel.VerticalAlignment = StringAlignment.Near; break;
                case VerticalAlignment.Middle: reportLabel.VerticalAlignment = StringAlignment.Center; break;
                case VerticalAlignment.Bottom: reportLabel.VerticalAlignment = StringAlignment.Far; break;
            }

            return reportLabel;
        }
        #endregion

        #region CreateTextRowElements Method
        /// <summary>
        /// Places a TextRow's text in one title group spanning every visible column. Starting from
        /// minus DefaultSpacing means the total holds the column widths plus one spacing between
        /// each pair. Example with spacing 2 and columns of 100 and 50: the total is 100 after the
        /// first and 152 after the second, with step rules (100, 100, 100) and (100, 152, 52).
        /// </summary>
        private void CreateTextRowElements( TextRow row, ElementCollection elements )
        {
            ElementCollection titleCollection = new ElementCollection();
            Label titleLabel = CreateLabel( row.Text, StringType );
            double accumulatedWidth = -ReportRow.DefaultSpacing;
            titleCollection.Add( titleLabel );
            StepRuleCollection accumulatedWidths = new StepRuleCollection();

            int columnIndex = -1;
            Xceed.Grid.Collections.ColumnList columns = row.ParentGrid.Columns;
            int columnsCount = columns.Count;
            for( int i = 0; i < columnsCount; ++i )
            {
                // Columns are visited in visible order. A column's report style Visible, when
                // defined, overrides its grid visibility either way.
                Column column = columns.GetColumnAtVisibleIndex( i );
                bool columnVisible = column.VisibleNonAmbient;
                ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ) ? column.ReportStyle : null;

                if( ( columnReportStyle != null ) && ( columnReportStyle.IsVisibleDefined ) )
                    columnVisible = columnReportStyle.Visible;

                if( !columnVisible )
                    continue;

                ++columnIndex;
                // Only the first shown column gets the group side margins.
                double columnWidth = CalculateColumnWidth( column, row, columnIndex == 0 );
                double previousAccWidth = accumulatedWidth;
                // Each column's step includes the spacing after it, so consecutive totals differ
                // by width plus spacing.
                columnWidth += ReportRow.DefaultSpacing;
                accumulatedWidth += columnWidth;

                // The first rule repeats the first total in all three fields. Later rules run from
                // the previous total to the new one, with the column's width plus spacing as step.
                if( accumulatedWidths.Count > 0 )
                    accumulatedWidths.Add( previousAccWidth, accumulatedWidth, columnWidth );
                else
                    accumulatedWidths.Add( accumulatedWidth, accumulatedWidth, accumulatedWidth );
            }

            HorizontalGroup titleGroup = CreateTitleGroup( titleCollection, accumulatedWidth, accumulatedWidths );
            elements.Add( titleGroup );
        }
        #endregion

        #region CreateSpacerRowElements Method
        /// <summary>
        /// Emits one spacer per visible column, fixed to the column width (with group side margins
        /// on the first) and to the spacer row's Height converted by Report.ConvertHeight.
        /// </summary>
        private void CreateSpacerRowElements( SpacerRow row, ElementCollection elements )
        {
            int columnIndex = -1;
            Xceed.Grid.Collections.ColumnList columns = row.ParentGrid.Columns;
            int columnsCount = columns.Count;
            for( int i = 0; i < columnsCount; ++i )
            {
                Column column = columns.GetColumnAtVisibleIndex( i );
                bool columnVisible = column.VisibleNonAmbient;
                ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ) ? column.ReportStyle : null;

                if( ( columnReportStyle != null ) && ( columnReportStyle.IsVisibleDefined ) )
                    columnVisible = columnReportStyle.Visible;

                if( !columnVisible )
                    continue;

                ++columnIndex;
                float columnWidth = CalculateColumnWidth( column, row, columnIndex == 0 );
                Spacer spacer = new Spacer();
                spacer.SizeLimits.FixedWidth = columnWidth;
                spacer.SizeLimits.FixedHeight = Report.ConvertHeight( row.Height );
                elements.Add( spacer );
            }
        }
        #endregion

        #region AddSummaryRow Method
        /// <summary>
        /// Lays out a summary row as title groups alternating with cells. Columns hidden outright
        /// or whose StatFunction is None produce no cell; their widths add up to a gap, and a title
        /// group holding the neighboring cells' titles fills it. Returns whether any cell was
        /// shown. Through the out parameters it also returns spacer borders matching the stat-field
        /// lines, or null when no line applies.
        /// </summary>
        private bool AddSummaryRow( ElementCollection elements, SummaryRow summaryRow, ReportRowRenderer elementRenderer, out Border topMargin, out Border bottomMargin )
        {
            bool anyVisibleCell = false;
            int columnIndex = -1;
            topMargin = null;
            bottomMargin = null;
            Xceed.Grid.Collections.ColumnList columns = summaryRow.ParentGrid.Columns;
            SummaryCell summaryCell = null;
            Column column = null;
            bool columnVisible = true;
            Element cell = null;
            GridLine topBorderLine = null, bottomBorderLine = null;
            double accumulatedWidth = -ReportRow.DefaultSpacing;
            ElementCollection titleCollection = null;
            HorizontalGroup titleGroup = null;
            HorizontalGroup oldTitleGroup = null;
            Label titleLabel = null;
            TitlePosition titlePosition;
            StepRuleCollection accumulatedWidths = new StepRuleCollection();

            // A stat-field line is used only when the row renderer has no border on that side. The
            // summary row's style wins over the inherited property, and a line of thickness None
            // adds nothing.
            if( elementRenderer.IsTopBorderEmpty )
            {
                ReportLine reportLine = null;
                if( ( summaryRow.ReportStyle != null ) && ( summaryRow.ReportStyle.IsStatFieldTopBorderDefined ) )
                {
                    reportLine = summaryRow.ReportStyle.StatFieldTopBorder;
                }
                else
                {
                    object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.StatFieldTopBorder );
                    if( value != null )
                    {
                        reportLine = (ReportLine)value;
                    }
                }

                if( reportLine != null && reportLine.Thickness != ReportLineThickness.None )
                {
                    topBorderLine = RowBordersExpression.GetGridLine( reportLine );
                    if( topMargin == null )
                    {
                        // The spacer has a NaN width and the line's height. Title labels receive
                        // this spacer, while cells get the GridLine itself.
                        topMargin = new TopBorder( new Spacer( new SizeLimits( Double.NaN, topBorderLine.Height ) ), 0, true );
                    }
                }
            }

            if( elementRenderer.IsBottomBorderEmpty )
            {
                ReportLine reportLine = null;
                if( ( summaryRow.ReportStyle != null ) && ( summaryRow.ReportStyle.IsStatFieldBottomBorderDefined ) )
                {
                    reportLine = summaryRow.ReportStyle.StatFieldBottomBorder;
                }
                else
                {
                    object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.StatFieldBottomBorder );
                    if( value != null )
                    {
                        reportLine = (ReportLine)value;
                    }
                }

                if( reportLine != null && reportLine.Thickness != ReportLineThickness.None )
                {
                    bottomBorderLine = RowBordersExpression.GetGridLine( reportLine );
                    if( bottomMargin == null )
                    {
                        bottomMargin = new BottomBorder( new Spacer( new SizeLimits( Double.NaN, bottomBorderLine.Height ) ), 0, true );
                    }
                }
            }

            // Baseline properties for the row. Each column starts again from this object, and it
            // is put back before returning.
            PropertyManager oldProperties = m_currentRowProperties;

            int columnCount = columns.Count;
            // Columns are taken in visible order, so gaps and titles follow that order.
            for( int i = 0; i < columnCount; ++i )
            {
                column = columns.GetColumnAtVisibleIndex( i );
                columnVisible = column.VisibleNonAmbient;
                ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ) ? column.ReportStyle : null;
                if( ( columnReportStyle != null ) && ( columnReportStyle.IsVisibleDefined ) )
                    columnVisible = columnReportStyle.Visible;

                if( columnVisible )
                {
                    // Cells are indexed by the column's Index, not by its visible position i.
                    summaryCell = (SummaryCell)( (CellRow)summaryRow ).Cells[ column.Index ];
                    // columnIndex also counts columns whose StatFunction is None. "First"
                    // therefore means the first column visible in the grid or its style, and that
                    // column's hidden cell still carries the side margin.
                    columnVisible = ( summaryCell.StatFunction != StatFunction.None ); // definitely not visible if StatFunction is None

                    ++columnIndex;

                    // ReportStyle are not dependant of Visible attribute, so we need to clone each time, because
                    // ReportStyles can remove some properties and make them leaks to the next iterations of the loop.
                    m_currentRowProperties = oldProperties;

                    if( column.IsReportStyleDefined )
                    {
                        // Copy on write: the shared baseline is cloned at most once per column,
                        // and only when a column or cell style must be merged.
                        if( m_currentRowProperties == oldProperties )
                            m_currentRowProperties = oldProperties.Clone();

                        PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, column.ReportStyle );
                    }

                    if( summaryCell.IsReportStyleDefined )
                    {
                        if( m_currentRowProperties == oldProperties )
                            m_currentRowProperties = oldProperties.Clone();

                        PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, ( (VisualGridElement)summaryCell ).ReportStyle );
                    }

                    // A Visible property resolved for this column overrides the earlier decision,
                    // so a style can show a cell whose StatFunction is None.
                    object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Visible );
                    if( value != null )
                    {
                        columnVisible = ( value == PropertyManager.TrueValue );
                    }

                    // The cell is built even when hidden so its width, including side margins for
                    // the first column, can feed the gap.
                    cell = CreateCell( summaryCell, summaryRow, columnVisible, ( columnIndex == 0 ) );
                    cell.Tag = summaryCell;

                    if( !columnVisible )
                    {
                        // A hidden cell is not added; its width plus spacing extends the gap to
                        // the left of the next shown cell. Example with spacing 2 and hidden
                        // widths 80 and 60: the gap is 80 and then 142, with rules (80, 80, 80)
                        // and (80, 142, 62).
                        double previousAccWidth = accumulatedWidth;
                        double columnWidth = cell.Width + ReportRow.DefaultSpacing;
                        accumulatedWidth += columnWidth;

                        if( accumulatedWidths.Count > 0 )
                            accumulatedWidths.Add( previousAccWidth, accumulatedWidth, columnWidth );
                        else
                            accumulatedWidths.Add( accumulatedWidth, accumulatedWidth, accumulatedWidth );
                    }

                    if( columnVisible )
                    {
                        anyVisibleCell = true;

                        if( titleCollection == null )
                        {
                            titleCollection = new ElementCollection();
                        }

                        titlePosition = summaryCell.TitlePosition;

                        if( summaryCell.TitleFormat.Length > 0 )
                        {
                            // No title can go left of the first column, and a PreferablyLeft title
                            // also moves right when there is no gap to its left. A plain Left
                            // title on the first column gets no label.
                            if( columnIndex == 0 && titlePosition == TitlePosition.PreferablyLeft )
                            {
                                titlePosition = TitlePosition.Right;
                            }

                            if( titlePosition == TitlePosition.PreferablyLeft && accumulatedWidth <= 0 )
                            {
                                titlePosition = TitlePosition.Right;
                            }

                            if( columnIndex > 0 && ( titlePosition == TitlePosition.Left || titlePosition == TitlePosition.PreferablyLeft ) )
                            {
                                // Right-aligned so the text sits against the cell it names, inside
                                // the gap to that cell's left.
                                titleLabel = this.AddSummaryRowCreateTitleLabel( summaryCell, HorizontalAlignment.Right, topMargin, bottomMargin );
                                titleCollection.Add( titleLabel );
                            }
                        }

                        // Flushes pending titles into the gap before this cell; these are the
                        // previous cell's right-side titles plus this cell's left title. With no
                        // gap, the previous cell's PreferablyRight titles fall back into the group
                        // before that cell, and the rest are dropped.
                        this.AddSummaryRowEmptyTitleListToTheLeft( accumulatedWidth, accumulatedWidths, ref titleCollection, ref titleGroup, oldTitleGroup, elements );

                        if( summaryCell.TitleFormat.Length > 0 )
                        {
                            // Left-aligned so the text starts against the cell. The label stays
                            // pending until the next gap or the end of the row.
                            if( titlePosition == TitlePosition.Right || titlePosition == TitlePosition.PreferablyRight )
                            {
                                titleLabel = this.AddSummaryRowCreateTitleLabel( summaryCell, HorizontalAlignment.Left, topMargin, bottomMargin );
                                titleCollection.Add( titleLabel );
                            }
                        }

                        // Avoid possible 0 width
                        if( titleGroup == null && accumulatedWidth > 0 )
                        {
                            // A positive gap that received no titles still gets an empty group, so
                            // the hidden columns keep their width.
                            titleGroup = this.AddSummaryRowCreateTitleGroup( null, accumulatedWidth, accumulatedWidths );
                            elements.Add( titleGroup );
                        }

                        // The group before this cell is remembered for the PreferablyRight
                        // fallback, and the gap and its step rules restart for the next cell.
                        oldTitleGroup = titleGroup;
                        titleGroup = null;
                        accumulatedWidth = -ReportRow.DefaultSpacing;
                        accumulatedWidths.Clear();

                        // Shown cells carry the stat-field lines themselves.
                        if( topBorderLine != null )
                        {
                            cell.Borders.AddTopBorder( topBorderLine, 0, true, true );
                        }

                        if( bottomBorderLine != null )
                        {
                            cell.Borders.AddBottomBorder( bottomBorderLine, 0, true, true );
                        }

                        // Each shown cell follows the gap group, if any, that precedes it.
                        elements.Add( cell );
                    }
                }
            }

            // After the last column, pending titles go into any trailing gap or fall back as
            // above. With no titles, a trailing gap still gets an empty group.
            if( titleCollection != null && titleCollection.IsEmpty == false )
            {
                this.AddSummaryRowEmptyTitleListToTheLeft( accumulatedWidth, accumulatedWidths, ref titleCollection, ref titleGroup, oldTitleGroup, elements );
            }
            else if( accumulatedWidth > 0 )
            {
                titleGroup = this.AddSummaryRowCreateTitleGroup( null, accumulatedWidth, accumulatedWidths );
                elements.Add( titleGroup );
            }

            m_currentRowProperties = oldProperties;
            return anyVisibleCell;
        }

        /// <summary>
        /// Decides where pending titles go. With a positive gap and at least one title, they form a
        /// new title group over the gap, returned through titleGroup, and titles becomes a new
        /// empty collection. With no gap, titles whose cell prefers the right move into
        /// oldTitleGroup when that group has positive width, and titles is then cleared. With a
        /// positive gap and no titles, nothing changes.
        /// </summary>
        private void AddSummaryRowEmptyTitleListToTheLeft( double accumulatedWidth, StepRuleCollection accumulatedWidths, ref ElementCollection titles, ref HorizontalGroup titleGroup, HorizontalGroup oldTitleGroup, IList elements )
        {
            if( accumulatedWidth > 0 )
            {
                if( titles != null && titles.Count > 0 )
                {
                    titleGroup = this.AddSummaryRowCreateTitleGroup( titles, accumulatedWidth, accumulatedWidths );
                    titles = new ElementCollection();

                    elements.Add( titleGroup );
                }
            }
            else
            {
                if( titles != null && oldTitleGroup != null && oldTitleGroup.Width > 0 )
                {
                    SummaryCell summaryCell;
                    Label label;

                    foreach( Element t in titles )
                    {
                        // Every title label carries its SummaryCell as Tag, as set by
                        // CreateTitleLabel.
                        summaryCell = (SummaryCell)t.Tag;
                        if( summaryCell.TitlePosition == TitlePosition.PreferablyRight )
                        {
                            // Right-aligning the moved label puts it at the right end of that
                            // earlier gap, next to the cell it names.
                            oldTitleGroup.Elements.Add( t );
                            label = t as Label;
                            if( label != null )
                            {
                                label.HorizontalAlignment = StringAlignment.Far;
                            }
                        }
                    }
                }

                titles.Clear();
            }
        }

        private HorizontalGroup AddSummaryRowCreateTitleGroup( ElementCollection elements, double accumulatedWidth, StepRuleCollection accumulatedWidths )
        {
            return this.CreateTitleGroup( elements, accumulatedWidth, accumulatedWidths );
        }

        /// <summary>
        /// Shared by text and summary rows. The group renders even when empty so it still reserves
        /// its width, has KeepTogether off, and takes its width from the accumulated total. Its
        /// horizontal step rules are a new collection built from accumulatedWidths, which callers
        /// clear afterwards. Its renderer, SummaryRowTitleGroup, trims it when space is short.
        /// </summary>
        private HorizontalGroup CreateTitleGroup( ElementCollection elements, double accumulatedWidth, StepRuleCollection accumulatedWidths )
        {
            HorizontalGroup group = new HorizontalGroup( elements );
            group.Spacing = ReportRow.DefaultSpacingList;
            group.KeepTogether = false;
            group.RenderEvenWhenEmpty = true;
            group.UseRemovedChildrenSizeLimits = true;  // recalculates SizeLimits when ElementRendererLayoutResult is initialized
            group.HorizontalSizeLimitsInterpretation = SizeLimitsInterpretation.Box;
            group.RendererType = typeof( SummaryRowTitleGroup );
            group.Width = accumulatedWidth;
            group.HorizontalStepRules = new StepRuleCollection( accumulatedWidths );
            group.FavorPhysicalHeight = true;

            return group;
        }

        private Label AddSummaryRowCreateTitleLabel( SummaryCell cell, HorizontalAlignment horizontalAlignment, Border topMargin, Border bottomMargin )
        {
            return this.CreateTitleLabel( cell.Title, cell, horizontalAlignment, topMargin, bottomMargin );
        }

        /// <summary>
        /// Creates a title label aligned as requested and tagged with its source. It can shrink to
        /// zero width with ellipsis trimming and is weighted by its character count. The stat-field
        /// spacer borders give it the same vertical offsets as the bordered cells.
        /// </summary>
        private Label CreateTitleLabel( string text, object tag, HorizontalAlignment horizontalAlignment, Border topMargin, Border bottomMargin )
        {
            Label reportTitle = CreateLabel( text, StringType, horizontalAlignment );
            reportTitle.Tag = tag;
            reportTitle.MinWidth = 0;
            reportTitle.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            reportTitle.Weight = reportTitle.Text.Length;

            if( topMargin != null )
            {
                reportTitle.Borders.Add( topMargin );
            }

            if( bottomMargin != null )
            {
                reportTitle.Borders.Add( bottomMargin );
            }

            return reportTitle;
        }
        #endregion

        #region AddCellRow Method
        /// <summary>
        /// Emits one cell per visible column of a CellRow. For each column the baseline properties
        /// are cloned only when the column or cell has a report style, and that style is merged
        /// into the table matching the row's kind. A Visible property turned off yields an empty
        /// label that still takes the column width, whereas summary rows drop hidden cells.
        /// </summary>
        private void AddCellRow( ElementCollection elements, CellRow cellRow )
        {
            Xceed.Grid.Collections.ColumnList columns = cellRow.ParentGrid.Columns;
            Cell cell = null;
            int columnCount = columns.Count;
            Column column = null;
            bool columnVisible = true;
            PropertyManager oldProperties = m_currentRowProperties;
            // Cells are appended after any page breaks already present in elements.
            int firstCellIndex = elements.Count;

            for( int i = 0; i < columnCount; ++i )
            {
                column = columns.GetColumnAtVisibleIndex( i );
                columnVisible = column.VisibleNonAmbient;
                ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ) ? column.ReportStyle : null;

                if( ( columnReportStyle != null ) && ( columnReportStyle.IsVisibleDefined ) )
                    columnVisible = columnReportStyle.Visible;

                if( columnVisible )
                {
                    // Cells are indexed by the column's Index, not by its visible position i.
                    cell = cellRow.Cells[ column.Index ];

                    // ReportStyle are not dependant of Visible attribute, so we need to clone each time, because
                    // ReportStyles can remove some properties and make them leaks to the next iterations of the loop.
                    m_currentRowProperties = oldProperties;

                    // The column style is merged first and the cell style second, so a cell's
                    // setting overrides its column's.
                    if( column.IsReportStyleDefined )
                    {
                        if( m_currentRowProperties == oldProperties )
                            m_currentRowProperties = oldProperties.Clone();

                        if( m_currentRowProperties.UseColumnManagerRow )
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.ColumnManagerRow, column.ReportStyle );
                        else if( m_currentRowProperties.UseGroupManagerRow )
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.GroupManagerRow, column.ReportStyle );
                        else if( m_currentRowProperties.UseSummaryRow )
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.SummaryRow, column.ReportStyle );
                        else
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, column.ReportStyle );
                    }

                    if( cell.IsReportStyleDefined )
                    {
                        if( m_currentRowProperties == oldProperties )
                            m_currentRowProperties = oldProperties.Clone();

                        if( m_currentRowProperties.UseColumnManagerRow )
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.ColumnManagerRow, ( (VisualGridElement)cell ).ReportStyle );
                        else if( m_currentRowProperties.UseGroupManagerRow )
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.GroupManagerRow, ( (VisualGridElement)cell ).ReportStyle );
                        else if( m_currentRowProperties.UseSummaryRow )
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.SummaryRow, ( (VisualGridElement)cell ).ReportStyle );
                        else
                            PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, ( (VisualGridElement)cell ).ReportStyle );
                    }

                    // A Visible value resolved from the merged styles overrides the column's
                    // visibility, with the same reference comparison to TrueValue.
                    object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Visible );
                    if( value != null )
                    {
                        columnVisible = ( value == PropertyManager.TrueValue );
                    }

                    // elements.Count == firstCellIndex marks the first emitted cell, so only that cell gets the
                    // group side margin. Page breaks added before the cells are not counted.
                    elements.Add( CreateCell( cell, cellRow, columnVisible, ( elements.Count == firstCellIndex ) ) );
                }
            }

            // Restores the row's properties so later callers see no column or cell style.
            m_currentRowProperties = oldProperties;
        }
        #endregion

        #region CreateBackColorLayer Method
        /// <summary>
        /// Builds a back color layer from the element's own report style. Returns null when no
        /// color is defined or its alpha is 0.
        /// </summary>
        private Layer CreateBackColorLayer( GridElement source )
        {
            GridElementReportStyle sourceReportStyle = ( source.IsReportStyleDefined ) ? source.ReportStyle : null;

            Layer backColor = null;
            if( ( sourceReportStyle != null ) && ( sourceReportStyle.IsBackColorDefined ) )
            {
                Color rowBackColor = sourceReportStyle.BackColor;
                if( rowBackColor.A > 0 )
                {
                    backColor =
                        new Layer(
                        new Fill(
                        rowBackColor ), true );
                }
            }
            return backColor;
        }
        #endregion

        #region CreateBackgroundImageLayer Method
        /// <summary>
        /// Builds a background image layer from the element's report style and returns null when no
        /// image is set. With RowHeightExpansion None the height is the row's RowHeight, with Apply
        /// it is RowHeightExpansionLimit, and otherwise it is 0. Each value is read from the row's
        /// style first, then from the current properties at this location.
        /// </summary>
        private Layer CreateBackgroundImageLayer( VisualGridElement source, RowReportStyle rowReportStyle )
        {
            VisualGridElementReportStyle sourceReportStyle = ( source.IsReportStyleDefined ) ? source.ReportStyle : null;
            Layer backImage = null;

            if( ( sourceReportStyle != null ) && ( sourceReportStyle.IsBackgroundImageDefined ) )
            {
                System.Drawing.Image bkImage = sourceReportStyle.BackgroundImage;
                if( bkImage != null )
                {
                    RowHeightExpansion rowHeightExpansion = Report.RowReportStyleDefaults.RowHeightExpansion;
                    int height = 0;

                    if( ( rowReportStyle != null ) && ( rowReportStyle.IsRowHeightExpansionDefined ) )
                    {
                        rowHeightExpansion = rowReportStyle.RowHeightExpansion;
                    }
                    else
                    {
                        object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );
                        if( value != null )
                        {
                            rowHeightExpansion = (RowHeightExpansion)value;
                        }
                    }

                    if( rowHeightExpansion == RowHeightExpansion.None )
                    {
                        if( ( rowReportStyle != null ) && ( rowReportStyle.IsRowHeightDefined ) )
                        {
                            height = rowReportStyle.RowHeight;
                        }
                        else
                        {
                            object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeight );
                            if( value != null )
                            {
                                height = (int)value;
                            }
                        }
                    }
                    else if( rowHeightExpansion == RowHeightExpansion.Apply )
                    {
                        if( ( rowReportStyle != null ) && ( rowReportStyle.IsRowHeightExpansionLimitDefined ) )
                        {
                            height = rowReportStyle.RowHeightExpansionLimit;
                        }
                        else
                        {
                            object value = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansionLimit );
                            if( value != null )
                            {
                                height = (int)value;
                            }
                        }
                    }

                    backImage = Report.CreateImageLayer( bkImage, sourceReportStyle.BackgroundImageStyle, sourceReportStyle.BackgroundImageAlignment, -1, height, false );
                }
            }
            return backImage;
        }
        #endregion

        #region GetDefaultHorizontalAlignment Method
        /// <summary>
        /// Numeric CLR and SqlTypes types align right, bool centers, and every other type aligns
        /// left. Because the tests compare exact Type objects, nullable forms such as int? also
        /// align left.
        /// </summary>
        private HorizontalAlignment GetDefaultHorizontalAlignment( Type dataType )
        {
            // short, int, long, byte, decimal, double, sbyte, float, ushort, uint, ulong
            if( dataType == typeof( short ) || dataType == typeof( int ) || dataType == typeof( long ) || dataType == typeof( byte ) || dataType == typeof( decimal ) || dataType == typeof( double ) || dataType == typeof( sbyte ) || dataType == typeof( float ) || dataType == typeof( ushort ) || dataType == typeof( uint ) || dataType == typeof( ulong ) || dataType == typeof( SqlInt16 ) || dataType == typeof( SqlInt32 ) || dataType == typeof( SqlInt64 ) || dataType == typeof( SqlByte ) || dataType == typeof( SqlDecimal ) || dataType == typeof( SqlDouble ) || dataType == typeof( SqlSingle ) )
            {
                return HorizontalAlignment.Right;
            }

            if( dataType == typeof( bool ) )
            {
                return HorizontalAlignment.Center;
            }

            return HorizontalAlignment.Left;
        }
        #endregion

        #region GetDefaultVerticalAlignment Method
        /// <summary>
        /// Returns Top for every data type.
        /// </summary>
        private VerticalAlignment GetDefaultVerticalAlignment( Type dataType )
        {
            return VerticalAlignment.Top;
        }
        #endregion

        #region Data
        /// <summary>
        /// Rows being reported; read at the current index and, for the after-break, at the one
        /// before it.
        /// </summary>
        private IList m_rowList;
        /// <summary>
        /// Supplies the position of the row to build at each evaluation.
        /// </summary>
        private IndexForExpression m_indexForExpression;
        private Report m_report;
        /// <summary>
        /// Selects the header, footer or body tables for property lookups and row style merging.
        /// </summary>
        private RowLocation m_rowLocation;
        /// <summary>
        /// Property set received at construction; its UseColumnManagerRow, UseGroupManagerRow and
        /// UseSummaryRow flags are rewritten at each evaluation.
        /// </summary>
        PropertyManager m_inheritedProperties;
        /// <summary>
        /// Working properties for the current row, cloned from the inherited set. AddCellRow and
        /// AddSummaryRow swap it per column and put it back.
        /// </summary>
        PropertyManager m_currentRowProperties;

        /// <summary>
        /// A default-constructed style whose ImageAutoSize is the fallback when a viewer's style
        /// defines none.
        /// </summary>
        private static readonly CellViewerManagerReportStyle CellViewerManagerReportStyleDefaults = new CellViewerManagerReportStyle();
        private static readonly Type IListType = typeof( IList );
        private static readonly Type ByteArrayType = typeof( byte[] );
        private static readonly Type StringType = typeof( string );
        private static readonly Type CheckBoxViewerType = typeof( CheckBoxViewer );

        /// <summary>
        /// Checkbox bitmaps created on first use and shared by all instances.
        /// </summary>
        private static System.Drawing.Image s_checkedImage = null;
        private static System.Drawing.Image s_uncheckedImage = null;
        #endregion

        #region SummaryRowTitleGroup class
        /// <summary>
        /// Renderer for title groups. When a group needs more horizontal space than it can have, it
        /// shrinks the group by removing whole column widths from its left, guided by the step
        /// rules built from those widths.
        /// </summary>
        private class SummaryRowTitleGroup: GroupRenderer
        {
            public SummaryRowTitleGroup( Xceed.Reporting.Paper.Group group )
                : base( group )
            {
            }

            #region SizeLimits management
            /// <summary>
            /// Acts only when the horizontal axis lacks space. The size limits are forced to the
            /// sender's constraints, the minimum width is snapped to the step rules from the first
            /// rule's From, and the width is fixed there. The first child's label alignment sets
            /// the value kept in MaxPrimaryAxisItemsList, then the snapped-off steps are removed,
            /// the fit is reported and the sender's failure count is reset.
            /// </summary>
            protected override void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
            {
                if( ( ( eventArgs.NeededSpaceAxes ) & Axis.Horizontal ) != 0 )
                {
                    IList layoutables = this.GroupArea.Layoutables;
                    int childCount;
                    int removeCount;

                    {
                        SizeLimits sl = eventArgs.SizeLimits;

                        sl.ForceFit( sender.Constraints, eventArgs.NeededSpaceAxes );
                        StepRuleCollection horizontalStepRules = this.HorizontalStepRules;

                        double firstFromValue;
                        if( horizontalStepRules.Count > 0 )
                        {
                            firstFromValue = horizontalStepRules[ 0 ].From;
                        }
                        else
                        {
                            firstFromValue = 0;
                        }

                        // Avoid the Tolerance being used, because it will cause a wrong number of removeCount.
                        horizontalStepRules.Snap( ref sl.MinSize.Width, out removeCount, firstFromValue, sl.MaxSize.Width );

                        // The group's width becomes fixed at the snapped minimum.
                        sl.FixedWidth = sl.MinSize.Width;

                        childCount = layoutables.Count;

                        // It is going to be a title, because if the first cell is 0 width, then all cells are going to be removed.
                        if( childCount > 0 )
                        {
                            ILayoutable layoutable = (ILayoutable)layoutables[ 0 ];
                            Label title;
                            {
                                // The first layoutable is either a BorderRootRenderer around the
                                // label's renderer or the label's own renderer; both forms are
                                // unwrapped to reach the label.
                                BorderRootRenderer borderRootRenderer = layoutable as BorderRootRenderer;

                                if( borderRootRenderer != null )
                                {
                                    ElementRenderer elementRenderer = borderRootRenderer.MainElementRenderer as ElementRenderer;
                                    if( elementRenderer != null )
                                    {
                                        title = (Label)elementRenderer.Element;
                                    }
                                    else
                                    {
                                        title = null;
                                    }
                                }
                                else
                                {
                                    ElementRenderer elementRenderer = layoutable as ElementRenderer;
                                    if( elementRenderer != null )
                                    {
                                        title = (Label)elementRenderer.Element;
                                    }
                                    else
                                    {
                                        title = null;
                                    }
                                }
                            }

                            // No label gives -1 and a non-Near (right-aligned) title gives 0. A
                            // Near (left-aligned) title gives 0 when nothing is removed and 1
                            // otherwise.
                            int titleIncrement;
                            if( title == null )
                            {
                                titleIncrement = -1;
                            }
                            else
                            {
                                titleIncrement = -1;
                                if( title.HorizontalAlignment == StringAlignment.Near )
                                {
                                    if( removeCount == 0 )
                                    {
                                        titleIncrement = 0;
                                    }
                                    else
                                    {
                                        titleIncrement = 1;
                                    }
                                }
                                else
                                {
                                    titleIncrement = 0;
                                }
                            }

                            // The list is created on first use and cleared on later passes, so
                            // only the two sequences added below remain.
                            MaxItemsList itemsList = this.GroupArea.MaxPrimaryAxisItemsList;
                            if( itemsList == null )
                            {
                                this.GroupArea.MaxPrimaryAxisItemsList = itemsList = new MaxItemsList( false );
                            }
                            else
                            {
                                itemsList.ClearAll();
                            }

                            itemsList.AddNewSequence( 1, new int[] { titleIncrement } );
                            itemsList.AddNewSequence( -1, new int[] { -1 } );
                            this.GroupArea.MaxPrimaryAxisItemsPosition = null;
                        }

                        // One RemoveFirstWidth call per step the snap dropped.
                        for( int i = 0; i < removeCount; ++i )
                        {
                            this.RemoveFirstWidth();
                        }

                        eventArgs.Fit = sl.DoesFit( sender.Constraints );
                        sender.ResetSizeLimitsFailureCount();
                    }
                }
            }

            /// <summary>
            /// Drops the leftmost step. The element's width shrinks by the first rule's Step, that
            /// rule is removed, and the rest shift left by the same amount; any From or To at zero
            /// or below is reset to its own Step. Example: width 152 with rules (100, 100, 100) and
            /// (100, 152, 52) becomes width 52 with rule (52, 52, 52), the shape the accumulation
            /// loops give a first rule.
            /// </summary>
            private void RemoveFirstWidth()
            {
                StepRuleCollection horizontalStepRules = this.HorizontalStepRules;
                if( horizontalStepRules.Count > 0 )
                {
                    Element oldElement = this.Element;
                    double firstStep = horizontalStepRules[ 0 ].Step;
                    oldElement.Width -= firstStep;
                    horizontalStepRules.RemoveAt( 0 );

                    foreach( StepRule horizontalStepRule in horizontalStepRules )
                    {
                        horizontalStepRule.From -= firstStep;
                        horizontalStepRule.To -= firstStep;

                        if( horizontalStepRule.From <= 0 )
                        {
                            horizontalStepRule.From = horizontalStepRule.Step;
                        }

                        if( horizontalStepRule.To <= 0 )
                        {
                            horizontalStepRule.To = horizontalStepRule.Step;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
