// Stand-in for Xceed.SmartUI toolbar (component library), written from its callers in 005: the bar is
// a Windows Forms ToolStrip; tools are ToolStrip buttons, labels, separators, drop-down and split
// buttons, combo boxes and text boxes (these two with a caption label showing the tool's Text/Image).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.ToolBar
{
	public class SmartToolBar : SmartControl
	{
		public SmartToolBar()
		{
			Dock = DockStyle.Top;
			ToolStrip strip = new ToolStrip();
			strip.GripStyle = ToolStripGripStyle.Hidden;
			SetView(strip, true);
		}

		public SmartToolBar(IContainer container) : this()
		{
			container.Add(this);
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Tool(text);
		}
	}

	public class Tool : SmartItem
	{
		private ToolStripLabel _caption;

		public Tool()
		{
		}

		public Tool(string text) : base(text)
		{
		}

		internal override void AddStripItems(ToolStripItemCollection target)
		{
			ToolStripItem item = StripItem;
			if (item is ToolStripControlHost)
			{
				if (_caption == null)
				{
					_caption = new ToolStripLabel();
					Changed();
				}
				target.Add(_caption);
			}
			target.Add(item);
		}

		internal override void Changed()
		{
			ToolStripControlHost host = _stripItem as ToolStripControlHost;
			if (host == null)
			{
				base.Changed();
				return;
			}
			ShowState(host);
			host.AutoSize = false;
			host.Width = Width > 0 ? Width : 100;
			if (_caption != null)
			{
				ShowState(_caption);
				_caption.Text = Text;
				_caption.Image = Image;
				_caption.Available = Visible && (Text.Length > 0 || Image != null);
			}
		}
	}

	public class SeparatorTool : Tool
	{
		internal override ToolStripItem CreateStripItem()
		{
			return new ToolStripSeparator();
		}
	}

	public class LabelTool : Tool
	{
		public LabelTool(string text) : base(text)
		{
		}

		internal override ToolStripItem CreateStripItem()
		{
			return new ToolStripLabel();
		}
	}

	/// <summary>A button dropping down its Items (menu items).</summary>
	public class MenuTool : Tool
	{
		public MenuTool(string text) : base(text)
		{
		}

		internal override ToolStripItem CreateStripItem()
		{
			return new ToolStripDropDownButton();
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Xceed.SmartUI.Controls.MenuBar.MenuItem(text);
		}
	}

	/// <summary>A button (raising Click) with an arrow dropping down its Items.</summary>
	public class MixedTool : Tool
	{
		public MixedTool(string text) : base(text)
		{
		}

		internal override ToolStripItem CreateStripItem()
		{
			ToolStripSplitButton button = new ToolStripSplitButton();
			button.ButtonClick += new EventHandler(button_ButtonClick);
			return button;
		}

		private void button_ButtonClick(object sender, EventArgs e)
		{
			RaiseClick();
		}

		internal override void OnStripClick()
		{
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Xceed.SmartUI.Controls.MenuBar.MenuItem(text);
		}
	}

	/// <summary>A button that stays pressed; grouped neighbours act as one choice.</summary>
	public class CheckTool : Tool
	{
		private bool _checked;
		private bool _grouped;

		public event EventHandler CheckedChanged;

		public CheckTool()
		{
		}

		public CheckTool(string text) : base(text)
		{
		}

		public bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value)
					return;
				_checked = value;
				Changed();
				if (value && _grouped)
					UncheckGroup();
				if (CheckedChanged != null)
					CheckedChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Grouped check tools next to each other in one collection: checking one unchecks the others.</summary>
		public bool Grouped
		{
			get { return _grouped; }
			set { _grouped = value; }
		}

		private void UncheckGroup()
		{
			if (_collection == null)
				return;
			int index = Index;
			for (int step = -1; step <= 1; step += 2)
			{
				for (int i = index + step; i >= 0 && i < _collection.Count; i += step)
				{
					CheckTool tool = _collection[i] as CheckTool;
					if (tool == null || !tool.Grouped)
						break;
					tool.Checked = false;
				}
			}
		}

		internal override void Changed()
		{
			base.Changed();
			ToolStripButton button = _stripItem as ToolStripButton;
			if (button != null)
				button.Checked = _checked;
		}

		internal override void OnStripClick()
		{
			Checked = _grouped ? true : !_checked;
			RaiseClick();
		}
	}

	public class ComboBoxItem : SmartItem
	{
		public ComboBoxItem(string text) : base(text)
		{
		}

		internal override void Changed()
		{
			ComboBoxTool tool = ParentItem as ComboBoxTool;
			if (tool != null)
				tool.ItemsChanged();
		}
	}

	/// <summary>A drop-down list of its Items (ComboBoxItem) with a caption.</summary>
	public class ComboBoxTool : Tool
	{
		private ToolStripComboBox _comboBox = new ToolStripComboBox();
		private SmartItem _selectedItem;
		private bool _filling;

		public event EventHandler SelectedItemChanged;

		public ComboBoxTool()
		{
			_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
		}

		public ComboBoxTool(string text) : this()
		{
			Text = text;
		}

		public SmartItem SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				if (value == _selectedItem)
					return;
				_selectedItem = value;
				FillComboBox();
				if (SelectedItemChanged != null)
					SelectedItemChanged(this, EventArgs.Empty);
			}
		}

		internal override ToolStripItem CreateStripItem()
		{
			return _comboBox;
		}

		internal override void ItemsChanged()
		{
			if (_selectedItem != null && _selectedItem.ParentItem != this)
				SelectedItem = null;
			else
				FillComboBox();
		}

		private void FillComboBox()
		{
			_filling = true;
			_comboBox.Items.Clear();
			foreach (SmartItem item in Items)
				_comboBox.Items.Add(item);
			_comboBox.SelectedIndex = _selectedItem == null || _selectedItem.ParentItem != this ? -1 : _selectedItem.Index;
			_filling = false;
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_filling)
				SelectedItem = _comboBox.SelectedIndex < 0 ? null : Items[_comboBox.SelectedIndex];
		}

		internal override SmartItem CreateItem(string text)
		{
			return new ComboBoxItem(text);
		}
	}

	/// <summary>A text box with a caption; VirtualTextBox is the text box.</summary>
	public class TextBoxTool : Tool
	{
		private ToolStripTextBox _textBox = new SizedTextBox();

		public TextBoxTool()
		{
		}

		public TextBoxTool(string text) : base(text)
		{
		}

		public TextBox VirtualTextBox { get { return _textBox.TextBox; } }

		internal override ToolStripItem CreateStripItem()
		{
			return _textBox;
		}

		/// <summary>Keeps the width it is given (Mono's ToolStripTextBox asks its text box, which answers 0).</summary>
		private class SizedTextBox : ToolStripTextBox
		{
			public override Size GetPreferredSize(Size constrainingSize)
			{
				return AutoSize ? base.GetPreferredSize(constrainingSize) : Size;
			}
		}
	}
}
