namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Layout output of one layoutable: its measured size limits, the constraints they were
	/// measured against and the bounds it was given. Events about it go to the layoutable the event
	/// data names, when that layoutable implements the matching interface.
	/// </summary>
	internal class AreaResults
	{
		public interface ICutOff
		{
			void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs );
		}

		public interface IInadequateSizeLimitsPosted
		{
			void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs );
		}

		public interface ILayoutCompleted
		{
			void OnLayoutCompleted( AreaResults sender, LayoutResultsEventArgs eventArgs );
		}

		protected SizeLimits SizeLimitsInternal = new SizeLimits();
		protected int CutOffCountInternal;
		protected int SizeLimitsFailureCountInternal;

		public MinMax Constraints = (SizeLimits)Limits.NoConstraints;
		public RectangleD Bounds = Limits.InvalidBounds;
		/// <summary>
		/// The axis whose length decides the other one, for this layoutable or one inside it.
		/// </summary>
		public Axis AspectAxis = Axis.None;

		public AreaResults()
		{
		}

		/// <summary>
		/// The measured size limits. Layouters fill this same object in place.
		/// </summary>
		public SizeLimits SizeLimits
		{
			get
			{
				return this.SizeLimitsInternal;
			}
		}

		public MinMax MinMax
		{
			get
			{
				return this.SizeLimitsInternal;
			}
		}

		/// <summary>
		/// How many times the layoutable was cut off from a page.
		/// </summary>
		public int CutOffCount
		{
			get
			{
				return this.CutOffCountInternal;
			}
		}

		/// <summary>
		/// How many measures in a row did not fit. A layoutable that fails again (a second time)
		/// is forced into the room it has instead of being moved on once more.
		/// </summary>
		public int SizeLimitsFailureCount
		{
			get
			{
				return this.SizeLimitsFailureCountInternal;
			}
		}

		public void IncrementSizeLimitsFailureCount()
		{
			this.SizeLimitsFailureCountInternal++;
		}

		public void ResetSizeLimitsFailureCount()
		{
			this.SizeLimitsFailureCountInternal = 0;
		}

		public void TriggerCutOff( ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
		{
			this.TriggerCutOff( new LayoutEventArgs( layoutable, layoutPhase, parentList, context ) );
		}

		public void TriggerCutOff( LayoutEventArgs eventArgs )
		{
			this.CutOffCountInternal++;

			ICutOff target = eventArgs.Layoutable as ICutOff;
			if( target != null )
				target.OnCutOff( this, eventArgs );
		}

		public void TriggerInadequateSizeLimitsPosted( SizeLimitsPostedEventArgs eventArgs )
		{
			IInadequateSizeLimitsPosted target = eventArgs.Layoutable as IInadequateSizeLimitsPosted;
			if( target != null )
				target.OnInadequateSizeLimitsPosted( this, eventArgs );
		}

		public void TriggerLayoutCompleted( LayoutResultsEventArgs eventArgs )
		{
			ILayoutCompleted target = eventArgs.Layoutable as ILayoutCompleted;
			if( target != null )
				target.OnLayoutCompleted( this, eventArgs );
		}
	}
}
