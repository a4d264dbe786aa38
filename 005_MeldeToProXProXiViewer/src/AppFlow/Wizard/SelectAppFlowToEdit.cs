/*
 * Shows the available application flows in a read-only, single-selection grid so the user can pick
 * one to edit, and reports the picked flow's name. The constructor builds the controls, stores the
 * connector and then loads the rows. Each flow becomes one row showing its label and its start and
 * end points, with its name kept in a hidden column that GetSelectedFlows reads back.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Windows;

using MeldeTo.ProX.Common.Data;

using System.Drawing;

namespace MeldeTo.ProX.ProXiViewer.AppFlow.Wizard
{
    public class SelectAppFlowToEdit : UserControl
    {
        private ProXiConnector _pc;
        private Label label1;
        private Xceed.Grid.GridControl gridControl1;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.Column column1;
        private Xceed.Grid.DataCell celldataRowTemplate1column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
        private Xceed.Grid.Column column2;
        private Xceed.Grid.DataCell celldataRowTemplate1column2;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
        private Xceed.Grid.Column column3;
        private Xceed.Grid.DataCell celldataRowTemplate1column3;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
        private Xceed.Grid.Column column4;
        private Xceed.Grid.DataCell celldataRowTemplate1column4;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
        private System.ComponentModel.IContainer components = null;

        public SelectAppFlowToEdit(ProXiConnector pc)
        {
            InitializeComponent();
            _pc = pc;
            // LoadForm calls the connector, so it must run after _pc is assigned.
            LoadForm();
        }

        private void LoadForm()
        {
            // This fetch sits outside the try, so an exception here leaves the constructor instead
            // of being printed.
            ApplicationFlowData[] flows = _pc.GetApplicationFlows();
            // The finally block ends grid initialisation even when the loop throws partway
            // through.
            this.gridControl1.BeginInit();
            try
            {
                try
                {
                    // Clearing first keeps a repeated load from duplicating rows.
                    this.gridControl1.DataRows.Clear();

                    foreach (ApplicationFlowData flow in flows)
                    {
                        Xceed.Grid.DataRow row = this.gridControl1.DataRows.AddNew();
                        row.Cells["Type"].Value = flow.Label;

                        // When the connector returns null for an endpoint, the raw endpoint value
                        // is shown instead. For example, an unknown StartPoint "abc" appears as
                        // "abc" in the Start column.
                        String startName = _pc.GetClientName(flow.StartPoint);
                        if (startName == null)
                            startName = flow.StartPoint;

                        String endName = _pc.GetClientName(flow.EndPoint);
                        if (endName == null)
                            endName = flow.EndPoint;

                        row.Cells["Start"].Value = startName;
                        row.Cells["Finish"].Value = endName;

                        // This column is hidden, but its value is the key that GetSelectedFlows
                        // returns.
                        row.Cells["FlowName"].Value = flow.Name;
                        row.EndEdit();
                    }
                }
                catch (Exception e)
                {
                    // Any exception stops adding rows; rows already added stay in the grid, and
                    // the error is only printed.
                    ProXiUtil.Print(e);
                }
            }
            finally
            {
                this.gridControl1.EndInit();
            }
        }

        public ArrayList GetSelectedFlows()
        {
            // This reads the hidden FlowName column, so the key must match the one given to
            // column4 in InitializeComponent.
            return ProXiUtil.GetSelectedFromGrid(this.gridControl1, "FlowName");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column keys Type, Start, Finish and FlowName set here are the names that LoadForm
        /// and GetSelectedFlows index cells by.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.column4 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select an Application Flow to Edit:";
            // 
            // gridControl1
            // 
            this.gridControl1.Columns.Add(this.column1);
            this.gridControl1.Columns.Add(this.column2);
            this.gridControl1.Columns.Add(this.column3);
            this.gridControl1.Columns.Add(this.column4);
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Location = new System.Drawing.Point(6, 26);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ReadOnly = true;
            this.gridControl1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridControl1.Size = new System.Drawing.Size(433, 307);
            this.gridControl1.TabIndex = 1;
            // 
            // column1
            // 
            this.column1.VisibleIndex = 0;
            this.column1.Width = 176;
            this.column1.Initialize("Type", typeof(string));
            // 
            // column2
            // 
            this.column2.VisibleIndex = 1;
            this.column2.Initialize("Start", typeof(string));
            // 
            // column3
            // 
            this.column3.VisibleIndex = 2;
            this.column3.Initialize("Finish", typeof(string));
            // 
            // column4
            // 
            this.column4.Visible = false;
            this.column4.VisibleIndex = 3;
            this.column4.Initialize("FlowName", typeof(string));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
            this.celldataRowTemplate1column1.Initialize("Type");
            this.celldataRowTemplate1column2.Initialize("Start");
            this.celldataRowTemplate1column3.Initialize("Finish");
            this.celldataRowTemplate1column4.Initialize("FlowName");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
            this.cellcolumnManagerRow1column1.Initialize("Type");
            this.cellcolumnManagerRow1column2.Initialize("Start");
            this.cellcolumnManagerRow1column3.Initialize("Finish");
            this.cellcolumnManagerRow1column4.Initialize("FlowName");
            // 
            // SelectAppFlowToEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.label1);
            this.Name = "SelectAppFlowToEdit";
            this.Size = new System.Drawing.Size(450, 350);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
