/*
 * Keeps a typed list of ElementRenderer objects on top of CollectionBase; Add, Remove and Insert
 * silently ignore a null renderer.
 */
using System;
using System.Collections;
namespace Xceed.Reporting.Paper.Render
{
#pragma warning disable 1591
	internal class ElementRendererCollection : CollectionBase
	{
#pragma warning disable 1591

		public bool IsEmpty
		{
			get
			{
				return this.Count <= 0;
			}
		}

		public bool Contains(ElementRenderer item)
		{
			return this.List.Contains(item);
		}

		public int Add(ElementRenderer renderer)
		{
			// Returns -1 for a null renderer, and otherwise the index at which the underlying list
			// stored it.
			int index = -1;
			if(renderer != null)
				index = this.List.Add(renderer);
			return index;
		}
		public void Remove(ElementRenderer renderer)
		{
			if(renderer != null)
				this.List.Remove(renderer);
		}
		public void Insert(int index, ElementRenderer renderer)
		{
			if(renderer != null)
				this.List.Insert(index, renderer);
		}

		public ElementRenderer this[int index]
		{
			get
			{
				return (ElementRenderer)this.List[index];
			}
			set
			{
				// Unlike Add and Insert, the setter has no null check, so null can be stored here.
				this.List[index] = value;
			}
		}
	}
#pragma warning restore 1591
}
