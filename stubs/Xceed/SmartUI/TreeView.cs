// Stand-in for Xceed.SmartUI tree view (component library), written from its callers in 005: a Windows
// Forms TreeView showing the Node items; clicking a node selects it and raises the control's Click.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.TreeView
{
	public class SmartTreeView : SmartControl
	{
		private System.Windows.Forms.TreeView _treeView = new System.Windows.Forms.TreeView();

		public SmartTreeView()
		{
			_treeView.HideSelection = false;
			_treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
			SetView(_treeView, false);
		}

		public SmartTreeView(IContainer container) : this()
		{
			container.Add(this);
		}

		public SmartItem SelectedItem
		{
			get { return _treeView.SelectedNode == null ? null : (SmartItem)_treeView.SelectedNode.Tag; }
		}

		private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			_treeView.SelectedNode = e.Node;
			OnClick(EventArgs.Empty);
		}

		internal override void Rebuild()
		{
			_treeView.BeginUpdate();
			_treeView.Nodes.Clear();
			foreach (Node node in Items)
				_treeView.Nodes.Add(node.TreeNode);
			_treeView.EndUpdate();
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Node(text);
		}
	}

	public class Node : SmartItem
	{
		private TreeNode _treeNode;

		public Node(string text) : base(text)
		{
		}

		internal TreeNode TreeNode
		{
			get
			{
				if (_treeNode == null)
				{
					_treeNode = new TreeNode();
					_treeNode.Tag = this;
					Changed();
					ItemsChanged();
				}
				return _treeNode;
			}
		}

		internal override void Changed()
		{
			if (_treeNode == null)
				return;
			_treeNode.Text = Text;
			_treeNode.ForeColor = ForeColor;
			_treeNode.BackColor = BackColor;
		}

		internal override void ItemsChanged()
		{
			if (_treeNode == null)
				return;
			_treeNode.Nodes.Clear();
			foreach (Node node in Items)
				_treeNode.Nodes.Add(node.TreeNode);
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Node(text);
		}
	}
}
