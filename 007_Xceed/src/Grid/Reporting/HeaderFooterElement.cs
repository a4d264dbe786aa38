/*
 * Holds how one part of a report header or footer looks: its font, color, image, image style, text
 * format, vertical alignment and format provider. Each setter raises its own changed event, but
 * only when it stores a different value. Font, ForeColor and Image are marked XmlIgnore and reach
 * XML serialization through the Xml* surrogate properties, whose ShouldSerialize* methods leave
 * out unset values. The ICustomTypeDescriptor members delegate to TypeDescriptor, and the property
 * lookups wrap each descriptor in EndUserPropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using Xceed.Grid.Reporting.Design;
using Xceed.Utils.XmlSerialization;

namespace Xceed.Grid.Reporting
{
	public class HeaderFooterElement : ICustomTypeDescriptor
	{
		/// <summary>
		/// Null means no font has been set; ShouldSerializeFont and the XmlFont getter treat it as
		/// nothing to save.
		/// </summary>
		private Font m_font;

		/// <summary>
		/// Color.Empty marks the color as unset; ShouldSerializeForeColor tests IsEmpty rather than
		/// comparing with a particular color.
		/// </summary>
		private Color m_foreColor;

		private IFormatProvider m_formatProvider;

		private Image m_image;

		private ImageStyle m_imageStyle;

		private string m_textFormat;

		private VerticalAlignment m_verticalAlignment;

		/// <summary>
		/// Each changed event is raised only from its property setter, or from the matching Xml*
		/// setter that calls it, and only after the value really changes. The Reset* methods write
		/// fields directly and raise none.
		/// </summary>
		[Category("Property Changed"), Description("Raised when the value of the Font property is changed")]
		public event EventHandler FontChanged;

		[Category("Property Changed"), Description("Raised when the value of the ForeColor property is changed")]
		public event EventHandler ForeColorChanged;

		[Category("Property Changed"), Description("Raised when the value of the FormatProvider property is changed.")]
		public event EventHandler FormatProviderChanged;

		[Category("Property Changed"), Description("Raised when the value of the Image property is changed")]
		public event EventHandler ImageChanged;

		[Category("Property Changed"), Description("Raised when the value of the ImageStyle property is changed")]
		public event EventHandler ImageStyleChanged;

		[Category("Property Changed"), Description("Raised when the value of the TextFormat property is changed")]
		public event EventHandler TextFormatChanged;

		[Category("Property Changed"), Description("Raised when the value of the VerticalAlignment property is changed")]
		public event EventHandler VerticalAlignmentChanged;

		/// <summary>
		/// Starting values match the DefaultValue attributes and the Reset* methods, so a new
		/// element reports nothing to serialize. Because fields are assigned directly, no event
		/// fires during construction.
		/// </summary>
		public HeaderFooterElement()
		{
			this.m_font = null;
			this.m_foreColor = Color.Empty;
			this.m_formatProvider = null;
			this.m_image = null;
			this.m_imageStyle = ImageStyle.Stretch;
			this.m_textFormat = string.Empty;
			this.m_verticalAlignment = VerticalAlignment.Default;
		}

		[Category("Appearance"), DefaultValue(null), Description("The font of this part of the header or footer."), Localizable(true), XmlIgnore]
		public Font Font
		{
			get
			{
				return this.m_font;
			}
			set
			{
				// Setting the same value returns early, so listeners hear only about real changes;
				// the other setters follow the same pattern.
				if (this.m_font == value)
				{
					return;
				}
				this.m_font = value;
				this.OnFontChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Surrogate for XML serialization, needed because Font itself is XmlIgnore.
		/// </summary>
		[XmlElement("Font", IsNullable=true), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public XmlFont XmlFont
		{
			get
			{
				if (this.Font == null)
				{
					return null;
				}
				return new XmlFont(this.Font);
			}
			set
			{
				// Goes through the Font setter, so deserialization raises FontChanged like any
				// other assignment; a null surrogate clears the font.
				this.Font = (!(value == null) ? value.ToFont() : null);
			}
		}

		[Xceed.Grid.Reporting.Design.EndUserDisplayName("Font Color"), Category("Appearance"), Description("The foreground color of this part of the header or footer."), XmlIgnore, Localizable(true)]
		public Color ForeColor
		{
			get
			{
				return this.m_foreColor;
			}
			set
			{
				if (this.m_foreColor == value)
				{
					return;
				}
				this.m_foreColor = value;
				this.OnForeColorChanged(EventArgs.Empty);
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlElement("ForeColor")]
		public XmlColor XmlForeColor
		{
			get
			{
				// Unlike XmlFont, this never returns null: an unset color is wrapped too, and only
				// ShouldSerializeXmlForeColor keeps it out of the output.
				return new XmlColor(this.ForeColor);
			}
			set
			{
				this.ForeColor = value.ToColor();
			}
		}

		/// <summary>
		/// Hidden from the property grid, from designer code and from XML serialization, so it can
		/// only be set in code.
		/// </summary>
		[DefaultValue(null), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public IFormatProvider FormatProvider
		{
			get
			{
				return this.m_formatProvider;
			}
			set
			{
				if (this.m_formatProvider == value)
				{
					return;
				}
				this.m_formatProvider = value;
				this.OnFormatProviderChanged(EventArgs.Empty);
			}
		}

		[Category("Appearance"), Description("The image displayed in this part of the header or footer."), Localizable(true), DefaultValue(null), XmlIgnore]
		public Image Image
		{
			get
			{
				return this.m_image;
			}
			set
			{
				if (this.m_image == value)
				{
					return;
				}
				this.m_image = value;
				this.OnImageChanged(EventArgs.Empty);
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlElement("Image", IsNullable=true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public XmlImage XmlImage
		{
			get
			{
				if (this.Image == null)
				{
					return null;
				}
				return new XmlImage(this.Image);
			}
			set
			{
				// Routed through Image so ImageChanged is raised; null clears the image.
				this.Image = (!(value == null) ? value.ToImage() : null);
			}
		}

		/// <summary>
		/// Not XmlIgnore, so the XML serializer writes the enum directly; the DefaultValue matches
		/// the constructor's Stretch.
		/// </summary>
		[Category("Appearance"), Description("Indicates the style with which the image is displayed."), Xceed.Grid.Reporting.Design.EndUserDisplayName("Image Style"), DefaultValue(typeof(ImageStyle), "Stretch"), Localizable(true)]
		public ImageStyle ImageStyle
		{
			get
			{
				return this.m_imageStyle;
			}
			set
			{
				if (this.m_imageStyle == value)
				{
					return;
				}
				this.m_imageStyle = value;
				this.OnImageStyleChanged(EventArgs.Empty);
			}
		}

		[Localizable(true), Description("A string used to dynamically create the header or footer element's text. Use %DATETIME% to print current date, %PAGE% to print page number and %TOTALPAGES% to print the total number of pages."), Category("Appearance"), DefaultValue(""), EndUserDisplayName("Text")]
		public string TextFormat
		{
			get
			{
				return this.m_textFormat;
			}
			set
			{
				// Null is refused before the equality check, so the stored text is never null.
				if (value == null)
				{
					throw new ArgumentNullException("TextFormat");
				}
				// An unchanged value skips validation, since a value already stored has passed it;
				// the constructor's empty string has no percent signs.
				if (this.m_textFormat == value)
				{
					return;
				}
				// Placeholders sit between a pair of percent signs, so an odd total means an
				// unclosed token. For example, "Page %PAGE% of %TOTALPAGES%" has 4 and is
				// accepted, while "Done 50%" has 1 and throws. Only the parity is checked, so "%%"
				// also passes.
				int percentCount = 0;
				foreach (char character in value.ToCharArray())
				{
					if (character == '%')
					{
						percentCount++;
					}
				}
				if (percentCount % 2 != 0)
				{
					throw new ArgumentException("The TextFormat property must contain an even number of percent (%) characters.", "TextFormat");
				}
				// The field changes only after validation passes, so a rejected value keeps the
				// old text and raises no event.
				this.m_textFormat = value;
				this.OnTextFormatChanged(EventArgs.Empty);
			}
		}

		[Localizable(true), Description("The vertical alignment of the content of this part of the header or footer."), Xceed.Grid.Reporting.Design.EndUserDisplayName("Vertical Alignment"), Category("Appearance"), DefaultValue(typeof(VerticalAlignment), "Default")]
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return this.m_verticalAlignment;
			}
			set
			{
				if (this.m_verticalAlignment == value)
				{
					return;
				}
				this.m_verticalAlignment = value;
				this.OnVerticalAlignmentChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Reset and ShouldSerialize methods follow the component-model naming pattern that
		/// property grids and designers look up by property name. Together they give Font,
		/// ForeColor and Image a reset-to-unset action.
		/// </summary>
		public void ResetFont()
		{
			this.m_font = null;
		}

		public void ResetForeColor()
		{
			this.m_foreColor = Color.Empty;
		}

		public void ResetImage()
		{
			this.m_image = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerializeFont()
		{
			return this.m_font != null;
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerializeForeColor()
		{
			return !this.m_foreColor.IsEmpty;
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerializeImage()
		{
			return this.m_image != null;
		}

		/// <summary>
		/// The Xml* versions forward to the same tests, and XmlSerializer also honours
		/// ShouldSerialize methods by name. The surrogate elements are therefore omitted exactly
		/// when the visible property would not be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerializeXmlFont()
		{
			return this.ShouldSerializeFont();
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerializeXmlForeColor()
		{
			return this.ShouldSerializeForeColor();
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ShouldSerializeXmlImage()
		{
			return this.ShouldSerializeImage();
		}

		/// <summary>
		/// Each member passes true as the last argument so TypeDescriptor ignores this custom
		/// descriptor; without it, these calls would come back into this implementation and
		/// recurse.
		/// </summary>
		object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
		{
			// Every descriptor TypeDescriptor returns is wrapped one for one in an
			// EndUserPropertyDescriptor; none are added or dropped here.
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
			PropertyDescriptorCollection endUserProperties = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in properties)
			{
				endUserProperties.Add(new EndUserPropertyDescriptor(property));
			}
			return endUserProperties;
		}

		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			// Same wrapping as above, applied after TypeDescriptor has filtered by the given
			// attributes.
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
			PropertyDescriptorCollection endUserProperties = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in properties)
			{
				endUserProperties.Add(new EndUserPropertyDescriptor(property));
			}
			return endUserProperties;
		}

		object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// All wrapped descriptors read and write values on this instance.
			return this;
		}

		/// <summary>
		/// Protected virtual hooks let a subclass react to a change, or withhold the event by not
		/// calling the base method. Nothing happens when no handler is attached.
		/// </summary>
		protected virtual void OnFontChanged(EventArgs e)
		{
			if (this.FontChanged != null)
			{
				this.FontChanged(this, e);
			}
		}

		protected virtual void OnForeColorChanged(EventArgs e)
		{
			if (this.ForeColorChanged != null)
			{
				this.ForeColorChanged(this, e);
			}
		}

		protected virtual void OnFormatProviderChanged(EventArgs e)
		{
			if (this.FormatProviderChanged != null)
			{
				this.FormatProviderChanged(this, e);
			}
		}

		protected virtual void OnImageChanged(EventArgs e)
		{
			if (this.ImageChanged != null)
			{
				this.ImageChanged(this, e);
			}
		}

		protected virtual void OnImageStyleChanged(EventArgs e)
		{
			if (this.ImageStyleChanged != null)
			{
				this.ImageStyleChanged(this, e);
			}
		}

		protected virtual void OnTextFormatChanged(EventArgs e)
		{
			if (this.TextFormatChanged != null)
			{
				this.TextFormatChanged(this, e);
			}
		}

		protected virtual void OnVerticalAlignmentChanged(EventArgs e)
		{
			if (this.VerticalAlignmentChanged != null)
			{
				this.VerticalAlignmentChanged(this, e);
			}
		}
	}
}
