using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// A list of renderers: the stage lists of a renderer set, also laid out as layoutables.
	/// </summary>
	internal class RendererCollection : CollectionBase
	{
		public RendererCollection()
		{
		}

		public int Add( IRenderer renderer )
		{
			return this.List.Add( renderer );
		}

		public void AddRange( ICollection renderers )
		{
			foreach( IRenderer renderer in renderers )
				this.List.Add( renderer );
		}

		public IRenderer this[ int index ]
		{
			get
			{
				return (IRenderer)this.List[ index ];
			}
		}
	}
}
