/*
 * Marker attribute with no data, once per method and inherited, carried by the typed expressions'
 * Evaluate methods.
 */
using System;


namespace Xceed.Reporting.Paper
{ 
  [AttributeUsage( AttributeTargets.Method, Inherited=true, AllowMultiple=false )]
  internal class ExpressionEvaluationMethodAttribute : Attribute
  {
    public ExpressionEvaluationMethodAttribute()
    {
    }
  }

}
