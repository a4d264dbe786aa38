/*
 * Holds the layout and appearance settings of one report header or footer section: three
 * positional text elements, colours, font, background image, top and bottom border lines, margins
 * and a height range. Most value properties use one setter pattern: ignore an unchanged value,
 * store the new one, then raise a matching Changed event. Reset methods clear the field without
 * raising any event. Object-valued parts are created lazily on first read, and an Is...Defined
 * flag reports whether that has happened. Each persisted setting has an Xml... twin that converts
 * to a serializable wrapper and yields null or is skipped when nothing was set, so only customised
 * settings reach the XML.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Xceed.Grid.Reporting.Design;
using Xceed.Utils.XmlSerialization;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Implements ICustomTypeDescriptor so that property grids query this object for its properties
  /// and get the wrapped descriptors built in GetProperties.
  /// </summary>
  public class HeaderFooter : ICustomTypeDescriptor
  {
    /// <summary>
    /// Leaves all three elements and both borders null; each is created the first time its property
    /// is read.
    /// </summary>
    public HeaderFooter() { }

    /// <summary>
    /// Stores the given elements as they are. A null argument leaves that slot undefined, and its
    /// getter then creates a fresh empty element on first read.
    /// </summary>
    public HeaderFooter( HeaderFooterElement leftElement, HeaderFooterElement centerElement, HeaderFooterElement rightElement )
    {
      m_left = leftElement;
      m_center = centerElement;
      m_right = rightElement;
    }

    #region LeftElement Property

    /// <summary>
    /// The property is read-only, so callers edit the element's own properties rather than replace
    /// it. XmlIgnore leaves serialization to XmlLeftElement, which can report an unset element as
    /// null.
    /// </summary>
    [TypeConverter( "Xceed.Grid.Design.BlankExpandableObjectConverter,Xceed.Grid.Design,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [EndUserBrowsable( false )]
    [Category( "Appearance" )]
    [Description( "The left element of the header or footer section." )]
    [XmlIgnore()]
    public HeaderFooterElement LeftElement
    {
      get
      {
        // Reading the property is enough to create the element. After that, IsLeftElementDefined
        // reports true even if nothing on the element was changed.
        if( m_left == null )
          m_left = new HeaderFooterElement();

        return m_left;
      }
    }

    [Browsable( false )]
    public bool IsLeftElementDefined
    {
      get { return ( m_left != null ); }
    }

    /// <summary>
    /// Dropping the reference returns the slot to the undefined state, and the next read of
    /// LeftElement creates a new default element. No event is raised.
    /// </summary>
    public void ResetLeftElement()
    {
      m_left = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [XmlElement( "LeftElement" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public HeaderFooterElement XmlLeftElement
    {
      get
      {
        // The flag is checked before touching LeftElement so that serializing does not create an
        // element. An undefined slot yields null, and the XML element is omitted.
        if( ! this.IsLeftElementDefined )
          return null;

        return this.LeftElement;
      }
      set
      {
        // Assigns the deserialized element directly, null included, without passing through the
        // lazy getter.
        m_left = value;
      }
    }

    #endregion

    #region CenterElement Property

    /// <summary>
    /// Same lazy, read-only pattern as LeftElement, applied to the middle slot.
    /// </summary>
    [TypeConverter( "Xceed.Grid.Design.BlankExpandableObjectConverter,Xceed.Grid.Design,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [EndUserBrowsable( false )]
    [Category( "Appearance" )]
    [Description( "The center element of the header or footer section." )]
    [XmlIgnore()]
    public HeaderFooterElement CenterElement
    {
      get
      {
        if( m_center == null )
          m_center = new HeaderFooterElement();

        return m_center;
      }
    }

    [Browsable( false )]
    public bool IsCenterElementDefined
    {
      get { return ( m_center != null ); }
    }

    public void ResetCenterElement()
    {
      m_center = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [XmlElement( "CenterElement" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public HeaderFooterElement XmlCenterElement
    {
      get
      {
        // As for the left slot, the check avoids creating a center element only to serialize it.
        if( ! this.IsCenterElementDefined )
          return null;

        return this.CenterElement;
      }
      set
      {
        m_center = value;
      }
    }

    #endregion

    #region RightElement Property

    /// <summary>
    /// Same lazy, read-only pattern as LeftElement, applied to the right slot.
    /// </summary>
    [TypeConverter( "Xceed.Grid.Design.BlankExpandableObjectConverter,Xceed.Grid.Design,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [EndUserBrowsable( false )]
    [Category( "Appearance" )]
    [Description( "The right element of the header or footer section." )]
    [XmlIgnore()]
    public HeaderFooterElement RightElement
    {
      get
      {
        if( m_right == null )
          m_right = new HeaderFooterElement();

        return m_right;
      }
    }

    [Browsable( false )]
    public bool IsRightElementDefined
    {
      get { return ( m_right != null ); }
    }

    public void ResetRightElement()
    {
      m_right = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [XmlElement( "RightElement" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public HeaderFooterElement XmlRightElement
    {
      get
      {
        // As for the left slot, the check avoids creating a right element only to serialize it.
        if( ! this.IsRightElementDefined )
          return null;

        return this.RightElement;
      }
      set
      {
        m_right = value;
      }
    }

    #endregion

    #region BackColor Property

    /// <summary>
    /// Color.Empty is the "not set" value: ShouldSerializeBackColor keys on it and ResetBackColor
    /// restores it.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The background color of the header or footer section." )]
    [Localizable( true )]
    [EndUserDisplayName( "Background Color" )]
    [XmlIgnore()]
    public Color BackColor
    {
      get
      {
        return m_backColor;
      }
      set
      {
        // An unchanged value returns early, so BackColorChanged fires only on a real change.
        if( m_backColor == value )
          return;

        // The field is stored before the event is raised, so handlers reading BackColor see the
        // new colour.
        m_backColor = value;
        this.OnBackColorChanged( EventArgs.Empty );
      }
    }

    /// <summary>
    /// Sets the field directly, so a reset raises no BackColorChanged event.
    /// </summary>
    public void ResetBackColor()
    {
      m_backColor = Color.Empty;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeBackColor()
    {
      // Follows the ShouldSerialize naming pattern the designer uses to decide whether to persist
      // BackColor. An empty colour counts as the default.
      return ! m_backColor.IsEmpty;
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BackColor property is changed" )]
    public event System.EventHandler BackColorChanged;

    protected virtual void OnBackColorChanged( EventArgs e )
    {
      // Subscribers are checked before invoking, because calling an event with no handlers would
      // throw NullReferenceException.
      if( this.BackColorChanged != null )
        this.BackColorChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [XmlElement( "BackColor" )]
    public XmlColor XmlBackColor
    {
      get
      {
        // Always produces a wrapper, even for Color.Empty. Whether it is written at all is decided
        // by ShouldSerializeXmlBackColor.
        return new XmlColor( this.BackColor );
      }
      set
      {
        // Routes through BackColor, so loading a differing colour raises BackColorChanged.
        this.BackColor = value.ToColor();
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlBackColor()
    {
      // Delegates so that the XML twin and the designer agree on when BackColor counts as set.
      return this.ShouldSerializeBackColor();
    }

    #endregion

    #region BackgroundImage Property

    [Category( "Appearance" )]
    [Description( "The background image of the header or footer section." )]
    [Localizable( true )]
    [EndUserDisplayName( "Background Image" )]
    [DefaultValue( null )]
    [XmlIgnore()]
    public Image BackgroundImage
    {
      get
      {
        return m_backgroundImage;
      }
      set
      {
        // Compares references, so assigning a different Image object with the same pixels still
        // counts as a change.
        if( m_backgroundImage == value )
          return;

        m_backgroundImage = value;
        this.OnBackgroundImageChanged( EventArgs.Empty );
      }
    }

    public void ResetBackgroundImage()
    {
      // Clears the image without raising BackgroundImageChanged.
      m_backgroundImage = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeBackgroundImage()
    {
      return ( m_backgroundImage != null );
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BackgroundImage property is changed" )]
    public event System.EventHandler BackgroundImageChanged;

    protected virtual void OnBackgroundImageChanged( EventArgs e )
    {
      if( this.BackgroundImageChanged != null )
        this.BackgroundImageChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [XmlElement( "BackgroundImage", IsNullable = true )]
    public XmlImage XmlBackgroundImage
    {
      get
      {
        // No image maps to null. Because IsNullable is set on the XmlElement attribute, the
        // serializer can represent that as an explicit nil element.
        if( this.BackgroundImage != null )
          return new XmlImage( this.BackgroundImage );

        return null;
      }
      set
      {
        // A null wrapper clears the image. Otherwise ToImage rebuilds it, and the BackgroundImage
        // setter raises its event if the reference differs.
        this.BackgroundImage = ( value == null ) ? null : value.ToImage();
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlBackgroundImage()
    {
      return this.ShouldSerializeBackgroundImage();
    }

    #endregion

    #region BackgroundImageAlignment Property

    /// <summary>
    /// DefaultValue matches the field initialiser, and the designer compares against it to decide
    /// whether the value needs persisting. No Reset or ShouldSerialize methods exist for this
    /// property, so the attribute alone does that job.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The alignment of the header or footer section's background image." )]
    [Localizable( true )]
    [EndUserDisplayName( "Background Image Alignment" )]
    [DefaultValue( typeof( ContentAlignment ), "MiddleCenter" )]
    public ContentAlignment BackgroundImageAlignment
    {
      get
      {
        return m_backgroundImageAlignment;
      }
      set
      {
        if( m_backgroundImageAlignment == value )
          return;

        m_backgroundImageAlignment = value;
        this.OnBackgroundImageAlignmentChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BackgroundImageAlignment property is changed" )]
    public event System.EventHandler BackgroundImageAlignmentChanged;

    protected virtual void OnBackgroundImageAlignmentChanged( EventArgs e )
    {
      if( this.BackgroundImageAlignmentChanged != null )
        this.BackgroundImageAlignmentChanged( this, e );
    }

    #endregion

    #region BackgroundImageStyle Property

    /// <summary>
    /// Default Stretch matches the field initialiser. As with the alignment, DefaultValue alone
    /// tells the designer when the value is unchanged.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The style of the header or footer section's background image." )]
    [Localizable( true )]
    [EndUserDisplayName( "Background Image Style" )]
    [DefaultValue( typeof( ImageStyle ), "Stretch" )]
    public ImageStyle BackgroundImageStyle
    {
      get
      {
        return m_backgroundImageStyle;
      }
      set
      {
        if( m_backgroundImageStyle == value )
          return;

        m_backgroundImageStyle = value;
        this.OnBackgroundImageStyleChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BackgroundImageStyle property is changed" )]
    public event System.EventHandler BackgroundImageStyleChanged;

    protected virtual void OnBackgroundImageStyleChanged( EventArgs e )
    {
      if( this.BackgroundImageStyleChanged != null )
        this.BackgroundImageStyleChanged( this, e );
    }

    #endregion

    #region TopBorder Property

    /// <summary>
    /// Read-only and lazily created, like the elements. Edits go through the ReportLine's own
    /// properties, which are exposed via ReportLineConverter.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The report style of the header or footer's top border." )]
    [TypeConverter( typeof( ReportLineConverter ) )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [EndUserDisplayName( "Line Above" )]
    [XmlIgnore()]
    public ReportLine TopBorder
    {
      get
      {
        // The assignment expression stores the new line and returns it in one step.
        if( m_topBorder == null )
          return m_topBorder = new ReportLine();

        return m_topBorder;
      }
    }

    [Browsable( false )]
    public bool IsTopBorderDefined
    {
      get { return ( m_topBorder != null ); }
    }

    public void ResetTopBorder()
    {
      // The next read of TopBorder will create a fresh line with nothing defined.
      m_topBorder = null;
    }

    /// <summary>
    /// A border that exists but has no dash style, colour or thickness defined carries no
    /// information, so it is treated as unset. Example: opening TopBorder in a property grid
    /// without editing it creates a line whose three flags stay false, so nothing is written.
    /// </summary>
    private bool ShouldSerializeTopBorder()
    {
      if( ! this.IsTopBorderDefined )
        return false;

      //if any of the properties is/are defined, the object needs to be serialized
      ReportLine border = this.TopBorder;
      return ( border.IsDashStyleDefined || border.IsForeColorDefined || border.IsThicknessDefined );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [XmlElement( "TopBorder" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public ReportLine XmlTopBorder
    {
      get
      {
        // An undefined or empty border returns null, which keeps the element out of the XML.
        if( ! this.ShouldSerializeTopBorder() )
          return null;

        return this.TopBorder;
      }
      set
      {
        // A null value resets the border to undefined, so the next read of TopBorder creates a
        // fresh empty line.
        if( value == null )
        {
          this.ResetTopBorder();
          return;
        }

        // Stores the deserialized line object itself; later edits to that object change this
        // border.
        m_topBorder = value;
      }
    }

    #endregion

    #region BottomBorder Property

    [Category( "Appearance" )]
    [Description( "The report style of the header or footer's bottom border." )]
    [TypeConverter( typeof( ReportLineConverter ) )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [EndUserDisplayName( "Line Below" )]
    [XmlIgnore()]
    public ReportLine BottomBorder
    {
      get
      {
        // Unlike TopBorder, this getter assigns first and returns afterwards, with the same
        // effect.
        if( m_bottomBorder == null )
          m_bottomBorder = new ReportLine();

        return m_bottomBorder;
      }
    }

    [Browsable( false )]
    public bool IsBottomBorderDefined
    {
      get { return ( m_bottomBorder != null ); }
    }

    public void ResetBottomBorder()
    {
      m_bottomBorder = null;
    }

    /// <summary>
    /// Same rule as ShouldSerializeTopBorder: a line is persisted only if at least one of its three
    /// properties is defined.
    /// </summary>
    private bool ShouldSerializeBottomBorder()
    {
      if( ! this.IsBottomBorderDefined )
        return false;

      //if any of the properties is/are defined, the object needs to be serialized
      ReportLine border = this.BottomBorder;
      return ( border.IsDashStyleDefined || border.IsForeColorDefined || border.IsThicknessDefined );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [XmlElement( "BottomBorder" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public ReportLine XmlBottomBorder
    {
      get
      {
        // An undefined or empty bottom border returns null, so no XML element is written.
        if( ! this.ShouldSerializeBottomBorder() )
          return null;

        return this.BottomBorder;
      }
      set
      {
        // Null resets the bottom border rather than storing a defined empty line.
        if( value == null )
        {
          this.ResetBottomBorder();
          return;
        }

        m_bottomBorder = value;
      }
    }

    #endregion

    #region Font Property

    /// <summary>
    /// Null means the section has no font of its own. ShouldSerializeFont and the XmlFont twin both
    /// key on that null.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The header or footer section's font." )]
    [EndUserBrowsable( false )]
    [XmlIgnore()]
    [Localizable( true )]
    [DefaultValue( null )]
    public Font Font
    {
      get
      {
        return m_font;
      }
      set
      {
        // An unchanged value returns early, so FontChanged fires only on a change.
        if( m_font == value )
          return;

        m_font = value;
        this.OnFontChanged( EventArgs.Empty );
      }
    }

    public void ResetFont()
    {
      m_font = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeFont()
    {
      return ( m_font != null );
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the Font property is changed" )]
    public event System.EventHandler FontChanged;

    protected virtual void OnFontChanged( EventArgs e )
    {
      if( this.FontChanged != null )
        this.FontChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [XmlElement( "Font", IsNullable = true )]
    public XmlFont XmlFont
    {
      get
      {
        // No font maps to a null wrapper; otherwise the font is wrapped for serialization.
        if( this.Font != null )
          return new XmlFont( this.Font );

        return null;
      }
      set
      {
        // Routes through Font, so FontChanged fires on load when the value differs.
        this.Font = ( value == null ) ? null : value.ToFont();
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlFont()
    {
      return this.ShouldSerializeFont();
    }

    #endregion

    #region ForeColor Property

    /// <summary>
    /// Uses the same Color.Empty-as-unset convention as BackColor.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The foreground color of the header or footer section." )]
    [EndUserBrowsable( false )]
    [Localizable( true )]
    [XmlIgnore()]
    public Color ForeColor
    {
      get
      {
        return m_foreColor;
      }
      set
      {
        if( m_foreColor == value )
          return;

        m_foreColor = value;
        this.OnForeColorChanged( EventArgs.Empty );
      }
    }

    public void ResetForeColor()
    {
      m_foreColor = Color.Empty;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeForeColor()
    {
      return ! m_foreColor.IsEmpty;
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the ForeColor property is changed" )]
    public event System.EventHandler ForeColorChanged;

    protected virtual void OnForeColorChanged( EventArgs e )
    {
      if( this.ForeColorChanged != null )
        this.ForeColorChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [XmlElement( "ForeColor" )]
    public XmlColor XmlForeColor
    {
      get
      {
        // Always wraps the colour. ShouldSerializeXmlForeColor decides whether the wrapper is
        // written.
        return new XmlColor( this.ForeColor );
      }
      set
      {
        // Routes through ForeColor so the change event fires on load.
        this.ForeColor = value.ToColor();
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlForeColor()
    {
      return this.ShouldSerializeForeColor();
    }

    #endregion

    #region FormatProvider Property

    /// <summary>
    /// Neither the XML serializer nor the designer persists this setting. It defaults to null.
    /// </summary>
    [XmlIgnore]
    [Browsable( false )]
    [DefaultValue( null )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public IFormatProvider FormatProvider
    {
      get
      {
        return m_formatProvider;
      }
      set
      {
        if( m_formatProvider == value )
          return;

        m_formatProvider = value;
        this.OnFormatProviderChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the FormatProvider property is changed." )]
    public event System.EventHandler FormatProviderChanged;

    protected virtual void OnFormatProviderChanged( EventArgs e )
    {
      if( this.FormatProviderChanged != null )
        this.FormatProviderChanged( this, e );
    }

    #endregion

    #region PreserveImageAspectRatio Property

    /// <summary>
    /// Default true matches the field initialiser, so only a false value differs from the default.
    /// </summary>
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, Xceed.Grid,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( UITypeEditor ) )]
    [Description( "Indicates if the aspect ratio of the background image should be preserved." )]
    [Category( "Appearance" )]
    [DefaultValue( true )]
    [Localizable( true )]
    [EndUserDisplayName( "Preserve Image Aspect Ratio" )]
    public bool PreserveImageAspectRatio
    {
      get
      {
        return m_preserveImageAspectRatio;
      }
      set
      {
        if( m_preserveImageAspectRatio == value )
          return;

        m_preserveImageAspectRatio = value;
        this.OnPreserveImageAspectRatioChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the PreserveImageAspectRatio property is changed." )]
    public event System.EventHandler PreserveImageAspectRatioChanged;

    protected virtual void OnPreserveImageAspectRatioChanged( EventArgs e )
    {
      if( this.PreserveImageAspectRatioChanged != null )
        this.PreserveImageAspectRatioChanged( this, e );
    }

    #endregion

    #region TopMargin Property

    /// <summary>
    /// Default 0 matches the field initialiser. Per the description, units are hundredths of an
    /// inch.
    /// </summary>
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, Xceed.Grid,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( UITypeEditor ) )]
    [DefaultValue( 0 )]
    [Localizable( true )]
    [Description( "The height of the header or footer section's top margin, in hundredths of an inch." )]
    [Category( "Appearance" )]
    [EndUserDisplayName( "Margin Above" )]
    public int TopMargin
    {
      get
      {
        return m_topMargin;
      }
      set
      {
        // The equality check runs before validation, so assigning the current value never throws.
        if( m_topMargin == value )
          return;

        // A negative margin throws ArgumentOutOfRangeException before the field is touched, so the
        // stored value and events are unaffected.
        if( value < 0 )
          throw new ArgumentOutOfRangeException( "TopMargin", value, "TopMargin must be greater than or equal to zero." );

        m_topMargin = value;
        this.OnTopMarginChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the TopMargin property is changed" )]
    public event System.EventHandler TopMarginChanged;

    protected virtual void OnTopMarginChanged( EventArgs e )
    {
      if( this.TopMarginChanged != null )
        this.TopMarginChanged( this, e );
    }

    #endregion

    #region BottomMargin Property

    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, Xceed.Grid,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( UITypeEditor ) )]
    [DefaultValue( 0 )]
    [Localizable( true )]
    [Description( "The height of the header or footer section's bottom margin, in hundredths of an inch." )]
    [Category( "Appearance" )]
    [EndUserDisplayName( "Margin Below" )]
    public int BottomMargin
    {
      get
      {
        return m_bottomMargin;
      }
      set
      {
        if( m_bottomMargin == value )
          return;

        // A negative value throws before anything is stored, as in TopMargin.
        if( value < 0 )
          throw new ArgumentOutOfRangeException( "BottomMargin", value, "BottomMargin must be greater than or equal to zero." );

        m_bottomMargin = value;
        this.OnBottomMarginChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BottomMargin property is changed" )]
    public event System.EventHandler BottomMarginChanged;

    protected virtual void OnBottomMarginChanged( EventArgs e )
    {
      if( this.BottomMarginChanged != null )
        this.BottomMarginChanged( this, e );
    }

    #endregion

    #region MinHeight Property

    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, Xceed.Grid,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( UITypeEditor ) )]
    [DefaultValue( 0 )]
    [Localizable( true )]
    [Description( "The minimum height of the header or footer section, in hundredths of an inch." )]
    [Category( "Appearance" )]
    [EndUserDisplayName( "Minimum Allowed Height" )]
    public int MinHeight
    {
      get
      {
        return m_minHeight;
      }
      set
      {
        if( m_minHeight == value )
          return;

        // A negative minimum throws before any state changes.
        if( value < 0 )
          throw new ArgumentOutOfRangeException( "MinHeight", value, "MinHeight must be greater than or equal to zero." );

        m_minHeight = value;

        // Keeps MinHeight <= MaxHeight whenever a maximum is set. Example: with MaxHeight 30,
        // setting MinHeight to 50 stores 50 and then sets MaxHeight to 50. Inside that setter, 50
        // < 50 is false, so control does not come back here, and MaxHeightChanged is raised before
        // MinHeightChanged. A MaxHeight of -1 skips this step.
        if( ( m_maxHeight >= 0 ) && ( m_minHeight > m_maxHeight ) )
          this.MaxHeight = m_minHeight;

        this.OnMinHeightChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the MinHeight property is changed." )]
    public event System.EventHandler MinHeightChanged;

    protected virtual void OnMinHeightChanged( EventArgs e )
    {
      if( this.MinHeightChanged != null )
        this.MinHeightChanged( this, e );
    }

    #endregion

    #region MaxHeight Property
    /// <summary>
    /// -1 is the "no maximum" value and matches the field initialiser. Any value of 0 or more acts
    /// as a cap.
    /// </summary>
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, Xceed.Grid,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6", typeof( UITypeEditor ) )]
    [DefaultValue( -1 )]
    [Localizable( true )]
    [Description( "The maximum height of the header or footer section, in hundredths of an inch. A value of -1 indicates there is no maximum height." )]
    [Category( "Appearance" )]
    [EndUserDisplayName( "Maximum Allowed Height" )]
    public int MaxHeight
    {
      get
      {
        return m_maxHeight;
      }
      set
      {
        if( m_maxHeight == value )
          return;

        if( m_maxHeight < -1 )
          throw new ArgumentOutOfRangeException( "MaxHeight", value, "MaxHeight must be greater than or equal to -1." );

        m_maxHeight = value;

        // Mirrors the MinHeight clamp. Example: with MinHeight 40, setting MaxHeight to 20 stores
        // 20 and calls MinHeight = 20. There, 20 > 20 is false, so the mutual calls stop after one
        // step, and MinHeightChanged fires before MaxHeightChanged. Setting -1 removes the cap and
        // leaves MinHeight alone.
        if( ( m_maxHeight >= 0 ) && ( m_maxHeight < m_minHeight ) )
          this.MinHeight = m_maxHeight;

        this.OnMaxHeightChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the MaxHeight property is changed." )]
    public event System.EventHandler MaxHeightChanged;

    protected virtual void OnMaxHeightChanged( EventArgs e )
    {
      if( this.MaxHeightChanged != null )
        this.MaxHeightChanged( this, e );
    }
    #endregion

    #region VerticalAlignment Property

    /// <summary>
    /// Default matches the field initialiser, so the designer persists only other values.
    /// </summary>
    [Category( "Appearance" )]
    [Description( "The vertical alignment of the header or footer section's content." )]
    [Localizable( true )]
    [DefaultValue( typeof( VerticalAlignment ), "Default" )]
    [EndUserDisplayName( "Vertical Alignment" )]
    public VerticalAlignment VerticalAlignment
    {
      get
      {
        return m_verticalAlignment;
      }
      set
      {
        if( m_verticalAlignment == value )
          return;

        m_verticalAlignment = value;
        this.OnVerticalAlignmentChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the VerticalAlignment property is changed" )]
    public event System.EventHandler VerticalAlignmentChanged;

    protected virtual void OnVerticalAlignmentChanged( EventArgs e )
    {
      if( this.VerticalAlignmentChanged != null )
        this.VerticalAlignmentChanged( this, e );
    }

    #endregion

    #region ICustomTypeDescriptor Members

    /// <summary>
    /// Each delegated call passes true for noCustomTypeDesc. TypeDescriptor then describes this
    /// type by plain reflection instead of calling back into this ICustomTypeDescriptor
    /// implementation, which would recurse without end.
    /// </summary>
    System.ComponentModel.TypeConverter ICustomTypeDescriptor.GetConverter()
    {
      return TypeDescriptor.GetConverter( this, true );
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents( Attribute[] attributes )
    {
      return TypeDescriptor.GetEvents( this, attributes, true );
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
    {
      return TypeDescriptor.GetEvents( this, true );
    }

    string ICustomTypeDescriptor.GetComponentName()
    {
      return TypeDescriptor.GetComponentName( this, true );
    }

    object ICustomTypeDescriptor.GetPropertyOwner( PropertyDescriptor pd )
    {
      // Every property is declared on this object itself, so it owns every descriptor, including
      // the wrapped ones from GetProperties.
      return this;
    }

    AttributeCollection ICustomTypeDescriptor.GetAttributes()
    {
      return TypeDescriptor.GetAttributes( this, true );
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties( Attribute[] attributes )
    {
      // Filters by the given attributes first, then wraps each match. The result has the same
      // entries, in the same order, as the filtered set.
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties( this, attributes, true );
      // Starts from an empty collection so that the wrappers can be added one at a time.
      PropertyDescriptorCollection retVal = new PropertyDescriptorCollection( null );

      foreach( PropertyDescriptor pd in pdc )
      {
        retVal.Add( new EndUserPropertyDescriptor( pd ) );
      }

      return retVal;
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
    {
      // Applies the same wrapping to all properties. Both overloads must stay in step so that
      // either route hands the designer wrapped descriptors.
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties( this, true );
      PropertyDescriptorCollection retVal = new PropertyDescriptorCollection( null );
      foreach( PropertyDescriptor pd in pdc )
      {
        retVal.Add( new EndUserPropertyDescriptor( pd ) );
      }
      return retVal;
    }

    object ICustomTypeDescriptor.GetEditor( Type editorBaseType )
    {
      return TypeDescriptor.GetEditor( this, editorBaseType, true );
    }

    PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
    {
      return TypeDescriptor.GetDefaultProperty( this, true );
    }

    EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent( this, true );
    }

    string ICustomTypeDescriptor.GetClassName()
    {
      return TypeDescriptor.GetClassName( this, true );
    }

    #endregion

    /// <summary>
    /// Null until TopBorder or BottomBorder is read or XML supplies a line. IsTopBorderDefined and
    /// IsBottomBorderDefined test exactly this.
    /// </summary>
    private ReportLine m_topBorder;
    private ReportLine m_bottomBorder;

    /// <summary>
    /// Color.Empty marks "not set" for both colour fields.
    /// </summary>
    private Color m_backColor = System.Drawing.Color.Empty;
    private Image m_backgroundImage = null;
    private ContentAlignment m_backgroundImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
    private ImageStyle m_backgroundImageStyle = ImageStyle.Stretch;
    private Font m_font = null;
    private Color m_foreColor = System.Drawing.Color.Empty;
    /// <summary>
    /// Null until first read, or until set by the constructor or XML. The Is...ElementDefined
    /// properties test these fields.
    /// </summary>
    private HeaderFooterElement m_left;
    private HeaderFooterElement m_center;
    private HeaderFooterElement m_right;
    private IFormatProvider m_formatProvider = null;
    private bool m_preserveImageAspectRatio = true;
    /// <summary>
    /// Per the property descriptions, margins and heights are in hundredths of an inch. m_maxHeight
    /// starts at -1, meaning no maximum.
    /// </summary>
    private int m_topMargin = 0;
    private int m_bottomMargin = 0;
    private int m_minHeight = 0;
    private int m_maxHeight = -1;
    private VerticalAlignment m_verticalAlignment = Xceed.Grid.VerticalAlignment.Default;
  }
}
