/*
 * A report page definition that holds the root element to lay out, page borders, synchronizers and
 * per-page print options, and is exposed to the designer as an IComponent. Color and orientation
 * are TriState values, so a page can leave them on Auto instead of forcing true or false. The
 * paper, margin, source, resolution and printer fields start null. The two Trigger methods raise
 * events that let handlers replace the border collection and the root renderer, then hand back
 * whatever the handlers left.
 */
using System;
using System.Drawing.Printing;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using Xceed.Reporting.Paper.Render;
using System.Windows.Forms;

namespace Xceed.Reporting.Paper
{
   [DesignerAttribute( "Xceed.Reporting.Design.PageDesigner, Xceed.Grid.Design,Version=3.2.6461.0,Culture=neutral,PublicKeyToken=ba83ff368b7563c6" )]
   [DefaultRenderer(typeof( PageRenderer ))]
   internal class Page : IComponent, IDisposable
   {
      #region INTERNAL FIELDS
      /// <summary>
      /// Backs only the obsolete PageSettings, Width and Height members; the public paper fields
      /// below are separate and are not read from it.
      /// </summary>
      protected PageSettings PageSettingsInternal = new PageSettings();  
      protected int          MaxBreaksInternal;
      protected bool         ContinuousInternal;
      /// <summary>
      /// Each of these three-state fields starts at Auto; the bool properties report Auto as false,
      /// so only IsUseColorAuto and IsLandscapeAuto can tell Auto apart from False.
      /// </summary>
      protected TriState     UseColorInternal;
      protected TriState     LandscapeInternal;

      public Margins         PaperMargins;
      public PaperSize       PaperSize;
      public PaperSource      PaperSource;
      public PrinterResolution PrinterResolution;
      public PrinterSettings  PrinterSettings;
      public SynchronizerCollection SynchronizersInternal;
      protected PageBorderCollection BordersInternal;

      /// <summary>
      /// Stored only for the IComponent.Site property and read nowhere else on the page.
      /// </summary>
      private ISite m_site = null;

      public string NameInternal;


      protected Element RootElementInternal;
      #endregion //INTERNAL FIELDS

      #region EVENTS INTERNAL FIELDS

      private PageBorderRenderersEventHandler PageBorderRenderersEventHandlerInternal;
      private PageBorderRenderersEventHandler BorderRenderersCreatedDelegateInternal;

      #endregion //EVENTS INTERNAL FIELDS

      #region LIFETIME

      public Page()
      {
        Initialize( null , null);
      }

      public Page( Element rootElement )
      {
        Initialize( rootElement, null ); 
      }

      /// <summary>
      /// Both constructors pass null borders, so each page gets its own new, empty
      /// PageBorderCollection and SynchronizerCollection. MaxBreaks starts at -1, the value its
      /// DefaultValue attribute names, and Continuous starts true.
      /// </summary>
      private void Initialize( Element rootElement , 
                               PageBorderCollection borders )
      {
        if( borders == null )
        {
          borders = new PageBorderCollection();
        }

        UseColorInternal = TriState.Auto;
        LandscapeInternal = TriState.Auto;

        PaperMargins = null;
        PaperSize = null;
        PaperSource = null;
        PrinterResolution = null;
        PrinterSettings = null;

        RootElementInternal = rootElement;
        BordersInternal = borders;
        MaxBreaksInternal = -1;
        ContinuousInternal = true;
        SynchronizersInternal = new SynchronizerCollection();
      }
      #endregion //LIFETIME

      #region IRefComponent IMPLEMENTATION
      /// <summary>
      /// Handlers added to Disposed are discarded, and IDisposable.Dispose below has an empty body,
      /// so disposing a page notifies no one.
      /// </summary>
      event EventHandler IComponent.Disposed
      {
        add
        {
        }
        remove
        {
        }
      }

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
      #endregion //IRefComponent IMPLEMENTATION

      void IDisposable.Dispose()
      {
      }

      #region PUBLIC CLR PROPERTIES
      [DefaultValueAttribute( -1 )]
      public int MaxBreaks
      {
        get { return MaxBreaksInternal; }
        set { MaxBreaksInternal = value; }
      }

      public bool Continuous
      {
        get { return ContinuousInternal; }
        set { ContinuousInternal = value; }
      }

      [Obsolete("This property is now a no-op and is here only to make the Designer compile. Please use the individual properties found in the Page class instead.", false )]
      [BrowsableAttribute( false )]
      public PageSettings PageSettings
      {
        get { return PageSettingsInternal; }
        set { PageSettingsInternal = value; }
      }

      /// <summary>
      /// Reads and writes PageSettingsInternal.PaperSize, the object the obsolete PageSettings
      /// property also exposes; the public PaperSize field is not touched.
      /// </summary>
      [Obsolete("This property is now a no-op and is here only to make the Designer compile. Please use the individual properties found in the Page class instead.", false )]
      public int Width
      {
        get { return PageSettingsInternal.PaperSize.Width; }
        set { PageSettingsInternal.PaperSize.Width = value; }
      }

      [Obsolete("This property is now a no-op and is here only to make the Designer compile. Please use the individual properties found in the Page class instead.", false )]
      public int Height
      {
        get { return PageSettingsInternal.PaperSize.Height; }
        set { PageSettingsInternal.PaperSize.Height = value; }
      }

      /// <summary>
      /// Setting either value replaces Auto; only MakeUseColorAuto brings Auto back.
      /// </summary>
      public bool UseColor
      {
        get { return UseColorInternal == TriState.True; }
        set { UseColorInternal = value ? TriState.True : TriState.False; }
      }

      public void MakeUseColorAuto()
      {
        UseColorInternal = TriState.Auto;
      }

      public bool IsUseColorAuto()
      {
        return UseColorInternal == TriState.Auto;
      }

      public bool Landscape
      {
        get { return LandscapeInternal == TriState.True; }
        set { LandscapeInternal = value ? TriState.True : TriState.False; }
      }
     
      /// <summary>
      /// Follows the same pattern as UseColor: the Landscape setter picks True or False, and only
      /// this method restores Auto.
      /// </summary>
      public void MakeLandspaceAuto()
      {
        LandscapeInternal = TriState.Auto;
      }

      public bool IsLandscapeAuto()
      {
        return LandscapeInternal == TriState.Auto;
      }

      public SynchronizerCollection Synchronizers
      {
        get { return SynchronizersInternal; }
        set { SynchronizersInternal = value; }
      }

      public PageBorderCollection Borders
      {
        get { return BordersInternal; }
        set { BordersInternal = value; }
      }
      #endregion //PUBLIC CLR PROPERTIES

      #region CreatingBorderRenderers EVENT
      /// <summary>
      /// Builds the event args from the renderer and environment, runs every
      /// CreatingBorderRenderers handler in subscription order, then returns the args' Borders, so
      /// a handler that changes that property changes the result. With no handlers, the result is
      /// whatever the args started with.
      /// </summary>
      public PageBorderCollection TriggerCreatingBorderRenderers( PageRenderer pageRenderer , Xceed.Reporting.Paper.Render.Environment environment )
      {
        PageBorderRenderersEventArgs eventArgs = new PageBorderRenderersEventArgs( pageRenderer , environment );

        OnCreatingBorderRenderers( eventArgs );

        return eventArgs.Borders;
      }

      protected virtual void OnCreatingBorderRenderers(PageBorderRenderersEventArgs eventArgs)
      {
        if( PageBorderRenderersEventHandlerInternal != null )
        {
          PageBorderRenderersEventHandlerInternal( this , eventArgs );
        }
      }

      /// <summary>
      /// The accessors are marked Synchronized, so adding and removing handlers lock on the page
      /// instance; raising the event takes no lock.
      /// </summary>
      public event PageBorderRenderersEventHandler CreatingBorderRenderers
      {
        [MethodImplAttribute( MethodImplOptions.Synchronized )]
        add { PageBorderRenderersEventHandlerInternal = ( PageBorderRenderersEventHandler ) Delegate.Combine( PageBorderRenderersEventHandlerInternal , value ); }
        [MethodImplAttribute( MethodImplOptions.Synchronized )]
        remove { PageBorderRenderersEventHandlerInternal = ( PageBorderRenderersEventHandler ) Delegate.Remove( PageBorderRenderersEventHandlerInternal , value ); }
      }

      #endregion //CreatingBorderRenderers EVENT

      #region BorderRenderersCreated EVENT
      /// <summary>
      /// Works like TriggerCreatingBorderRenderers, except that the args also carry the root
      /// renderer already built, and the method returns args.RootRenderer, which a handler may
      /// replace.
      /// </summary>
      public ILayoutableRenderer TriggerBorderRenderersCreated( PageRenderer pageRenderer , ILayoutableRenderer rootRenderer , Xceed.Reporting.Paper.Render.Environment environment )
      {
        PageBorderRenderersEventArgs eventArgs = new PageBorderRenderersEventArgs( pageRenderer, rootRenderer , environment );

        OnBorderRenderersCreated( eventArgs );
    
        return eventArgs.RootRenderer;
      }

      protected virtual void OnBorderRenderersCreated( PageBorderRenderersEventArgs eventArgs )
      {
        if( BorderRenderersCreatedDelegateInternal != null )
        {
          BorderRenderersCreatedDelegateInternal( this , eventArgs );
        }
      }

      public event PageBorderRenderersEventHandler BorderRenderersCreated
      {
        [MethodImplAttribute( MethodImplOptions.Synchronized )]
        add { BorderRenderersCreatedDelegateInternal = ( PageBorderRenderersEventHandler ) Delegate.Combine( BorderRenderersCreatedDelegateInternal , value ); }
        [MethodImplAttribute( MethodImplOptions.Synchronized )]
        remove { BorderRenderersCreatedDelegateInternal = ( PageBorderRenderersEventHandler ) Delegate.Remove( BorderRenderersCreatedDelegateInternal , value ); }
      }
      #endregion //BorderRenderersCreated EVENT

      #region RootElement PROPERTY
      [DefaultValueAttribute( null )]
      public Element RootElement
      {
        get { return RootElementInternal; }
        set { RootElementInternal = value; }
      }
      #endregion // RootElement PROPERTY
      
      #region Name PROPERTY
      /// <summary>
      /// Backed by the public NameInternal field, so direct writes to that field show up here as
      /// well.
      /// </summary>
      public string Name
      {
        get { return NameInternal; }
        set { NameInternal = value; }
      }
      #endregion // Name PROPERTY
   }
}
