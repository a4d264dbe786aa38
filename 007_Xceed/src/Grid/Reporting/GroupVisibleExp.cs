/*
 * Decides whether the current group, read through an index object into the group list, is printed.
 * A Visible value defined on the group's report style wins, then the GroupUnion property is used,
 * and the group is visible when neither is set.
 */
using System;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Rule that determines if a group should print or not
  /// </summary>
  internal class GroupVisibleExp : BooleanExpression
  {
    private IndexForExpression m_indexForExpression;
    private ReadOnlyGroupList m_groupList;
    private PropertyManager m_properties = null;

    public GroupVisibleExp( IndexForExpression indexForExpression,
      ReadOnlyGroupList groupList, PropertyManager properties )
    {
      m_indexForExpression = indexForExpression;
      m_groupList = groupList;
      m_properties = properties;
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    protected override bool EvaluateBooleanCore( ElementRenderer elementRenderer, Environment environment )
    {
      bool result = true;
      Group group = m_groupList[ m_indexForExpression.Index ];
      GridElementReportStyle groupStyle = ( group.IsReportStyleDefined ? group.ReportStyle : null );

      if( ( groupStyle != null ) && ( groupStyle.IsVisibleDefined ) )
      {
        result = groupStyle.Visible;
      }
      else
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.Visible );
        if( val != null )
        {
          // Only the PropertyManager.TrueValue object itself counts as true. Any other stored
          // value hides the group, because the check compares object references.
          result = ( val == PropertyManager.TrueValue );
        }
      }

      return result;
    }
  }
}
