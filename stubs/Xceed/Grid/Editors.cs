// Stand-in for the Xceed.Grid component library (no registry serves it): cell editors, which lend a
// Windows Forms control to edit a cell through one of its properties, written from the callers.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Editors;

namespace Xceed.Grid.Editors
{
	/// <summary>Edits cells with the template control, reading and writing the named property.</summary>
	public class CellEditorManager
	{
		private Control _templateControl;
		private string _propertyName;
		private bool _inPlace;

		/// <summary>An in-place editor covers the cell; any other is shown at its own size below the cell.</summary>
		public CellEditorManager( Control templateControl, string propertyName, bool inPlace, bool handleActivationClick )
		{
			_templateControl = templateControl;
			_propertyName = propertyName;
			_inPlace = inPlace;
		}

		internal Control TemplateControl
		{
			get { return _templateControl; }
		}

		internal bool InPlace
		{
			get { return _inPlace; }
		}

		private PropertyDescriptor Property
		{
			get { return TypeDescriptor.GetProperties( _templateControl )[ _propertyName ]; }
		}

		internal virtual object GetEditorValue()
		{
			return this.Property.GetValue( _templateControl );
		}

		/// <summary>Shows the value in the editor, converted from its text when the property has another type;
		/// a value the editor cannot take (as a null date) leaves the editor's own value.</summary>
		internal virtual void SetEditorValue( object value )
		{
			PropertyDescriptor property = this.Property;
			try
			{
				if( value != null && !property.PropertyType.IsInstanceOfType( value ) )
					value = property.Converter.ConvertFrom( value.ToString() );
				property.SetValue( _templateControl, value );
			}
			catch( Exception )
			{
			}
		}
	}

	public class ComboBoxEditor : CellEditorManager
	{
		public ComboBoxEditor()
			: base( new WinComboBox(), "Text", true, false )
		{
		}

		public new WinComboBox TemplateControl
		{
			get { return ( WinComboBox )base.TemplateControl; }
		}

		/// <summary>The cell's value is the text of the combo box's text area.</summary>
		internal override object GetEditorValue()
		{
			return this.TemplateControl.TextBoxArea.Text;
		}

		internal override void SetEditorValue( object value )
		{
			this.TemplateControl.TextBoxArea.Text = ( value == null ) ? string.Empty : value.ToString();
		}
	}

	/// <summary>A combo box assigned as a column's cell editor.</summary>
	public class GridComboBox : ComboBox
	{
	}
}
