using System.Collections;
using Xceed.Grid;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Xceed.Pdf;

namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Builds, for one data row, the row itself plus all of its detail grids; this is evaluated once
  /// at setup time.
  /// </summary>
  internal class DetailGridCreatorExpression : ElementCollectionExpression
  {
    public DetailGridCreatorExpression(
      IndexForExpression indexForExpression,
      IList rowList,
      Report report,
      BooleanExpression visibleExpression
      , PropertyManager properties
      )
    {
      m_indexForExpression = indexForExpression;

      m_rowList = rowList;
      m_report = report;
      m_inheritedProperties = properties;
      m_visibleExpression = visibleExpression;

      // Only the first row's parent is checked, so the list is assumed to be non-empty and every
      // row in it to share the same kind of parent; an empty list throws here.
      m_shouldIndent = (((DataRow)m_rowList[0]).ParentGroup is Group);
    }

    public override ExpressionSchedule EvaluationSchedule
    {
      get
      {
        return ExpressionSchedule.OnSetup;
      }
    }

    /// <summary>
    /// Returns null when the renderer is hidden. Otherwise the data row comes first, followed by
    /// one stacked group per detail grid, in the order they are listed.
    /// </summary>
    protected override ElementCollection EvaluateElementCollectionCore(
      ElementRenderer elementRenderer,
      Environment environment)
    {
      if (!elementRenderer.Visible)
        return null;

      //Recurse into the grid tree to assemble the elements: just add the stuff as we go along.

      // This elements collection will become one of the 3 main portions of the master detail grid.
      // It will be the one that hold the data and ALL the detail grid (including detail of detail grid).
      // Also note that the detail grids will be created in a vertical stack based on their 
      // index in the collection starting at index 0 (and ending at index collection.count -1) at the 
      // bottom of the vertical stack.
      ElementCollection elements = new ElementCollection();

      //Create a row that represents the data row contents.
      AddDataRow(elements);
      // Reset after the data row is built and before the detail grids are added, so each row's
      // detail grids count their index from the start again.
      m_inheritedProperties.ResetDetailGridIndex();

      // its collection are only added if the grid is visible
      if (m_visibleExpression.EvaluateBoolean(elementRenderer, environment))
      {
        Element containingElement = elementRenderer.Element;

        DataRow row = (DataRow)m_rowList[m_indexForExpression.Index];
        foreach (DetailGrid detailGrid in row.DetailGrids)
        {
          this.AddDetailGrid(containingElement, elements, detailGrid, ((GridElement)row).ParentGrid, environment);
        }
      }

      return elements;
    }

    private void AddDataRow(ElementCollection elements)
    {
      ReportRow row = new ReportRow(m_report);
      row.ElementsExpression = new RowCreatorExpression(m_indexForExpression, m_rowList,
        m_report, RowLocation.Body, m_inheritedProperties);

      row.VisibleExpression = m_visibleExpression;
      row.BordersExpression = new RowBordersExpression(m_indexForExpression, m_rowList,
        RowLocation.Body, m_visibleExpression, m_inheritedProperties, m_shouldIndent);

      row.MaxHeightExpression = new RowMaxHeightExpression(m_indexForExpression, m_rowList,
        RowLocation.Body, m_inheritedProperties);
      row.MinHeightExpression = new RowMinHeightExpression(m_indexForExpression, m_rowList,
        RowLocation.Body, m_inheritedProperties);
      
      elements.Add(row);
    }

    /// <summary>
    /// Builds one detail grid wrapped in margin spacers and a background, then adds it to the
    /// elements.
    /// </summary>
    private void AddDetailGrid(
      Element containingElement,
      ElementCollection elements,
      DetailGrid detailGrid,
      DetailGrid parentGrid,
      Environment environment
      )
    {
      // Leave space for the group indent since grids inherit group indent.
      int sideMarginWidth = 0;
      // The group indent is counted only when rows sit inside a Group; the grid's own side margin
      // is added further down, so an indented detail grid gets both, for example 10 + 10 = 20.
      if (m_shouldIndent)
      {
        object sideMarginWidthAsObject = m_inheritedProperties
          .GetValue(RowLocation.Body, PropertyManager.SideMarginWidth);
        if (sideMarginWidthAsObject == null)
          sideMarginWidth = Report.GroupReportStyleDefaults.SideMarginWidth;
        else
          sideMarginWidth = (int)sideMarginWidthAsObject;
      }

      // The child manager is derived from the parent grid's settings, so anything the detail
      // grid's style leaves undefined falls back to what it inherits.
      PropertyManager nextPropertyManager = m_inheritedProperties.CreateNextDetailGridPropertyManager(parentGrid);

      //get the matching IGridReportStyle for the detail grid, make propertyManager updates as required.
      GridReportStyle gridStyle = detailGrid.IsReportStyleDefined ? detailGrid.ReportStyle : null;
      if (gridStyle != null)
      {
        PropertyManager.UpdatePropertyTable(nextPropertyManager.BodyRow,
          gridStyle);

        // Each row kind is overridden only when the style defines it; otherwise the inherited
        // value stays in place.
        if (((GroupReportStyle)gridStyle).IsHeaderRowDefined)
          PropertyManager.UpdatePropertyTable(nextPropertyManager.HeaderRow,
            ((GroupReportStyle)gridStyle).HeaderRow);

        if (((GroupReportStyle)gridStyle).IsFooterRowDefined)
          PropertyManager.UpdatePropertyTable(nextPropertyManager.FooterRow,
            ((GroupReportStyle)gridStyle).FooterRow);

        if (((GroupReportStyle)gridStyle).IsGroupManagerRowDefined)
          PropertyManager.UpdatePropertyTable(nextPropertyManager.GroupManagerRow,
            ((GroupReportStyle)gridStyle).GroupManagerRow);

        if (gridStyle.IsColumnManagerRowDefined)
          PropertyManager.UpdatePropertyTable(nextPropertyManager.ColumnManagerRow,
            gridStyle.ColumnManagerRow);
      }

      // if the grid is not visible, no need to render it. 
      if (nextPropertyManager.GetValue(RowLocation.Body, PropertyManager.Visible) == PropertyManager.FalseValue)
        return;

      object sideMarginAsObject = nextPropertyManager.GetValue(RowLocation.Body, PropertyManager.SideMarginWidth);
      if (sideMarginAsObject == null)
        sideMarginWidth += Report.GroupReportStyleDefaults.SideMarginWidth;
      else
        sideMarginWidth += (int)sideMarginAsObject;

      // The same margin is also added to the auto-fit margin, so the width ratio accounts for the
      // space the indent takes.
      if (nextPropertyManager.AutoFit)
      {
        if (sideMarginAsObject == null)
          nextPropertyManager.AutoFitMargin += Report.GroupReportStyleDefaults.SideMarginWidth;
        else
          nextPropertyManager.AutoFitMargin += (int)sideMarginAsObject;

        AutoFitHandler.CalculateRatio(detailGrid, nextPropertyManager, environment);
      }

      //The detail grid size starts at its smallest but can be expanded downwards.
      //Its initial/minimum width matches the row container width.
      // We do this so that any additional space is white and less distracting in the margins.
      VerticalGroup expandedDetailGrid = new VerticalGroup();
      // A weight of 0 keeps the group from taking any extra vertical space, leaving it at its
      // minimum height.
      expandedDetailGrid.Weight = 0;

      int topMargin = Report.GridReportStyleDefaults.TopMargin;
      object topMarginAsObject = nextPropertyManager
        .GetValue(RowLocation.Body, PropertyManager.TopMargin);
      if (topMarginAsObject != null)
        topMargin = (int)topMarginAsObject;

      // A margin of zero or less adds no spacer.
      if (topMargin > 0)
      {
        expandedDetailGrid.Borders.AddTopBorder(
          new Spacer(new SizeLimits(0, topMargin)),
          0,
          false);
      }

      int bottomMargin = Report.GridReportStyleDefaults.BottomMargin;
      object bottomMarginAsObject = nextPropertyManager
        .GetValue(RowLocation.Body, PropertyManager.BottomMargin);
      if (bottomMarginAsObject != null)
        bottomMargin = (int)bottomMarginAsObject;

      if (bottomMargin > 0)
      {
        expandedDetailGrid.Borders.AddBottomBorder(
          new Spacer(new SizeLimits(0, bottomMargin)),
          0,
          false);
      }

      if (sideMarginWidth > 0)
      {
        Spacer spacer = new Spacer();
        spacer.Width = sideMarginWidth;

        expandedDetailGrid.Borders.Add(
          new LeftBorder(spacer, 0));
      }

      // Applied after the spacers are added, so the background also reaches into the margins.
      Report.ApplyGridBackground(expandedDetailGrid.Borders, nextPropertyManager);

      //populate detail grid with the detail grid schema and data (as is or transformed).
      // this will also recurse into the detail grid: adding new detail grids if required.
      m_report.PopulateGroup(
        containingElement,
        detailGrid,
        expandedDetailGrid.Elements,
        nextPropertyManager,
        false);

      // Add the detail grid to the collection.
      elements.Add(expandedDetailGrid);
    }

    IndexForExpression m_indexForExpression;
    IList m_rowList;
    Report m_report;
    PropertyManager m_inheritedProperties;
    readonly BooleanExpression m_visibleExpression;
    private bool m_shouldIndent;
  }
}
