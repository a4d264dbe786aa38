/*
 * A text element for a report page, drawn by LabelRenderer, that holds fixed text, font, color,
 * brush and layout options, each paired with an optional expression and an ExpressionSchedule.
 * Every constructor funnels into one Initialize, which fills in placeholder text and a shared
 * default font when none is given and builds an owned SolidBrush from the color. Alignment,
 * trimming, partial-line clipping and word wrap have no fields of their own; they are packed into
 * bits 9 to 17 of the inherited Flags word and read back by masking and shifting. The Color and
 * Brush setters cooperate through an ownership flag, so only brushes the label created get
 * disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Xceed.Reporting.Paper.Render;
namespace Xceed.Reporting.Paper
{
   [DefaultPropertyAttribute( "Text" )]
   [DefaultRenderer(typeof( LabelRenderer ))]   
   internal class Label : Element
   {
      #region EXPOSED ENUMS

      /// <summary>
      /// The bit position of the lowest bit of each packed value; a getter shifts right by this
      /// amount and a setter shifts left by it.
      /// </summary>
      private enum FlagBits
      {
        HorizontalAlignment    = 9
      , VerticalAlignment      = 11
      , Trimming               = 13
      , ClipPartialLine        = 16
      , WordWrap               = 17
      }
      
      /// <summary>
      /// Each mask covers exactly the bits its value may occupy, starting at the matching FlagBits
      /// position: two bits for each alignment (values 0 to 3), three for trimming (0 to 7), and
      /// one each for the two booleans.
      /// </summary>
      [System.FlagsAttribute]
      private enum FlagMasks
      {
        HorizontalAlignment    = 0x0600   // Aligns the bits 9 and 10.
      , VerticalAlignment      = 0x1800   // Aligns the bits 11 and 12.
      , Trimming               = 0xE000   // Aligns the bits 13, 14 and 15.
      , ClipPartialLine        = 0x10000  // Aligns the bit 16.
      , WordWrap               = 0x20000  // Aligns the bit 17.
      }
      #endregion

      #region INTERNAL FIELDS

      /// <summary>
      /// Every label built without a font shares this one static instance, and the field is public
      /// and writable, so reassigning it affects only labels created afterwards.
      /// </summary>
      public static Font DefaultFont = new Font( FontFamily.GenericSerif, 12 );

      /// <summary>
      /// 18 is the bit just above WordWrap's bit 17, so a derived class can pack its own values
      /// from here upward without overlapping Label's.
      /// </summary>
      protected const Int32 FirstUnusedFlagBit = 18;

      /// <summary>
      /// Each setting below comes as a fixed value (or, for the packed settings, bits in Flags), an
      /// optional expression and an ExpressionSchedule; Initialize leaves every expression null
      /// except a text expression a constructor passes in.
      /// </summary>
      protected string                    TextInternal;
      protected StringExpression          TextExpressionInternal;
      protected ExpressionSchedule        TextExpressionScheduleInternal;

      protected StringAlignmentExpression HorizontalAlignmentExpressionInternal;
      protected ExpressionSchedule        HorizontalAlignmentExpressionScheduleInternal;
      protected StringAlignmentExpression VerticalAlignmentExpressionInternal;
      protected ExpressionSchedule        VerticalAlignmentExpressionScheduleInternal;
      protected StringTrimmingExpression  TrimmingExpressionInternal;
      protected ExpressionSchedule        TrimmingExpressionScheduleInternal;
      protected BooleanExpression         ClipPartialLineExpressionInternal;
      protected ExpressionSchedule        ClipPartialLineExpressionScheduleInternal;
      protected BooleanExpression         WordWrapExpressionInternal;
      protected ExpressionSchedule        WordWrapExpressionScheduleInternal;

      protected Font                      FontInternal;
      protected FontExpression            FontExpressionInternal;
      protected ExpressionSchedule        FontExpressionScheduleInternal;
      protected Color                     FontColorInternal;
      protected ColorExpression           ColorExpressionInternal;
      protected ExpressionSchedule        ColorExpressionScheduleInternal;
      protected Brush                     BrushInternal;
      /// <summary>
      /// True while BrushInternal is a SolidBrush this label built from its color and may dispose;
      /// false once a caller supplies a brush through Brush.
      /// </summary>
      private bool                        BrushOwnedInternal;
      protected BrushExpression           BrushExpressionInternal;
      protected ExpressionSchedule        BrushExpressionScheduleInternal;
      protected SingleExpression          FontSizeExpressionInternal;
      protected ExpressionSchedule        FontSizeExpressionScheduleInternal;
      protected FontStyleExpression       FontStyleExpressionInternal;
      protected ExpressionSchedule        FontStyleExpressionScheduleInternal;
      #endregion INTERNAL FIELDS

      #region LIFETIME

      /// <summary>
      /// Yields the text "Label", DefaultFont and black.
      /// </summary>
      public Label()
      {
        Initialize( null , null , null , Color.Black );
      }

      public Label( string text )
      {
        Initialize( text , null , null , Color.Black );
      }

      public Label( string text , FontStyle style )
      {
        // These style and size overloads build a new generic sans-serif font, while a label given
        // no font falls back to the serif DefaultFont.
        Initialize( text , null , new Font( FontFamily.GenericSansSerif, 12f, style ), Color.Black );
      }

      public Label( string text , float size , FontStyle style )
      {
        Initialize( text , null , new Font( FontFamily.GenericSansSerif, size, style ) , Color.Black );
      }

      public Label( string text , Font font )
      {
        Initialize( text , null , font , Color.Black );
      }

      public Label( string text , Font font , double width )
      {
         Initialize( text, null, font , Color.Black );
         // Width belongs to the base element and is assigned after Initialize, which does not
         // touch it.
         this.Width = width;
      }

      /// <summary>
      /// The border overloads pass the borders to the Element base constructor; the other overloads
      /// use its parameterless one.
      /// </summary>
      public Label( string text , params Border[] borders )
        : base( borders )
      {
        Initialize( text , null , null , Color.Black );
      }

      public Label( StringExpression textExpression )
      {
        Initialize( null , textExpression , null , Color.Black );
      }

      public Label( StringExpression textExpression , params Border[] borders )
        : base( borders )
      {
        Initialize( null , textExpression , null , Color.Black );
      }

      public Label( string text , Font font , Color color )
      {
        Initialize( text , null , font , color );
      }

      public Label( StringExpression textExpression , Font font , Color color )
      {
        Initialize( null , textExpression , font , color );
      }

      /// <summary>
      /// Lets a derived class supply a literal text and an expression at once, which the public
      /// overloads never do.
      /// </summary>
      protected Label( string text , StringExpression textExpression , Font font , Color color )
      {
        Initialize( text , textExpression , font , color );
      }

      private void Initialize( string text
                             , StringExpression textExpression
                             , Font font
                             , Color color )
      {
        // A null text becomes "Label", the value the Text DefaultValue attribute names, so
        // designer serialization skips the placeholder; an empty string is kept as given.
        if( text == null )
        {
          text = "Label";
        }

        if( font == null )
        {
          font = DefaultFont;
        }

        TextInternal      = text;
        FontColorInternal = color;
        FontInternal      = font;
        // The label owns this first brush, so a later Color change may dispose it.
        BrushInternal     = new SolidBrush( FontColorInternal );
        BrushOwnedInternal = true;

        // These go through the property setters so the values are packed into Flags.
        // ClipPartialLine is set here so its bit matches its declared default.
        HorizontalAlignment = StringAlignment.Near;
        ClipPartialLine     = true;
        VerticalAlignment   = StringAlignment.Near;
        Trimming            = StringTrimming.EllipsisWord;
        WordWrap            = true;

        // Only the text expression can arrive through a constructor; the other expression fields
        // stay null.
        TextExpressionInternal               = textExpression;
        TextExpressionScheduleInternal       = ExpressionSchedule.EveryPage;
        FontExpressionScheduleInternal       = ExpressionSchedule.EveryPage;
        BrushExpressionScheduleInternal      = ExpressionSchedule.EveryPage;
        ColorExpressionScheduleInternal      = ExpressionSchedule.EveryPage;
        FontSizeExpressionScheduleInternal   = ExpressionSchedule.EveryPage;
        FontStyleExpressionScheduleInternal  = ExpressionSchedule.EveryPage;

        //  By default for Label, the FavorPhysicalHeight is true.
        FavorPhysicalHeight = true;
      }
      #endregion LIFETIME

      #region PUBLIC CLR PROPERTIES

      [DefaultValueAttribute( "Label" )]
      public string Text
      {
        // Returns the stored text as is; any TextExpression is kept separately and is not applied
        // here.
        get { return TextInternal; }
        set { TextInternal = value; }
      }

      [DefaultValueAttribute( null )]
      public StringExpression TextExpression
      {
        get { return TextExpressionInternal; }
        set { TextExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule TextExpressionSchedule
      {
        get { return TextExpressionScheduleInternal; }
        set { TextExpressionScheduleInternal = value; }
      }
   
      [DefaultValueAttribute( typeof( StringAlignment ) , "Near" )]
      public StringAlignment HorizontalAlignment
      {
        get
        {
          // Example: Far (2) is stored as 2 << 9 = 0x400; reading masks with 0x600 to get 0x400,
          // then shifts right by 9 to return 2.
          return ( StringAlignment )( ( Flags & ( Int32 )FlagMasks.HorizontalAlignment )
                                    >>                  ( Int32 )FlagBits.HorizontalAlignment );
        }
        set
        {
          // The old bits must be cleared first, because OR alone would merge values: setting
          // Center (1) then Far (2) would leave 3. The shift binds tighter than &, so the shifted
          // value is masked before it is OR-ed in.
          Flags &= ~( Int32 )FlagMasks.HorizontalAlignment;
          Flags |=  ( Int32 )value
                 << ( Int32 )FlagBits.HorizontalAlignment
                 &  ( Int32 )FlagMasks.HorizontalAlignment;
        }
      }

      /// <summary>
      /// Stored beside the packed HorizontalAlignment, not in place of it; this class never
      /// evaluates the expression or writes its result into Flags.
      /// </summary>
      [DefaultValueAttribute( null )]
      public StringAlignmentExpression HorizontalAlignmentExpression
      {
        get { return HorizontalAlignmentExpressionInternal; }
        set { HorizontalAlignmentExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule HorizontalAlignmentExpressionSchedule
      {
        get { return HorizontalAlignmentExpressionScheduleInternal; }
        set { HorizontalAlignmentExpressionScheduleInternal = value; }
      }
   
      [DefaultValueAttribute( typeof( StringAlignment ) , "Near" )]
      public StringAlignment VerticalAlignment
      {
        get
        {
          return ( StringAlignment )( ( Flags & ( Int32 )FlagMasks.VerticalAlignment )
                                    >>                ( Int32 )FlagBits.VerticalAlignment );
        }
        set
        {
          // The same clear-then-insert scheme as HorizontalAlignment, two bits higher: Center (1)
          // becomes 1 << 11 = 0x800.
          Flags &= ~( Int32 )FlagMasks.VerticalAlignment;
          Flags |=  ( Int32 )value
                 << ( Int32 )FlagBits.VerticalAlignment
                 &  ( Int32 )FlagMasks.VerticalAlignment;
        }
      }

      [DefaultValueAttribute( null )]
      public StringAlignmentExpression VerticalAlignmentExpression
      {
        get { return VerticalAlignmentExpressionInternal; }
        set { VerticalAlignmentExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule VerticalAlignmentExpressionSchedule
      {
        get { return VerticalAlignmentExpressionScheduleInternal; }
        set { VerticalAlignmentExpressionScheduleInternal = value; }
      }
   
      [DefaultValueAttribute( typeof( StringTrimming ) , "EllipsisWord" )]
      public StringTrimming Trimming
      {
        get
        {
          // EllipsisWord (4) is stored as 4 << 13 = 0x8000, inside mask 0xE000; three bits hold
          // every StringTrimming value, since the largest, EllipsisPath, is 5.
          return ( StringTrimming )( ( Flags & ( Int32 )FlagMasks.Trimming )
                                   >>                  ( Int32 )FlagBits.Trimming );

        }
        set
        {
          Flags &= ~( Int32 )FlagMasks.Trimming;
          Flags |=  ( Int32 )value
                 << ( Int32 )FlagBits.Trimming
                 &  ( Int32 )FlagMasks.Trimming;
        }
      }

      [DefaultValueAttribute( null )]
      public StringTrimmingExpression TrimmingExpression
      {
        get { return TrimmingExpressionInternal; }
        set { TrimmingExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule TrimmingExpressionSchedule
      {
        get { return TrimmingExpressionScheduleInternal; }
        set { TrimmingExpressionScheduleInternal = value; }
      }

      [DefaultValueAttribute(true)]
      public bool ClipPartialLine
      {
        // A single bit, so any non-zero result of the mask means true.
        get { return ( Flags & ( Int32 )FlagMasks.ClipPartialLine ) != 0; }
        set
        {
          // Boolean flags are set or cleared directly, without shifting, because the mask itself
          // is the bit.
          if( value )
          {
            Flags |= ( Int32 )FlagMasks.ClipPartialLine;
          }
          else
          {
            Flags &= ~( Int32 )FlagMasks.ClipPartialLine;
          }
        }
      }

      [DefaultValueAttribute( null )]
      public BooleanExpression ClipPartialLineExpression
      {
        get { return ClipPartialLineExpressionInternal; }
        set { ClipPartialLineExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule ClipPartialLineExpressionSchedule
      {
        get { return ClipPartialLineExpressionScheduleInternal; }
        set { ClipPartialLineExpressionScheduleInternal = value; }
      }

      [DefaultValueAttribute( true )]
      public bool WordWrap
      {
        get { return ( Flags & ( Int32 )FlagMasks.WordWrap ) != 0; }
        set
        {
          if( value )
          {
            Flags |= ( Int32 )FlagMasks.WordWrap;
          }
          else
          {
            Flags &= ~( Int32 )FlagMasks.WordWrap;
          }
        }
      }

      [DefaultValueAttribute( null )]
      public BooleanExpression WordWrapExpression
      {
        get { return WordWrapExpressionInternal; }
        set { WordWrapExpressionInternal = value; }
      }

      [DefaultValueAttribute(ExpressionSchedule.EveryPage)]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule WordWrapExpressionSchedule
      {
        get { return WordWrapExpressionScheduleInternal; }
        set { WordWrapExpressionScheduleInternal = value; }
      }

      /// <summary>
      /// There is no null check here: assigning null makes FontSize and FontStyle throw
      /// ArgumentNullException until a font is assigned again.
      /// </summary>
      public Font Font
      {
        get { return FontInternal; }
        set { FontInternal = value; }
      }

      [DefaultValueAttribute( null )]
      public FontExpression FontExpression
      {
        get { return FontExpressionInternal; }
        set { FontExpressionInternal = value; }
      }
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      public ExpressionSchedule FontExpressionSchedule
      {
        get { return FontExpressionScheduleInternal; }
        set { FontExpressionScheduleInternal = value; }
      }

      [DefaultValueAttribute(typeof(Color), "System.Drawing.Color.Black")]
      public Color Color
      {
        // The stored color matches BrushInternal only while the label owns its brush.
        get
        {
          return FontColorInternal;
        }
        // The old brush is disposed before it is replaced so each color change does not leave a
        // GDI+ brush behind. A brush that was assigned through Brush is not disposed here.
        set
        {
          FontColorInternal = value;
          // A caller-supplied brush is left alone, and the null test covers a brush set to null
          // through the Brush setter.
          if( BrushOwnedInternal && BrushInternal != null )
            BrushInternal.Dispose();
          BrushInternal = new SolidBrush(FontColorInternal);
          BrushOwnedInternal = true;
        }
      }

      [DefaultValueAttribute( null )]
      public ColorExpression ColorExpression
      {
        get { return ColorExpressionInternal; }
        set { ColorExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule ColorExpressionSchedule
      {
        get { return ColorExpressionScheduleInternal; }
        set { ColorExpressionScheduleInternal = value; }
      }

      /// <summary>
      /// Hidden from the property grid and from designer code generation, so a brush can only be
      /// set in code, while Color is what the designer edits.
      /// </summary>
      [BrowsableAttribute( false )]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
      public Brush Brush
      {
        get
        {
          return BrushInternal;
        }
        set
        {
          // The caller keeps ownership: clearing the flag stops the Color setter from disposing
          // this brush, and setting Color later replaces it with a new owned SolidBrush.
          BrushInternal = value;
          BrushOwnedInternal = false;
        }
      }

      [DefaultValueAttribute( null )]
      public BrushExpression BrushExpression
      {
        get { return BrushExpressionInternal; }
        set { BrushExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule BrushExpressionSchedule
      {
        get { return BrushExpressionScheduleInternal; }
        set { BrushExpressionScheduleInternal = value; }
      }

      /// <summary>
      /// The default of 12 matches the 12-point size of DefaultFont and of the overload that takes
      /// only a style.
      /// </summary>
      [DefaultValueAttribute( 12 )]
      public float FontSize
      {
        get
        {
          // After construction the font is non-null unless a caller assigns null through Font; in
          // that case this throws instead of returning a size.
          if( FontInternal != null )
            return FontInternal.Size;

          throw new ArgumentNullException();
        }
        set
        {
          // Fonts are immutable, so changing the size builds a new Font with the same family and
          // style; for example, a 12-point bold font set to 9 becomes a 9-point bold font of the
          // same family.
          if( FontInternal != null )
            FontInternal = new Font( FontInternal.FontFamily, value, FontInternal.Style );
          else
            throw new ArgumentNullException();
        }
      }

      [DefaultValueAttribute( null )]
      public SingleExpression FontSizeExpression
      {
        get { return FontSizeExpressionInternal; }
        set { FontSizeExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule FontSizeExpressionSchedule
      {
        get { return FontSizeExpressionScheduleInternal; }
        set { FontSizeExpressionScheduleInternal = value; }
      }

      public FontStyle FontStyle
      {
        get
        {
          if( FontInternal != null )
            return FontInternal.Style;

          throw new ArgumentNullException();
        }
        set
        {
          // Uses the Font(Font, FontStyle) constructor, which keeps the family and size and
          // changes only the style.
          if( FontInternal != null )
            FontInternal = new Font( FontInternal, value );
          else
            throw new ArgumentNullException();
        }
      }

      [DefaultValueAttribute( null )]
      public FontStyleExpression FontStyleExpression
      {
        get { return FontStyleExpressionInternal; }
        set { FontStyleExpressionInternal = value; }
      }

      [DefaultValueAttribute( ExpressionSchedule.EveryPage )]
      [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
      public ExpressionSchedule FontStyleExpressionSchedule
      {
        get { return FontStyleExpressionScheduleInternal; }
        set { FontStyleExpressionScheduleInternal = value; }
      }
      #endregion //PUBLIC CLR PROPERTIES
   }
}
