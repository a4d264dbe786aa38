using System;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Names the renderer type that RendererFactory creates for an element type. Derived element
	/// types inherit it unless they carry their own.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, Inherited = true )]
	internal class DefaultRendererAttribute : Attribute
	{
		private Type m_rendererType;

		public DefaultRendererAttribute( Type rendererType )
		{
			m_rendererType = rendererType;
		}

		public Type RendererType
		{
			get
			{
				return m_rendererType;
			}
		}
	}
}
