using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Edits the configuration block of an extension other than SNMP: its properties, with the same
	/// editors as ConfigureAdvancedSNMPForm, and its free-form part as plain text in place of the
	/// SNMP alarm rows.
	/// </summary>
	public class EditExtension : ConfigureAdvancedSNMPForm
	{
		private System.Windows.Forms.TextBox freeFormTextBox;
		private string _extName;
		private string _blockName;

		public EditExtension( ProXiConnector pc, ClientConfiguration cfg, string extName, string blockName ) : base( pc, cfg, extName, blockName )
		{
			_extName = extName;
			_blockName = blockName;

			InitializeComponent();

			// The free-form text is not made of SNMP alarm rows, so none may be checked or written
			// as such when Ok is pressed.
			dataGridView1.Rows.Clear();
			freeFormTextBox.Text = cfg.GetExtensionConfigurationFreeForm( extName, blockName ).Replace( "\n", "\r\n" );
			freeFormTextBox.ReadOnly = cfg.IsBase;
			this.Text = "Configure Extension - " + extName + " (" + blockName + ")";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.freeFormTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.dataGridView1.Visible = false;
			this.freeFormTextBox.Multiline = true;
			this.freeFormTextBox.AcceptsReturn = true;
			this.freeFormTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.freeFormTextBox.Bounds = this.groupBox1.DisplayRectangle;
			this.freeFormTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.freeFormTextBox.Name = "freeFormTextBox";
			this.freeFormTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.freeFormTextBox.TabIndex = 1;
			this.freeFormTextBox.WordWrap = false;
			this.groupBox1.Controls.Add(this.freeFormTextBox);
			this.groupBox1.Text = "Configuration";
			this.Name = "EditExtension";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The base dialog has saved the properties by now; the text replaces the empty alarm rows it
		/// wrote as the free-form part.
		/// </summary>
		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			if( DialogResult == DialogResult.OK && !ClientConfig.IsBase )
				ClientConfig.SetExtensionConfigurationFreeForm( _extName, _blockName, freeFormTextBox.Text.Replace( "\r\n", "\n" ) );
			base.OnFormClosing( e );
		}
	}
}
