/*
 * Attribute for a field or property, inherited and allowed once per member, that holds two member
 * names as plain strings: an expression member and an optional evaluation-schedule member.
 */
using System;

namespace Xceed.Reporting.Paper
{
  [AttributeUsage( AttributeTargets.Field | AttributeTargets.Property, Inherited = true, AllowMultiple = false )]
  internal class BindToElementExpressionAttribute: Attribute
  {
    private string m_expressionMemberName;
    private string m_evaluationSheduleMemberName;

    public BindToElementExpressionAttribute( string expressionMemberName, string evaluationSheduleMemberName )
    {
      m_expressionMemberName = expressionMemberName;
      m_evaluationSheduleMemberName = evaluationSheduleMemberName;
    }

    /// <summary>
    /// With this form, EvaluationSheduleMemberName returns null.
    /// </summary>
    public BindToElementExpressionAttribute( string expressionMemberName )
    {
      m_expressionMemberName = expressionMemberName;
      m_evaluationSheduleMemberName = null;
    }

    public string ExpressionMemberName
    {
      get{ return m_expressionMemberName; }
    }

    public string EvaluationSheduleMemberName
    {
      get{ return m_evaluationSheduleMemberName; }
    }
  }
}
