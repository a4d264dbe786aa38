/*
 * Builds renderer objects for reports, pages, elements and other source objects by mapping each
 * source's runtime type to a renderer type. The lookup walks the source type and its base types to
 * find a DefaultRendererAttribute. It caches the result in Dictionary, then creates the renderer
 * with Activator, passing the source as the only constructor argument. Element renderers take a
 * longer path. The element's events may supply or replace the renderer, and it is registered in
 * the environment's RendererDictionary. Creation-time expressions are evaluated, and any borders
 * are compiled by BorderCompiler into a BorderRootRenderer that wraps the element renderer.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Xceed.Reporting.Paper.Render
{
	internal class RendererFactory
	{
		/// <summary>
		/// Set once at construction and read through the Environment property by the element and
		/// border paths.
		/// </summary>
		private Environment m_environment;
		protected BorderCompiler BorderCompiler;
		protected TypeToTypeDictionary Dictionary;

		public RendererFactory( Environment environment )
		{
			m_environment = environment;
			// BorderCompiler is given this factory, so border compilation can call back into it.
			this.BorderCompiler = new BorderCompiler( this );
			this.Dictionary = new TypeToTypeDictionary();
		}


		public void Clear()
		{
			// After this, the next creation for any source type repeats the attribute walk.
			this.Dictionary.Clear();
		}


		// CreateReportRenderer
		public ReportRenderer CreateReportRenderer( Report report )
		{
			ReportRenderer retVal = null;

			// A null report returns null without a lookup, and a created object that is not a
			// ReportRenderer also ends as null through the as cast.
			if( report != null )
				retVal = this.CreateObject( report, new object[] { report } ) as ReportRenderer;
	
			return retVal;
		}


		// CreatePageRenderer
		public PageRenderer CreatePageRenderer( Page page )
		{
			PageRenderer retVal = null;

			if( page != null )
				retVal = this.CreateObject( page, new object[] { page } ) as PageRenderer;

			return retVal;
		}


		// CreateElementRenderer()
		public ILayoutableRenderer CreateElementRenderer( Element element )
		{
			ElementRenderer elementRenderer;
			return this.CreateElementRenderer( element, out elementRenderer );
		}

		// CreateElementRenderer()
		public ILayoutableRenderer CreateElementRenderer( Element element, out ElementRenderer mainElementRenderer )
		{
			// Returns the outermost renderer for layout: the border root when the element renderer
			// has borders, otherwise the element renderer itself. mainElementRenderer gets the
			// bare element renderer, or null for a null element.
			ILayoutableRenderer retVal;
			
			if( element != null )
			{
				ElementRenderer elementRenderer;

				Environment environment = this.Environment;
				BorderCollection borders;

				RendererDictionary rendererDictionary = this.Environment.RendererDictionary;

				// A handler of the creating event may supply its own renderer, and a null result
				// falls through to type-based creation.
				elementRenderer = element.TriggerCreatingElementRenderer( environment );

				if( elementRenderer == null )
				{
					object[] ctorArgs = new object[] { element };

					// An explicit RendererType on the element overrides the attribute lookup and
					// is never cached in Dictionary.
					Type rendererType = element.RendererType;

					if( rendererType != null )
						elementRenderer = Activator.CreateInstance( rendererType, ctorArgs ) as ElementRenderer;
					else
						elementRenderer = this.CreateObject( element, ctorArgs ) as ElementRenderer;
				}

				// The created event runs even when a handler supplied the renderer, and its return
				// value replaces it.
				elementRenderer = element.TriggerElementRendererCreated( elementRenderer, environment );

				// Registration comes before expression evaluation and border compilation, so those
				// steps can find the element's renderer. A null renderer is stored as well.
				rendererDictionary[element] = elementRenderer;

				Engine.EvaluateRendererExpressions( ExpressionSchedule.OnCreation, elementRenderer, environment );

				borders = ( elementRenderer != null ) ? elementRenderer.Borders : null;

				if( elementRenderer != null && borders != null && borders.Count > 0 )
				{
					// The compiler gets the list returned by the creating-border event, not the
					// renderer's Borders directly.
					borders = element.TriggerCreatingBorderRenderers( elementRenderer, environment );

					retVal = this.BorderCompiler.CompileBorders( borders, elementRenderer, this.Environment );

					// The created event's result is cast to BorderRootRenderer, stored on the
					// element renderer and returned. A result of any other type throws
					// InvalidCastException.
					retVal = elementRenderer.BorderRootRenderer = ( BorderRootRenderer )element.TriggerBorderRenderersCreated( elementRenderer, retVal, environment );
				}
				else
				{
					retVal = elementRenderer;
				}


				mainElementRenderer = elementRenderer;
			}
			else
			{
				retVal = null;
				mainElementRenderer = null;
			}

			return retVal;
		}


		// CreateRenderer
		public IRenderer CreateRenderer( object source )
		{
			IRenderer retVal = null;

			if( source != null )
				retVal = this.CreateObject( source, new object[] { source } ) as IRenderer;
		
			return retVal;
		}


		// CreateBorderRenderers()
		public ILayoutableRenderer CreateBorderRenderers( IList borders, IRepeatWithRenderer mainElementRenderer )
		{
			ILayoutableRenderer retVal;

			// Unlike CreateElementRenderer, this raises no events and registers nothing.
			retVal = this.BorderCompiler.CompileBorders( borders, mainElementRenderer, this.Environment );

			return retVal;
		}

		// CreateObject()
		protected object CreateObject( object source )
		{
			object retVal = null;
			
			if( source != null )
				retVal = this.CreateObject( source, new object[] { source } );

			return retVal;
		}

		// CreateObject()
		protected object CreateObject( object source, object[] ctorArgs )
		{
			object retVal = null;
			
			if( source != null )
				retVal = this.CreateObject( source.GetType(), ctorArgs );

			return retVal;
		}


		// CreateObject()
		protected object CreateObject( Type sourceType, object[] ctorArgs )
		{
			// Example: a source type with no attribute of its own, whose base class declares
			// DefaultRendererAttribute, gets that renderer type; if no type up to System.Object
			// has one, sourceType becomes null and null is returned without caching.
			object retVal = null;
			
			if( sourceType != null )
			{
				Type rendererType = this.Dictionary[sourceType];
				if( rendererType == null )
				{
					do
					{
						// With inherit set to true, attributes declared on base classes are
						// returned too, and the first one found wins.
						object[] attributes = sourceType.GetCustomAttributes( typeof( DefaultRendererAttribute ), true );

						if( attributes.Length > 0 )
						{
							DefaultRendererAttribute attribute = ( DefaultRendererAttribute ) attributes[0];
							rendererType = attribute.RendererType;
						}
						else
						{
							sourceType = sourceType.BaseType;
						}
					}
					while( rendererType == null && sourceType != null );

					// The mapping is stored under the type the loop stopped on, which is the type
					// whose attribute lookup produced the renderer.
					if( rendererType != null )
						this.Dictionary[sourceType] = rendererType;
					else
						return retVal;
				}

				// Null ctorArgs selects the parameterless constructor. Every public Create method
				// here passes the source as the single argument instead.
				if( ctorArgs != null )
					retVal = Activator.CreateInstance( rendererType, ctorArgs );
				else
					retVal = Activator.CreateInstance( rendererType );
			}

			return retVal;
		}


		public Environment Environment
		{
			get
			{
				return m_environment;
			}
		}


		/// <summary>
		/// Maps a source Type to a renderer Type over DictionaryBase. A key that is not present
		/// reads as null, which CreateObject treats as not yet cached.
		/// </summary>
		protected class TypeToTypeDictionary : DictionaryBase
		{
			public Type this[ Type type ]
			{
				get
				{
					Type retVal;

					if( ( retVal = ( Type )this.Dictionary[ type ] ) == null )
						type = type.BaseType;

					return retVal;
				}

				set
				{
					this.Dictionary[ type ] = value;
				}
			}
		}
	}
}
