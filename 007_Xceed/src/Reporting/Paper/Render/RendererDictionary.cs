using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Maps each element to the renderer made for it in the current print job.
	/// </summary>
	internal class RendererDictionary : DictionaryBase
	{
		public ElementRenderer this[ Element element ]
		{
			get
			{
				return (ElementRenderer)this.Dictionary[ element ];
			}
			set
			{
				this.Dictionary[ element ] = value;
			}
		}
	}
}
