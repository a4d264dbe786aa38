/*
 * Builds the child elements of one grid group when the report is set up. It takes the group at the
 * position held by a shared index object and derives sub-group properties from the group's report
 * style. Report.PopulateGroup then fills a fresh collection with that group's content. Renderers
 * that are not visible get no children.
 */
using System;

using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

using Xceed.Grid.Collections;


namespace Xceed.Grid.Reporting
{
  internal class GroupCreatorExpression : ElementCollectionExpression
  {
    private IndexForExpression m_indexForExpression;
    private ReadOnlyGroupList m_groups;
    private Report m_report;
    private PropertyManager m_groupProperties;

    public GroupCreatorExpression( IndexForExpression indexForExpression, ReadOnlyGroupList groups, Report report, PropertyManager groupProperties )
    {
      m_indexForExpression = indexForExpression;
      m_groups = groups;
      m_report = report;
      m_groupProperties = groupProperties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        // Evaluated once, during setup, instead of at each render.
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
    {
      // Avoid creating child elements for invisible elements.
      if( !elementRenderer.Visible )
        return null;

      ElementCollection children = new ElementCollection();

      // The index is read when the expression is evaluated, not when it is built, so the chosen
      // group depends on the index's current value.
      Group group = m_groups[ m_indexForExpression.Index ];

      // A group without its own report style passes null, so the sub-group properties come only
      // from the parent manager.
      GroupReportStyle groupStyle = ( ( group.IsReportStyleDefined ) ? group.ReportStyle : null );

      PropertyManager subGroupProperties = m_groupProperties.CreateSubGroupPropertyManager( groupStyle );

      Element element = elementRenderer.Element;

      m_report.PopulateGroup( element, group, children, subGroupProperties, false );

      return children;
    }
  }
}
