/*
 * Holds paper elements together with the renderers created for them, and feeds those renderers to
 * the SetBase machinery. ElementSet keeps two lists: m_paperElements holds the elements, and
 * m_elements holds the renderers, which SourceList exposes to the base class. SetupRender asks the
 * environment's RendererFactory for one renderer per element and appends each non-null one to
 * SourceList before the base setup runs. CleanupRender empties the renderer list after the base
 * cleanup. The AddUpTo methods record one element and push its renderer through the base stages
 * directly.
 */
using System.Collections;
namespace Xceed.Reporting.Paper.Render
{
	internal abstract class ElementSetBase : SetBase
	{
		public ElementSetBase()
		{
		}
		public ElementSetBase(RendererCollection renderingRendererList)
			: base(renderingRendererList)
		{
		}
	}

	internal class ElementSet : ElementSetBase
	{
		protected ElementCollection m_paperElements;
		protected ElementRendererCollection m_elements;

		public ElementSet()
		{
			m_paperElements = new ElementCollection();
			m_elements = new ElementRendererCollection();
		}
		public ElementSet(RendererCollection renderingRendererList)
			: base(renderingRendererList)
		{
			m_paperElements = new ElementCollection();
			m_elements = new ElementRendererCollection();
		}

		public override bool SetupRender(Environment environment)
		{
			System.Collections.IList collection = this.SourceList;
			RendererFactory rendererFactory = environment.RendererFactory;
			// When the factory returns null for an element, that element gets no renderer and is
			// skipped without error.
			foreach(Element element in this.m_paperElements)
			{
				ILayoutableRenderer renderer = rendererFactory.CreateElementRenderer(element);
				if(renderer != null)
					collection.Add(renderer);
			}
			return base.SetupRender(environment);
		}

		public override void CleanupRender(Environment environment)
		{
			// Base cleanup runs first, while the renderers are still listed. The renderer list is
			// then cleared but the element list is kept, so a later SetupRender builds fresh
			// renderers from the same elements.
			base.CleanupRender(environment);
			this.m_elements.Clear();
		}

		public bool AddUpToPrepareRenderStage(Element element, Environment environment)
		{
			// The element is recorded before its renderer exists, so it stays in PaperElements
			// even when the factory returns null and the method returns false.
			m_paperElements.Add(element);
			bool success;
			IRenderer renderer;

			RendererFactory rendererFactory = environment.RendererFactory;
			ILayoutableRenderer renderer2 = rendererFactory.CreateElementRenderer(element);
			renderer = renderer2;

			// The assignment sits inside the condition: success becomes false for a null renderer
			// and the base call is skipped, and otherwise success takes the base call's result.
			if(success = renderer2 != null)
				success = base.AddUpToPrepareRenderStage(renderer, environment);

			return success;
		}
		public bool AddUpToRenderStage(Element element, Environment environment)
		{
			// This works the same way as AddUpToPrepareRenderStage, but stops at the render stage
			// of the base set.
			m_paperElements.Add(element);
			bool success;
			IRenderer renderer;

			RendererFactory rendererFactory = environment.RendererFactory;
			ILayoutableRenderer renderer2 = rendererFactory.CreateElementRenderer(element);
			renderer = renderer2;

			if(success = renderer2 != null)
				success = base.AddUpToRenderStage(renderer, environment);

			return success;
		}

		public override IList SourceList
		{
			get
			{
				return this.m_elements;
			}
		}

		public ElementCollection PaperElements
		{
			get
			{
				return this.m_paperElements;
			}
			set
			{
				// This setter and the Elements setter replace the list object outright, without
				// copying the previous contents.
				this.m_paperElements = value;
			}
		}

		public ElementRendererCollection Elements
		{
			get
			{
				return this.m_elements;
			}
			set
			{
				this.m_elements = value;
			}
		}
	}
}
