/*
 * Decides whether the current group, found through an index object into the group list, should be
 * kept together. The group's own report style wins when it defines KeepTogether, then the
 * GroupUnion property is used, and the answer is false when neither is set.
 */
using System;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
  internal class GroupKeepTogetherExpression : BooleanExpression
  {
    private IndexForExpression m_indexForExpression;
    private ReadOnlyGroupList m_groupList;
    private PropertyManager m_properties;

    public GroupKeepTogetherExpression( IndexForExpression indexForExpression,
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
      bool result = false;
      Group group = m_groupList[ m_indexForExpression.Index ];
      GroupReportStyle groupStyle = ( group.IsReportStyleDefined ? group.ReportStyle : null );

      if( ( groupStyle != null ) && ( groupStyle.IsKeepTogetherDefined ) )
      {
        result = groupStyle.KeepTogether;
      }
      else
      {
        object val = m_properties.GetValue( RowLocation.GroupUnion, PropertyManager.KeepTogether );

        if( val != null )
        {
          // The stored value counts as true only when it is the PropertyManager.TrueValue object
          // itself, since both sides are compared as object references.
          result = ( val == PropertyManager.TrueValue );
        }
      }

      return result;
    }
  }
}
