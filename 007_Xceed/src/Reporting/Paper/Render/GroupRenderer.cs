/*
 * Keeps one element set for the group's whole life. Setup attaches the set and fills it with the
 * elements, which may be overridden per renderer. Preparation copies the group's layout settings
 * onto its GroupArea and gives the area the set's rendering list as children. Render, export and
 * end run the base stage first, then the effective set, and the set's result is returned. Cleanup
 * detaches the set again.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Renders a Group: its elements, or the ones its ElementsExpression gives, get renderers through
	/// an element set, which is laid out by the group's layouter and rendered page by page. The
	/// group goes on while its set has content left.
	/// </summary>
	internal class GroupRenderer : ElementContainerRenderer
	{
		/// <summary>
		/// Made once in the constructor; its Owner is set in SetupRender and cleared in
		/// CleanupRender.
		/// </summary>
		protected ElementSet m_set;

		/// <summary>
		/// Only the identity of this object matters; it keys the Elements override in
		/// PropertyTable.
		/// </summary>
		private static readonly object ElementsPropertyKey = new object();

		public GroupRenderer( Group group ) : base( group )
		{
			m_set = new ElementSet();
		}

		public override Area CreateArea( Environment environment )
		{
			return new GroupArea();
		}

		public override AreaResults CreateAreaResults( Area area, Environment environment )
		{
			return new GroupAreaResultsNonCopying();
		}

		/// <summary>
		/// The elements are read after the OnSetup expressions ran, as one of them may give them. A
		/// group with nothing to render drops out unless it renders even when empty.
		/// </summary>
		public override bool SetupRender( Environment environment )
		{
			// Assigned before the base setup runs and set back to null in CleanupRender.
			this.MainSetOfRenderers = m_set;

			bool retVal;

			if( retVal = base.SetupRender( environment ) )
			{
				ElementCollection elements = this.Elements;

				m_set.Owner = this;
				// A null element list becomes an empty collection, so the set always gets a list.
				m_set.PaperElements = ( elements != null ) ? elements : new ElementCollection();

				// For example, an empty set whose setup returns false still yields true when
				// RenderEvenWhenEmpty is set.
				retVal = m_set.SetupRender( environment ) || this.RenderEvenWhenEmpty;
			}

			return retVal;
		}

		public override void ResetRender( Environment environment )
		{
			base.ResetRender( environment );

			m_set.ResetRender( environment );
		}

		public override bool PrepareRender( Environment environment )
		{
			bool retVal;

			if( retVal = base.PrepareRender( environment ) )
			{
				GroupArea area = this.GroupArea;

				retVal = this.EffectiveSetOfRenderers.PrepareRender( environment ) || this.RenderEvenWhenEmpty;

				// These settings are copied whatever the effective set's PrepareRender returned,
				// as long as the base preparation succeeded.
				area.HorizontalSpacing = this.HorizontalSpacing;
				area.VerticalSpacing = this.VerticalSpacing;
				area.KeepTogether = this.KeepTogether;
				area.MaxPrimaryAxisItems = this.MaxElementsOnPrimaryAxis;
				area.MaxSecondaryAxisItems = this.MaxElementsOnSecondaryAxis;
				area.HorizontalSizeLimitsInterpretation = this.HorizontalSizeLimitsInterpretation;
				area.VerticalSizeLimitsInterpretation = this.VerticalSizeLimitsInterpretation;
				area.MinMaxIsBox = this.MinMaxIsBox;
				area.ZeroMinMaxIsBox = this.ZeroMinMaxIsBox;
				area.RightToLeft = this.RightToLeft;
				area.BottomToTop = this.BottomToTop;
				area.UseRemovedChildrenSizeLimits = this.UseRemovedChildrenSizeLimits;

				// The area's children are always m_set's rendering list, even though the stages go
				// through EffectiveSetOfRenderers.
				area.Layoutables = m_set.RenderingRendererList;
			}

			return retVal;
		}

		public override bool Render( Environment environment )
		{
			base.Render( environment );

			return this.EffectiveSetOfRenderers.Render( environment );
		}

		public override bool Export( Exporter exporter, Environment environment )
		{
			base.Export( exporter, environment );

			return this.EffectiveSetOfRenderers.Export( exporter, environment );
		}

		public override bool EndRender( Environment environment, ref bool inconclusive )
		{
			// The base result is dropped: only the set's end result decides whether the group goes
			// on.
			base.EndRender( environment, ref inconclusive );

			return this.EffectiveSetOfRenderers.EndRender( environment, ref inconclusive );
		}

		public override void CleanupRender( Environment environment )
		{
			// The set is cleaned up and detached before the base cleanup runs.
			m_set.CleanupRender( environment );
			m_set.Owner = null;

			this.MainSetOfRenderers = null;

			base.CleanupRender( environment );
		}

		public override IList Items
		{
			get
			{
				return m_set.SourceList;
			}
		}

		/// <summary>
		/// A group moved on to another page takes its children with it.
		/// </summary>
		protected override void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
		{
			base.OnCutOff( sender, eventArgs );

			foreach( ILayoutableRenderer layoutable in m_set.RenderingRendererList )
			{
				// The same event args are reused for each child, with Layoutable overwritten each
				// time.
				eventArgs.Layoutable = layoutable;
				layoutable.Results.TriggerCutOff( eventArgs );
			}
		}

		public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
		{
			Group group = this.Group;

			base.EvaluateExpressions( currentTime, environment );

			ElementCollectionExpression elementsExpression = group.ElementsExpression;

			if( elementsExpression != null )
			{
				ExpressionSchedule expressionSchedule = elementsExpression.EvaluationSchedule;
				// An expression without its own schedule uses the group's
				// ElementsExpressionSchedule, and it is evaluated only at that time.
				if( expressionSchedule == ExpressionSchedule.None )
					expressionSchedule = group.ElementsExpressionSchedule;

				if( expressionSchedule == currentTime )
					this.Elements = elementsExpression.EvaluateElementCollection( this, environment );
			}
		}

		[BindToElementExpression( "ElementsExpression", "ElementsExpressionSchedule" )]
		public ElementCollection Elements
		{
			get
			{
				// Contains is checked rather than the value, so a stored null still overrides
				// Group.Elements; SetupRender then uses an empty collection.
				if( this.PropertyTable.Contains( GroupRenderer.ElementsPropertyKey ) )
					return ( ElementCollection )this.PropertyTable[ GroupRenderer.ElementsPropertyKey ];

				return this.Group.Elements;
			}
			set
			{
				this.PropertyTable[ GroupRenderer.ElementsPropertyKey ] = value;
			}
		}

		public StepRuleCollection HorizontalStepRules
		{
			get
			{
				return this.ElementInternal.HorizontalStepRules;
			}
		}

		public Group Group
		{
			get
			{
				return ( Group )this.ElementInternal;
			}
		}

		public GroupArea GroupArea
		{
			get
			{
				return ( GroupArea )this.AreaInternal;
			}
		}
	}
}
