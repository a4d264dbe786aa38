/*
 * Attribute for events, inherited and allowed once each, that records the EventArgs type the event
 * is raised with; the type is set at construction but EventArgsType can be reassigned.
 */
using System;


namespace Xceed.Reporting.Paper
{
  [AttributeUsage( AttributeTargets.Event, Inherited = true, AllowMultiple = false )]
  internal class ExpressionEvaluationEventAttribute : Attribute
  {
    private Type m_eventArgsType;

    public ExpressionEvaluationEventAttribute( Type eventArgsType )
    {
      this.m_eventArgsType = eventArgsType;
    }

    public Type EventArgsType
    {
      get
      {
        return this.m_eventArgsType;
      }
      set
      {
        this.m_eventArgsType = value;
      }
    }
  }

}
