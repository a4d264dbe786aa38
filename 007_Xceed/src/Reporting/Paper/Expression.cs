/*
 * Root of the paper report expressions. It provides shallow cloning, manual evaluation through the
 * engine, and a default evaluation schedule of DontCare that subclasses override. It also has
 * helpers that resolve a field by name or index against a data source's reader, then read its
 * value or report why it cannot be read.
 */
using System;
using System.Data;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
  internal abstract class Expression : ICloneable
  {
    public Expression()
    {
    }

    object ICloneable.Clone()
    {
      return this.Clone();	  
    }
    
    /// <summary>
    /// MemberwiseClone copies fields as they are, so a clone shares any referenced objects with the
    /// original.
    /// </summary>
    public virtual Expression Clone()
    {
      return (Expression)MemberwiseClone();
    }

    public object ManualEvaluate( ElementRenderer elementRenderer, Environment environment )
    {
      object result = Engine.EvaluateExpression( this, elementRenderer, environment );
      return result;
    }

    /// <summary>
    /// Returns -1 when the name is null, there is no data source, or the reader is not ready. It
    /// also returns -1 when GetOrdinal throws IndexOutOfRangeException or the ordinal falls outside
    /// 0 to FieldCount - 1.
    /// </summary>
    protected int GetFieldIndex( string fieldName, DataSource dataSource )
    {
      int fieldCount = -1;
      if( ( fieldName != null ) && ( dataSource != null ) && ( dataSource.IsReaderReady() ) )
      {
        IDataReader reader = dataSource.Reader;

        try
        {
          fieldCount = reader.GetOrdinal( fieldName );
        }
        catch( IndexOutOfRangeException )
        {
        }

        if( fieldCount < 0 || fieldCount >= reader.FieldCount )
          fieldCount = -1;
      }

      return fieldCount;
    }

    /// <summary>
    /// The index is checked against FieldCount only when a ready reader exists. Otherwise it is
    /// returned unchanged, so a non-negative result here is not always a valid column.
    /// </summary>
    protected int GetFieldIndex( int fieldIndex, DataSource dataSource )
    {
      if( ( fieldIndex >= 0 ) && ( dataSource != null ) && ( dataSource.IsReaderReady() ) )
      {
        IDataReader reader = dataSource.Reader;
        if( fieldIndex >= reader.FieldCount )
            fieldIndex = -1;
      }

      return fieldIndex;
    }

    /// <summary>
    /// A non-negative index wins over the name, and the name is only resolved when the index is
    /// negative.
    /// </summary>
    protected int GetFieldIndex( string fieldName, int fieldIndex, DataSource dataSource )
    {
      if( fieldIndex >= 0 )
        return this.GetFieldIndex( fieldIndex, dataSource );

      return this.GetFieldIndex( fieldName, dataSource );
    }

    /// <summary>
    /// Returns null when the field cannot be resolved or no ready reader exists. Otherwise the
    /// value is read from the reader's current record.
    /// </summary>
    protected object GetFieldValue( string fieldName, int fieldIndex, DataSource dataSource )
    {
      object result = null;
      fieldIndex = this.GetFieldIndex( fieldName, fieldIndex, dataSource );

      if( ( fieldIndex >= 0 ) && ( dataSource != null ) && ( dataSource.IsReaderReady() ) )
      {
        IDataReader reader = dataSource.Reader;
        result = reader.GetValue( fieldIndex );
      }

      return result;
    }

    [Flags]
    protected enum Errors
    {
      NoError             = 0x0000,
      BadFieldIndex       = 0x0001,
      BadFieldName        = 0x0002,
      NoDataSource        = 0x0003,
      DataReaderNotReady  = 0x0004
    }

    /// <summary>
    /// Reports one condition per call, checked in this order: data source, reader readiness, then
    /// name or index. A negative index with an unknown name gives BadFieldName, and index 5 on a
    /// 3-column reader gives BadFieldIndex.
    /// </summary>
    protected Errors GetFieldError( string fieldName, int fieldIndex, DataSource dataSource )
    {
      Errors result = Errors.NoError;

      if( dataSource == null )
      {
        result |= Errors.NoDataSource;
      }
      else if( dataSource.IsReaderReady() == false )
      {
        result |= Errors.DataReaderNotReady;
      }
      else
      {
        IDataReader reader = dataSource.Reader;

        if( fieldIndex < 0 )
        {
          try
          {
            fieldIndex = reader.GetOrdinal( fieldName );
          }
          catch( IndexOutOfRangeException )
          {
          }

          if( fieldIndex < 0 || fieldIndex >= reader.FieldCount )
          {
            fieldIndex = -1;
            result |= Errors.BadFieldName;
          }
        }
        else if( fieldIndex >= reader.FieldCount )
        {
          fieldIndex = -1;
          result |= Errors.BadFieldIndex;
        }
      }

      return result;
    }

    public virtual ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.DontCare;
      }
    }
  }
}
