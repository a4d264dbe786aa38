using System;
using System.ComponentModel;

namespace Xceed.Grid.Reporting.Design
{
  /// <summary>
  /// Tells whether a property is shown to the end user editing a header or footer; a property
  /// without it is shown as Browsable says.
  /// </summary>
  [AttributeUsage( AttributeTargets.Property )]
  public class EndUserBrowsableAttribute : Attribute
  {
    private bool m_browsable;

    public EndUserBrowsableAttribute( bool browsable )
    {
      m_browsable = browsable;
    }

    public bool Browsable
    {
      get
      {
        return m_browsable;
      }
    }
  }

  /// <summary>
  /// The name a property is shown under to the end user.
  /// </summary>
  [AttributeUsage( AttributeTargets.Property )]
  public class EndUserDisplayNameAttribute : Attribute
  {
    private string m_displayName;

    public EndUserDisplayNameAttribute( string displayName )
    {
      m_displayName = displayName;
    }

    public string DisplayName
    {
      get
      {
        return m_displayName;
      }
    }
  }

  /// <summary>
  /// A property as the end user sees it: under its EndUserDisplayName, and hidden when it is not
  /// EndUserBrowsable. Everything else is the wrapped property's.
  /// </summary>
  internal class EndUserPropertyDescriptor : PropertyDescriptor
  {
    private PropertyDescriptor m_property;

    public EndUserPropertyDescriptor( PropertyDescriptor property )
      : base( property )
    {
      m_property = property;
    }

    public override string DisplayName
    {
      get
      {
        EndUserDisplayNameAttribute displayName = ( EndUserDisplayNameAttribute )m_property.Attributes[ typeof( EndUserDisplayNameAttribute ) ];
        return ( displayName != null ) ? displayName.DisplayName : m_property.DisplayName;
      }
    }

    public override bool IsBrowsable
    {
      get
      {
        EndUserBrowsableAttribute browsable = ( EndUserBrowsableAttribute )m_property.Attributes[ typeof( EndUserBrowsableAttribute ) ];
        return ( browsable != null ) ? browsable.Browsable : m_property.IsBrowsable;
      }
    }

    public override Type ComponentType
    {
      get
      {
        return m_property.ComponentType;
      }
    }

    public override bool IsReadOnly
    {
      get
      {
        return m_property.IsReadOnly;
      }
    }

    public override Type PropertyType
    {
      get
      {
        return m_property.PropertyType;
      }
    }

    public override bool CanResetValue( object component )
    {
      return m_property.CanResetValue( component );
    }

    public override object GetValue( object component )
    {
      return m_property.GetValue( component );
    }

    public override void ResetValue( object component )
    {
      m_property.ResetValue( component );
    }

    public override void SetValue( object component, object value )
    {
      m_property.SetValue( component, value );
    }

    public override bool ShouldSerializeValue( object component )
    {
      return m_property.ShouldSerializeValue( component );
    }
  }
}
