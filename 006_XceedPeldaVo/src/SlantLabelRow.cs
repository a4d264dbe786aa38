/*
 * Draws a grid row whose cells are slanted trapezoids, each with its text rotated to follow the
 * slant. The row keeps Angle, the two label colors and LabelOffset in its property store under
 * private static keys. Each getter returns the stored value, or a virtual default when none is
 * stored. Each setter stores the value, invalidates the row and raises its change event through
 * the Events list. PaintBackground first has every SlantLabelCell compute its trapezoid, then
 * makes three more passes over the cached shapes: fill, grid lines, rotated text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Editors;

namespace Xceed.PeldaVo
{
    /// <summary>
    /// Cells are always created as SlantLabelCell, and PaintBackground casts every cell to that
    /// type, so CreateCell and CellType must stay in agreement.
    /// </summary>
    public class SlantLabelRow: HiddenCellsRow
    {
        public SlantLabelRow()
        {
        }

        /// <summary>
        /// Called by CreateInstance with the current row as the template passed to the base
        /// constructor.
        /// </summary>
        protected SlantLabelRow( SlantLabelRow template ): base( template )
        {
        }

        public SlantLabelRow( Xceed.Grid.RowSelector rowSelector )
			: base( rowSelector )
		{

		}

		/// <summary>
		/// Builds the new row through the protected template constructor, so the instance is a
		/// SlantLabelRow rather than a plain base row.
		/// </summary>
		protected override Row CreateInstance()
		{
            return new SlantLabelRow( this );
		}

		protected override Cell CreateCell( Column parentColumn )
		{
			return new SlantLabelCell( parentColumn );
		}

		protected override Type CellType
		{
			get
			{
				return typeof( SlantLabelCell );
			}
		}

		#region Angle Public Property

		/// <summary>
		/// Gets or sets the angle.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">value must be greater than 0 and less than or equal to 90.</exception>
		public int Angle
		{
			get
			{
				// A null result means no angle was ever stored (or it was reset), so the getter
				// falls back to DefaultAngle.
				object value = this.GetPropertyValue( AnglePropertyKey );

				if( value != null )
					return ( int ) value;

				return this.DefaultAngle;
			}

			set
			{
				// Zero is excluded: at 0 degrees Tan would be 0, and the text offset in
				// PaintBackground divides the font height by Tan.
				if( ( value < 1 ) || ( value > 90 ) )
					throw new System.ArgumentOutOfRangeException( "value", "Angle must be greater than 0 and less than or equal to 90" );

                // The boxed int is compared with the stored object. When nothing is stored yet,
                // setting 90 still stores it and raises AngleChanged, even though the getter
                // already returned 90.
                if( value.Equals( this.GetPropertyValue( AnglePropertyKey ) ) )
					return;

                this.Properties[ AnglePropertyKey ] = value;

				// The repaint is requested before AngleChanged is raised.
				this.Invalidate();
				this.OnAngleChanged( EventArgs.Empty );
			}
		}

        protected virtual int DefaultAngle
        {
            get
            {
                return 90;
            }
        }

		/// <summary>
		/// Removing the stored value makes the getter fall back to DefaultAngle; repaint and event
		/// happen only when a value had actually been stored.
		/// </summary>
		public void ResetDefaultAngle()
		{
			if( this.IsPropertyDefined( AnglePropertyKey ) )
			{
                this.RemovePropertyValue(AnglePropertyKey);

				this.Invalidate();
				this.OnAngleChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// True only while a value is stored, so designer serialization skips a row left at its
		/// default angle.
		/// </summary>
		internal bool ShouldSerializeAngle()
		{
            return this.IsPropertyDefined(AnglePropertyKey);
		}

		#endregion Angle Public Property


		#region Events

		/// <summary>
		/// These keys match only by reference, so each property and event gets its own unique
		/// object as key.
		/// </summary>
		private static object AnglePropertyKey = new object();

		private static object AngleChangedEventKey = new object();

		public event EventHandler AngleChanged
		{
			add
			{
				this.Events.AddHandler( AngleChangedEventKey, value );
			}
			remove
			{
				this.Events.RemoveHandler( AngleChangedEventKey, value );
			}
		}

		protected virtual void OnAngleChanged( EventArgs e )
		{
			this.RaiseEvent( AngleChangedEventKey, e );
		}

        #endregion

        #region Helper method

        /// <summary>
        /// Converts degrees to radians, for example 45 gives π/4, about 0.785.
        /// </summary>
        public double AngleInRadian
        {
            get
            {
                return Math.PI * this.Angle / 180; 
            }
        }


        public double Cos
        {
            get
            {
                return Math.Cos(this.AngleInRadian);
            }
        }

        public double Sin
        {
            get
            {
                return Math.Sin(this.AngleInRadian);
            }
        }
        

        /// <summary>
        /// At 90 degrees Math.Tan(π/2) returns a very large finite number (about 1.6e16) rather
        /// than infinity, so dividing a font height by it yields a value just above zero.
        /// </summary>
        public double Tan
        {
            get
            {
                return Math.Tan(this.AngleInRadian);
            }
        }
        #endregion

        #region SlantLabelsBackColor Public Property

        /// <summary>
        /// Gets or sets the value of the slantLabels background color.
        /// </summary>
        [Category( "Appearance" )]
        [Description( "The slantLabels background color." )]
        public Color SlantLabelsBackColor
        {
            get
            {
                object value = this.GetPropertyValue(SlantLabelsBackColorPropertyKey);

                if (value != null)
                    return (Color)value;

                return this.DefaultSlantLabelsBackColor;
            }

            set
            {
                // Color.Empty is never stored; assigning it resets to DefaultSlantLabelsBackColor
                // and raises the event only if a color had been stored.
                if (value.IsEmpty)
                {
                    this.ResetSlantLabelsBackColor();
                }
                else
                {
                    // Same no-change test as Angle: the boxed Color is compared with the stored
                    // value, and null never matches.
                    if (value.Equals(this.GetPropertyValue(SlantLabelsBackColorPropertyKey)))
                        return;

                    this.Properties[SlantLabelsBackColorPropertyKey] = value;

                    this.Invalidate();
                    this.OnSlantLabelsBackColorChanged(EventArgs.Empty);
                }

            }
        }

        /// <summary>
        /// Used when no back color is stored; derived rows can override it.
        /// </summary>
        protected internal virtual Color DefaultSlantLabelsBackColor
        {
            get
            {
                return SystemColors.Control;
            }
        }

        public void ResetSlantLabelsBackColor()
        {
            if (this.IsPropertyDefined(SlantLabelsBackColorPropertyKey))
            {
                this.RemovePropertyValue(SlantLabelsBackColorPropertyKey);

                this.Invalidate();
                this.OnSlantLabelsBackColorChanged(EventArgs.Empty);
            }
        }

        internal bool ShouldSerializeSlantLabelsBackColor()
        {
            return this.IsPropertyDefined(SlantLabelsBackColorPropertyKey);
        }

        readonly private static object SlantLabelsBackColorPropertyKey = new object();

        readonly private static object SlantLabelsBackColorChangedEventKey = new object();

        [Category("Property Changed")]
        [Description("Raised when the value of the SlantLabelsBackColor property is changed.")]
        public event EventHandler SlantLabelsBackColorChanged
        {
            add
            {
                this.Events.AddHandler(SlantLabelsBackColorChangedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(SlantLabelsBackColorChangedEventKey, value);
            }
        }

        protected virtual void OnSlantLabelsBackColorChanged(EventArgs e)
        {
            this.RaiseEvent(SlantLabelsBackColorChangedEventKey, e);
        }
        #endregion

        #region SlantLabelsForeColor Public Property

        /// <summary>
        /// Gets or sets the value of the slantLabels foreground color.
        /// </summary>
        [Category( "Appearance" )]
        [Description( "The slantLabels background color." )]
        public Color SlantLabelsForeColor
        {
            get
            {
                object value = this.GetPropertyValue(SlantLabelsForeColorPropertyKey);

                if (value != null)
                    return (Color)value;

                return this.DefaultSlantLabelsForeColor;
            }

            set
            {
                // Color.Empty resets to DefaultSlantLabelsForeColor instead of being stored.
                if (value.IsEmpty)
                {
                    this.ResetSlantLabelsForeColor();
                }
                else
                {
                    if (value.Equals(this.GetPropertyValue(SlantLabelsForeColorPropertyKey)))
                        return;

                    this.Properties[SlantLabelsForeColorPropertyKey] = value;

                    this.Invalidate();
                    this.OnSlantLabelsForeColorChanged(EventArgs.Empty);
                }

            }
        }

        /// <summary>
        /// Used when no fore color is stored; derived rows can override it.
        /// </summary>
        protected internal virtual Color DefaultSlantLabelsForeColor
        {
            get
            {
                return SystemColors.ControlText;
            }
        }

        public void ResetSlantLabelsForeColor()
        {
            if (this.IsPropertyDefined(SlantLabelsForeColorPropertyKey))
            {
                this.RemovePropertyValue(SlantLabelsForeColorPropertyKey);

                this.Invalidate();
                this.OnSlantLabelsForeColorChanged(EventArgs.Empty);
            }
        }

        internal bool ShouldSerializeSlantLabelsForeColor()
        {
            return this.IsPropertyDefined(SlantLabelsForeColorPropertyKey);
        }

        readonly private static object SlantLabelsForeColorPropertyKey = new object();

        readonly private static object SlantLabelsForeColorChangedEventKey = new object();

        [Description("Raised when the value of the SlantLabelsForeColor property is changed.")]
        [Category("Property Changed")]
        public event EventHandler SlantLabelsForeColorChanged
        {
            add
            {
                this.Events.AddHandler(SlantLabelsForeColorChangedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(SlantLabelsForeColorChangedEventKey, value);
            }
        }

        protected virtual void OnSlantLabelsForeColorChanged(EventArgs e)
        {
            this.RaiseEvent(SlantLabelsForeColorChangedEventKey, e);
        }

        #endregion

        #region LabelOffset Public Property

        /// <summary>
        /// Gets or sets the horizontal label offset from the polygon edge.
        /// </summary>
        public int LabelOffset
        {
            get
            {
                object value = this.GetPropertyValue(LabelOffsetPropertyKey);

                if (value != null)
                    return (int)value;

                return this.DefaultLabelOffset;
            }

            set
            {
                // Any int is accepted, including negatives; the value becomes the y coordinate of
                // the text in the rotated drawing space.
                if (value.Equals(this.GetPropertyValue(LabelOffsetPropertyKey)))
                    return;

                this.Properties[LabelOffsetPropertyKey] = value;

                this.Invalidate();
                this.OnLabelOffsetChanged(EventArgs.Empty);
            }
        }

        protected virtual int DefaultLabelOffset
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Falls back to DefaultLabelOffset (3); repaint and event happen only when a value had
        /// been stored.
        /// </summary>
        public void ResetDefaultLabelOffset()
        {
            if (this.IsPropertyDefined(LabelOffsetPropertyKey))
            {
                this.RemovePropertyValue(LabelOffsetPropertyKey);

                this.Invalidate();
                this.OnLabelOffsetChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// True only while an offset is stored, so the default is not serialized.
        /// </summary>
        internal bool ShouldSerializeLabelOffset()
        {
            return this.IsPropertyDefined(LabelOffsetPropertyKey);
        }

        #endregion LabelOffset Public Property


        #region Property Changed Events

        private static object LabelOffsetPropertyKey = new object();

        private static object LabelOffsetChangedEventKey = new object();

        public event EventHandler LabelOffsetChanged
        {
            add
            {
                this.Events.AddHandler(LabelOffsetChangedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(LabelOffsetChangedEventKey, value);
            }
        }

        protected virtual void OnLabelOffsetChanged(EventArgs e)
        {
            this.RaiseEvent(LabelOffsetChangedEventKey, e);
        }

        #endregion Property Changed Events


        #region MinHeight property

        /// <summary>
        /// Gives the row a minimum height of 17 pixels unless MinHeight is set.
        /// </summary>
        protected override int DefaultMinHeight
        {
            get
            {
                return 17;
            }
        }

        #endregion MinHeight property


        #region BackColor Row

        /// <summary>
        /// Reports the back color as not ambient; DefaultBackColor supplies SystemColors.Control.
        /// </summary>
        public override bool IsBackColorAmbient
        {
            get
            {
                return false;
            }
        }

        protected override Color DefaultBackColor
        {
            get
            {
                return SystemColors.Control;
            }
        }
        #endregion


        #region Painting

        protected override void PaintBackground(GridPaintEventArgs e)
        {
            base.PaintBackground(e);

            // The angle and its tangent are read once here and reused for every cell in the passes
            // below.
            int numOfCells = this.Cells.Count;
            Graphics graphics = e.Graphics;
            int angle = this.Angle;
            double tan = this.Tan;

            // Update the needed infomation to draw each cell - Fill way
            for (int i = 0; i < numOfCells; i++)
            {
                SlantLabelCell cell = (SlantLabelCell)this.Cells[i];
                // Every trapezoid is computed before any drawing; the later passes only read the
                // cache through GetCachedTrapezoid.
                cell.CalculateTrapezoid();
            }

            //Fill the background area of the cell
            for (int i = 0; i < numOfCells; i++)
            {
                SlantLabelCell cell = (SlantLabelCell)this.Cells[i];
                Trapezoid trapezoid = cell.GetCachedTrapezoid();

                using (SolidBrush brush = new SolidBrush(cell.BackColor))
                {
                    // All fills happen in their own pass before any grid line, so one cell's fill
                    // or seam stroke cannot paint over a grid line already drawn for a neighbour.
                    graphics.FillPolygon(brush, trapezoid.ToPointArray());

                    //Fill a seam that may have been left between this polygon and the next
                    using (Pen pen = new Pen(brush))
                    {
                        graphics.DrawPolygon(pen, trapezoid.ToPointArray());
                    }
                }
            }

            //Draw the grid lines around the cell
            for (int i = 0; i < numOfCells; i++)
            {
                SlantLabelCell cell = (SlantLabelCell)this.Cells[i];
                Trapezoid trapezoid = cell.GetCachedTrapezoid();

                // The full outline, including the slanted left edge, is drawn only for the first
                // displayable column at angles other than 90. Every other cell draws bottom, right
                // and top edges, since its left edge is its neighbour's right edge; at 90 degrees
                // the first cell's left edge is also left undrawn.
                if ((angle != 90) && cell.ParentColumn.IsFirstDisplayable)
                {
                    graphics.DrawPolygon(this.GridControl.GridLinePen, trapezoid.ToPointArray());
                }
                else
                {
                    Pen gridLinePen = this.GridControl.GridLinePen;

                    graphics.DrawLine(gridLinePen, trapezoid.BottomLeft, trapezoid.BottomRight);
                    graphics.DrawLine(gridLinePen, trapezoid.BottomRight, trapezoid.TopRight);
                    graphics.DrawLine(gridLinePen, trapezoid.TopRight, trapezoid.TopLeft);
                }
            }

            // Draw text bounding box
            for (int i = 0; i < numOfCells; i++)
            {
                SlantLabelCell cell = (SlantLabelCell)this.Cells[i];
                Trapezoid trapezoid = cell.GetCachedTrapezoid();

                //Calculate an offset from the bottom left-hand corner of trapezoid so that the text
                //will not be flush against the trapezoid bottom
                int height = Convert.ToInt32(cell.Font.GetHeight(graphics));
                // Worked example with height 13: at 45 degrees tan is 1, so offset is 13; at 60
                // degrees tan is about 1.732, so 13 / 1.732 ≈ 7.5 becomes 8; at 90 degrees the
                // quotient is a tiny positive number, and Ceiling makes it 1.
                int offset = Convert.ToInt32(Math.Ceiling(height / tan));

                // The container scopes the translate and rotate to this cell, so the next cell
                // starts from the untransformed graphics state.
                GraphicsContainer container = graphics.BeginContainer();
                // GDI+ rotates clockwise for positive angles on a y-down surface, so rotating by
                // 360 - angle turns the text counter-clockwise by the angle: 45 gives 315, tilting
                // the baseline up 45 degrees; 90 gives 270, making text run straight up.
                try
                {
                    //Transformation needed for rotating text
                    Point point = trapezoid.BottomLeft;

                    //Use the bottom left corner of the polygon as the origin for drawing
                    graphics.TranslateTransform(point.X, point.Y);

                    //Rotate 360 - _angle degrees to draw the text from the bottom to the top perpendicular
                    //to the border of the polygon
                    graphics.RotateTransform(360 - angle);

                    // The text brush takes the cell's ForeColor, independent of the row's
                    // SlantLabelsForeColor.
                    using (SolidBrush foreBrush = new SolidBrush(cell.ForeColor))
                    {
                        // A null cell value draws as an empty string rather than throwing.
                        string value = cell.Value == null ? string.Empty : cell.Value.ToString();

                        //LabelOffset pixels below the trapezoid, for reasons of readability
                        graphics.DrawString(value, cell.Font, foreBrush, new Point(offset, this.LabelOffset));
                    }
                }
                finally
                {
                    // Ending the container in finally restores the earlier transform even if
                    // DrawString throws, so later cells are not drawn under a leftover rotation.
                    graphics.EndContainer(container);
                }
            }
        }

        #endregion
    }
}
