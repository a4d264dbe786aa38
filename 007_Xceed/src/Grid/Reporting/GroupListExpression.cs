/*
 * On each evaluation, returns either the paper group element or a page break, following the
 * PageBreak setting of the group at the index object's current position. That setting comes from
 * the group's report style or, failing that, the GroupUnion property. A Before break is returned
 * on the call ahead of the group and an After break on the call after it. Each call that returns a
 * break moves the index back by one, and two flags carry the pending state from one call to the
 * next.
 */
using System;
using System.Data;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Give the next element to render, based on the next index expression.
  /// </summary>
  internal class GroupListExpression : ElementExpression
  {
    public GroupListExpression( IndexForExpression indexForExpression,
      ReadOnlyGroupList groupList, Xceed.Reporting.Paper.Group group, PropertyManager groupProperties )
    {
      m_indexForExpression = indexForExpression;
      m_groupList = groupList;
      m_group = group;
      m_groupProperties = groupProperties;
    }

    /// <summary>
    /// Clears both flags, so a pending After break or a sent Before break from an earlier pass
    /// cannot affect the first group of the next pass.
    /// </summary>
    public void Reset()
    {
      m_addPageBreak = false;
      m_beforePageBreakSent = false;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.EveryPage;
      }
    } // EvaluationSchedule {get}

    protected override Element EvaluateElementCore( ElementRenderer elementRenderer, Environment environment )
    {
      // An After break is pending from the previous call, which already returned the group. The
      // index is moved back one place and only the break is emitted.
      if( m_addPageBreak )
      {
        m_addPageBreak = false;
        m_indexForExpression.Index = m_indexForExpression.Index - 1;
        return this.PageBreakElement;
      }

      GroupBase group = m_groupList[ m_indexForExpression.Index ];

      // First we look if there is a PageBreak Setting on the GroupReportStyle. If there is not,
      // we look into the group properties
      PageBreak pageBreakSetting = PageBreak.None;
      GroupReportStyle groupStyle = ( group.IsReportStyleDefined ? group.ReportStyle : null );

      if( ( groupStyle != null ) && ( groupStyle.IsPageBreakDefined ) )
      {
        pageBreakSetting = groupStyle.PageBreak;
      }
      else
      {
        object val = m_groupProperties.GetValue( RowLocation.GroupUnion, PropertyManager.PageBreak );

        if( val != null )
        {
          pageBreakSetting = (PageBreak)val;
        }
      }

      // We need to know if we need a page break first
      if( !m_beforePageBreakSent )
      {
        if( ( pageBreakSetting == (PageBreak)PageBreak.Before )
          || ( pageBreakSetting == (PageBreak)PageBreak.BeforeAndAfter ) )
        {
          m_indexForExpression.Index = m_indexForExpression.Index - 1;
          m_beforePageBreakSent = true;
          return this.PageBreakElement;
        }
      }

      // Now determine if we need one after
      pageBreakSetting = PageBreak.None;
      groupStyle = ( group.IsReportStyleDefined ? group.ReportStyle : null );

      if( ( groupStyle != null ) && ( groupStyle.IsPageBreakDefined ) )
      {
        pageBreakSetting = groupStyle.PageBreak;
      }
      else
      {
        object val = m_groupProperties.GetValue( RowLocation.GroupUnion, PropertyManager.PageBreak );

        if( val != null )
        {
          pageBreakSetting = (PageBreak)val;
        }
      }

      if( ( pageBreakSetting == (PageBreak)PageBreak.After )
        || ( pageBreakSetting == (PageBreak)PageBreak.BeforeAndAfter ) )
      {
        // It is not here that we will add the page break
        m_addPageBreak = true;
      }

      // Cleared so that the next group can get its own Before break.
      m_beforePageBreakSent = false;

      return (Element)m_group;
    } // EvaluateElementCore() 

    /// <summary>
    /// Created on first use and then reused for every break this expression returns.
    /// </summary>
    private Xceed.Reporting.Paper.PageBreak PageBreakElement
    {
      get
      {
        if( m_pageBreakElement == null )
          m_pageBreakElement = new Xceed.Reporting.Paper.PageBreak();
        return m_pageBreakElement;
      }
    }

    private IndexForExpression m_indexForExpression;
    private Xceed.Reporting.Paper.Group m_group;
    private ReadOnlyGroupList m_groupList;

    private PropertyManager m_groupProperties;

    private Xceed.Reporting.Paper.PageBreak m_pageBreakElement;
    private bool m_beforePageBreakSent;
    private bool m_addPageBreak;
  } // End Class
}
