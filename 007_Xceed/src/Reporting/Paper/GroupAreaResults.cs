using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Layout output of a group: the children it placed, plus the events about splitting it.
	/// Layoutables keeps a copy of the list it is given; GroupAreaResultsNonCopying keeps the list
	/// itself.
	/// </summary>
	internal class GroupAreaResults : AreaResults
	{
		public interface IPartialChildrenSizeLimitsPosted
		{
			void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs );
		}

		public interface IKeepTogetherFailed
		{
			void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs );
		}

		public interface IAllChildrenCutOff
		{
			void OnAllChildrenCutOff( GroupAreaResults sender, LayoutEventArgs eventArgs );
		}

		public interface INewIntermediateLayoutablePosted
		{
			void OnNewIntermediateLayoutablePosted( GroupAreaResults sender, IntermediateLayoutableEventArgs eventArgs );
		}

		protected IList LayoutablesInternal;
		protected int KeepTogetherFailureCountInternal;

		/// <summary>
		/// The group's KeepTogether when it was last measured.
		/// </summary>
		public bool KeepTogether;
		/// <summary>
		/// Where the group's per-page item limits continue on the next page.
		/// </summary>
		public IListPosition MaxPrimaryAxisItemsPosition;

		public GroupAreaResults()
		{
		}

		/// <summary>
		/// The children placed by the last measure, in the order they are laid out.
		/// </summary>
		public virtual IList Layoutables
		{
			get
			{
				return this.LayoutablesInternal;
			}
			set
			{
				this.LayoutablesInternal = ( value != null ) ? new LayoutableCollection( value ) : null;
			}
		}

		/// <summary>
		/// Counts the keep-together failures in a row; the second one lets the group be split, as
		/// it did not fit whole on a page of its own either.
		/// </summary>
		public int IncrementKeepTogetherFailureCount()
		{
			return ++this.KeepTogetherFailureCountInternal;
		}

		public void ResetKeepTogetherFailureCount()
		{
			this.KeepTogetherFailureCountInternal = 0;
		}

		/// <summary>
		/// Tells the owner of the group about a new intermediate group (a row or a column) and
		/// returns the layoutable to use for it, which the owner may have replaced.
		/// </summary>
		public ILayoutable PostNewIntermediateLayoutable( ILayoutable owner, ILayoutable intermediateLayoutable, IList containingList, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
		{
			IntermediateLayoutableEventArgs eventArgs = new IntermediateLayoutableEventArgs( owner, intermediateLayoutable as GenericGroupLayoutable, containingList, layoutPhase, parentList, context );
			eventArgs.IntermediateLayoutable = intermediateLayoutable;

			INewIntermediateLayoutablePosted target = owner as INewIntermediateLayoutablePosted;
			if( target != null )
				target.OnNewIntermediateLayoutablePosted( this, eventArgs );

			return eventArgs.IntermediateLayoutable;
		}

		public void TriggerPartialChildrenSizeLimitsPosted( ChildrenSizeLimitsPostedEventArgs eventArgs )
		{
			IPartialChildrenSizeLimitsPosted target = eventArgs.Layoutable as IPartialChildrenSizeLimitsPosted;
			if( target != null )
				target.OnPartialChildrenSizeLimitsPosted( this, eventArgs );
		}

		public void TriggerKeepTogetherFailed( KeepTogetherEventArgs eventArgs )
		{
			IKeepTogetherFailed target = eventArgs.Layoutable as IKeepTogetherFailed;
			if( target != null )
				target.OnKeepTogetherFailed( this, eventArgs );
		}

		public void TriggerAllChildrenCutOff( LayoutEventArgs eventArgs )
		{
			IAllChildrenCutOff target = eventArgs.Layoutable as IAllChildrenCutOff;
			if( target != null )
				target.OnAllChildrenCutOff( this, eventArgs );
		}
	}

	/// <summary>
	/// Keeps the list it is given as its Layoutables, so the children a layouter cuts off from the
	/// group's own list are gone from the results too.
	/// </summary>
	internal class GroupAreaResultsNonCopying : GroupAreaResults
	{
		public GroupAreaResultsNonCopying()
		{
		}

		public override IList Layoutables
		{
			get
			{
				return this.LayoutablesInternal;
			}
			set
			{
				this.LayoutablesInternal = value;
			}
		}
	}
}
