/*
 * Loop expression that counts m_index from 0 while it is below maxItems, so a loop runs maxItems
 * times, or not at all when maxItems is 0 or negative.
 */
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class IndexForExpression : ForExpression
	{
		private int m_index;

		private int m_maxItems;

		public IndexForExpression(int maxItems)
		{
			this.m_maxItems = maxItems;
		}

		public int Index
		{
			get
			{
				return this.m_index;
			}
			set
			{
				this.m_index = value;
			}
		}

		/// <summary>
		/// The clone keeps the limit but not the current Index, which stays 0 until the initializer
		/// runs.
		/// </summary>
		public override ForExpression Clone()
		{
			return new IndexForExpression(this.m_maxItems);
		}

		protected override bool EvaluateConditionCore(ElementRenderer elementRenderer, Environment environment)
		{
			return this.m_index < this.m_maxItems;
		}

		protected override void EvaluateInitializerCore(ElementRenderer elementRenderer, Environment environment)
		{
			this.m_index = 0;
		}

		protected override void EvaluateIteratorCore(ElementRenderer elementRenderer, Environment environment)
		{
			this.m_index++;
		}
	}
}
