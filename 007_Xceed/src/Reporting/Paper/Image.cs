/*
 * Defines a report paper element that holds a GDI+ image together with the settings for sizing,
 * placing, aligning and wrapping it. Every constructor obtains a System.Drawing.Image, either from
 * a file, from an existing instance or from an embedded resource, and then funnels into
 * Initialize, which sets the defaults. Most enumerated and boolean settings are packed into the
 * inherited Flags integer through matching masks and shift counts. Images, sizes, offsets,
 * attributes and filenames live in fields. Nearly every setting has a companion expression and an
 * ExpressionSchedule. Apart from the two mutually exclusive aspect-ratio axis flags, setters store
 * values without validation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Xceed.Reporting.Paper
{
  /// <summary>
  /// The attribute names Render.ImageRenderer as this element's default renderer, and the class
  /// itself contains no drawing code.
  /// </summary>
  [DefaultRenderer( typeof( Render.ImageRenderer ) )]
  internal class Image : Element
  {
    #region Private Enums

    /// <summary>
    /// These masks cover the fields packed into Flags. Two-bit masks hold values 0 to 3, WrapMode
    /// spans three bits, and the single-bit masks are booleans. Each multi-bit mask must line up
    /// with the FlagBits shift of the same name, or getters will read neighbouring fields.
    /// </summary>
    [Flags]
    private enum FlagMasks
    {
      MinImageAreaWidth = 0x00000600,
      MaxImageAreaWidth = 0x00001800,
      DefaultImageAreaWidth = 0x00006000,
      MinImageAreaHeight = 0x00018000,
      MaxImageAreaHeight = 0x00060000,
      DefaultImageAreaHeight = 0x00180000,
      ImageWidthSizing = 0x00600000,
      ImageHeightSizing = 0x01800000,
      /// <summary>
      /// The field needs three bits rather than two because WrapMode.Clamp is 4, and 4 shifted left
      /// by 25 gives 0x08000000, which fits inside 0x0E000000.
      /// </summary>
      WrapMode = 0x0E000000,
      PreserveAspectRatio = 0x10000000,
      PreserveAspectRatioOnHorizontalAxis = 0x20000000,
      PreserveAspectRatioOnVerticalAxis = 0x40000000,
      /// <summary>
      /// Bit 31 is the sign bit, hence the unchecked cast. Setting it makes Flags negative, which
      /// the != 0 test in the getter still handles.
      /// </summary>
      IgnoreWidthPPI = unchecked
      ( (int)0x80000000 ),
      IgnoreHeightPPI = 0x00000001,
      /// <summary>
      /// This is the union of the width and height PPI masks (0x80000000 | 0x00000001), so the
      /// IgnorePPI setter flips both bits in one operation.
      /// </summary>
      IgnorePPI = unchecked
      ( (int)0x80000001 )
    }

    /// <summary>
    /// Shift counts used with FlagMasks: a getter ANDs with the mask and shifts right by this
    /// count, and a setter shifts left by it and ANDs with the mask. For example, MinImageAreaWidth
    /// uses mask 0x600 and shift 9, so the value 2 is stored as 0x400.
    /// </summary>
    private enum FlagBits
    {
      MinImageAreaWidth = 9,
      MaxImageAreaWidth = 11,
      DefaultImageAreaWidth = 13,
      MinImageAreaHeight = 15,
      MaxImageAreaHeight = 17,
      DefaultImageAreaHeight = 19,
      ImageWidthSizing = 21,
      ImageHeightSizing = 23,
      WrapMode = 25,
      PreserveAspectRatio = 28,
      PreserveAspectRatioOnHorizontalAxis = 29,
      PreserveAspectRatioOnVerticalAxis = 30,
      IgnoreWidthPPI = 31,
      IgnoreHeightPPI = 32
    }

    #endregion

    #region Protected Constants

    /// <summary>
    /// This is the bit index following the last FlagBits entry, and it is visible to derived types.
    /// </summary>
    protected const int FirstUnusedFlagBit = 33;

    #endregion

    #region Protected Fields

    /// <summary>
    /// The GDI+ image being placed, set by every constructor and replaceable through SystemImage.
    /// </summary>
    protected System.Drawing.Image ImageInternal;

    /// <summary>
    /// Each value from here down is paired with an optional expression, null by default, and with
    /// an ExpressionSchedule that Initialize sets to EveryPage.
    /// </summary>
    protected ImageExpression ImageExpressionInternal;
    protected ExpressionSchedule ImageExpressionScheduleInternal;

    protected ImageSizingExpression ImageWidthSizingExpressionInternal;
    protected ExpressionSchedule ImageWidthSizingExpressionScheduleInternal;
    protected ImageSizingExpression ImageHeightSizingExpressionInternal;
    protected ExpressionSchedule ImageHeightSizingExpressionScheduleInternal;
    protected ImageSizingExpression ImageSizingExpressionInternal;
    protected ExpressionSchedule ImageSizingExpressionScheduleInternal;

    /// <summary>
    /// Explicit image dimensions in double precision, which Initialize sets to NaN.
    /// </summary>
    protected double ImageWidthInternal;
    protected DoubleExpression ImageWidthExpressionInternal;
    protected ExpressionSchedule ImageWidthExpressionScheduleInternal;
    protected double ImageHeightInternal;
    protected DoubleExpression ImageHeightExpressionInternal;
    protected ExpressionSchedule ImageHeightExpressionScheduleInternal;
    protected SizeDExpression ImageSizeExpressionInternal;
    protected ExpressionSchedule ImageSizeExpressionScheduleInternal;

    /// <summary>
    /// A fresh ImageAttributes instance is created by Initialize and handed out as is by
    /// Attributes, so callers change this same object.
    /// </summary>
    protected ImageAttributes AttributesInternal;

    /// <summary>
    /// AutoOffset is a ContentAlignment while Offset is an explicit PointF, and they start at
    /// TopLeft and PointF.Empty.
    /// </summary>
    protected ContentAlignment AutoOffsetInternal;
    protected PointF OffsetInternal;

    protected ContentAlignment AlignmentInternal;
    protected ContentAlignmentExpression AlignmentExpressionInternal;
    protected ExpressionSchedule AlignmentExpressionScheduleInternal;

    protected BooleanExpression PreserveAspectRatioExpressionInternal;
    protected ExpressionSchedule PreserveAspectRatioExpressionScheduleInternal;
    protected BooleanExpression PreserveAspectRatioOnHorizontalAxisExpressionInternal;
    protected ExpressionSchedule PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal;
    protected BooleanExpression PreserveAspectRatioOnVerticalAxisExpressionInternal;
    protected ExpressionSchedule PreserveAspectRatioOnVerticalAxisExpressionScheduleInternal;

    /// <summary>
    /// Holds the path given to a filename constructor, or the empty string after the image and
    /// resource constructors.
    /// </summary>
    protected string FilenameInternal;
    protected StringExpression FilenameExpressionInternal;
    protected ExpressionSchedule FilenameExpressionScheduleInternal;

    #endregion
    #region Public Constructors

    /// <summary>
    /// Loads from disk through Image.FromFile, which throws if the file is missing or not a valid
    /// image, and GDI+ keeps that file open while the image lives. Both axes get ImageSizing.Fixed
    /// and the path is kept in Filename.
    /// </summary>
    public Image( string filename )
    {
      // If loading throws, Initialize never runs and no element is returned.
      System.Drawing.Image image = System.Drawing.Image.FromFile( filename );

      this.Initialize( image, ImageSizing.Fixed, ImageSizing.Fixed, filename );
    }

    /// <summary>
    /// Same as the filename constructor, but applies one sizing value to both width and height.
    /// </summary>
    public Image( string filename, ImageSizing sizing )
    {
      System.Drawing.Image image = System.Drawing.Image.FromFile( filename );

      this.Initialize( image, sizing, sizing, filename );
    }

    /// <summary>
    /// The passed instance itself is stored rather than a copy, so later changes or disposal by the
    /// caller affect this element. Because no filename is recorded, Filename ends up empty.
    /// </summary>
    public Image( System.Drawing.Image image )
    {
      this.Initialize( image, ImageSizing.Fixed, ImageSizing.Fixed, null );
    }

    public Image( System.Drawing.Image image, ImageSizing sizing )
    {
      this.Initialize( image, sizing, sizing, null );
    }

    /// <summary>
    /// The Bitmap(Type, string) constructor resolves the resource name within the type's assembly
    /// and throws if the resource is not found.
    /// </summary>
    public Image( Type type, string resource )
    {
      Bitmap bitmap = new Bitmap( type, resource );

      this.Initialize( bitmap, ImageSizing.Fixed, ImageSizing.Fixed, null );
    }

    /// <summary>
    /// Resource variant that applies one sizing value to both axes.
    /// </summary>
    public Image( Type type, string resource, ImageSizing sizing )
    {
      Bitmap bitmap = new Bitmap( type, resource );

      this.Initialize( bitmap, sizing, sizing, null );
    }

    #endregion

    #region Private Constructor Methods

    /// <summary>
    /// Common setup for all six constructors. The parameter names shadow the ImageWidthSizing and
    /// ImageHeightSizing properties, which is why the assignments below qualify them with this.
    /// </summary>
    private void Initialize
      (
      System.Drawing.Image image,
      ImageSizing ImageWidthSizing,
      ImageSizing ImageHeightSizing,
      string filename
      )
    {
      // A null filename becomes String.Empty so that Filename does not return null right after
      // construction. The Filename setter later accepts null without this check.
      if( filename == null )
        filename = String.Empty;

      this.FilenameInternal = filename;
      this.ImageInternal = image;
      // These assignments go through the property setters, which write the two-bit sizing fields
      // at bits 21 to 24 of Flags.
      this.ImageWidthSizing = ImageWidthSizing;
      this.ImageHeightSizing = ImageHeightSizing;

      this.AttributesInternal = new ImageAttributes();
      // WrapMode is also packed into Flags, and Clamp (4) needs the top bit of its three-bit mask.
      this.WrapMode = WrapMode.Clamp;

      this.AutoOffsetInternal = ContentAlignment.TopLeft;
      this.OffsetInternal = PointF.Empty;

      this.AlignmentInternal = ContentAlignment.TopLeft;

      // NaN rather than zero keeps an unassigned size distinct from an explicit 0. Since NaN never
      // equals itself, tests for it must use Double.IsNaN.
      this.ImageWidthInternal = Double.NaN;
      this.ImageHeightInternal = Double.NaN;

      // Default and maximum area sizing start as ImageSize on both axes. The minimum fields are
      // not touched here and keep whatever their Flags bits already hold.
      this.DefaultImageAreaWidth = ImageAreaSizing.ImageSize;
      this.DefaultImageAreaHeight = ImageAreaSizing.ImageSize;

      this.MaxImageAreaWidth = ImageAreaSizing.ImageSize;
      this.MaxImageAreaHeight = ImageAreaSizing.ImageSize;

      // Each expression schedule starts at EveryPage, matching the DefaultValue attributes on the
      // schedule properties.
      this.ImageExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.ImageWidthSizingExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.ImageHeightSizingExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.ImageSizingExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.ImageWidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.ImageHeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.ImageSizeExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.AlignmentExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.FilenameExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.PreserveAspectRatioExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      // Unlike its neighbours, this assignment goes through the public property, whose setter
      // stores into the same field.
      this.PreserveAspectRatioOnVerticalAxisExpressionSchedule = ExpressionSchedule.EveryPage;
    }

    /// <summary>
    /// Only the base cleanup runs, and this override releases neither ImageInternal nor
    /// AttributesInternal.
    /// </summary>
    protected override void Dispose( bool disposeManagedResources )
    {
      base.Dispose( disposeManagedResources );
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The setter swaps the reference without disposing the previous image or updating Filename.
    /// </summary>
    public System.Drawing.Image SystemImage
    {
      get
      {
        return this.ImageInternal;
      }
      set
      {
        this.ImageInternal = value;
      }
    }

    /// <summary>
    /// Optional expression paired with the image, null unless assigned.
    /// </summary>
    [DefaultValue( null )]
    public ImageExpression ImageExpression
    {
      get
      {
        return this.ImageExpressionInternal;
      }
      set
      {
        this.ImageExpressionInternal = value;
      }
    }

    /// <summary>
    /// EditorBrowsable Never hides this from IntelliSense, and every schedule property below
    /// follows the same pattern.
    /// </summary>
    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageExpressionSchedule
    {
      get
      {
        return this.ImageExpressionScheduleInternal;
      }
      set
      {
        this.ImageExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Public Image Area Sizing Properties

    /// <summary>
    /// The getter masks, then shifts right. The setter clears the field before ORing in the new
    /// bits, so old and new values never mix. Values above 3 are cut off by the mask: 5 shifted by
    /// 9 is 0xA00, masked to 0x200, and reads back as 1.
    /// </summary>
    public ImageAreaSizing MinImageAreaWidth
    {
      get
      {
        return (ImageAreaSizing)( ( this.Flags & (int)FlagMasks.MinImageAreaWidth )
          >> (int)FlagBits.MinImageAreaWidth );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.MinImageAreaWidth;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.MinImageAreaWidth ) &
          (int)FlagMasks.MinImageAreaWidth;
      }
    }

    /// <summary>
    /// Same packing scheme, using two bits starting at bit 11.
    /// </summary>
    public ImageAreaSizing MaxImageAreaWidth
    {
      get
      {
        return (ImageAreaSizing)( ( this.Flags & (int)FlagMasks.MaxImageAreaWidth )
          >> (int)FlagBits.MaxImageAreaWidth );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.MaxImageAreaWidth;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.MaxImageAreaWidth ) &
          (int)FlagMasks.MaxImageAreaWidth;
      }
    }

    /// <summary>
    /// Same scheme, bits 13 and 14.
    /// </summary>
    public ImageAreaSizing DefaultImageAreaWidth
    {
      get
      {
        return (ImageAreaSizing)( ( this.Flags & (int)FlagMasks.DefaultImageAreaWidth )
          >> (int)FlagBits.DefaultImageAreaWidth );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.DefaultImageAreaWidth;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.DefaultImageAreaWidth ) &
          (int)FlagMasks.DefaultImageAreaWidth;
      }
    }

    /// <summary>
    /// Same scheme, bits 15 and 16.
    /// </summary>
    public ImageAreaSizing MinImageAreaHeight
    {
      get
      {
        return (ImageAreaSizing)( ( this.Flags & (int)FlagMasks.MinImageAreaHeight )
          >> (int)FlagBits.MinImageAreaHeight );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.MinImageAreaHeight;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.MinImageAreaHeight ) &
          (int)FlagMasks.MinImageAreaHeight;
      }
    }

    /// <summary>
    /// Same scheme, bits 17 and 18.
    /// </summary>
    public ImageAreaSizing MaxImageAreaHeight
    {
      get
      {
        return (ImageAreaSizing)( ( this.Flags & (int)FlagMasks.MaxImageAreaHeight )
          >> (int)FlagBits.MaxImageAreaHeight );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.MaxImageAreaHeight;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.MaxImageAreaHeight ) &
          (int)FlagMasks.MaxImageAreaHeight;
      }
    }

    /// <summary>
    /// Same scheme, bits 19 and 20.
    /// </summary>
    public ImageAreaSizing DefaultImageAreaHeight
    {
      get
      {
        return (ImageAreaSizing)( ( this.Flags & (int)FlagMasks.DefaultImageAreaHeight )
          >> (int)FlagBits.DefaultImageAreaHeight );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.DefaultImageAreaHeight;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.DefaultImageAreaHeight ) &
          (int)FlagMasks.DefaultImageAreaHeight;
      }
    }

    /// <summary>
    /// Write-only convenience setter that assigns one value to both axes. It has no getter because
    /// the two axes can hold different values.
    /// </summary>
    public ImageAreaSizing MinImageArea
    {
      set
      {
        this.MinImageAreaWidth = value;
        this.MinImageAreaHeight = value;
      }
    }

    /// <summary>
    /// Write-only pair setter for the maximum, with the per-axis properties needed to read it back.
    /// </summary>
    public ImageAreaSizing MaxImageArea
    {
      set
      {
        this.MaxImageAreaWidth = value;
        this.MaxImageAreaHeight = value;
      }
    }

    /// <summary>
    /// Write-only pair setter for the default sizing on both axes.
    /// </summary>
    public ImageAreaSizing DefaultImageArea
    {
      set
      {
        this.DefaultImageAreaWidth = value;
        this.DefaultImageAreaHeight = value;
      }
    }

    #endregion

    #region Public Image Sizing Properties

    /// <summary>
    /// Stored in bits 21 and 22, holding values 0 to 3.
    /// </summary>
    public ImageSizing ImageWidthSizing
    {
      get
      {
        return (ImageSizing)( ( this.Flags & (int)FlagMasks.ImageWidthSizing )
          >> (int)FlagBits.ImageWidthSizing );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.ImageWidthSizing;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.ImageWidthSizing ) &
          (int)FlagMasks.ImageWidthSizing;
      }
    }

    /// <summary>
    /// Stored separately from the Flags bits, so setting it leaves ImageWidthSizing unchanged.
    /// </summary>
    [DefaultValue( null )]
    public ImageSizingExpression ImageWidthSizingExpression
    {
      get
      {
        return this.ImageWidthSizingExpressionInternal;
      }
      set
      {
        this.ImageWidthSizingExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageWidthSizingExpressionSchedule
    {
      get
      {
        return this.ImageWidthSizingExpressionScheduleInternal;
      }
      set
      {
        this.ImageWidthSizingExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Stored in bits 23 and 24, holding values 0 to 3.
    /// </summary>
    public ImageSizing ImageHeightSizing
    {
      get
      {
        return (ImageSizing)( ( this.Flags & (int)FlagMasks.ImageHeightSizing )
          >> (int)FlagBits.ImageHeightSizing );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.ImageHeightSizing;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.ImageHeightSizing ) &
          (int)FlagMasks.ImageHeightSizing;
      }
    }

    [DefaultValue( null )]
    public ImageSizingExpression ImageHeightSizingExpression
    {
      get
      {
        return this.ImageHeightSizingExpressionInternal;
      }
      set
      {
        this.ImageHeightSizingExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageHeightSizingExpressionSchedule
    {
      get
      {
        return this.ImageHeightSizingExpressionScheduleInternal;
      }
      set
      {
        this.ImageHeightSizingExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Write-only setter that sets both axis sizing modes, so reading needs ImageWidthSizing or
    /// ImageHeightSizing.
    /// </summary>
    public ImageSizing ImageSizing
    {
      set
      {
        this.ImageWidthSizing = value;
        this.ImageHeightSizing = value;
      }
    }

    /// <summary>
    /// Has its own field, so assigning it leaves ImageWidthSizingExpression and
    /// ImageHeightSizingExpression unchanged.
    /// </summary>
    [DefaultValue( null )]
    public ImageSizingExpression ImageSizingExpression
    {
      get
      {
        return this.ImageSizingExpressionInternal;
      }
      set
      {
        this.ImageSizingExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageSizingExpressionSchedule
    {
      get
      {
        return this.ImageSizingExpressionScheduleInternal;
      }
      set
      {
        this.ImageSizingExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Public Width Properties

    /// <summary>
    /// Plain double field with no range check, NaN until assigned.
    /// </summary>
    public double ImageWidth
    {
      get
      {
        return this.ImageWidthInternal;
      }
      set
      {
        this.ImageWidthInternal = value;
      }
    }

    [DefaultValue( null )]
    public DoubleExpression ImageWidthExpression
    {
      get
      {
        return this.ImageWidthExpressionInternal;
      }
      set
      {
        this.ImageWidthExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageWidthExpressionSchedule
    {
      get
      {
        return this.ImageWidthExpressionScheduleInternal;
      }
      set
      {
        this.ImageWidthExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Public Height Properties

    /// <summary>
    /// Plain double field with no range check, NaN until assigned.
    /// </summary>
    public double ImageHeight
    {
      get
      {
        return this.ImageHeightInternal;
      }
      set
      {
        this.ImageHeightInternal = value;
      }
    }

    [DefaultValue( null )]
    public DoubleExpression ImageHeightExpression
    {
      get
      {
        return this.ImageHeightExpressionInternal;
      }
      set
      {
        this.ImageHeightExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageHeightExpressionSchedule
    {
      get
      {
        return this.ImageHeightExpressionScheduleInternal;
      }
      set
      {
        this.ImageHeightExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Write-only setter that copies a SizeD's Width and Height straight into the two fields,
    /// bypassing the ImageWidth and ImageHeight setters.
    /// </summary>
    public SizeD ImageSize
    {
      set
      {
        this.ImageWidthInternal = value.Width;
        this.ImageHeightInternal = value.Height;
      }
    }

    /// <summary>
    /// Kept apart from the per-axis width and height expressions, and assigning it changes neither
    /// of them.
    /// </summary>
    [DefaultValue( null )]
    public SizeDExpression ImageSizeExpression
    {
      get
      {
        return this.ImageSizeExpressionInternal;
      }
      set
      {
        this.ImageSizeExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule ImageSizeExpressionSchedule
    {
      get
      {
        return this.ImageSizeExpressionScheduleInternal;
      }
      set
      {
        this.ImageSizeExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Public Wrap Mode Property

    /// <summary>
    /// Returns the live ImageAttributes object, and the setter accepts any instance, including
    /// null.
    /// </summary>
    public ImageAttributes Attributes
    {
      get
      {
        return this.AttributesInternal;
      }
      set
      {
        this.AttributesInternal = value;
      }
    }

    /// <summary>
    /// Three-bit field at bits 25 to 27. Any value above 7 would lose its upper bits through the
    /// mask.
    /// </summary>
    [DefaultValue( WrapMode.Clamp )]
    public WrapMode WrapMode
    {
      get
      {
        return (WrapMode)( ( this.Flags & (int)FlagMasks.WrapMode )
          >> (int)FlagBits.WrapMode );
      }
      set
      {
        this.Flags &= ~(int)FlagMasks.WrapMode;
        this.Flags |= ( ( (int)value ) << (int)FlagBits.WrapMode ) &
          (int)FlagMasks.WrapMode;
      }
    }

    #endregion

    #region Public Offset Properties

    /// <summary>
    /// Stored as given, and nothing here converts it into Offset.
    /// </summary>
    [DefaultValue( ContentAlignment.TopLeft )]
    public ContentAlignment AutoOffset
    {
      get
      {
        return this.AutoOffsetInternal;
      }
      set
      {
        this.AutoOffsetInternal = value;
      }
    }

    /// <summary>
    /// Explicit offset in single precision, starting at PointF.Empty, which is (0, 0).
    /// </summary>
    public PointF Offset
    {
      get
      {
        return this.OffsetInternal;
      }
      set
      {
        this.OffsetInternal = value;
      }
    }

    /// <summary>
    /// Starts at TopLeft from Initialize, matching its DefaultValue.
    /// </summary>
    [DefaultValue( ContentAlignment.TopLeft )]
    public ContentAlignment Alignment
    {
      get
      {
        return this.AlignmentInternal;
      }
      set
      {
        this.AlignmentInternal = value;
      }
    }

    [DefaultValue( null )]
    public ContentAlignmentExpression AlignmentExpression
    {
      get
      {
        return this.AlignmentExpressionInternal;
      }
      set
      {
        this.AlignmentExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule AlignmentExpressionSchedule
    {
      get
      {
        return this.AlignmentExpressionScheduleInternal;
      }
      set
      {
        this.AlignmentExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Public Preserve Aspect Ratio Properties

    /// <summary>
    /// Uses single bit 28, independent of the two per-axis bits, so setting it clears neither of
    /// them.
    /// </summary>
    [DefaultValue( false )]
    public bool PreserveAspectRatio
    {
      get
      {
        return ( ( this.Flags & (int)FlagMasks.PreserveAspectRatio )
          != 0 );
      }
      set
      {
        if( value )
          this.Flags |= (int)FlagMasks.PreserveAspectRatio;
        else
          this.Flags &= ~(int)FlagMasks.PreserveAspectRatio;
      }
    }

    [DefaultValue( null )]
    public BooleanExpression PreserveAspectRatioExpression
    {
      get
      {
        return this.PreserveAspectRatioExpressionInternal;
      }
      set
      {
        this.PreserveAspectRatioExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule PreserveAspectRatioExpressionSchedule
    {
      get
      {
        return this.PreserveAspectRatioExpressionScheduleInternal;
      }
      set
      {
        this.PreserveAspectRatioExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Setting this to true also clears the vertical-axis bit through that property's setter, so
    /// the setters leave at most one axis flag on. The nested call passes false, so it never calls
    /// back here. Setting this to false clears only its own bit.
    /// </summary>
    [DefaultValue( false )]
    public bool PreserveAspectRatioOnHorizontalAxis
    {
      get
      {
        return ( ( this.Flags & (int)FlagMasks.PreserveAspectRatioOnHorizontalAxis )
          != 0 );
      }
      set
      {
        if( value )
        {
          this.Flags |= (int)FlagMasks.PreserveAspectRatioOnHorizontalAxis;
          this.PreserveAspectRatioOnVerticalAxis = false;
        }
        else
        {
          this.Flags &= ~(int)FlagMasks.PreserveAspectRatioOnHorizontalAxis;
        }
      }
    }

    [DefaultValue( null )]
    public BooleanExpression PreserveAspectRatioOnHorizontalAxisExpression
    {
      get
      {
        return this.PreserveAspectRatioOnHorizontalAxisExpressionInternal;
      }
      set
      {
        this.PreserveAspectRatioOnHorizontalAxisExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule PreserveAspectRatioOnHorizontalAxisExpressionSchedule
    {
      get
      {
        return this.PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal;
      }
      set
      {
        this.PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Mirror of the horizontal flag at bit 30: setting it to true clears the horizontal bit
    /// through that property's setter.
    /// </summary>
    [DefaultValue( false )]
    public bool PreserveAspectRatioOnVerticalAxis
    {
      get
      {
        return ( ( this.Flags & (int)FlagMasks.PreserveAspectRatioOnVerticalAxis )
          != 0 );
      }
      set
      {
        if( value )
        {
          this.Flags |= (int)FlagMasks.PreserveAspectRatioOnVerticalAxis;
          this.PreserveAspectRatioOnHorizontalAxis = false;
        }
        else
        {
          this.Flags &= ~(int)FlagMasks.PreserveAspectRatioOnVerticalAxis;
        }
      }
    }

    [DefaultValue( null )]
    public BooleanExpression PreserveAspectRatioOnVerticalAxisExpression
    {
      get
      {
        return this.PreserveAspectRatioOnVerticalAxisExpressionInternal;
      }
      set
      {
        this.PreserveAspectRatioOnVerticalAxisExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule PreserveAspectRatioOnVerticalAxisExpressionSchedule
    {
      get
      {
        return this.PreserveAspectRatioOnVerticalAxisExpressionScheduleInternal;
      }
      set
      {
        this.PreserveAspectRatioOnVerticalAxisExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Public PPI Properties

    /// <summary>
    /// Uses bit 31, the sign bit of Flags. The getter compares with zero instead of shifting, so
    /// the negative value reads correctly.
    /// </summary>
    [DefaultValue( false )]
    public bool IgnoreWidthPPI
    {
      get
      {
        return ( ( this.Flags & (int)FlagMasks.IgnoreWidthPPI )
          != 0 );
      }
      set
      {
        if( value )
          this.Flags |= (int)FlagMasks.IgnoreWidthPPI;
        else
          this.Flags &= ~(int)FlagMasks.IgnoreWidthPPI;
      }
    }

    /// <summary>
    /// Reads and writes bit 0 of Flags through the mask alone, with no shift involved.
    /// </summary>
    [DefaultValue( false )]
    public bool IgnoreHeightPPI
    {
      get
      {
        return ( ( this.Flags & (int)FlagMasks.IgnoreHeightPPI )
          != 0 );
      }
      set
      {
        if( value )
          this.Flags |= (int)FlagMasks.IgnoreHeightPPI;
        else
          this.Flags &= ~(int)FlagMasks.IgnoreHeightPPI;
      }
    }

    /// <summary>
    /// Write-only setter that sets or clears bits 31 and 0 together through the combined mask. Read
    /// IgnoreWidthPPI and IgnoreHeightPPI to check the state.
    /// </summary>
    public bool IgnorePPI
    {
      set
      {
        if( value )
          this.Flags |= (int)FlagMasks.IgnorePPI;
        else
          this.Flags &= ~(int)FlagMasks.IgnorePPI;
      }
    }

    #endregion

    #region Public File Name Properties

    /// <summary>
    /// Unlike Initialize, this setter stores null as given, and changing it does not reload
    /// SystemImage.
    /// </summary>
    public string Filename
    {
      get
      {
        return this.FilenameInternal;
      }
      set
      {
        this.FilenameInternal = value;
      }
    }

    /// <summary>
    /// Expression counterpart of Filename, with its own schedule starting at EveryPage.
    /// </summary>
    [DefaultValue( null )]
    public StringExpression FilenameExpression
    {
      get
      {
        return this.FilenameExpressionInternal;
      }
      set
      {
        this.FilenameExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule FilenameExpressionSchedule
    {
      get
      {
        return this.FilenameExpressionScheduleInternal;
      }
      set
      {
        this.FilenameExpressionScheduleInternal = value;
      }
    }

    #endregion
  }
}
