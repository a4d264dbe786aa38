/*
 * Defines loop descriptors that a caller drives through EvaluateInitializer, EvaluateCondition and
 * EvaluateIterator, each wrapper delegating to a Core method that a subclass supplies.
 * CounterForExpression counts down a fixed number of passes, and GenericForExpression hands all
 * three steps to Engine.EvaluateExpression. DataSourceForExpression and its subclasses walk a
 * DataSource reader and keep the condition true only while each record's break value equals the
 * one recorded for the current group. PassiveDataSourceForExpression only tests whether the reader
 * is ready and leaves cursor movement to its sub-expressions. It runs their initializers itself
 * and flags them to skip that step when they are called directly.
 */
namespace Xceed.Reporting.Paper {
	using System;
	using System.Data;
	using System.Collections;
	using Xceed.Reporting.Paper.Render;

	#region BreakValueEventArgs Class Definition
	/// <summary>
	/// Carries the reader, renderer and environment to break-value handlers. BreakValue is a
	/// writable field, so a GetBreakValueInvoked handler can supply the value and a
	/// GetBreakValueCompleted handler can replace the final one.
	/// </summary>
	class BreakValueEventArgs : EventArgs {
		public IDataReader Reader;
		public ElementRenderer ElementRenderer;
		public Xceed.Reporting.Paper.Render.Environment Environment;
		public Object BreakValue;

		public BreakValueEventArgs(IDataReader reader,
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment, object breakValue) {
			Reader = reader;
			ElementRenderer = elementRenderer;
			Environment = environment;
			BreakValue = breakValue;
		}
	}
	#endregion BreakValueEventArgs Class Definition

	#region ForExpression Class Definition
	/// <summary>
	/// The public Evaluate methods apply the two skip flags and then call the abstract Core
	/// methods. The flags start false, so a new instance runs every step.
	/// </summary>
	abstract class ForExpression : ICloneable {
		/// <summary>
		/// While true, EvaluateInitializer returns without doing anything;
		/// PassiveDataSourceForExpression's collection sets this on every inserted sub-expression.
		/// </summary>
		protected bool m_skipEvaluateInitializer;
		/// <summary>
		/// While true, EvaluateIterator does nothing. This also cancels the record advance in
		/// DataSourceForExpression's initializer, which goes through EvaluateIterator.
		/// </summary>
		protected bool m_skipEvaluateIterator;

		#region ForExpression (constructor)
		public ForExpression() {
			this.m_skipEvaluateInitializer = false;
			this.m_skipEvaluateIterator = false;
		}
		#endregion ForExpression

		#region Clone Methods
		/// <summary>
		/// Explicit ICloneable implementation that returns the strongly typed copy made by the
		/// abstract Clone.
		/// </summary>
		Object ICloneable.Clone() {
			return this.Clone() as Object;
		}

		public abstract ForExpression Clone();
		#endregion Clone Methods

		#region EvaluateInitializer Methods
		public virtual void EvaluateInitializer(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {
			if (!this.m_skipEvaluateInitializer) {
				this.EvaluateInitializerCore(elementRenderer, environment);
			}
		}

		protected abstract void EvaluateInitializerCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment);
		#endregion EvaluateInitializer Methods

		#region SkipEvaluateInitializer Property
		public bool SkipEvaluateInitializer {
			get {
				return this.m_skipEvaluateInitializer;
			}

			set {
				this.m_skipEvaluateInitializer = value;
			}
		}
		#endregion SkipEvaluateInitializer Property

		#region EvaluateCondition Methods
		/// <summary>
		/// The condition has no skip flag and is always evaluated.
		/// </summary>
		public virtual bool EvaluateCondition(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			return this.EvaluateConditionCore(elementRenderer, environment);
		}

		protected abstract bool EvaluateConditionCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment);
		#endregion EvaluateCondition Methods

		#region EvaluateIterator Methods
		public virtual void EvaluateIterator(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			if (!this.m_skipEvaluateIterator) {
				this.EvaluateIteratorCore(elementRenderer, environment);
			}
		}

		protected abstract void EvaluateIteratorCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment);
		#endregion EvaluateIterator Methods

		#region SkipEvaluateIterator Property
		public bool SkipEvaluateIterator {
			get {
				return this.m_skipEvaluateIterator;
			}

			set {
				this.m_skipEvaluateIterator = value;
			}
		}
		#endregion SkipEvaluateInitializer Property
	}
	#endregion ForExpression Class Definition

	#region DataSourceForExpression Class Definition
	/// <summary>
	/// Loops over one group of records: the condition stays true while the break value of the
	/// reader's current record equals the group's break value, and the iterator advances the
	/// reader.
	/// </summary>
	abstract class DataSourceForExpression : ForExpression {
		/// <summary>
		/// Break value of the group being iterated; it is set from the first record's value when it
		/// is null and reset by each initialization.
		/// </summary>
		protected Object m_breakValue;
		/// <summary>
		/// Value copied into m_breakValue on every initialization; when null, the first record read
		/// decides the group.
		/// </summary>
		protected Object m_initialBreakValue;
		protected DataSource m_dataSource;

		#region DataSourceForExpression (constructors)
		public DataSourceForExpression(
			DataSource dataSource) {

			this.m_breakValue = null;
			this.m_initialBreakValue = null;
			this.m_dataSource = dataSource;
		}

		public DataSourceForExpression(
			Object initialBreakValue, DataSource dataSource) {

			this.m_breakValue = null;
			this.m_initialBreakValue = initialBreakValue;
			this.m_dataSource = dataSource;
		}
		#endregion DataSourceForExpression (constructors)

		#region Clone Methods
		/// <summary>
		/// MemberwiseClone also copies m_breakValue, so a copy made in the middle of a loop keeps
		/// comparing against the same group.
		/// </summary>
		public override ForExpression Clone() {
			DataSourceForExpression dataSourceForExpression =
				(DataSourceForExpression) this.MemberwiseClone();

			//The m_dataSource does not need to be cloned since it is never going to be different 
			//during any printing process.

			return dataSourceForExpression;
		}
		#endregion Clone Methods

		#region EvaluateInitializer Methods
		protected override void EvaluateInitializerCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			// When SetupDataReader returns false, the reader is moved one record through
			// EvaluateIterator rather than directly, so a set SkipEvaluateIterator also suppresses
			// this move.
			if (!(this.m_dataSource.SetupDataReader())) {
				this.EvaluateIterator(elementRenderer, environment);
			}


			//Reset the break value to the initial one to evaluate the first group break.
			this.m_breakValue = this.m_initialBreakValue;
		}
		#endregion EvaluateInitializer Methods

		#region EvaluateCondition Methods
		/// <summary>
		/// Example with no initial value: records whose break values are A, A, B give A (stored,
		/// true), A (true), then B (false), so the loop stops at the first record of the next
		/// group. That record stays current for the next initialization.
		/// </summary>
		protected override bool EvaluateConditionCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			System.Data.IDataReader reader;
			bool result;

			reader = this.m_dataSource.Reader;
			if (reader != null) {
				if (!reader.IsClosed) {
					Object currentBreakValue = this.GetBreakValue(
						reader, elementRenderer, environment);
					// The first record read after initialization fixes the group's value, unless
					// an initial value was supplied.
					if (this.m_breakValue == null) {
						this.m_breakValue = currentBreakValue;
					}

					if (this.m_breakValue != null) {
						//Loop until we reach the next group
						result = this.m_breakValue.Equals(currentBreakValue);
					} else {
						// Reached only when both the stored and the current values are null, so
						// every record counts as part of the same group.
						result = true;
					}
				} else {
					// A closed reader ends the loop.
					result = false;
				}
			} else {
				// A data source without a reader makes the condition false on the first test, so
				// the body never runs.
				result = false;
			}

			return result;
		}
		#endregion EvaluateCondition Methods

		#region EvaluateIterator Methods
		protected override void EvaluateIteratorCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			// The reader belongs to the data source, so every expression that shares this source
			// sees the same cursor move.
			this.m_dataSource.ReaderReadNext();
		}
		#endregion EvaluateIterator Methods

		#region BreakValue Property
		public Object BreakValue {
			get {
				return this.m_breakValue;
			}

			set {
				this.m_breakValue = value;
			}
		}
		#endregion BreakValue Property

		#region InitialBreakValue Property
		public Object InitialBreakValue {
			get {
				return this.m_initialBreakValue;
			}

			set {
				this.m_initialBreakValue = value;
			}
		}
		#endregion InitialBreakValue Property

		#region DataSource Property
		public DataSource DataSource {
			get {
				return this.m_dataSource;
			}
		}
		#endregion DataSource Property

		#region GetBreakValue Methods
		/// <summary>
		/// Returns the value that groups the current record, and is called once per condition test.
		/// </summary>
		protected abstract Object GetBreakValue(
			System.Data.IDataReader reader,
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment);
		#endregion GetBreakValue Methods
	}
	#endregion DataSourceForExpression Class Definition

	#region GenericDataSourceForExpression Class Definition
	/// <summary>
	/// Gets the break value by evaluating m_breakValueExpression, and lets event handlers supply or
	/// replace that value.
	/// </summary>
	class GenericDataSourceForExpression : DataSourceForExpression {
		protected Expression m_breakValueExpression;

		#region GenericDataSourceForExpression (constructors)
		public GenericDataSourceForExpression(DataSource dataSource)
			: base(dataSource) {
			this.Initialize(null);
		}

		public GenericDataSourceForExpression(
			Object initialBreakValue, DataSource dataSource)
			: base(initialBreakValue, dataSource) {

			this.Initialize(null);
		}

		public GenericDataSourceForExpression(
			Expression breakValueExpression, DataSource dataSource)
			: base(dataSource) {

			this.Initialize(breakValueExpression);
		}

		public GenericDataSourceForExpression(
			Object initialBreakValue, Expression breakValueExpression, DataSource dataSource)
			: base(initialBreakValue, dataSource) {

			this.Initialize(breakValueExpression);
		}

		/// <summary>
		/// Copies the initial break value, the data source and the expression. It does not copy the
		/// current break value or any event subscribers.
		/// </summary>
		public GenericDataSourceForExpression(
			GenericDataSourceForExpression genericDataSourceForExpression)
			: base(genericDataSourceForExpression.m_initialBreakValue, genericDataSourceForExpression.DataSource) {

			this.Initialize(genericDataSourceForExpression.m_breakValueExpression);
		}

		private void Initialize(Expression breakValueExpression) {
			this.m_breakValueExpression = breakValueExpression;
		}
		#endregion GenericDataSourceForExpression (constructors)

		#region GetBreakValue Methods
		/// <summary>
		/// Raises GetBreakValueInvoked with a null value. It computes the value only if no handler
		/// set one, then raises GetBreakValueCompleted, whose handlers may still change it. The
		/// final value is returned.
		/// </summary>
		protected override Object GetBreakValue(
			System.Data.IDataReader reader,
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			BreakValueEventArgs eventArguments = new BreakValueEventArgs(
				reader, elementRenderer, environment, null);
			this.OnGetBreakValueInvoked(eventArguments);

			// Because null means that no handler answered, a handler cannot make the break value
			// null; the Core method runs instead.
			if (eventArguments.BreakValue == null) {
				eventArguments.BreakValue = this.GetBreakValueCore(reader, elementRenderer, environment);
			}

			this.OnGetBreakValueCompleted(eventArguments);
			return eventArguments.BreakValue;
		}

		protected virtual Object GetBreakValueCore(
			System.Data.IDataReader reader,
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			Object result;
			// Constructors that take no expression leave m_breakValueExpression null, and it is
			// passed to the engine as it is.
			result = Engine.EvaluateExpression(this.m_breakValueExpression, elementRenderer, environment);
			return result;
		}

		protected virtual void OnGetBreakValueInvoked(BreakValueEventArgs eventArgs) {
			if (this.GetBreakValueInvoked != null) {
				this.GetBreakValueInvoked(this, eventArgs);
			}
		}

		protected virtual void OnGetBreakValueCompleted(BreakValueEventArgs eventArgs) {
			if (this.GetBreakValueCompleted != null) {
				this.GetBreakValueCompleted(this, eventArgs);
			}
		}
		#endregion Methods

		#region BreakValueExpression Property
		public Expression BreakValueExpression {
			get {
				return this.m_breakValueExpression;
			}

			set {
				this.m_breakValueExpression = value;
			}
		}
		#endregion BreakValueExpression Property

		#region GetBreakValue Events

		public event BreakValueEventHandler GetBreakValueInvoked;

		public event BreakValueEventHandler GetBreakValueCompleted;

		#endregion GetBreakValue Events
	}
	#endregion GenericDataSourceForExpression Class Definition

	#region ColumnDataSourceForExpression Class Definition
	/// <summary>
	/// Takes the break value from a fixed column of the current record instead of from an
	/// expression. The Invoked handlers still run first and can override it.
	/// </summary>
	class ColumnDataSourceForExpression : GenericDataSourceForExpression {
		protected int m_breakValueColumn;

		#region ColumnDataSourceForExpression (constructor)
		public ColumnDataSourceForExpression(
			int breakValueColumn, DataSource dataSource)
			: base(dataSource) {

			this.m_breakValueColumn = breakValueColumn;
		}
		#endregion ColumnDataSourceForExpression

		#region GetBreakValue Methods
		protected override Object GetBreakValueCore(
			System.Data.IDataReader reader,
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			Object result;

			//The break expression is based on a field value
			result = reader[this.m_breakValueColumn];

			return result;
		}
		#endregion GetBreakValue Methods
	}
	#endregion ColumnDataSourceForExpression Class Definition

	#region CounterForExpression Class Definition
	/// <summary>
	/// Passes the condition exactly Count times after each initialization; a Count of zero or less
	/// gives no passes.
	/// </summary>
	class CounterForExpression : ForExpression {
		/// <summary>
		/// Fixed number of passes.
		/// </summary>
		protected int CountInternal;
		/// <summary>
		/// Passes remaining. It defaults to 0, so the condition is false until the initializer has
		/// run.
		/// </summary>
		protected int CurrentInternal;

		#region CounterForExpression (constructor)
		public CounterForExpression(int count) {
			this.CountInternal = count;
		}
		#endregion CounterForExpression (constructor)

		#region EvaluateInitializer Methods
		protected override void EvaluateInitializerCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			// Each initialization restarts the countdown, so the same instance can be run again.
			this.CurrentInternal = this.CountInternal;
		}
		#endregion EvaluateInitializer Methods

		#region EvaluateCondition Methods
		protected override bool EvaluateConditionCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {
			// With Count 3, Current goes 3, 2, 1 with the condition true, then 0 with the
			// condition false after the third iteration.
			return this.CurrentInternal > 0;
		}
		#endregion EvaluateCondition Methods

		#region EvaluateIterator Methods
		protected override void EvaluateIteratorCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			this.CurrentInternal--;
		}
		#endregion EvaluateIterator Methods

		#region Clone Methods
		/// <summary>
		/// Both counters are value types, so a copy made in the middle of a loop continues from the
		/// same Current on its own.
		/// </summary>
		public override ForExpression Clone() {
			CounterForExpression counterForExpression = (CounterForExpression) this.MemberwiseClone();

			return counterForExpression;
		}
		#endregion Clone Methods

		#region Count Property
		public int Count {
			get {
				return this.CountInternal;
			}

			set {
				this.CountInternal = value;
			}
		}
		#endregion Count Property

		#region Current Property
		public int Current {
			get {
				return this.CurrentInternal;
			}
		}
		#endregion Current Property
	}
	#endregion CounterForExpression Class Definition

	#region ForExpressionCollection Class Definition
	/// <summary>
	/// Typed list of loop expressions on top of CollectionBase.
	/// </summary>
	class ForExpressionCollection : System.Collections.CollectionBase {
		#region ForExpressionCollection (constructors)
		public ForExpressionCollection() {
		}

		public ForExpressionCollection(System.Collections.ICollection items) {
			this.AddRange(items);
		}

		public ForExpressionCollection(params ForExpression[] items) {
			this.AddRange(items);
		}
		#endregion ForExpressionCollection (constructors)

		#region Methods
		/// <summary>
		/// A null item is ignored and -1 is returned; otherwise the new index is returned.
		/// </summary>
		public int Add(ForExpression item) {
			int result = -1;

			if (item != null) {
				result = this.List.Add(item);
			}

			return result;
		}

		/// <summary>
		/// Items are not null-checked here; each is cast to ForExpression, so a collection holding
		/// another type throws InvalidCastException.
		/// </summary>
		public void AddRange(System.Collections.ICollection items) {
			if (items != null) {
				System.Collections.IList innerList = this.List;

				foreach (ForExpression item in items) {
					innerList.Add(item);
				}
			}
		}

		public void Remove(ForExpression item) {
			if (item != null) {
				this.List.Remove(item);
			}
		}

		public void Insert(int index, ForExpression item) {
			if (item != null) {
				this.List.Insert(index, item);
			}
		}
		#endregion Methods

		#region Properties
		public ForExpression this[int index] {
			get {
				return (ForExpression) (this.List[index]);
			}

			set {
				this.List[index] = value;
			}
		}

		public int IndexOf(ForExpression item) {
			return (this.List.IndexOf(item));
		}
		#endregion Properties

		#region Status Properties
		/// <summary>
		/// True when the count is zero.
		/// </summary>
		public bool IsEmpty {
			get {
				return (this.Count <= 0);
			}
		}
		#endregion Status Properties
	}
	#endregion ForExpressionCollection Class Definition

	#region GenericForExpression Class Definition
	/// <summary>
	/// Delegates the initializer, condition and iterator to Engine.EvaluateExpression in the
	/// current renderer and environment.
	/// </summary>
	class GenericForExpression : ForExpression {
		protected Expression m_initializer;
		protected BooleanExpression m_condition;
		protected Expression m_iterator;

		#region GenericForExpression (constructors)
		public GenericForExpression(
			Expression initializer, BooleanExpression condition, Expression iterator) {

			this.m_initializer = initializer;
			this.m_condition = condition;
			this.m_iterator = iterator;
		}

		/// <summary>
		/// Condition only: the initializer and iterator are null, so only the condition governs the
		/// loop.
		/// </summary>
		public GenericForExpression(BooleanExpression condition) {
			this.m_initializer = null;
			this.m_condition = condition;
			this.m_iterator = null;
		}
		#endregion GenericForExpression

		#region EvaluateInitializer Methods
		protected override void EvaluateInitializerCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			Engine.EvaluateExpression(this.m_initializer, elementRenderer, environment);
		}
		#endregion EvaluateInitializer Methods

		#region EvaluateCondition Methods
		protected override bool EvaluateConditionCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			bool result;
			// The engine's result is unboxed to bool, so the condition expression must produce a
			// boolean.
			result = (bool) (Engine.EvaluateExpression(this.m_condition, elementRenderer, environment));
			return result;
		}
		#endregion EvaluateCondition Methods

		#region EvaluateIterator Methods
		protected override void EvaluateIteratorCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			// A null iterator makes the iteration step do nothing.
			if (this.m_iterator != null) {
				Engine.EvaluateExpression(this.m_iterator, elementRenderer, environment);
			}
		}
		#endregion EvaluateIterator Methods

		#region Clone Methods
		/// <summary>
		/// Each expression that is present is cloned, so the copy's expressions are separate
		/// instances from this one's.
		/// </summary>
		public override ForExpression Clone() {
			GenericForExpression genericForExpression = 
				(GenericForExpression) this.MemberwiseClone();

			if (this.m_initializer != null) {
				genericForExpression.m_initializer = this.m_initializer.Clone();
			}

			if (this.m_condition != null) {
				// The condition's Clone result is cast back, so it must return a
				// BooleanExpression.
				genericForExpression.m_condition = (BooleanExpression)this.m_condition.Clone();
			}

			if (this.m_iterator != null) {
				genericForExpression.m_iterator = this.m_iterator.Clone();
			}

			return genericForExpression;
		}
		#endregion Clone Methods

		#region InitializerExpression Property
		public Expression InitializerExpression {
			get {
				return this.m_initializer;
			}

			set {
				this.m_initializer = value;
			}
		}
		#endregion InitializerExpression Property

		#region ConditionExpression Property
		public BooleanExpression ConditionExpression {
			get {
				return this.m_condition;
			}

			set {
				this.m_condition = value;
			}
		}
		#endregion ConditionExpression Property

		#region IteratorExpression Property
		public Expression IteratorExpression {
			get {
				return this.m_iterator;
			}

			set {
				this.m_iterator = value;
			}
		}
		#endregion IteratorExpression Property
	}
	#endregion GenericForExpression

	#region PassiveDataSourceForExpression Class Definition
	/// <summary>
	/// Keeps looping while its data source's reader is ready. It leaves moving the reader to its
	/// sub-expressions and runs their initializers as part of its own.
	/// </summary>
	class PassiveDataSourceForExpression : ForExpression {
		public DataSource DataSource;
		protected ForExpressionCollection m_forExpressions;

		#region PassiveDataSourceForExpression (constructor)
		public PassiveDataSourceForExpression(
			DataSource dataSource) {

			this.Initialize(dataSource, null);
		}

		public PassiveDataSourceForExpression(
			ForExpression forExpression, DataSource dataSource) {

			this.Initialize(
				dataSource,
				new ForExpressionCollection(forExpression));
		}

		public PassiveDataSourceForExpression(
			DataSource dataSource, params ForExpression[] forExpressions) {

			this.Initialize(
				dataSource,
				new ForExpressionCollection(forExpressions));
		}

		private void Initialize(
			DataSource dataSource, ForExpressionCollection forExpressions) {

			// The DataSource-only constructor passes null, which becomes an empty collection, so
			// m_forExpressions is never null.
			if (forExpressions == null) {
				forExpressions = new ForExpressionCollection();
			}

			// The DataSource field may be null; the condition then returns false.
			this.DataSource = dataSource;
			this.m_forExpressions = forExpressions;
		}
		#endregion PassiveDataSourceForExpression (constructors)

		#region EvaluateInitializer Methods
		protected override void EvaluateInitializerCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			if (this.DataSource != null) {
				//The current record is invalid (meta data of first records) -> we move to the first record with data.
				if (!this.DataSource.SetupDataReader()) {
					// The reader is advanced directly here, because this type's own iterator does
					// nothing.
					this.DataSource.ReaderReadNext();
				}
			}


			foreach (ForExpression forExpression in this.m_forExpressions) {
				//If any sub for expression is part of the chain and they are
				//executed by this for expression, they should no be executed again
				//while evaluating the initializer. Make sure that the initializer
				//of the sub is evaluated.
				bool old = forExpression.SkipEvaluateInitializer;
				forExpression.SkipEvaluateInitializer = false;
				forExpression.EvaluateInitializer(elementRenderer, environment);
				// Restoring the flag keeps direct calls to the sub-expression's
				// EvaluateInitializer skipped, so its initializer runs only through this loop.
				forExpression.SkipEvaluateInitializer = old;
			}
		}
		#endregion EvaluateInitializer Methods

		#region EvaluateCondition Methods
		protected override bool EvaluateConditionCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {

			bool result;

			if (this.DataSource != null) {
				// The loop ends only when the shared reader stops being ready.
				result = this.DataSource.IsReaderReady();
			} else {
				result = false;
			}

			return result;
		}
		#endregion EvaluateCondition Methods

		#region EvaluateIterator Methods
		protected override void EvaluateIteratorCore(
			ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment) {
			//Do nothing.
			//The sub for expressions will be responsible to move the cursor
			//through the data source.
		}
		#endregion EvaluateIterator Methods

		#region Clone Methods
		public override ForExpression Clone() {
			PassiveDataSourceForExpression passiveDataSourceForExpression = 
				(PassiveDataSourceForExpression) this.MemberwiseClone();
			
			// The new collection holds the same sub-expression instances, not clones. Adding them
			// to it sets their SkipEvaluateInitializer to true again.
			passiveDataSourceForExpression.m_forExpressions = new ForExpressionCollection(this.m_forExpressions);

			return passiveDataSourceForExpression;
		}
		#endregion Clone Methods

		#region ForExpressions property
		/// <summary>
		/// This returns the nested collection, typed as its base class. Items added through this
		/// property still go through the overridden insert hook.
		/// </summary>
		public Xceed.Reporting.Paper.ForExpressionCollection ForExpressions {
			get {
				return this.m_forExpressions;
			}
		}
		#endregion ForExpressions property

		#region PaperForExpressionCollection Class Definition
		/// <summary>
		/// Inside PassiveDataSourceForExpression, the unqualified name ForExpressionCollection
		/// refers to this nested class, so every collection created here marks its items.
		/// </summary>
		protected class ForExpressionCollection : Xceed.Reporting.Paper.ForExpressionCollection {
			public ForExpressionCollection() {
			}
			public ForExpressionCollection(System.Collections.ICollection items)
				: base(items) {
			}
			public ForExpressionCollection(params ForExpression[] items)
				: base(items) {
			}

			protected override void OnInsertComplete(int index, object value) {
				base.OnInsertComplete(index, value);

				ForExpression forExpression = (ForExpression) value;

				// Add, AddRange, Insert and the constructors all reach this hook. Replacing an
				// item through the indexer goes through OnSetComplete instead, which is not
				// overridden, so that item keeps its flag.
				forExpression.SkipEvaluateInitializer = true;
			}
		}
		#endregion PaperForExpressionCollection Class Definition
	}
	#endregion PassiveDataSourceForExpression Class Definition
}
