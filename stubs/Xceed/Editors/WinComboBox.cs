// Stand-in for Xceed.Editors (component library), written from its callers in 005: WinComboBox is a
// text area with a drop-down button that opens a ListBox of its items (rows of column values).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Editors
{
	public enum EnhancedBorderStyle
	{
		None,
		FixedSingle
	}

	public enum ColumnSortDirection
	{
		None,
		Ascending,
		Descending
	}

	public class ColumnInfo
	{
		private bool _visible;

		/// <summary>
		/// This stub keeps only the visibility flag and ignores the name, data type, width, display
		/// index and sort direction, whereas the library's ColumnInfo keeps them as the column's
		/// settings.
		/// </summary>
		public ColumnInfo(string name, Type dataType, int width, int displayIndex, ColumnSortDirection sortDirection, bool visible)
		{
			_visible = visible;
		}

		internal bool Visible { get { return _visible; } }
	}

	public class ColumnInfoCollection
	{
		private ArrayList _list = new ArrayList();

		public void AddRange(ColumnInfo[] columns)
		{
			_list.AddRange(columns);
		}

		internal bool IsVisible(int index)
		{
			return index >= _list.Count || ((ColumnInfo)_list[index]).Visible;
		}
	}

	public class ComboBoxItem
	{
		private object[] _values;
		private ColumnInfoCollection _columns;

		internal ComboBoxItem(object[] values, ColumnInfoCollection columns)
		{
			_values = values;
			_columns = columns;
		}

		public object[] Values { get { return _values; } }

		internal string FirstText
		{
			get { return _values.Length > 0 ? Convert.ToString(_values[0]) : ""; }
		}

		public override string ToString()
		{
			string text = null;
			for (int i = 0; i < _values.Length; i++)
			{
				if (_columns.IsVisible(i))
					text = text == null ? Convert.ToString(_values[i]) : text + "  " + Convert.ToString(_values[i]);
			}
			return text == null ? "" : text;
		}
	}

	public class ComboBoxItemCollection : IEnumerable
	{
		private ArrayList _list = new ArrayList();
		private WinComboBox _owner;

		internal ComboBoxItemCollection(WinComboBox owner)
		{
			_owner = owner;
		}

		public int Count { get { return _list.Count; } }

		public ComboBoxItem this[int index] { get { return (ComboBoxItem)_list[index]; } }

		/// <summary>Adds a row: an object[] gives one value per column, anything else is the first column's value.</summary>
		public int Add(object item)
		{
			object[] values = item as object[];
			if (values == null)
				values = new object[] { item };
			return _list.Add(new ComboBoxItem(values, _owner.Columns));
		}

		public void Clear()
		{
			_list.Clear();
			_owner.SetSelectedIndex(-1, true);
		}

		public IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		internal int IndexOfText(string text)
		{
			for (int i = 0; i < _list.Count; i++)
			{
				if (((ComboBoxItem)_list[i]).FirstText == text)
					return i;
			}
			return -1;
		}
	}

	/// <summary>The edit part of a WinComboBox.</summary>
	public class TextBoxArea : TextBox
	{
		public TextBoxArea()
		{
			BorderStyle = System.Windows.Forms.BorderStyle.None;
		}
	}

	/// <summary>The list a WinComboBox drops down.</summary>
	public class ComboBoxDropDown : Control, ISupportInitialize
	{
		private ListBox _listBox = new ListBox();

		public ComboBoxDropDown()
		{
			_listBox.Dock = DockStyle.Fill;
			_listBox.IntegralHeight = false;
			Controls.Add(_listBox);
		}

		internal ListBox ListBox { get { return _listBox; } }

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout(false);
		}
	}

	public class WinComboBox : Control, ISupportInitialize
	{
		private TextBoxArea _textBoxArea = new TextBoxArea();
		private WinButton _dropDownButton;
		private ComboBoxDropDown _dropDownControl = new ComboBoxDropDown();
		private ToolStripDropDown _popup;
		private ColumnInfoCollection _columns = new ColumnInfoCollection();
		private ComboBoxItemCollection _items;
		private int _selectedIndex = -1;
		private bool _allowFreeText = true;
		private bool _settingText;
		private EnhancedBorderStyle _borderStyle = EnhancedBorderStyle.FixedSingle;
		private Margins _imagePadding;
		private Margins _textPadding;

		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;

		public WinComboBox()
		{
			_items = new ComboBoxItemCollection(this);
			BackColor = SystemColors.Window;
			_textBoxArea.TextChanged += new EventHandler(textBoxArea_TextChanged);
			Controls.Add(_textBoxArea);
			WinButton button = new WinButton();
			button.ButtonType = new ButtonType(ButtonBackgroundImageType.WindowsStyle, ButtonImageType.ComboDropDown);
			button.CanSelect = false;
			button.Width = 17;
			Controls.Add(button);
			DropDownButton = button;
			_dropDownControl.ListBox.Click += new EventHandler(listBox_Click);
		}

		protected override Size DefaultSize
		{
			get { return new Size(121, 20); }
		}

		public TextBoxArea TextBoxArea { get { return _textBoxArea; } }

		public ComboBoxDropDown DropDownControl { get { return _dropDownControl; } }

		public ColumnInfoCollection Columns { get { return _columns; } }

		public ComboBoxItemCollection Items { get { return _items; } }

		public WinButton DropDownButton
		{
			get { return _dropDownButton; }
			set
			{
				if (_dropDownButton != null)
				{
					_dropDownButton.Click -= new EventHandler(dropDownButton_Click);
					Controls.Remove(_dropDownButton);
				}
				_dropDownButton = value;
				if (value != null)
				{
					value.Click += new EventHandler(dropDownButton_Click);
					if (value.Parent != this)
						Controls.Add(value);
				}
				PerformLayout();
			}
		}

		/// <summary>When false, the text can only come from the list.</summary>
		public bool AllowFreeText
		{
			get { return _allowFreeText; }
			set { _allowFreeText = value; _textBoxArea.ReadOnly = !value; }
		}

		public EnhancedBorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set { _borderStyle = value; PerformLayout(); Invalidate(); }
		}

		public Margins ImagePadding
		{
			get { return _imagePadding; }
			set { _imagePadding = value; }
		}

		public Margins TextPadding
		{
			get { return _textPadding; }
			set { _textPadding = value; PerformLayout(); }
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set { SetSelectedIndex(value, true); }
		}

		public ComboBoxItem SelectedItem
		{
			get { return _selectedIndex < 0 ? null : _items[_selectedIndex]; }
			set
			{
				int index = -1;
				for (int i = 0; i < _items.Count; i++)
				{
					if (_items[i] == value)
						index = i;
				}
				SetSelectedIndex(index, true);
			}
		}

		/// <summary>Selects an item; showText puts its first value into the text area.</summary>
		internal void SetSelectedIndex(int index, bool showText)
		{
			if (index < -1 || index >= _items.Count)
				throw new ArgumentOutOfRangeException("index");
			bool changed = index != _selectedIndex;
			_selectedIndex = index;
			if (showText)
			{
				_settingText = true;
				_textBoxArea.Text = index >= 0 ? _items[index].FirstText : "";
				_settingText = false;
			}
			if (changed)
			{
				if (SelectedIndexChanged != null)
					SelectedIndexChanged(this, EventArgs.Empty);
				if (SelectedValueChanged != null)
					SelectedValueChanged(this, EventArgs.Empty);
			}
		}

		private void textBoxArea_TextChanged(object sender, EventArgs e)
		{
			if (!_settingText)
				SetSelectedIndex(_items.IndexOfText(_textBoxArea.Text), false);
		}

		private void dropDownButton_Click(object sender, EventArgs e)
		{
			if (_popup == null)
			{
				ToolStripControlHost host = new ToolStripControlHost(_dropDownControl);
				host.Margin = Padding.Empty;
				host.Padding = Padding.Empty;
				host.AutoSize = false;
				_popup = new ToolStripDropDown();
				_popup.Padding = Padding.Empty;
				_popup.Items.Add(host);
			}
			ListBox list = _dropDownControl.ListBox;
			list.Items.Clear();
			foreach (ComboBoxItem item in _items)
				list.Items.Add(item);
			list.Font = Font;
			_dropDownControl.Size = new Size(Width, Math.Max(1, Math.Min(_items.Count, 12)) * list.ItemHeight + 4);
			_popup.Items[0].Size = _dropDownControl.Size;
			_popup.Show(this, new Point(0, Height));
			_dropDownControl.Location = Point.Empty; // Mono leaves the hosted control off its host
			list.SelectedIndex = _selectedIndex;
			list.Focus();
		}

		private void listBox_Click(object sender, EventArgs e)
		{
			int index = _dropDownControl.ListBox.SelectedIndex;
			_popup.Close();
			if (index >= 0)
				SetSelectedIndex(index, true);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			Rectangle r = ClientRectangle;
			if (_borderStyle != EnhancedBorderStyle.None)
				r.Inflate(-1, -1);
			if (_dropDownButton != null && _dropDownButton.Parent == this)
			{
				_dropDownButton.SetBounds(r.Right - _dropDownButton.Width, r.Top, _dropDownButton.Width, r.Height);
				r.Width -= _dropDownButton.Width;
			}
			Xceed.UI.Margins m = _textPadding.Value;
			_textBoxArea.SetBounds(r.X + m.Left + 1, r.Y + m.Top + 1, Math.Max(0, r.Width - m.Left - m.Right - 1), Math.Max(0, r.Height - m.Top - m.Bottom - 1));
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			_textBoxArea.BackColor = BackColor;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_borderStyle != EnhancedBorderStyle.None)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout(true);
		}
	}
}
