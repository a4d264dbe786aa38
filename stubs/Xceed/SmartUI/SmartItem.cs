// Stand-in for Xceed.SmartUI (component library), written from its callers in 005: the item tree that
// its menu bars, toolbars, status bars, tab strips, tree views and checked lists share. Each control
// shows its items with a Windows Forms control (MenuStrip, ToolStrip, StatusStrip, TreeView,
// CheckedListBox); an item keeps its own state and pushes it to the Windows Forms item showing it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.UIStyle
{
	public enum UIStyle
	{
		Office2000,
		Office2003,
		Office2007,
		Table
	}
}

namespace Xceed.SmartUI
{
	public delegate void SmartItemClickEventHandler(object sender, SmartItemClickEventArgs e);

	public class SmartItemEventArgs : EventArgs
	{
		private SmartItem _item;

		public SmartItemEventArgs(SmartItem item)
		{
			_item = item;
		}

		public SmartItem Item { get { return _item; } }
	}

	public class SmartItemClickEventArgs : SmartItemEventArgs
	{
		public SmartItemClickEventArgs(SmartItem item) : base(item)
		{
		}
	}

	public class Licenser
	{
		private static string _licenseKey;

		public static string LicenseKey
		{
			get { return _licenseKey; }
			set { _licenseKey = value; }
		}
	}

	public class SmartItem : Component
	{
		private string _text;
		private Image _image;
		private bool _enabled = true;
		private bool _visible = true;
		private Color _foreColor = Color.Empty;
		private Color _backColor = Color.Empty;
		private Font _font;
		private string _toolTipText = "";
		private int _width;
		private SmartItemCollection _items;
		/// <summary>The collection this item is in, or null.</summary>
		internal SmartItemCollection _collection;
		/// <summary>The tool strip item showing this item, made when it is first shown.</summary>
		internal ToolStripItem _stripItem;

		public event SmartItemClickEventHandler Click;

		public SmartItem() : this("")
		{
		}

		public SmartItem(string text)
		{
			_text = text == null ? "" : text;
			_items = new SmartItemCollection(this, null);
		}

		public string Text
		{
			get { return _text; }
			set { _text = value == null ? "" : value; Changed(); }
		}

		public Image Image
		{
			get { return _image; }
			set { _image = value; Changed(); }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; Changed(); }
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; Changed(); }
		}

		public Color ForeColor
		{
			get { return _foreColor; }
			set { _foreColor = value; Changed(); }
		}

		public Color BackColor
		{
			get { return _backColor; }
			set { _backColor = value; Changed(); }
		}

		public Font Font
		{
			get { return _font; }
			set { _font = value; Changed(); }
		}

		public string ToolTipText
		{
			get { return _toolTipText; }
			set { _toolTipText = value == null ? "" : value; Changed(); }
		}

		public int Width
		{
			get { return _width; }
			set { _width = value; Changed(); }
		}

		public SmartItemCollection Items { get { return _items; } }

		public SmartItem ParentItem
		{
			get { return _collection == null ? null : _collection.OwnerItem; }
		}

		public int Index
		{
			get { return _collection == null ? -1 : _collection.IndexOf(this); }
		}

		public override string ToString()
		{
			return _text;
		}

		protected virtual void OnClick(SmartItemClickEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		internal void RaiseClick()
		{
			OnClick(new SmartItemClickEventArgs(this));
		}

		internal ToolStripItem StripItem
		{
			get
			{
				if (_stripItem == null)
				{
					_stripItem = CreateStripItem();
					_stripItem.Click += new EventHandler(stripItem_Click);
					Changed();
					ItemsChanged();
				}
				return _stripItem;
			}
		}

		private void stripItem_Click(object sender, EventArgs e)
		{
			OnStripClick();
		}

		internal virtual ToolStripItem CreateStripItem()
		{
			return new ToolStripButton();
		}

		/// <summary>Adds the tool strip items showing this item to a strip or drop-down.</summary>
		internal virtual void AddStripItems(ToolStripItemCollection target)
		{
			target.Add(StripItem);
		}

		internal virtual void OnStripClick()
		{
			RaiseClick();
		}

		/// <summary>Called after a property changed: shows the new state.</summary>
		internal virtual void Changed()
		{
			if (_stripItem == null)
				return;
			ShowState(_stripItem);
			_stripItem.Text = _text;
			_stripItem.Image = _image;
			if (_width > 0)
			{
				_stripItem.AutoSize = false;
				_stripItem.Width = _width;
			}
		}

		internal void ShowState(ToolStripItem view)
		{
			view.Enabled = _enabled;
			view.Available = _visible;
			view.ToolTipText = _toolTipText;
			view.ForeColor = _foreColor;
			view.BackColor = _backColor;
			if (_font != null)
				view.Font = _font;
		}

		/// <summary>Called after Items changed: shows the children in this item's drop-down.</summary>
		internal virtual void ItemsChanged()
		{
			ToolStripDropDownItem dropDown = _stripItem as ToolStripDropDownItem;
			if (dropDown == null)
				return;
			dropDown.DropDownItems.Clear();
			foreach (SmartItem item in _items)
				item.AddStripItems(dropDown.DropDownItems);
		}

		/// <summary>The item that Items.Add(string) adds.</summary>
		internal virtual SmartItem CreateItem(string text)
		{
			return new SmartItem(text);
		}
	}

	public class SmartItemCollection : IEnumerable
	{
		private ArrayList _list = new ArrayList();
		private SmartItem _ownerItem;
		private SmartControl _ownerControl;

		internal SmartItemCollection(SmartItem ownerItem, SmartControl ownerControl)
		{
			_ownerItem = ownerItem;
			_ownerControl = ownerControl;
		}

		internal SmartItem OwnerItem { get { return _ownerItem; } }

		internal SmartControl OwnerControl { get { return _ownerControl; } }

		public int Count { get { return _list.Count; } }

		public SmartItem this[int index] { get { return (SmartItem)_list[index]; } }

		/// <summary>The item with this text.</summary>
		public SmartItem this[string key]
		{
			get
			{
				foreach (SmartItem item in _list)
				{
					if (item.Text == key)
						return item;
				}
				throw new ArgumentOutOfRangeException("key", key, "No item has this text.");
			}
		}

		public void Add(SmartItem item)
		{
			Insert(_list.Count, item);
		}

		public void Add(string text)
		{
			Add(CreateItem(text));
		}

		public void AddRange(SmartItem[] items)
		{
			foreach (SmartItem item in items)
				Attach(item);
			_list.AddRange(items);
			OnChanged();
		}

		public void AddRange(string[] texts)
		{
			SmartItem[] items = new SmartItem[texts.Length];
			for (int i = 0; i < texts.Length; i++)
				items[i] = CreateItem(texts[i]);
			AddRange(items);
		}

		public void Insert(int index, SmartItem item)
		{
			Attach(item);
			_list.Insert(index, item);
			OnChanged();
		}

		public void Remove(SmartItem item)
		{
			if (!_list.Contains(item))
				return;
			_list.Remove(item);
			item._collection = null;
			OnChanged();
		}

		public void Clear()
		{
			foreach (SmartItem item in _list)
				item._collection = null;
			_list.Clear();
			OnChanged();
		}

		public IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		internal int IndexOf(SmartItem item)
		{
			return _list.IndexOf(item);
		}

		private void Attach(SmartItem item)
		{
			if (item._collection != null)
				item._collection.Remove(item);
			item._collection = this;
		}

		private SmartItem CreateItem(string text)
		{
			return _ownerItem != null ? _ownerItem.CreateItem(text) : _ownerControl.CreateItem(text);
		}

		private void OnChanged()
		{
			if (_ownerItem != null)
				_ownerItem.ItemsChanged();
			else
				_ownerControl.ItemsChanged();
		}
	}

	/// <summary>A control showing Items through a Windows Forms control (its view) that fills it.</summary>
	public class SmartControl : Control, ISupportInitialize
	{
		private SmartItemCollection _items;
		private global::Xceed.SmartUI.UIStyle.UIStyle _uiStyle = global::Xceed.SmartUI.UIStyle.UIStyle.Office2003;
		private bool _initializing;
		private Control _view;

		public SmartControl()
		{
			_items = new SmartItemCollection(null, this);
		}

		public SmartItemCollection Items { get { return _items; } }

		public global::Xceed.SmartUI.UIStyle.UIStyle UIStyle
		{
			get { return _uiStyle; }
			set
			{
				_uiStyle = value;
				ToolStrip strip = _view as ToolStrip;
				if (strip != null)
					strip.RenderMode = value == global::Xceed.SmartUI.UIStyle.UIStyle.Office2000 ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
			}
		}

		internal void SetView(Control view, bool forwardClick)
		{
			_view = view;
			view.Dock = DockStyle.Fill;
			view.Paint += new PaintEventHandler(view_Paint);
			if (forwardClick)
				view.Click += new EventHandler(view_Click);
			Controls.Add(view);
			UIStyle = _uiStyle;
		}

		private void view_Paint(object sender, PaintEventArgs e)
		{
			OnPaint(e);
		}

		private void view_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			if (_view != null)
				_view.BackColor = BackColor;
		}

		internal virtual void ItemsChanged()
		{
			if (!_initializing)
				Rebuild();
		}

		/// <summary>Shows Items in the view; a tool strip view gets each item's strip items.</summary>
		internal virtual void Rebuild()
		{
			ToolStrip strip = _view as ToolStrip;
			if (strip == null)
				return;
			strip.SuspendLayout();
			strip.Items.Clear();
			foreach (SmartItem item in _items)
				item.AddStripItems(strip.Items);
			strip.ResumeLayout(true);
		}

		internal virtual SmartItem CreateItem(string text)
		{
			return new SmartItem(text);
		}

		public void BeginInit()
		{
			_initializing = true;
			SuspendLayout();
		}

		public void EndInit()
		{
			_initializing = false;
			Rebuild();
			ResumeLayout(true);
		}
	}
}
