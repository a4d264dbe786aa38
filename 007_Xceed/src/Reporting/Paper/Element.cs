/*
 * Defines the abstract base for paper report elements. Each element holds its position, size
 * limits, weight, layouter, borders, step rules and visibility as plain values, and each setting
 * is paired with an optional expression and an ExpressionSchedule that the class only stores and
 * never evaluates. Boolean settings and the relative-bounds flags are packed into one integer,
 * Flags. Rarely set values such as Name and RendererType live in a small keyed table instead of
 * fields. All five constructors funnel into Initialize, which fills in the defaults. Rendering
 * code hooks in through four Trigger methods: each wraps its inputs in event arguments, raises the
 * matching event through a virtual On method, and returns what the handlers left in the arguments.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Xceed.Utils.Collections;

using Xceed.Reporting.Paper.Render;

using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Abstract element base, exposed to designers through IComponent. The attribute names
	/// ElementRenderer as the class-level default renderer type, while the RendererType property
	/// further down can store a type for a single instance.
	/// </summary>
	[DefaultRenderer( typeof( ElementRenderer ) )]
	internal abstract class Element : IComponent, IDisposable
	{
		/// <summary>
		/// FlagBits claims bits 0 through 8 of Flags: four bits for relative bounds, then one bit
		/// each for the two default-size switches, visibility and the two physical-size
		/// preferences. A derived class that packs its own booleans into Flags should start at bit
		/// 9 so it does not overwrite these.
		/// </summary>
		protected const int FirstUnusedFlagBit = 9;

		/// <summary>
		/// Masks built from the FlagBits positions. RelativeBounds spans four bits: (1 &lt;&lt; (0
		/// + 4)) - 1 = 15, covering bits 0 to 3. The rest are single bits, for example
		/// UseDefaultWidth = 1 &lt;&lt; 4 = 16, Visible = 1 &lt;&lt; 6 = 64 and FavorPhysicalHeight
		/// = 1 &lt;&lt; 8 = 256.
		/// </summary>
		[Flags]
		private enum FlagMasks
		{
			RelativeBounds          = ( 1 << ( (int)FlagBits.RelativeBounds + 4 ) ) - 1,
			UseDefaultWidth         = ( 1 << ( (int)FlagBits.UseDefaultWidth ) ),
			UseDefaultHeight        = ( 1 << ( (int)FlagBits.UseDefaultHeight ) ),
			Visible                 = ( 1 << ( (int)FlagBits.Visible ) ),
			FavorPhysicalWidth      = ( 1 << ( (int)FlagBits.FavorPhysicalWidth ) ),
			FavorPhysicalHeight     = ( 1 << ( (int)FlagBits.FavorPhysicalHeight ) ),
		}

		/// <summary>
		/// Bit positions inside Flags. The RelativeBounds mask takes every bit below its position
		/// plus four, so it covers exactly four bits only while that position stays 0. Moving any
		/// entry means updating FirstUnusedFlagBit to match.
		/// </summary>
		private enum FlagBits
		{
			RelativeBounds          = 0,
			UseDefaultWidth         = 4,
			UseDefaultHeight        = 5,
			Visible                 = 6,
			FavorPhysicalWidth      = 7,
			FavorPhysicalHeight     = 8,
		}

		/// <summary>
		/// Packed storage for the boolean and relative-bounds settings, changed only through the
		/// masks above. It starts at zero, so every flag is off until Initialize turns Visible on.
		/// </summary>
		protected int               Flags;
		/// <summary>
		/// From here down, settings mostly come in groups: a plain value (or the slot it lives in),
		/// an optional expression that can supply the value instead, and an ExpressionSchedule
		/// saying when that expression applies. X, Y and Location have no value field of their own
		/// and share FixedBoundsInternal.
		/// </summary>
		protected DoubleExpression          XExpressionInternal;
		protected ExpressionSchedule        XExpressionScheduleInternal;
		protected DoubleExpression          YExpressionInternal;
		protected ExpressionSchedule        YExpressionScheduleInternal;
		protected PointDExpression          LocationExpressionInternal;
		protected ExpressionSchedule        LocationExpressionScheduleInternal;
		protected RectangleDExpression      FixedBoundsExpressionInternal;
		protected ExpressionSchedule        FixedBoundsExpressionScheduleInternal;
		protected RectangleFlagsExpression  RelativeBoundsExpressionInternal;
		protected ExpressionSchedule        RelativeBoundsExpressionScheduleInternal;
		protected DoubleExpression          MinWidthExpressionInternal;
		protected ExpressionSchedule        MinWidthExpressionScheduleInternal;
		protected DoubleExpression          MinHeightExpressionInternal;
		protected ExpressionSchedule        MinHeightExpressionScheduleInternal;
		protected DoubleExpression          MaxWidthExpressionInternal;
		protected ExpressionSchedule        MaxWidthExpressionScheduleInternal;
		protected DoubleExpression          MaxHeightExpressionInternal;
		protected ExpressionSchedule        MaxHeightExpressionScheduleInternal;
		protected DoubleExpression          DefaultWidthExpressionInternal;
		protected ExpressionSchedule        DefaultWidthExpressionScheduleInternal;
		protected DoubleExpression          DefaultHeightExpressionInternal;
		protected ExpressionSchedule        DefaultHeightExpressionScheduleInternal;
		protected DoubleExpression          WidthExpressionInternal;
		protected ExpressionSchedule        WidthExpressionScheduleInternal;
		protected DoubleExpression          HeightExpressionInternal;
		protected ExpressionSchedule        HeightExpressionScheduleInternal;
		protected SizeDExpression           SizeExpressionInternal;
		protected ExpressionSchedule        SizeExpressionScheduleInternal;
		/// <summary>
		/// Single store behind MinWidth, MinHeight, MaxWidth, MaxHeight, DefaultWidth,
		/// DefaultHeight, Width, Height and Size. It starts as Limits.InvalidMinMax.
		/// </summary>
		protected SizeLimits                SizeLimitOverridesInternal;
		protected SizeLimitsExpression      SizeLimitOverridesExpressionInternal;
		protected ExpressionSchedule        SizeLimitOverridesExpressionScheduleInternal;
		/// <summary>
		/// Initialize sets this to 100, which matches the declared default of Weight.
		/// </summary>
		protected double                    WeightInternal;
		protected DoubleExpression          WeightExpressionInternal;
		protected ExpressionSchedule        WeightExpressionScheduleInternal;
		protected BooleanExpression         UseDefaultWidthExpressionInternal;
		protected ExpressionSchedule        UseDefaultWidthExpressionScheduleInternal;
		protected BooleanExpression         UseDefaultHeightExpressionInternal;
		protected ExpressionSchedule        UseDefaultHeightExpressionScheduleInternal;
		protected BooleanExpression         UseDefaultSizeExpressionInternal;
		protected ExpressionSchedule        UseDefaultSizeExpressionScheduleInternal;
		protected StepRuleCollection        HorizontalStepRulesInternal;
		protected StepRuleCollectionExpression HorizontalStepRulesExpressionInternal;
		protected ExpressionSchedule           HorizontalStepRulesExpressionScheduleInternal;
		protected StepRuleCollection           VerticalStepRulesInternal;
		protected StepRuleCollectionExpression VerticalStepRulesExpressionInternal;
		protected ExpressionSchedule           VerticalStepRulesExpressionScheduleInternal;
		/// <summary>
		/// Kept separate from the two per-axis step-rule expressions. Unlike the write-only
		/// StepRules property, this expression and its schedule can be read back.
		/// </summary>
		protected StepRuleCollectionExpression StepRulesExpressionInternal;
		protected ExpressionSchedule           StepRulesExpressionScheduleInternal;
		protected Layouter                  LayouterInternal;
		protected LayouterExpression        LayouterExpressionInternal;
		protected ExpressionSchedule        LayouterExpressionScheduleInternal;
		protected Element                   RepeatWithInternal;
		protected ElementExpression         RepeatWithExpressionInternal;
		protected ExpressionSchedule        RepeatWithExpressionScheduleInternal;
		protected BorderCollection          BordersInternal;
		protected BorderCollectionExpression BordersExpressionInternal;
		protected ExpressionSchedule        BordersExpressionScheduleInternal;
		protected BooleanExpression         VisibleExpressionInternal;
		protected ExpressionSchedule        VisibleExpressionScheduleInternal;
		/// <summary>
		/// Free slot for caller data; nothing in this class reads it.
		/// </summary>
		[DefaultValue(  null )]
		public Object                       Tag;

		/// <summary>
		/// Backing delegates for the four renderer events. They stay null until a handler is added,
		/// and each On method checks for null before invoking.
		/// </summary>
		private ElementRendererEventHandler m_creatingElementRenderer;
		private ElementRendererEventHandler m_elementRendererCreated;
		private BorderRenderersEventHandler m_creatingBorderRenderers;
		private BorderRenderersEventHandler m_borderRenderersCreated;

		/// <summary>
		/// Holds the fixed position and extent. X, Y and Location read and write its members
		/// directly, so setting X alone leaves the other members as Limits.InvalidBounds supplied
		/// them.
		/// </summary>
		protected RectangleD                FixedBoundsInternal                 = Limits.InvalidBounds;

		/// <summary>
		/// Backing for FixedMinMax, null by default. It is separate from
		/// SizeLimitOverridesInternal, so changing one does not affect the other.
		/// </summary>
		private MinMax                      m_fixedMinMax                       = null;
		/// <summary>
		/// Holds whatever IComponent.Site was given; this class never reads it otherwise.
		/// </summary>
		private ISite                       m_site                              = null;

		/// <summary>
		/// Sparse storage for rarely set values, keyed by the static objects below. Initialize
		/// creates it first because its Name assignment writes into this table.
		/// </summary>
		protected IDictionary               PropertyTable;

 		/// <summary>
 		/// Each key is its own plain object instance, shared by all elements and used only by the
 		/// accessor of its one property.
 		/// </summary>
 		private static readonly object RendererTypePropertyKey                 = new object();
		private static readonly object NamePropertyKey                         = new object();

		/// <summary>
		/// Uses the area layouter and an empty border collection; see Initialize for how null
		/// arguments are replaced.
		/// </summary>
		public Element( )
		{
			this.Initialize( null, null );
		}

		public Element( Layouter layouter )
		{
			this.Initialize( layouter, null );
		}

		public Element( BorderCollection borders )
		{
			this.Initialize( null, borders );
		}

		public Element( Layouter layouter, BorderCollection borders )
		{
			this.Initialize( layouter, borders );
		}

		/// <summary>
		/// The given Border values are wrapped in a new BorderCollection before Initialize sees
		/// them.
		/// </summary>
		public Element( params Border[] borders )
		{
			this.Initialize( null, new BorderCollection( borders ) );
		}

		/// <summary>
		/// Shared by every constructor. A null layouter becomes Layouters.AreaLayouter and null
		/// borders become a new empty collection, so Layouter and Borders start out non-null; later
		/// assignments through their setters are not checked. Name is set to String.Empty, which
		/// puts the key into PropertyTable, so a fresh element reports an empty name rather than
		/// null.
		/// </summary>
		private void Initialize( Layouter layouter, BorderCollection borders )
		{
			this.PropertyTable = new LightHashtable( );

			if( layouter == null )
				layouter = Layouters.AreaLayouter;

			if (borders == null)
			{
				borders = new BorderCollection();
			}

			this.BordersInternal = borders;
			this.LayouterInternal = layouter;
			this.Name = String.Empty;
			this.Tag = null;
			// Going through the property sets bit 6 (value 64) in Flags; every other flag bit
			// stays cleared.
			this.Visible = true;
			this.WeightInternal = 100.0;
			// InvalidMinMax is the starting point for all size overrides, so each individual size
			// property reads its member until that member is set.
			this.SizeLimitOverridesInternal = Limits.InvalidMinMax;
			this.RepeatWithInternal = null;
			// Each axis starts with its own empty collection; the StepRules setter can later put
			// one value in both.
			this.HorizontalStepRulesInternal = new StepRuleCollection( );
			this.VerticalStepRulesInternal = new StepRuleCollection( );
			// Every expression is scheduled for every page, except RepeatWith, which is applied on
			// setup, and Borders, which is applied on creation.
			this.XExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.YExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.LocationExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.FixedBoundsExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.RelativeBoundsExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.MinWidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.MinHeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.MaxWidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.MaxHeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.DefaultWidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.DefaultHeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.WidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.HeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.SizeExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.SizeLimitOverridesExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.WeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.LayouterExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.UseDefaultWidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.UseDefaultHeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.UseDefaultSizeExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.HorizontalStepRulesExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.VerticalStepRulesExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.StepRulesExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.RepeatWithExpressionScheduleInternal = ExpressionSchedule.OnSetup;
			this.BordersExpressionScheduleInternal = ExpressionSchedule.OnCreation;
			this.VisibleExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		/// <summary>
		/// Runs only if Dispose() was not called. It passes false so that overrides skip cleanup of
		/// managed objects on the finalizer thread.
		/// </summary>
		~Element()
		{
			this.Dispose( false );
		}

		/// <summary>
		/// Runs the overridable cleanup with true, then suppresses finalization so the finalizer
		/// does not run the cleanup a second time.
		/// </summary>
		public void Dispose()
		{
			this.Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Hook for derived classes; the base holds nothing to release. The flag is true when
		/// called from Dispose() and false when called from the finalizer.
		/// </summary>
		protected virtual void Dispose( bool disposeManagedResources )
		{
		}

		/// <summary>
		/// Stored and returned as given, with no link to SizeLimitOverrides or the individual size
		/// properties.
		/// </summary>
		[ DefaultValue( null ) ]
		public MinMax FixedMinMax
		{
			get
			{
				return this.m_fixedMinMax;
			}
			set
			{
				this.m_fixedMinMax = value;
			}
		}

		/// <summary>
		/// Handlers passed to add or remove are discarded, so subscribing to Disposed through
		/// IComponent has no effect.
		/// </summary>
		event EventHandler IComponent.Disposed
		{
			add{}
			remove{}
		}

		/// <summary>
		/// Explicit interface member, so the site is reachable only through an IComponent
		/// reference. The value is stored as given, with no validation.
		/// </summary>
		ISite IComponent.Site
		{
			get
			{
				return this.m_site;
			}
			set
			{
				this.m_site = value;
			}
		}

		/// <summary>
		/// Reads and writes the X member of FixedBoundsInternal. Location and FixedBounds share
		/// that storage, so assigning either of them changes what X returns.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double X
		{
			get
			{
				return this.FixedBoundsInternal.X;
			}
			set
			{
				this.FixedBoundsInternal.X = value;
			}
		}
		/// <summary>
		/// Stored on its own; assigning it does not change X or FixedBoundsInternal.
		/// </summary>
		[ DefaultValue( null ) ]
		public DoubleExpression XExpression
		{
			get
			{
				return this.XExpressionInternal;
			}
			set
			{
				this.XExpressionInternal           = value;
			}
		}
		/// <summary>
		/// Marked advanced so editors hide it from normal browsing; Initialize starts it at
		/// EveryPage, as the attribute declares.
		/// </summary>
		[DefaultValue(ExpressionSchedule.EveryPage)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ExpressionSchedule XExpressionSchedule
		{
			get
			{
				return this.XExpressionScheduleInternal;
			}
			set
			{
				this.XExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Same storage as X, on the Y member of FixedBoundsInternal.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double Y
		{
			get
			{
				return this.FixedBoundsInternal.Y;
			}
			set
			{
				this.FixedBoundsInternal.Y = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression YExpression
		{
			get
			{
				return this.YExpressionInternal;
			}
			set
			{
				this.YExpressionInternal           = value;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule YExpressionSchedule
		{
			get
			{
				return this.YExpressionScheduleInternal;
			}
			set
			{
				this.YExpressionScheduleInternal   = value;
			}
		}


		/// <summary>
		/// Gets and sets the position as one PointD inside FixedBoundsInternal, overlapping X and
		/// Y. The designer default names Limits.InvalidPosition.
		/// </summary>
		[ DefaultValue( typeof( PointD ), "Xceed.Reporting.Paper.Limits.InvalidPosition" ) ]
		public PointD Location
		{
			get
			{
				return this.FixedBoundsInternal.Location;
			}
			set
			{
				this.FixedBoundsInternal.Location = value;
			}
		}
		[ DefaultValue( null ) ]
		public PointDExpression LocationExpression
		{
			get
			{
				return this.LocationExpressionInternal;
			}
			set
			{
				this.LocationExpressionInternal           = value;
			}
		}
		[DefaultValue(ExpressionSchedule.EveryPage)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ExpressionSchedule LocationExpressionSchedule
		{
			get
			{
				return this.LocationExpressionScheduleInternal;
			}
			set
			{
				this.LocationExpressionScheduleInternal   = value;
			}
		}

		/// <summary>
		/// Replaces the whole rectangle, so later reads of X, Y and Location reflect the new value.
		/// </summary>
		[ DefaultValue( typeof( RectangleD ), "Xceed.Reporting.Paper.Limits.InvalidBounds" ) ]
		public RectangleD FixedBounds
		{
			get
			{
				return this.FixedBoundsInternal;
			}
			set
			{
				this.FixedBoundsInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public RectangleDExpression FixedBoundsExpression
		{
			get
			{
				return this.FixedBoundsExpressionInternal;
			}
			set
			{
				this.FixedBoundsExpressionInternal           = value;
			}
		}
		[DefaultValue(ExpressionSchedule.EveryPage)]
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public ExpressionSchedule FixedBoundsExpressionSchedule
		{
			get
			{
				return this.FixedBoundsExpressionScheduleInternal;
			}
			set
			{
				this.FixedBoundsExpressionScheduleInternal   = value;
			}
		}

		/// <summary>
		/// Occupies bits 0 to 3 of Flags, which are the only bits of a RectangleFlags value this
		/// property keeps.
		/// </summary>
		public RectangleFlags RelativeBounds
		{
			get
			{
				// Casting the whole Flags word and masking with 15 strips every bit above 3, so
				// the other flags never leak into the result.
				return ( (RectangleFlags)this.Flags ) & (RectangleFlags)FlagMasks.RelativeBounds;
			}
			set
			{
				// Clears the four low bits first, then ORs in only the masked part of the value.
				// Example: Flags = 64 (Visible) and value = 21 give 64, then 64 | (21 & 15) = 69.
				// Bit 4 of the value (16) is dropped, so UseDefaultWidth is left untouched.
				this.Flags &= ~( (int)FlagMasks.RelativeBounds );
				this.Flags |= ( (int)value ) & (int)FlagMasks.RelativeBounds;

			}
		}
		[ DefaultValue( null ) ]
		public RectangleFlagsExpression RelativeBoundsExpression
		{
			get
			{
				return this.RelativeBoundsExpressionInternal;
			}
			set
			{
				this.RelativeBoundsExpressionInternal          = value;
			}
		}
		[DefaultValue(ExpressionSchedule.EveryPage)]
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public ExpressionSchedule RelativeBoundsExpressionSchedule
		{
			get
			{
				return this.RelativeBoundsExpressionScheduleInternal;
			}
			set
			{
				this.RelativeBoundsExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Reads and writes MinSize.Width inside SizeLimitOverridesInternal. Assigning a new
		/// SizeLimitOverrides object replaces any value set here.
		/// </summary>
		[DefaultValue( Double.NaN )]
		public double MinWidth
		{
			get
			{
				return this.SizeLimitOverridesInternal.MinSize.Width;
			}
			set
			{
				this.SizeLimitOverridesInternal.MinSize.Width = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression MinWidthExpression
		{
			get
			{
				return this.MinWidthExpressionInternal;
			}
			set
			{
				this.MinWidthExpressionInternal           = value;
			}
		}
		[DefaultValue(ExpressionSchedule.EveryPage)]
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public ExpressionSchedule MinWidthExpressionSchedule
		{
			get
			{
				return this.MinWidthExpressionScheduleInternal;
			}
			set
			{
				this.MinWidthExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Same pattern as MinWidth, on MinSize.Height.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double MinHeight
		{
			get
			{
				return this.SizeLimitOverridesInternal.MinSize.Height;
			}
			set
			{
				this.SizeLimitOverridesInternal.MinSize.Height = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression MinHeightExpression
		{
			get
			{
				return this.MinHeightExpressionInternal;
			}
			set
			{
				this.MinHeightExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule MinHeightExpressionSchedule
		{
			get
			{
				return this.MinHeightExpressionScheduleInternal;
			}
			set
			{
				this.MinHeightExpressionScheduleInternal   = value;
			}
		}

		/// <summary>
		/// Same pattern, on MaxSize.Width of the size-limit overrides.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double MaxWidth
		{
			get
			{
				return this.SizeLimitOverridesInternal.MaxSize.Width;
			}
			set
			{
				this.SizeLimitOverridesInternal.MaxSize.Width = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression MaxWidthExpression
		{
			get
			{
				return this.MaxWidthExpressionInternal;
			}
			set
			{
				this.MaxWidthExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule MaxWidthExpressionSchedule
		{
			get
			{
				return this.MaxWidthExpressionScheduleInternal;
			}
			set
			{
				this.MaxWidthExpressionScheduleInternal   = value;
			}
		}
		
		/// <summary>
		/// Same pattern, on MaxSize.Height of the size-limit overrides.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double MaxHeight
		{
			get
			{
				return this.SizeLimitOverridesInternal.MaxSize.Height;
			}
			set
			{
				this.SizeLimitOverridesInternal.MaxSize.Height = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression MaxHeightExpression
		{
			get
			{
				return this.MaxHeightExpressionInternal;
			}
			set
			{
				this.MaxHeightExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule MaxHeightExpressionSchedule
		{
			get
			{
				return this.MaxHeightExpressionScheduleInternal;
			}
			set
			{
				this.MaxHeightExpressionScheduleInternal   = value;
			}
		}

		/// <summary>
		/// Same pattern, on DefaultSize.Width; UseDefaultWidth is a separate flag and is not
		/// changed by this setter.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double DefaultWidth
		{
			get
			{
				return this.SizeLimitOverridesInternal.DefaultSize.Width;
			}
			set
			{
				this.SizeLimitOverridesInternal.DefaultSize.Width = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression DefaultWidthExpression
		{
			get
			{
				return this.DefaultWidthExpressionInternal;
			}
			set
			{
				this.DefaultWidthExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule DefaultWidthExpressionSchedule
		{
			get
			{
				return this.DefaultWidthExpressionScheduleInternal;
			}
			set
			{
				this.DefaultWidthExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Same pattern, on DefaultSize.Height; UseDefaultHeight is not changed here.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double DefaultHeight
		{
			get
			{
				return this.SizeLimitOverridesInternal.DefaultSize.Height;
			}
			set
			{
				this.SizeLimitOverridesInternal.DefaultSize.Height = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression DefaultHeightExpression
		{
			get
			{
				return this.DefaultHeightExpressionInternal;
			}
			set
			{
				this.DefaultHeightExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule DefaultHeightExpressionSchedule
		{
			get
			{
				return this.DefaultHeightExpressionScheduleInternal;
			}
			set
			{
				this.DefaultHeightExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Maps to FixedWidth of the size-limit overrides, which is a separate member from the min,
		/// max and default widths.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double Width
		{
			get
			{
				return this.SizeLimitOverridesInternal.FixedWidth;
			}
			set
			{
				this.SizeLimitOverridesInternal.FixedWidth = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression WidthExpression
		{
			get
			{
				return this.WidthExpressionInternal;
			}
			set
			{
				this.WidthExpressionInternal           = value;
			}
		}
		[DefaultValue(ExpressionSchedule.EveryPage)]
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		public ExpressionSchedule WidthExpressionSchedule
		{
			get
			{
				return this.WidthExpressionScheduleInternal;
			}
			set
			{
				this.WidthExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Maps to FixedHeight of the size-limit overrides.
		/// </summary>
		[ DefaultValue( Double.NaN ) ]
		public double Height
		{
			get
			{
				return this.SizeLimitOverridesInternal.FixedHeight;
			}
			set
			{
				this.SizeLimitOverridesInternal.FixedHeight = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression HeightExpression
		{
			get
			{
				return this.HeightExpressionInternal;
			}
			set
			{
				this.HeightExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule HeightExpressionSchedule
		{
			get
			{
				return this.HeightExpressionScheduleInternal;
			}
			set
			{
				this.HeightExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Goes through FixedSizeD of the same size-limits object that Width and Height use.
		/// </summary>
		[ DefaultValue( typeof( SizeD ), "Xceed.Reporting.Paper.Limits.InvalidSize" ) ]
		public SizeD Size
		{
			get
			{
				return this.SizeLimitOverridesInternal.FixedSizeD;
			}
			set
			{
				this.SizeLimitOverridesInternal.FixedSizeD = value;
			}
		}
		[ DefaultValue( null ) ]
		public SizeDExpression SizeExpression
		{
			get
			{
				return this.SizeExpressionInternal;
			}
			set
			{
				this.SizeExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule SizeExpressionSchedule
		{
			get
			{
				return this.SizeExpressionScheduleInternal;
			}
			set
			{
				this.SizeExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Exposes the object that the nine individual size properties read and write. Assigning a
		/// new one replaces all of their values at once.
		/// </summary>
		public SizeLimits SizeLimitOverrides
		{
			get
			{
				return this.SizeLimitOverridesInternal;
			}
			set
			{
				this.SizeLimitOverridesInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public SizeLimitsExpression SizeLimitOverridesExpression
		{
			get
			{
				return this.SizeLimitOverridesExpressionInternal;
			}
			set
			{
				this.SizeLimitOverridesExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule SizeLimitOverridesExpressionSchedule
		{
			get
			{
				return this.SizeLimitOverridesExpressionScheduleInternal;
			}
			set
			{
				this.SizeLimitOverridesExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Starts at 100, which matches the declared default; the value is stored without any range
		/// check.
		/// </summary>
		[ DefaultValue( 100.0 ) ]
		public double Weight
		{
			get
			{
				return this.WeightInternal;
			}
			set
			{
				this.WeightInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public DoubleExpression WeightExpression
		{
			get
			{
				return this.WeightExpressionInternal;
			}
			set
			{
				this.WeightExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule WeightExpressionSchedule
		{
			get
			{
				return this.WeightExpressionScheduleInternal;
			}
			set
			{
				this.WeightExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Bit 4 of Flags (mask 16). The setter ORs the bit in for true and ANDs it out for false,
		/// leaving every other bit alone.
		/// </summary>
		public bool UseDefaultWidth
		{
			get
			{
				return ( this.Flags & (int)FlagMasks.UseDefaultWidth ) != 0;
			}
			set
			{
				if( value )
					this.Flags |= (int)FlagMasks.UseDefaultWidth;
				else
					this.Flags &= ~( (int)FlagMasks.UseDefaultWidth );
			}
		}
		[ DefaultValue( null ) ]
		public BooleanExpression UseDefaultWidthExpression
		{
			get
			{
				return this.UseDefaultWidthExpressionInternal;
			}
			set
			{
				this.UseDefaultWidthExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule UseDefaultWidthExpressionSchedule
		{
			get
			{
				return this.UseDefaultWidthExpressionScheduleInternal;
			}
			set
			{
				this.UseDefaultWidthExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Bit 5 of Flags (mask 32), set and cleared the same way as UseDefaultWidth.
		/// </summary>
		public bool UseDefaultHeight
		{
			get
			{
				return ( this.Flags & (int)FlagMasks.UseDefaultHeight ) != 0;
			}
			set
			{
				if( value )
					this.Flags |= (int)FlagMasks.UseDefaultHeight;
				else
					this.Flags &= ~( (int)FlagMasks.UseDefaultHeight );
			}
		}
		[ DefaultValue( null ) ]
		public BooleanExpression UseDefaultHeightExpression
		{
			get
			{
				return this.UseDefaultHeightExpressionInternal;
			}
			set
			{
				this.UseDefaultHeightExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule UseDefaultHeightExpressionSchedule
		{
			get
			{
				return this.UseDefaultHeightExpressionScheduleInternal;
			}
			set
			{
				this.UseDefaultHeightExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Write-only shortcut that sets both UseDefaultWidth and UseDefaultHeight. To read the
		/// state, query the two axis properties, which can differ after later individual
		/// assignments.
		/// </summary>
		public bool UseDefaultSize
		{
			set
			{
				this.UseDefaultWidth = value;
				this.UseDefaultHeight = value;
			}
		}
		[ DefaultValue( null ) ]
		public BooleanExpression UseDefaultSizeExpression
		{
			get
			{
				return this.UseDefaultSizeExpressionInternal;
			}
			set
			{
				this.UseDefaultSizeExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule UseDefaultSizeExpressionSchedule
		{
			get
			{
				return this.UseDefaultSizeExpressionScheduleInternal;
			}
			set
			{
				this.UseDefaultSizeExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Returns the stored field itself; the setter accepts any value, null included.
		/// </summary>
		public StepRuleCollection HorizontalStepRules
		{
			get
			{
				return this.HorizontalStepRulesInternal;
			}
			set
			{
				this.HorizontalStepRulesInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public StepRuleCollectionExpression HorizontalStepRulesExpression
		{
			get
			{
				return this.HorizontalStepRulesExpressionInternal;
			}
			set
			{
				this.HorizontalStepRulesExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule HorizontalStepRulesExpressionSchedule
		{
			get
			{
				return this.HorizontalStepRulesExpressionScheduleInternal;
			}
			set
			{
				this.HorizontalStepRulesExpressionScheduleInternal   = value;
			}
		}
		public StepRuleCollection VerticalStepRules
		{
			get
			{
				return this.VerticalStepRulesInternal;
			}
			set
			{
				this.VerticalStepRulesInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public StepRuleCollectionExpression VerticalStepRulesExpression
		{
			get
			{
				return this.VerticalStepRulesExpressionInternal;
			}
			set
			{
				this.VerticalStepRulesExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule VerticalStepRulesExpressionSchedule
		{
			get
			{
				return this.VerticalStepRulesExpressionScheduleInternal;
			}
			set
			{
				this.VerticalStepRulesExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Write-only. It assigns the one given value to both the horizontal and the vertical
		/// field, so if it is a shared collection, later edits made through either axis property
		/// show up on both.
		/// </summary>
		public StepRuleCollection StepRules
		{
			set
			{
				this.HorizontalStepRulesInternal = value;
				this.VerticalStepRulesInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public StepRuleCollectionExpression StepRulesExpression
		{
			get
			{
				return this.StepRulesExpressionInternal;
			}
			set
			{
				this.StepRulesExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule StepRulesExpressionSchedule
		{
			get
			{
				return this.StepRulesExpressionScheduleInternal;
			}
			set
			{
				this.StepRulesExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Initialize replaces a null layouter with Layouters.AreaLayouter, but this setter stores
		/// whatever it receives, null included.
		/// </summary>
		[ DefaultValue( typeof( Layouter ), "Xceed.Reporting.Paper.Layouters.AreaLayouter" ) ]
		public Layouter Layouter
		{
			get
			{
				return this.LayouterInternal;
			}
			set
			{
				this.LayouterInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public LayouterExpression LayouterExpression
		{
			get
			{
				return this.LayouterExpressionInternal;
			}
			set
			{
				this.LayouterExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule LayouterExpressionSchedule
		{
			get
			{
				return this.LayouterExpressionScheduleInternal;
			}
			set
			{
				this.LayouterExpressionScheduleInternal   = value;
			}
		}

		/// <summary>
		/// Reference to another element, null by default. Its expression defaults to the OnSetup
		/// schedule rather than EveryPage.
		/// </summary>
		[ DefaultValue( null ) ]
		public Element RepeatWith
		{
			get
			{
				return this.RepeatWithInternal;
			}
			set
			{
				this.RepeatWithInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public ElementExpression RepeatWithExpression
		{
			get
			{
				return this.RepeatWithExpressionInternal;
			}
			set
			{
				this.RepeatWithExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.OnSetup)]
		public ExpressionSchedule RepeatWithExpressionSchedule
		{
			get
			{
				return this.RepeatWithExpressionScheduleInternal;
			}
			set
			{
				this.RepeatWithExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Non-null after construction because of Initialize; the setter stores any value.
		/// </summary>
		public BorderCollection Borders
		{
			get
			{
				return this.BordersInternal;
			}
			set
			{
				this.BordersInternal = value;
			}
		}

		/// <summary>
		/// Alias for Borders: both read and write BordersInternal, so assigning one replaces the
		/// other.
		/// </summary>
		public BorderCollection Margins
		{
			get
			{
				return this.BordersInternal;
			}
			set
			{
				this.BordersInternal = value;
			}
		}
		[ DefaultValue( null ) ]
		public BorderCollectionExpression BordersExpression
		{
			get
			{
				return this.BordersExpressionInternal;
			}
			set
			{
				this.BordersExpressionInternal           = value;
			}
		}
		/// <summary>
		/// Initialize starts this schedule at OnCreation.
		/// </summary>
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.Never)]
		public ExpressionSchedule BordersExpressionSchedule
		{
			get
			{
				return this.BordersExpressionScheduleInternal;
			}
			set
			{
				this.BordersExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Bit 6 of Flags (mask 64). Initialize switches it on, which matches the declared default
		/// of true.
		/// </summary>
		[ DefaultValue( true ) ]
		public bool Visible
		{
			get
			{
				return ( this.Flags & (int)FlagMasks.Visible ) != 0;
			}
			set
			{
				if( value )
					this.Flags |= (int)FlagMasks.Visible;
				else
					this.Flags &= ~( (int)FlagMasks.Visible );
			}
		}
		[ DefaultValue( null ) ]
		public BooleanExpression VisibleExpression
		{
			get
			{
				return this.VisibleExpressionInternal;
			}
			set
			{
				this.VisibleExpressionInternal           = value;
			}
		}
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[DefaultValue(ExpressionSchedule.EveryPage)]
		public ExpressionSchedule VisibleExpressionSchedule
		{
			get
			{
				return this.VisibleExpressionScheduleInternal;
			}
			set
			{
				this.VisibleExpressionScheduleInternal   = value;
			}
		}
		/// <summary>
		/// Bit 7 of Flags (mask 128), set and cleared the same way as the other single-bit flags.
		/// </summary>
		public bool FavorPhysicalWidth
		{
			get
			{
				return ( this.Flags&(int)FlagMasks.FavorPhysicalWidth )!=0;
			}
			set
			{
				if( value )
					this.Flags |= (int)FlagMasks.FavorPhysicalWidth;
				else
					this.Flags &= ~((int)FlagMasks.FavorPhysicalWidth);
			}
		}
		/// <summary>
		/// Bit 8 of Flags (mask 256), the highest bit this class uses, which is why
		/// FirstUnusedFlagBit is 9.
		/// </summary>
		public bool FavorPhysicalHeight
		{
			get
			{
				return ( this.Flags&(int)FlagMasks.FavorPhysicalHeight )!=0;
			}
			set
			{
				if( value )
					this.Flags |= (int)FlagMasks.FavorPhysicalHeight;
				else
					this.Flags &= ~( (int)FlagMasks.FavorPhysicalHeight );
			}
		}
		/// <summary>
		/// Write-only shortcut that sets both physical-size preferences to the same value.
		/// </summary>
		public bool FavorPhysicalSize
		{
			set
			{
				this.FavorPhysicalWidth = value;
				this.FavorPhysicalHeight = value;
			}
		}

		/// <summary>
		/// Kept in PropertyTable rather than a field. The getter returns null when the key was
		/// never written. Assigning null stores a null entry, which the getter also returns as
		/// null.
		/// </summary>
		[ DefaultValue( null ) ]
		public Type RendererType
		{
			get
			{
				if( this.PropertyTable.Contains( Element.RendererTypePropertyKey ) )
				{
					Type value = ( Type )this.PropertyTable[ Element.RendererTypePropertyKey ];
					return value;
				}
				return null;
			}
			set
			{
				this.PropertyTable[ Element.RendererTypePropertyKey ] = value;
			}
		}
		/// <summary>
		/// Kept in PropertyTable. Initialize writes String.Empty, so the null branch of the getter
		/// is reached only when the key is absent from the table.
		/// </summary>
		[ DefaultValue( null ) ]
		public string Name
		{
			get
			{
				if( this.PropertyTable.Contains( Element.NamePropertyKey ) )
				{
					string value = ( string )this.PropertyTable[ Element.NamePropertyKey ];
					return value;
				}
				return null;
			}
			set
			{
				this.PropertyTable[ Element.NamePropertyKey ] = value;
			}
		}

		/// <summary>
		/// Raised before any renderer exists, so the arguments carry only the environment. A
		/// handler can place a renderer in them, and this method returns the arguments'
		/// ElementRenderer as it stands after all handlers have run.
		/// </summary>
		public ElementRenderer TriggerCreatingElementRenderer( Environment environment )
		{
			ElementRendererEventArgs eventArgs = new ElementRendererEventArgs( environment );

			this.OnCreatingElementRenderer( eventArgs );

			return eventArgs.ElementRenderer;
		}
		/// <summary>
		/// Synchronized accessors lock on this instance while combining delegates, so two threads
		/// subscribing at once cannot overwrite each other's handler.
		/// </summary>
		public event ElementRendererEventHandler CreatingElementRenderer
		{
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				this.m_creatingElementRenderer += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				this.m_creatingElementRenderer -= value;
			}
		}

		/// <summary>
		/// Override point for derived classes. An override that does not call the base stops the
		/// event from reaching subscribers.
		/// </summary>
		protected virtual void OnCreatingElementRenderer( ElementRendererEventArgs eventArgs )
		{
			if( this.m_creatingElementRenderer != null )
				this.m_creatingElementRenderer( this, eventArgs );
		}

		/// <summary>
		/// Raised after a renderer has been built. Handlers receive it in the arguments and may
		/// replace it, and the caller gets back whatever the arguments hold afterwards.
		/// </summary>
		public ElementRenderer TriggerElementRendererCreated( ElementRenderer elementRenderer, Environment environment )
		{
			ElementRendererEventArgs eventArgs = new ElementRendererEventArgs( elementRenderer, environment );

			this.OnElementRendererCreated( eventArgs );

			return eventArgs.ElementRenderer;
		}
		/// <summary>
		/// Uses the same locking accessors as CreatingElementRenderer.
		/// </summary>
		public event ElementRendererEventHandler ElementRendererCreated
		{
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				this.m_elementRendererCreated += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				this.m_elementRendererCreated -= value;
			}
		}

		/// <summary>
		/// Invokes the created-renderer handlers in subscription order with this element as sender.
		/// </summary>
		protected virtual void OnElementRendererCreated( ElementRendererEventArgs eventArgs )
		{
			if( this.m_elementRendererCreated != null )
				this.m_elementRendererCreated( this, eventArgs );
		}

		/// <summary>
		/// Gives handlers the element renderer and environment, then returns the arguments' Borders
		/// value as it stands after the handlers have run.
		/// </summary>
		public BorderCollection TriggerCreatingBorderRenderers( ElementRenderer elementRenderer, Environment environment )
		{
			BorderRenderersEventArgs eventArgs = new BorderRenderersEventArgs( elementRenderer, environment );

			this.OnCreatingBorderRenderers( eventArgs );

			return eventArgs.Borders;
		}

		/// <summary>
		/// Override point that raises CreatingBorderRenderers; skipping the base call silences the
		/// event.
		/// </summary>
		protected virtual void OnCreatingBorderRenderers( BorderRenderersEventArgs eventArgs )
		{
			if( this.m_creatingBorderRenderers != null )
				this.m_creatingBorderRenderers( this, eventArgs );
		}
		/// <summary>
		/// Same locking accessors as the other renderer events.
		/// </summary>
		public event BorderRenderersEventHandler CreatingBorderRenderers
		{
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				this.m_creatingBorderRenderers += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				this.m_creatingBorderRenderers -= value;
			}
		}

		/// <summary>
		/// Passes the current root renderer together with the element renderer. The returned value
		/// is the arguments' RootRenderer after the handlers have run, so a replacement set there
		/// takes effect for the caller.
		/// </summary>
		public ILayoutableRenderer TriggerBorderRenderersCreated( ElementRenderer elementRenderer, ILayoutableRenderer rootRenderer, Environment environment )
		{
			BorderRenderersEventArgs eventArgs = new BorderRenderersEventArgs( elementRenderer, rootRenderer, environment );

			this.OnBorderRenderersCreated( eventArgs );

			return eventArgs.RootRenderer;
		}

		/// <summary>
		/// Override point that raises BorderRenderersCreated when at least one handler is attached.
		/// </summary>
		protected virtual void OnBorderRenderersCreated( BorderRenderersEventArgs eventArgs )
		{
			if( this.m_borderRenderersCreated != null )
				this.m_borderRenderersCreated( this, eventArgs );
		}
		/// <summary>
		/// Last of the four renderer events; its add and remove lock on this instance like the
		/// others.
		/// </summary>
		public event BorderRenderersEventHandler BorderRenderersCreated
		{
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				this.m_borderRenderersCreated += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				this.m_borderRenderersCreated -= value;
			}
		}
	}
}
