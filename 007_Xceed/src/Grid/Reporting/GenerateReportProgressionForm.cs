/*
 * Shows report generation progress in a label and lets the user ask to stop. A caller passes each
 * progression event's data to SetProgressInfo, which rewrites the label, pumps pending window
 * messages so a Cancel click can run, and returns whether Cancel has been pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Resources;

namespace Xceed.Grid.Reporting
{
  internal class GenerateReportProgressionForm : System.Windows.Forms.Form
	{
    private System.Windows.Forms.Label labelProgressInfo;
    private System.Windows.Forms.Button butCancel;

    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Set by the Cancel button and returned by every later SetProgressInfo call; nothing resets it
    /// to false.
    /// </summary>
    private bool m_abort;

    private GenerateReportStatus m_lastStatus = GenerateReportStatus.Preparing;

    public GenerateReportProgressionForm() : base()
    {
      this.InitializeComponent();
    }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Xceed.Grid.Reporting.GenerateReportProgressionForm));
      this.labelProgressInfo = new System.Windows.Forms.Label();
      this.butCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // labelProgressInfo
      // 
      this.labelProgressInfo.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
      this.labelProgressInfo.Location = new System.Drawing.Point( 8, 16 );
      this.labelProgressInfo.Name = "labelProgressInfo";
      this.labelProgressInfo.Size = new System.Drawing.Size( 240, 64 );
      this.labelProgressInfo.TabIndex = 0;
      this.labelProgressInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // butCancel
      // 
      this.butCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Location = new System.Drawing.Point( 88, 88 );
      this.butCancel.Name = "butCancel";
      this.butCancel.TabIndex = 1;
      this.butCancel.Text = "Cancel";
      this.butCancel.Click += new System.EventHandler( this.butCancel_Click );
      // 
      // GenerateReportProgressionForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
      this.CancelButton = this.butCancel;
      this.ClientSize = new System.Drawing.Size( 256, 122 );
      this.ControlBox = false;
      this.Controls.Add( butCancel );
      this.Controls.Add( labelProgressInfo );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GenerateReportProgressionForm";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Generating Report";
      this.ResumeLayout( false );
    }

    public bool SetProgressInfo( GenerateReportProgressionEventArgs args )
    {
      string progressInfo = string.Empty;
      // The status label latches: it stays Preparing until an event with another status arrives,
      // then keeps that status for good. For example, with Printing first and Exporting later, the
      // text keeps saying "Printing".
      if( m_lastStatus == GenerateReportStatus.Preparing )
        m_lastStatus = args.Status;

      switch( m_lastStatus )
      {
        case GenerateReportStatus.Preparing:
          progressInfo = "Preparing ";
          break;
        case GenerateReportStatus.Printing:
          progressInfo = "Printing ";
          break;
        case GenerateReportStatus.Exporting:
          progressInfo = "Exporting ";
          break;
      }
      // Any value type other than PageNumber is worded as a row count.
      if( args.ValueType == ProgressionValueType.PageNumber )
        progressInfo += "page ";
      else
        progressInfo += "row ";
      progressInfo += args.ProgressionValue.ToString() + " of report";
      labelProgressInfo.Text = progressInfo;
      // Processes queued messages so the label repaints and a pending Cancel click sets m_abort
      // before it is returned.
      Application.DoEvents();

      return m_abort;
    }

    private void butCancel_Click( object sender, System.EventArgs e )
    {
      // Disabling the button makes the single cancel request visible to the user.
      butCancel.Enabled = false;
      m_abort = true;
    }

  }
}
