/*
 * Resolves, for each row of a grid report, the decorations, height bounds, page-repeat element and
 * visibility that the paper renderer applies to that row. Each expression shares an
 * IndexForExpression and a row list, and reads the row at the current index each time it is
 * evaluated. It then sets the row-kind flags on the shared PropertyManager and resolves each
 * setting through a cascade. The cascade is the row's own RowReportStyle, then (for data rows, in
 * most expressions) a detail grid data-row style, then PropertyManager.GetValue for the row
 * location. The flags must be set before any GetValue call, because GetValue reads them to choose
 * its cascading level.
 */
using System;
using System.Collections;
using System.Drawing;
using Xceed.Grid;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;
using Image = System.Drawing.Image;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Builds the BorderCollection for one row. It can hold top and bottom margin spacers, a
  /// background image layer, a back color fill, top and bottom grid lines and a left indent spacer,
  /// added in that order. The collection is created only when the first item is added, so a row
  /// with nothing to draw, or an invisible row, yields null.
  /// </summary>
  internal class RowBordersExpression : BorderCollectionExpression
  {
    /// <summary>
    /// The side margin comes from GroupReportStyleDefaults unless the body row properties override
    /// it. The single LeftBorder built here is reused by every row this expression evaluates.
    /// </summary>
    public RowBordersExpression(
      IndexForExpression indexForExpression,
      IList rowList,
      RowLocation rowLocation,
      BooleanExpression visibleExp,
      PropertyManager properties,
      bool shouldIndent)
    {
      m_indexForExpression = indexForExpression;
      m_rowList = rowList;
      m_rowLocation = rowLocation;
      m_visibleExp = visibleExp;
      m_properties = properties;
      m_shouldIndent = shouldIndent;

      int actualMargin = Report.GroupReportStyleDefaults.SideMarginWidth;

      if( m_properties.BodyRow.Contains( PropertyManager.SideMarginWidth ) )
      {
        actualMargin = (int)m_properties.BodyRow[ PropertyManager.SideMarginWidth ];
      }

      // A margin of zero or less leaves m_leftBorder null, which turns off indentation later even
      // when m_shouldIndent is true.
      if( actualMargin > 0 )
      {
        Spacer spacer = new Spacer();
        spacer.Width = actualMargin;

        m_leftBorder =
          new LeftBorder( spacer, 0f );
      }
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnCreation;
      }
    }

    protected override BorderCollection EvaluateBorderCollectionCore(
      ElementRenderer elementRenderer,
      Environment environment )
    {
      // Visibility is checked before anything else, so a hidden row gets no borders at all.
      if( !m_visibleExp.EvaluateBoolean( elementRenderer, environment ) )
        return null;

      BorderCollection borderCollection = null;
      // The index is shared with the other expressions of the same row, so all of them read the
      // same row for one evaluation pass.
      Row row = (Row)m_rowList[ m_indexForExpression.Index ];

      RowReportStyle rowStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;

      //Set the flags used for getValue to pick the outermost relevant
      //cascading level
      m_properties.UseColumnManagerRow = ( row is ColumnManagerRow );
      // All three flags are assigned on every evaluation, so a flag left true by an earlier row of
      // another kind is cleared.
      m_properties.UseGroupManagerRow = ( row is GroupManagerRow );
      m_properties.UseSummaryRow = ( row is SummaryRow );

      Color backColor = Color.Empty;
      Image backgroundImage = null;
      RowReportStyle detailReportStyle = null;

      // Only data rows get a second cascade level. It uses the parent detail grid's style when
      // that style defines data-row styles, and otherwise PropertyManager.GridReportStyle.
      if( row is DataRow )
      {
        DetailGrid detail = row.ParentGrid;
        GridReportStyle detailStyle =
          ( detail.IsReportStyleDefined ) ? detail.ReportStyle : null;

        if( ( detailStyle == null ) || ( detailStyle.DataRowCount == 0 ) )
        {
          detailStyle = m_properties.GridReportStyle;
        }

        if( ( detailStyle != null ) && ( detailStyle.DataRowCount > 0 ) )
        {
          // Data-row styles alternate by index. For example, with 3 styles and DataRowIndex 7, 7 %
          // 3 = 1, so the second style is used.
          detailReportStyle = detailStyle.DataRows[
            m_properties.DataRowIndex % detailStyle.DataRows.Count ];
        }
      }


      //Top Margin
      int topMargin = 0;

      // Each setting below follows the same order: row style, then data-row style, then the
      // property cascade for m_rowLocation. A null from GetValue keeps the default.
      if( ( rowStyle != null ) && ( rowStyle.IsTopMarginDefined ) )
      {
        topMargin = rowStyle.TopMargin;
      }
      else if( ( detailReportStyle != null ) &&
        ( detailReportStyle.IsTopMarginDefined ) )
      {
        topMargin = detailReportStyle.TopMargin;
      }
      else
      {
        object value = m_properties.GetValue( m_rowLocation, PropertyManager.TopMargin );
        if( value != null ) topMargin = (int)value;
      }

      // Zero or negative margins add nothing. A positive margin becomes a spacer whose size limits
      // use topMargin, added as a top border.
      if( topMargin > 0 )
      {
        if( borderCollection == null )
          borderCollection = new BorderCollection();

        borderCollection.AddTopBorder(
          new Spacer( new SizeLimits( 0f, topMargin, double.NaN, topMargin, 0f, 0f ) ),
          0.0f,
          true, true );
      }

      //Bottom Margin
      topMargin = 0;

      // topMargin is reused here for the bottom margin, which is why it was reset to 0 first.
      if( ( rowStyle != null ) && ( rowStyle.IsBottomMarginDefined ) )
      {
        topMargin = rowStyle.BottomMargin;
      }
      else if( ( detailReportStyle != null ) &&
        ( detailReportStyle.IsBottomMarginDefined ) )
      {
        topMargin = detailReportStyle.BottomMargin;
      }
      else
      {
        object value = m_properties.GetValue( m_rowLocation, PropertyManager.BottomMargin );
        if( value != null ) topMargin = (int)value;
      }

      if( topMargin > 0 )
      {
        if( borderCollection == null )
          borderCollection = new BorderCollection();

        borderCollection.AddBottomBorder(
          new Spacer( new SizeLimits( 0f, topMargin, double.NaN, topMargin, 0f, 0f ) ),
          0.0f,
          true, true );
      }

      //BackgroundImage
      if( ( rowStyle != null ) && ( rowStyle.IsBackgroundImageDefined ) )
      {
        backgroundImage = rowStyle.BackgroundImage;
      }
      else
      {
        // foundRowStyle records whether the data-row style supplied the value, so PropertyManager
        // is consulted only when neither style defines it.
        bool foundRowStyle = false;

        if( ( detailReportStyle != null ) &&
          ( detailReportStyle.IsBackgroundImageDefined ) )
        {
          backgroundImage = detailReportStyle.BackgroundImage;
          foundRowStyle = true;
        }

        if( foundRowStyle == false )
        {
          object value = m_properties.GetValue( m_rowLocation, PropertyManager.BackgroundImage );
          if( value != null ) backgroundImage = (Image)value;
        }
      }

      // Alignment, image style and height are resolved only when an image was found, since they
      // only feed the image layer.
      if( backgroundImage != null )
      {
        ContentAlignment backgroundImageAlignment = ContentAlignment.TopLeft;
        ImageStyle backgroundImageStyle = ImageStyle.Default;
        RowHeightExpansion rowHeightExpansion =
          Report.RowReportStyleDefaults.RowHeightExpansion;
        // rowHeight stays 0 unless the expansion mode below is StaticHeight or Limit.
        int rowHeight = 0;

        if( ( rowStyle != null ) && ( rowStyle.IsBackgroundImageAlignmentDefined ) )
        {
          backgroundImageAlignment = rowStyle.BackgroundImageAlignment;
        }
        else
        {
          bool foundRowStyle = false;

          if( ( detailReportStyle != null ) &&
            ( detailReportStyle.IsBackgroundImageAlignmentDefined ) )
          {
            backgroundImageAlignment = detailReportStyle.BackgroundImageAlignment;
            foundRowStyle = true;
          }

          if( foundRowStyle == false )
          {
            object value = m_properties.GetValue(
              m_rowLocation, PropertyManager.BackgroundImageAlignment );

            if( value != null )
              backgroundImageAlignment = (ContentAlignment)value;
          }
        }

        if( ( rowStyle != null ) && ( rowStyle.IsBackgroundImageStyleDefined ) )
        {
          backgroundImageStyle = rowStyle.BackgroundImageStyle;
        }
        else
        {
          bool foundRowStyle = false;

          if( ( detailReportStyle != null ) &&
            ( detailReportStyle.IsBackgroundImageStyleDefined ) )
          {
            backgroundImageStyle = detailReportStyle.BackgroundImageStyle;
            foundRowStyle = true;
          }

          if( foundRowStyle == false )
          {
            object value = m_properties.GetValue(
              m_rowLocation, PropertyManager.BackgroundImageStyle );

            if( value != null )
              backgroundImageStyle = (ImageStyle)value;
          }
        }

        if( ( rowStyle != null ) && ( rowStyle.IsRowHeightExpansionDefined ) )
        {
          rowHeightExpansion = rowStyle.RowHeightExpansion;
        }
        else
        {
          bool foundRowStyle = false;

          if( ( detailReportStyle != null ) &&
            ( detailReportStyle.IsRowHeightExpansionDefined ) )
          {
            rowHeightExpansion = detailReportStyle.RowHeightExpansion;
            foundRowStyle = true;
          }

          if( foundRowStyle == false )
          {
            object value = m_properties.GetValue(
              m_rowLocation, PropertyManager.RowHeightExpansion );

            if( value != null )
              rowHeightExpansion = (RowHeightExpansion)value;
          }
        }

        // The height passed to the image layer depends on the expansion mode. StaticHeight uses
        // RowHeight, Limit uses RowHeightExpansionLimit, and any other mode leaves 0.
        if( rowHeightExpansion == RowHeightExpansion.StaticHeight )
        {
          if( ( rowStyle != null ) && ( rowStyle.IsRowHeightDefined ) )
          {
            rowHeight = rowStyle.RowHeight;
          }
          else
          {
            bool foundRowStyle = false;

            if( ( detailReportStyle != null ) &&
              ( detailReportStyle.IsRowHeightDefined ) )
            {
              rowHeight = detailReportStyle.RowHeight;
              foundRowStyle = true;
            }

            if( foundRowStyle == false )
            {
              object value = m_properties.GetValue(
                m_rowLocation, PropertyManager.RowHeight );

              if( value != null )
                rowHeight = (int)value;
            }
          }
        }
        else if( rowHeightExpansion == RowHeightExpansion.Limit )
        {
          if( ( rowStyle != null ) && ( rowStyle.IsRowHeightExpansionLimitDefined ) )
          {
            rowHeight = rowStyle.RowHeightExpansionLimit;
          }
          else
          {
            bool foundRowStyle = false;

            if( ( detailReportStyle != null ) &&
              ( detailReportStyle.IsRowHeightExpansionLimitDefined ) )
            {
              rowHeight = detailReportStyle.RowHeightExpansionLimit;
              foundRowStyle = true;
            }

            if( foundRowStyle == false )
            {
              object value = m_properties.GetValue(
                m_rowLocation, PropertyManager.RowHeightExpansionLimit );

              if( value != null )
                rowHeight = (int)value;
            }
          }
        }

        if( borderCollection == null )
          borderCollection = new BorderCollection();

        borderCollection.Add( Report.CreateImageLayer( backgroundImage,
          backgroundImageStyle, backgroundImageAlignment, - 1 , rowHeight, false ) );

      }

      //BackColor
      if( ( rowStyle != null ) && ( rowStyle.IsBackColorDefined ) )
      {
        backColor = rowStyle.BackColor;
      }
      else
      {
        bool foundRowStyle = false;

        if( ( detailReportStyle != null ) &&
          ( detailReportStyle.IsBackColorDefined ) )
        {
          backColor = detailReportStyle.BackColor;
          foundRowStyle = true;
        }

        if( foundRowStyle == false )
        {
          object value = m_properties.GetValue( m_rowLocation, PropertyManager.BackColor );
          if( value != null ) backColor = (Color)value;
        }
      }

      // Color.Empty has an alpha of 0, so an unresolved or fully transparent color adds no fill
      // layer.
      if( backColor.A > 0 )
      {
        if( borderCollection == null )
          borderCollection = new BorderCollection();

        borderCollection.Add(
          new Layer( new Fill( backColor ), true ) );
      }

      //TopBorder
      ReportLine topBorder = null;

      // A row-style line with no dash style, color or thickness defined counts as absent, and the
      // search falls through to the next level.
      if( ( rowStyle != null ) && ( rowStyle.IsTopBorderDefined ) )
      {
        topBorder = rowStyle.TopBorder;

        if( ( !topBorder.IsDashStyleDefined ) &&
          ( !topBorder.IsForeColorDefined ) &&
          ( !topBorder.IsThicknessDefined ) )
        {
          topBorder = null;
        }
      }

      if( topBorder == null )
      {
        if( ( detailReportStyle != null ) && ( detailReportStyle.IsTopBorderDefined ) )
        {
          topBorder = detailReportStyle.TopBorder;

          if( ( !topBorder.IsDashStyleDefined ) &&
            ( !topBorder.IsForeColorDefined ) &&
            ( !topBorder.IsThicknessDefined ) )
          {
            topBorder = null;
          }
        }

        if( topBorder == null )
        {
          object value = m_properties.GetValue( m_rowLocation, PropertyManager.TopBorder );
          if( value != null ) topBorder = (ReportLine)value;
        }
      }

      // A line whose thickness is None is found but not drawn.
      if( ( topBorder != null ) &&
        ( topBorder.Thickness != ReportLineThickness.None ) )
      {
        if( borderCollection == null )
          borderCollection = new BorderCollection();

        borderCollection.AddTopBorder(
          RowBordersExpression.GetGridLine( topBorder ), 0.0f, true, true );

        // For summary rows the renderer is cast to ReportRowRenderer and told the border is
        // present. The cast assumes summary rows are rendered by that type.
        if( row is SummaryRow )
        {
          ( (ReportRowRenderer)( elementRenderer ) ).IsTopBorderEmpty = false;
        }
      }

      //BottomBorder
      ReportLine bottomBorder = null;

      // Bottom border resolution mirrors the top border, including treating an all-undefined
      // ReportLine as absent.
      if( ( rowStyle != null ) && ( rowStyle.IsBottomBorderDefined ) )
      {
        bottomBorder = rowStyle.BottomBorder;

        if( ( !bottomBorder.IsDashStyleDefined ) &&
          ( !bottomBorder.IsForeColorDefined ) &&
          ( !bottomBorder.IsThicknessDefined ) )
        {
          bottomBorder = null;
        }
      }

      if( bottomBorder == null )
      {
        if( ( detailReportStyle != null ) &&
          ( detailReportStyle.IsBottomBorderDefined ) )
        {
          bottomBorder = detailReportStyle.BottomBorder;

          if( ( !bottomBorder.IsDashStyleDefined ) &&
            ( !bottomBorder.IsForeColorDefined ) &&
            ( !bottomBorder.IsThicknessDefined ) )
          {
            bottomBorder = null;
          }
        }
        if( bottomBorder == null )
        {
          object value = m_properties.GetValue( m_rowLocation, PropertyManager.BottomBorder );
          if( value != null ) bottomBorder = (ReportLine)value;
        }
      }

      if( ( bottomBorder != null ) &&
        ( bottomBorder.Thickness != ReportLineThickness.None ) )
      {
        if( borderCollection == null )
          borderCollection = new BorderCollection();

        borderCollection.AddBottomBorder( RowBordersExpression.GetGridLine( bottomBorder ),
          0.0f, true, true );

        if( row is SummaryRow )
        {
          ( (ReportRowRenderer)( elementRenderer ) ).IsBottomBorderEmpty = false;
        }
      }

      //Indented
      if( ( m_shouldIndent ) && ( m_leftBorder != null ) )
      {
        // By default every row except group manager rows is indented. The cascade below can
        // override this either way.
        bool indented = !( row is GroupManagerRow );

        if( ( rowStyle != null ) && ( rowStyle.IsIndentedDefined ) )
        {
          indented = rowStyle.Indented;
        }
        else
        {
          bool foundRowStyle = false;

          if( ( detailReportStyle != null ) && ( detailReportStyle.IsIndentedDefined ) )
          {
            indented = detailReportStyle.Indented;
            foundRowStyle = true;
          }

          if( foundRowStyle == false )
          {
            object value = m_properties.GetValue(
              m_rowLocation, PropertyManager.Indented );

            // The value is compared with PropertyManager.TrueValue using ==. Any other returned
            // object counts as false.
            if( value != null )
              indented = ( value == PropertyManager.TrueValue );
          }
        }

        if( indented )
        {
          if( borderCollection == null )
            borderCollection = new BorderCollection();

          borderCollection.Add( m_leftBorder );
        }
      }

      return borderCollection;
    }

    /// <summary>
    /// Returns one GridLine per ReportLine from a static cache, so rows that share a ReportLine
    /// share a GridLine. Entries hold the GridLine through a WeakReference. When its target has
    /// been collected, a new GridLine is created and stored in the same weak reference. The
    /// ReportLine key stays referenced by the table.
    /// </summary>
    internal static GridLine GetGridLine( ReportLine reportLine )
    {
      GridLine gridLine = null;

      //Get or Create GridLine from our cached list,
      // to prevent unnecessary GridLine creations
      if( s_gridLines.Contains( reportLine ) )
      {
        WeakReference gridLineWeakReference =
          (WeakReference)s_gridLines[ reportLine ];

        if( gridLineWeakReference.Target != null )
        return (GridLine)gridLineWeakReference.Target;
        
        gridLine = new GridLine( reportLine );
        gridLineWeakReference.Target = gridLine;
      }
      else
      {
        gridLine = new GridLine( reportLine );
        s_gridLines.Add( reportLine, new WeakReference( gridLine ) );
      }

      return gridLine;
    }
    /// <summary>
    /// The current row position, moved forward outside this class before each evaluation.
    /// </summary>
    private IndexForExpression m_indexForExpression;
    private IList m_rowList;
    private RowLocation m_rowLocation;
    private BooleanExpression m_visibleExp;
    private PropertyManager m_properties;
    private bool m_shouldIndent;
    /// <summary>
    /// Null when the side margin is zero or less. Otherwise it is the indent spacer shared by all
    /// indented rows.
    /// </summary>
    private LeftBorder m_leftBorder;

    /// <summary>
    /// Keyed by ReportLine, so lookups depend on ReportLine's equality and hash code.
    /// </summary>
    private static Hashtable s_gridLines = new Hashtable();
  }

  /// <summary>
  /// Returns a row's maximum height, or NaN when no limit applies.
  /// </summary>
  internal class RowMaxHeightExpression : DoubleExpression
  {
    public RowMaxHeightExpression(
      IndexForExpression indexForExpression,
      IList rowList,
      RowLocation rowLocation,
      PropertyManager properties )
    {
      m_indexForExpression = indexForExpression;
      m_rowList = rowList;
      m_rowLocation = rowLocation;
      m_properties = properties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override double EvaluateDoubleCore(
      ElementRenderer elementRenderer,
      Environment environment )
    {
      // -1 marks "not found" and becomes NaN on return.
      int maxHeight = -1;
      bool foundRowStyle = false;

      Row row = (Row)m_rowList[ m_indexForExpression.Index ];

      RowReportStyle rowStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;

      //Set the flags used for getValue to pick the outermost relevant
      //cascading level
      m_properties.UseColumnManagerRow = ( row is ColumnManagerRow );
      m_properties.UseGroupManagerRow = ( row is GroupManagerRow );
      m_properties.UseSummaryRow = ( row is SummaryRow );

      // A row style counts only when its value matches its expansion mode. That means Limit with a
      // positive limit, or StaticHeight with a defined height. Otherwise the search continues.
      if( rowStyle != null )
      {
        if( ( rowStyle.IsRowHeightExpansionLimitDefined ) &&
          ( rowStyle.RowHeightExpansion == RowHeightExpansion.Limit ) &&
          ( rowStyle.RowHeightExpansionLimit > 0 ) )
        {
            maxHeight = rowStyle.RowHeightExpansionLimit;
            foundRowStyle = true;
        }
        else if( ( rowStyle.IsRowHeightDefined ) &&
          ( rowStyle.RowHeightExpansion == RowHeightExpansion.StaticHeight ) )
        {
            maxHeight = rowStyle.RowHeight;
            foundRowStyle = true;
        }
      }

      if( foundRowStyle == false )
      {
        if( row is DataRow )
        {
          DetailGrid detail = row.ParentGrid;
          GridReportStyle detailReportStyle =
            ( detail.IsReportStyleDefined ) ? detail.ReportStyle : null;

          if( ( detailReportStyle == null ) || ( detailReportStyle.DataRowCount == 0 ) )
          {
            detailReportStyle = m_properties.GridReportStyle;
          }

          if( ( detailReportStyle != null ) && ( detailReportStyle.DataRowCount > 0 ) )
          {
            // rowStyle is reused to hold the alternating data-row style, selected by DataRowIndex
            // modulo the style count.
            rowStyle = detailReportStyle.DataRows[
              m_properties.DataRowIndex % detailReportStyle.DataRows.Count ];

            if( ( rowStyle.IsRowHeightExpansionLimitDefined ) &&
              ( rowStyle.RowHeightExpansion == RowHeightExpansion.Limit ) &&
              ( rowStyle.RowHeightExpansionLimit > 0 ) )
            {
                maxHeight = rowStyle.RowHeightExpansionLimit;
                foundRowStyle = true;
            }
            else if( ( rowStyle.IsRowHeightDefined ) &&
              ( rowStyle.RowHeightExpansion == RowHeightExpansion.StaticHeight ) )
            {
                maxHeight = rowStyle.RowHeight;
                foundRowStyle = true;
            }
          }
        }

        if( foundRowStyle == false )
        {
          // In the property cascade, the limit applies only when the expansion is Limit, and
          // unlike the style levels it is not required to be positive. Otherwise a positive
          // RowHeight applies when the expansion is unspecified or StaticHeight. For example,
          // Limit with no limit value falls to RowHeight, and is rejected there because Limit is
          // not StaticHeight, so NaN is returned.
          object expansion =
            m_properties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );

          object value =
            m_properties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansionLimit );

          if( ( value != null ) && ( expansion != null ) &&
            ( (RowHeightExpansion)expansion == RowHeightExpansion.Limit ) )
          {
            maxHeight = (int)value;
            foundRowStyle = true;
          }
          else
          {
            value = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeight );

            if( value != null )
            {
              if( (int)value > 0 )
              {
                if( ( expansion == null ) ||
                  ( (RowHeightExpansion)expansion == RowHeightExpansion.StaticHeight ) )
                {
                  maxHeight = (int)value;
                  foundRowStyle = true;
                }
              }
            }
          }
        }
      }

      if( maxHeight != -1 )
        return (double)maxHeight;

      return double.NaN;
    }

    private IndexForExpression m_indexForExpression;
    private IList m_rowList;
    private RowLocation m_rowLocation;
    private PropertyManager m_properties;
  }

  /// <summary>
  /// Returns the row's minimum height, which is RowHeight from the cascade, or NaN when none is
  /// defined.
  /// </summary>
  internal class RowMinHeightExpression : DoubleExpression
  {
    public RowMinHeightExpression(
      IndexForExpression indexForExpression,
      IList rowList,
      RowLocation rowLocation,
      PropertyManager properties )
    {
      m_indexForExpression = indexForExpression;
      m_rowList = rowList;
      m_rowLocation = rowLocation;
      m_properties = properties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override double EvaluateDoubleCore(
      ElementRenderer elementRenderer,
      Environment environment )
    {
      double minHeight = double.NaN;

      Row row = (Row)m_rowList[ m_indexForExpression.Index ];

      RowReportStyle rowStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;

      //Set the flags used for getValue to pick the outermost relevant
      //cascading level
      m_properties.UseColumnManagerRow = ( row is ColumnManagerRow );
      m_properties.UseGroupManagerRow = ( row is GroupManagerRow );
      m_properties.UseSummaryRow = ( row is SummaryRow );

      // Unlike the maximum, the minimum takes RowHeight whatever the expansion mode is.
      if( ( rowStyle != null ) && ( rowStyle.IsRowHeightDefined ) )
      {
        minHeight = rowStyle.RowHeight;
      }
      else
      {
        bool foundRowStyle = false;

        if( row is DataRow )
        {
          DetailGrid detail = row.ParentGrid;
          GridReportStyle detailReportStyle =
            ( detail.IsReportStyleDefined ) ? detail.ReportStyle : null;

          if( ( detailReportStyle == null ) || ( detailReportStyle.DataRowCount == 0 ) )
          {
            detailReportStyle = m_properties.GridReportStyle;
          }

          if( ( detailReportStyle != null ) && ( detailReportStyle.DataRowCount > 0 ) )
          {
            rowStyle = detailReportStyle.DataRows[
              m_properties.DataRowIndex % detailReportStyle.DataRows.Count ];

            if( rowStyle.IsRowHeightDefined )
            {
              minHeight = rowStyle.RowHeight;
              foundRowStyle = true;
            }
          }
        }

        if( foundRowStyle == false )
        {
          object value = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeight );
          if( value != null ) minHeight = (int)value;
        }
      }

      return minHeight;
    }

    private IndexForExpression m_indexForExpression;
    private IList m_rowList;
    private RowLocation m_rowLocation;
    private PropertyManager m_properties;
  }

  /// <summary>
  /// Returns m_repeatWith when RepeatOnEachPage resolves true, and null otherwise.
  /// </summary>
  internal class RowRepeatWithExpression : ElementExpression
  {
    public RowRepeatWithExpression(
      IndexForExpression indexForExpression,
      IList rowList,
      Xceed.Grid.RowLocation rowLocation,
      PropertyManager properties,
      Element repeatWith )
    {
      m_indexForExpression = indexForExpression;
      m_rowList = rowList;
      m_rowLocation = rowLocation;
      m_repeatWith = repeatWith;
      m_properties = properties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override Element EvaluateElementCore(
      ElementRenderer elementRenderer,
      Environment environment )
    {
      bool repeatOnEachPage = false;

      Row row = (Row)m_rowList[ m_indexForExpression.Index ];

      RowReportStyle rowStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;

      //Set the flags used for getValue to pick the outermost relevant
      //cascading level
      m_properties.UseColumnManagerRow = ( row is ColumnManagerRow );
      m_properties.UseGroupManagerRow = ( row is GroupManagerRow );
      m_properties.UseSummaryRow = ( row is SummaryRow );

      // This cascade has only two levels. Data-row styles of the detail grid are not consulted.
      if( ( rowStyle != null ) && ( rowStyle.IsRepeatOnEachPageDefined ) )
      {
        repeatOnEachPage = rowStyle.RepeatOnEachPage;
      }
      else
      {
        object value = m_properties.GetValue( this.m_rowLocation,
          PropertyManager.RepeatOnEachPage );

        if( value != null )
          repeatOnEachPage = ( value == PropertyManager.TrueValue );
      }

      if( !repeatOnEachPage )
        return null;

      return m_repeatWith;
    }

    private IndexForExpression m_indexForExpression;
    private IList m_rowList;
    private Xceed.Grid.RowLocation m_rowLocation;
    /// <summary>
    /// The element returned for rows that repeat on each page. It is handed out as is, not copied.
    /// </summary>
    private Element m_repeatWith;
    private PropertyManager m_properties;
  }

  /// <summary>
  /// Decides whether a row is rendered. It first resolves Visible, and then, only for visible rows,
  /// applies the parent group's collapsed state.
  /// </summary>
  internal class RowVisibleExpression : BooleanExpression
  {
    public RowVisibleExpression(
      IndexForExpression indexForExpression,
      IList rowList,
      Xceed.Grid.RowLocation rowLocation,
      PropertyManager properties )
    {
      m_indexForExpression = indexForExpression;
      m_rowList = rowList;
      m_rowLocation = rowLocation;
      m_properties = properties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override bool EvaluateBooleanCore(
      ElementRenderer elementRenderer,
      Environment environment )
    {
      bool visible = true;

      Row row = (Row)m_rowList[ m_indexForExpression.Index ];

      RowReportStyle rowStyle = ( row.IsReportStyleDefined ) ? row.ReportStyle : null;

      //Set the flags used for getValue to pick the outermost relevant
      //cascading level
      m_properties.UseColumnManagerRow = ( row is ColumnManagerRow );
      m_properties.UseGroupManagerRow = ( row is GroupManagerRow );
      m_properties.UseSummaryRow = ( row is SummaryRow );

      if( ( rowStyle != null ) && ( rowStyle.IsVisibleDefined ) )
      {
        visible = rowStyle.Visible;
      }
      else
      {
        object value = m_properties.GetValue( m_rowLocation, PropertyManager.Visible );

        if( value != null )
          visible = ( value == PropertyManager.TrueValue );
      }

      if( visible )
      {
        bool collapsed = false;

        // ParentGroup is dereferenced directly, so every row evaluated here must have a parent
        // group.
        GroupBase group = row.ParentGroup;
        GroupReportStyle groupStyle =
          ( group.IsReportStyleDefined ) ? group.ReportStyle : null;

        if( ( groupStyle != null ) && ( groupStyle.IsCollapsedDefined ) )
        {
          collapsed = groupStyle.Collapsed;
        }
        else
        {
          // The collapsed fallback reads RowLocation.ParentOfDataRows rather than this row's
          // location, because collapse is a property of the group.
          object value = m_properties.GetValue( RowLocation.ParentOfDataRows,
             PropertyManager.Collapsed );

          if( value != null )
            collapsed = ( value == PropertyManager.TrueValue );
        }

        if( collapsed )
        {
          // In a collapsed group only group manager rows stay visible by default. A data row with
          // nothing defined returns false, and a group manager row returns true, unless
          // VisibleWhenCollapsed overrides it.
          visible = ( row is GroupManagerRow );

          if( ( rowStyle != null ) && ( rowStyle.IsVisibleWhenCollapsedDefined ) )
          {
            visible = rowStyle.VisibleWhenCollapsed;
          }
          else
          {
            object value = m_properties.GetValue( m_rowLocation,
               PropertyManager.VisibleWhenCollapsed );

            if( value != null )
              visible = ( value == PropertyManager.TrueValue );
          }
        }
      }

      return visible;
    }

    private IndexForExpression m_indexForExpression;
    private IList m_rowList;
    private Xceed.Grid.RowLocation m_rowLocation;
    private PropertyManager m_properties;
  }
}
