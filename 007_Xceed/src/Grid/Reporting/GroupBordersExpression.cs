/*
 * Builds the border collection for one group band in a report: top and bottom margins as spacers,
 * a background fill, and top and bottom border lines. The group comes from an index object into
 * the group list. Each setting is taken from the group's own report style when that style defines
 * it, otherwise from the GroupUnion values in the property manager. A hidden group gets null, and
 * so does a group whose settings produce nothing, because the collection is only created when a
 * first item is added.
 */
using System;
using System.Drawing;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Determine the background color, the top and bottom margin
  /// and the top and bottom borders.
  /// </summary>
  internal class GroupBordersExpression : BorderCollectionExpression
  {
    /// <summary>
    /// The four arguments are stored as given. The index object is only read at evaluation time, so
    /// the group used is whichever one it points at then, not at construction.
    /// </summary>
    public GroupBordersExpression( IndexForExpression indexForExpression,
      ReadOnlyGroupList groupList, BooleanExpression visibleExp, PropertyManager properties )
    {
      m_indexForExpression = indexForExpression;
      m_groupList = groupList;
      m_visibleExp = visibleExp;
      m_properties = properties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnCreation;
      }
    }

    protected override BorderCollection EvaluateBorderCollectionCore( Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
    {
      // Visibility is checked before any lookup in the group list, so a hidden group gets no
      // margins, fill or lines at all.
      if( m_visibleExp.EvaluateBoolean( elementRenderer, environment ) == false )
        return null;

      BorderCollection result = null;
      Color groupBackColor = Color.Empty;
      int currentGroupIndex = m_indexForExpression.Index;

      Group group = m_groupList[ currentGroupIndex ];
      GroupReportStyle groupStyle = ( group.IsReportStyleDefined ? group.ReportStyle : null );

      // Margins
      int globalMargin = 0;
      // A margin defined on the style wins even when it is zero, which suppresses the
      // property-manager value. Only a positive result adds a spacer: a style TopMargin of 0 with
      // a property value of 5 gives no top spacer.
      if( ( groupStyle != null ) && ( groupStyle.IsTopMarginDefined ) )
      {
        globalMargin = groupStyle.TopMargin;
      }
      else
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.TopMargin );
        if( val != null )
          globalMargin = (int)val;
      }

      if( globalMargin > 0 )
      {
        if( result == null )
          result = new BorderCollection();

        result.AddTopBorder(
          new Spacer( new SizeLimits( 0, globalMargin, Double.NaN, globalMargin, 0, 0 ) ), 0, true, true );
      }

      // Reset so that an undefined bottom margin cannot reuse the top margin value.
      globalMargin = 0;
      if( ( groupStyle != null ) && ( groupStyle.IsBottomMarginDefined ) )
      {
        globalMargin = groupStyle.BottomMargin;
      }
      else
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.BottomMargin );
        if( val != null )
          globalMargin = (int)val;
      }

      if( globalMargin > 0 )
      {
        if( result == null )
          result = new BorderCollection();

        result.AddBottomBorder(
          new Spacer( new SizeLimits( 0, globalMargin, Double.NaN, globalMargin, 0, 0 ) ), 0, true, true );
      }

      // Background color
      if( ( groupStyle != null ) && ( groupStyle.IsBackColorDefined ) )
      {
        groupBackColor = groupStyle.BackColor;
      }
      else
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.BackColor );
        if( val != null )
          groupBackColor = (System.Drawing.Color)val;
      }

      // Color.Empty and fully transparent colors have an alpha of 0, so no fill layer is added
      // when neither source sets a visible color.
      if( groupBackColor.A > 0 )
      {
        // Create the border collection if it doesn't exist yet.
        if( result == null )
          result = new BorderCollection();

        result.AddLayer( new Fill( groupBackColor ), true );
      }

      // Top & bottom borders
      ReportLine borderLine = null;
      if( ( groupStyle != null ) && ( groupStyle.IsTopBorderDefined ) )
      {
        borderLine = groupStyle.TopBorder;

        // A style border with none of its dash style, color or thickness defined counts as unset,
        // so the property-manager border is used instead.
        if( !borderLine.IsDashStyleDefined
          && !borderLine.IsForeColorDefined
          && !borderLine.IsThicknessDefined )
          borderLine = null;
      }

      if( borderLine == null )
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.TopBorder );
        if( val != null )
          borderLine = (ReportLine)val;
      }

      // A line whose thickness is None adds nothing, even when it came from the group style. Any
      // top margin spacer was already added to the top borders before this line.
      if( ( borderLine != null ) && ( borderLine.Thickness != ReportLineThickness.None ) )
      {
        if( result == null )
          result = new BorderCollection();

        result.AddTopBorder(
          RowBordersExpression.GetGridLine( borderLine ), 0, true, true );
      }

      // Cleared so the bottom border cannot reuse the top border line when neither bottom source
      // is set.
      borderLine = null;
      if( ( groupStyle != null ) && ( groupStyle.IsBottomBorderDefined ) )
      {
        borderLine = groupStyle.BottomBorder;

        if( !borderLine.IsDashStyleDefined
          && !borderLine.IsForeColorDefined
          && !borderLine.IsThicknessDefined )
          borderLine = null;
      }

      if( borderLine == null )
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.BottomBorder );
        if( val != null )
          borderLine = (ReportLine)val;
      }

      if( ( borderLine != null ) && ( borderLine.Thickness != ReportLineThickness.None ) )
      {
        if( result == null )
          result = new BorderCollection();

        result.AddBottomBorder(
          RowBordersExpression.GetGridLine( borderLine ), 0, true, true );
      }

      return result;
    }

    private IndexForExpression m_indexForExpression;
    private ReadOnlyGroupList m_groupList;
    private BooleanExpression m_visibleExp = null;
    private PropertyManager m_properties = null;
  }
}
