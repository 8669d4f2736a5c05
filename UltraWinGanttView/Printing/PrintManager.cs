/*
 * Prints a Gantt view by laying out an offscreen print control that hosts its own UltraGanttView,
 * both created lazily through PrintCache. BeginPrint sizes them to the printable page, measures
 * the legend, then splits the content into horizontal slices (grid columns, then timeline ranges)
 * and vertical slices (rows), storing both in PrintInfo. Each PrintPage call reconfigures the
 * offscreen view for the current logical page and renders the print control's elements, then the
 * placeholder control, into the page graphics. PrintPageEnd advances the logical page, and
 * EndPrint or disposal drops the cache and the PrintInfo. The page-number properties therefore
 * return null before BeginPrint and after EndPrint.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.Printing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGanttView;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGanttView.Printing
{
    /// <summary>
    /// Holds at most one PrintCache and one PrintInfo at a time; every page layout between
    /// BeginPrint and EndPrint is read from them.
    /// </summary>
    internal class PrintManager : DisposableObject
    {
        #region Private Members

        private UltraGanttViewPrintDocument printDocument = null;
        private PrintCache printCache = null;
        private PrintInfo printInfo = null;
        /// <summary>
        /// Printable body size in the page settings' units. It is filled in by
        /// CalculateAvailablePageBodySize and becomes the print control's size in BeginPrint.
        /// </summary>
        private Size availablePageBodySize;
        #endregion

        #region Constructor

        internal PrintManager(UltraGanttViewPrintDocument printDocument)
        {
            this.printDocument = printDocument;
        }

        #endregion

        #region Internal Methods

        internal int? CurrentHorizontalPageNumber
        {
            get
            {
                if (this.printInfo == null)
                    return null;

                return this.printInfo.CurrentHorizontalPageNumber;
            }
        }

        internal int? CurrentVerticalPageNumber
        {
            get
            {
                if (this.printInfo == null)
                    return null;

                return this.printInfo.CurrentVerticalPageNumber;
            }
        }

        /// <summary>
        /// Reading this creates the PrintCache and, through it, the print control on first use, so
        /// it does not return null while the manager is undisposed.
        /// </summary>
        internal UltraGanttViewPrintControl PrintControl
        {
            get
            {
                this.VerifyNotDisposed();

                if (this.PrintCacheInstance != null)
                    return this.printCache.PrintControl;

                return null;
            }
        }

        /// <summary>
        /// The offscreen view used for layout and printing, not the document's own GanttView.
        /// Reading it creates it on first use and adds it to the print control.
        /// </summary>
        internal UltraGanttView GanttView
        {
            get
            {
                this.VerifyNotDisposed();

                if (this.PrintCacheInstance != null)
                    return this.printCache.GanttView;

                return null;
            }
        }

        /// <summary>
        /// Checks the document's GanttView, not the offscreen copy held by the cache.
        /// </summary>
        internal bool HasGanttView { get { return this.printDocument != null && this.printDocument.GanttView != null; } }

        /// <summary>
        /// Created on demand. After FreeState the next read builds a new cache, so each print run
        /// starts with fresh controls, fonts and measurement graphics.
        /// </summary>
        internal PrintCache PrintCacheInstance
        {
            get
            {
                this.VerifyNotDisposed();

                if (this.printCache == null)
                    this.printCache = new PrintCache(this);

                return this.printCache;
            }
        }

        internal UltraGanttViewPrintDocument PrintDocument { get { return this.printDocument; } }

        internal int? TotalNumberOfPages
        {
            get
            {
                if (this.printInfo == null)
                    return null;

                return this.printInfo.TotalNumberOfPages;
            }
        }

        /// <summary>
        /// Order matters here. PrintInfo must exist before the paging steps read it, and the
        /// offscreen view must be sized before paging, because both paging passes measure its
        /// RectInsideBorders. Returns false with errorText set when the columns are too wide or
        /// nothing is printable; otherwise returns whether any logical page exists.
        /// </summary>
        internal bool BeginPrint(out string errorText)
        {
            UltraGanttView ganttView = this.GanttView;
            UltraGanttViewPrintDocument printDocument = this.PrintDocument;

            this.printInfo = new PrintInfo(printDocument, ganttView);

            if (!this.PrintControl.Created)
                this.PrintControl.CreateControl();

            // The printCache field is already set here, because reading PrintControl above created
            // the cache.
            this.PrintControl.Font = printCache.BaseFont;

            // Marks the element tree dirty so that the next layout uses the new font.
            this.DirtyPrintControlElements();

            this.CalculateAvailablePageBodySize();
            this.PrintControl.Size = this.availablePageBodySize;
            // Lays out the print control and gives the offscreen view the size of its placeholder
            // element, or Size.Empty when none is found.
            this.VerifyControlSize();

            // These metrics don't depend on paging, so we can calculate them upfront.
            this.CalculateLegendMetrics();

            // Dirties the elements again so that the next layout reflects the legend metrics just
            // set.
            this.DirtyPrintControlElements();

            this.CalculateHorizontalPageInfos(out errorText);

            if (!string.IsNullOrEmpty(errorText))
                return false;

            // Row paging runs only after column paging succeeded, and it reads the legend metrics
            // computed above.
            this.CalculateVerticalPageInfo();

            this.printInfo.ShowLegend = printDocument.LegendSettings.ShowLegend;

            this.printInfo.LogicalPageInfoCalculated = true;

            // BeginPrint returns this value, so a layout that produces no logical pages reports
            // nothing to print.
            return printInfo.HasMorePagesToPrint;
        }
        /// <summary>
        /// Sets availablePageBodySize to the portion of the paper that is expected to be printable.
        /// </summary>
        private void CalculateAvailablePageBodySize()
        {
            // PaperSize and Margins are in hundredths of an inch. For example, a landscape
            // 850x1100 sheet becomes 1100x850; if CalculateAvailablePageSize kept that size, the
            // default 100 margins on every side would leave 900x650.
            var paperSize = this.printDocument.DefaultPageSettings.PaperSize;
            this.availablePageBodySize = new Size(paperSize.Width, paperSize.Height);

            if (this.printDocument != null &&
                    this.printDocument.DefaultPageSettings != null &&
                    this.printDocument.DefaultPageSettings.Landscape)
            {
                // Flip X and Y when landscape.
                this.availablePageBodySize = new Size(paperSize.Height, paperSize.Width);
            }

            this.availablePageBodySize = printDocument.CalculateAvailablePageSize(this.availablePageBodySize);

            this.availablePageBodySize.Width -= this.printDocument.DefaultPageSettings.Margins.Right
                + this.printDocument.DefaultPageSettings.Margins.Left;

            this.availablePageBodySize.Height -= this.printDocument.DefaultPageSettings.Margins.Bottom
                + this.printDocument.DefaultPageSettings.Margins.Top;
        }

        internal void PrintPageStart(PagePrintingEventArgs e)
        {
        }

        /// <summary>
        /// Configures the offscreen controls for the current logical page, then renders them inside
        /// the margin bounds.
        /// </summary>
        internal void PrintPage(PrintPageEventArgs e)
        {
            this.InitializeForPrintPage(e.MarginBounds);
            this.Print(e);
        }

        /// <summary>
        /// With ReprintPage set, the same logical page is printed again. HasMorePages is only ever
        /// set to true here, never cleared.
        /// </summary>
        internal void PrintPageEnd(PagePrintedEventArgs e)
        {
            // Step to next page.
            if (!e.ReprintPage)
                this.printInfo.AdvanceToNextLogicalPage();

            if (this.printInfo.HasMorePagesToPrint)
                e.HasMorePages = true;
        }

        /// <summary>
        /// Disposes the offscreen controls, fonts and graphics, so the next BeginPrint rebuilds
        /// them.
        /// </summary>
        internal void EndPrint()
        {
            this.FreeState();
        }

        /// <summary>
        /// The measurement graphics come from the document's printer settings and are created once
        /// per cache.
        /// </summary>
        internal Graphics GetMeasurementGraphics()
        {
            this.VerifyNotDisposed();
            return this.PrintCacheInstance.MeasurementGraphics;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Disposing the cache also unhooks it from the document's PropertyChanged event.
        /// </summary>
        private void FreeState()
        {
            if (this.printCache != null)
            {
                this.printCache.Dispose();
                this.printCache = null;
            }

            this.printInfo = null;
        }

        /// <summary>
        /// Gives the offscreen view the exact size of the placeholder area reserved for it inside
        /// the print control. Horizontal and vertical paging later use that size as the page width
        /// and height.
        /// </summary>
        private void VerifyControlSize()
        {
            Size placeHolderSize = this.GetPlaceHolderSize();

            Control control = this.GanttView;
            if (control != null)
                control.Size = placeHolderSize;
        }

        /// <summary>
        /// Returns without effect when the print control does not exist yet, so dirtying never
        /// creates the control.
        /// </summary>
        private void DirtyPrintControlElements()
        {
            if (!this.PrintCacheInstance.WasPrintControlCreated)
                return;

            Infragistics.Win.UIElement mainElement = ((IUltraControlElement)this.PrintControl).MainUIElement;
            if (mainElement != null)
                mainElement.DirtyChildElements(false);
        }

        private Size GetPlaceHolderSize()
        {
            Infragistics.Win.UIElement mainElement = ((IUltraControlElement)this.PrintControl).MainUIElement;
            if (mainElement != null)
            {
                // This needs to be true so that we can drill down into the fragments to find the 'PlaceHolder'
                mainElement.VerifyChildElements(true);
                
                Infragistics.Win.UIElement placeHolderElement = GetPlaceHolderElement(mainElement);

                if (placeHolderElement != null)
                    return placeHolderElement.Rect.Size;
            }

            return Size.Empty;
        }

        /// <summary>
        /// Searches depth-first in child order and returns the first
        /// GanttViewControlPlaceHolderUIElement found below the element; the element itself is not
        /// tested. Returns null when there is no match.
        /// </summary>
        private static Infragistics.Win.UIElement GetPlaceHolderElement(Infragistics.Win.UIElement element)
        {
            if (element.HasChildElements)
            {
                foreach (Infragistics.Win.UIElement childElement in element.ChildElements)
                {
                    if (childElement is GanttViewControlPlaceHolderUIElement)
                        return childElement;

                    if (childElement.HasChildElements)
                    {
                        Infragistics.Win.UIElement descendantElement =
                            GetPlaceHolderElement(childElement);

                        if (descendantElement != null)
                            return descendantElement;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Both control kinds get BeginUpdate. The print control takes the base font, a white
        /// background and the document's draw and creation filters, while the offscreen view is
        /// handed to the document for its own setup.
        /// </summary>
        private void OnControlCreated(UltraControlBase control)
        {
            control.BeginUpdate();

            if (control is UltraGanttViewPrintControl)
            {
                control.Font = this.printCache.BaseFont;
                control.BackColor = Color.White;
                control.DrawFilter = this.printDocument.DrawFilter;
                control.CreationFilter = this.printDocument.CreationFilter;
            }
            else if (control is UltraGanttView)
            {
                this.printDocument.OnGanttViewControlCreated((UltraGanttView)control);
            }
        }

        /// <summary>
        /// Runs in two passes. The first pass lays out only the leading columns that repeat on
        /// every page, with no timeline, and they must fit on one page. The second pass lays out
        /// all visible columns and the timeline, reserving the repeating set's width on each page.
        /// </summary>
        private void CalculateHorizontalPageInfos(out string errorText)
        {
            UltraGanttViewPrintDocument printDocument = this.PrintDocument;
            UltraGanttView ganttView = this.GanttView;
            List<UltraGridColumn> visibleColumns = this.printInfo.FullVisibleColumns;
            DateTimeRange timelineRange = this.printInfo.FullTimelineRange;

            int preferredNumberOfColumns = printDocument.PrintXColumnsOnEveryPage;

            UltraGridBand gridBand = ganttView.Grid.DisplayLayout.Bands[0];
            // Difference between the band's extents at the RowSelector and RowCellArea origins,
            // floored at zero; zero means no row selector.
            int rowSelectorExtent = Math.Max(gridBand.GetExtent(BandOrigin.RowSelector) -
                gridBand.GetExtent(BandOrigin.RowCellArea), 0);

            bool isRowSelectorPresent = rowSelectorExtent > 0;
            bool defaultRowSelectorOnEveryPage = isRowSelectorPresent && preferredNumberOfColumns > 0;

            // The row selector uses up one of the repeated column slots. For example,
            // PrintXColumnsOnEveryPage 3 with 5 visible columns and a selector repeats 2 columns
            // plus the selector. A value of 1 repeats the selector alone.
            int firstPageColumnCount = Math.Min(preferredNumberOfColumns, visibleColumns.Count);

            // Make space for row selector.
            if (defaultRowSelectorOnEveryPage)
                firstPageColumnCount--;

            List<UltraGridColumn> firstPageColumns = new List<UltraGridColumn>(firstPageColumnCount);
            for (int i = 0; i < firstPageColumnCount; i++)
                firstPageColumns.Add(visibleColumns[i]);

            // With no columns, this pass adds no page, because the selector width alone is not
            // content. In that case repeatingPageInfo stays null and the second pass repeats the
            // selector through rowSelectorOnEveryPage instead.
            List<HorizontalPrintPageInfo> firstPageInfos = this.CalculateHorizontalPageInfos(firstPageColumns, null, rowSelectorExtent, defaultRowSelectorOnEveryPage, null, out errorText);

            if (!string.IsNullOrEmpty(errorText))
                return;

            // This is the page info where the set of columns is repeated
            // on every horizontal page.
            HorizontalPrintPageInfo repeatingPageInfo = null;

            if (firstPageInfos != null)
            {
                if (firstPageInfos.Count > 1)
                {
                    // The repeating columns don't fit on one page: BeginPrint reports this through
                    // errorText and cancels the print.
                    errorText = SR.GetString("UltraGantViewPrintDocument_Error_ColumnsAreTooWide");
                    return;
                }
                else if (firstPageInfos.Count > 0)
                {
                    repeatingPageInfo = firstPageInfos[0];
                }
            }

            // On failure the partial list is still stored; errorText then makes BeginPrint return
            // false.
            printInfo.HorizontalPrintPageInfos = this.CalculateHorizontalPageInfos(visibleColumns, timelineRange, rowSelectorExtent, defaultRowSelectorOnEveryPage, repeatingPageInfo, out errorText);
        }

        /// <summary>
        /// Each pass of the outer loop builds one page. It reserves width for the repeating set or
        /// the row selector, adds columns in order until one does not fit, and after the last
        /// column adds the splitter and a single timeline chunk that fills the rest of the page.
        /// Pages with neither columns nor a range are dropped. The loop ends when the columns are
        /// exhausted with no timeline, or when the timeline cursor leaves the range.
        /// </summary>
        private List<HorizontalPrintPageInfo> CalculateHorizontalPageInfos(
            List<UltraGridColumn> fullVisibleColumns,
            DateTimeRange fullTimelineRange,
            int rowSelectorExtent,
            bool rowSelectorOnEveryPage,
            HorizontalPrintPageInfo repeatingPageInfo,
            out string errorText)
        {
            UltraGanttView ganttView = this.GanttView;

            bool printGrid = printInfo.HasAnyColumnsToPrint;
            bool printTimeline = printInfo.HasAnyTimelineIntervalsToPrint;

            // This is the offscreen view's inner width, which VerifyControlSize set from the
            // placeholder.
            Rectangle viewportRectangle = ganttView.UIElement.RectInsideBorders;

            int splitterExtent = ganttView.ResizeManager.SplitterWidth;
            int cellExtent = ganttView.TimelineSettings.ColumnWidthResolved;

            DateTimeInterval primaryInterval = ganttView.TimelineSettings.PrimaryInterval;

            int availableWidth = viewportRectangle.Width;

            // Cursor for the next timeline chunk. MinValue is never used, because a null range
            // keeps the timeline branch from running.
            DateTime fullTimelineStart = fullTimelineRange != null ? fullTimelineRange.StartDateTime : DateTime.MinValue;

            int currentColumnIndex = 0;

            bool somethingToPrint = printGrid || printTimeline;

            if (!somethingToPrint)
            {
                errorText = SR.GetString("UltraGantViewPrintDocument_Error_NothingToPrint");
                return null;
            }

            bool showGrid = printInfo.ShowGrid;
            bool showTimeline = printInfo.ShowTimeline;

            List<HorizontalPrintPageInfo> pageInfos = new List<HorizontalPrintPageInfo>();

            bool keepLooping = true;

            while (keepLooping)
            {

                int widthRemainingOnPage = availableWidth;

                HorizontalPrintPageInfo pageInfo = new HorizontalPrintPageInfo();

                // With a repeating set, its width is reserved on every page, and
                // currentColumnIndex starts past its columns, so the repeating columns are never
                // laid out twice and the columns after them are never skipped.
                if (repeatingPageInfo != null)
                {
                    widthRemainingOnPage -= repeatingPageInfo.IdealGridAreaWidth;
                    currentColumnIndex = Math.Max(currentColumnIndex, repeatingPageInfo.GridColumns.Count);
                }
                else if (rowSelectorOnEveryPage || pageInfos.Count == 0)
                {
                    // Without a repeating set, the selector goes on the first page only, or on
                    // every page when requested. A selector wider than the page is still recorded
                    // but reserves no width.
                    pageInfo.RowSelectorExtent = rowSelectorExtent;

                    if (rowSelectorExtent <= widthRemainingOnPage)
                        widthRemainingOnPage -= rowSelectorExtent;
                }

                while (widthRemainingOnPage > 0)
                {
                    if (showGrid && printGrid && currentColumnIndex < fullVisibleColumns.Count)
                    {
                        bool isLastColumn = currentColumnIndex == fullVisibleColumns.Count - 1;

                        UltraGridColumn column = fullVisibleColumns[currentColumnIndex];
                        // Same per-column width as IdealGridAreaWidth, so the width reserved here
                        // matches the grid width later given to the view.
                        int columnExtent = column.CellSizeResolved.Width - 1;

                        if (columnExtent <= widthRemainingOnPage)
                        {
                            pageInfo.GridColumns.Add(column);
                            widthRemainingOnPage -= columnExtent;
                            currentColumnIndex++;

                            // After the last column, the splitter is reserved if a timeline
                            // follows. If the splitter does not fit, the page ends and the
                            // timeline begins on the next page. Without a timeline, layout stops
                            // here.
                            if (isLastColumn)
                            {
                                if (showTimeline && printTimeline)
                                {
                                    if (splitterExtent <= widthRemainingOnPage)
                                        widthRemainingOnPage -= splitterExtent;
                                    else
                                        widthRemainingOnPage = 0;
                                }
                                else
                                {
                                    widthRemainingOnPage = 0;
                                    keepLooping = false;
                                }
                            }
                        }
                        else
                        {
                            // Avoid another unnecessary loop that we couldn't possibly learn anything from.
                            widthRemainingOnPage = 0;

                            // We aren't making progress. We should make an error, because there's
                            // no way to visually show this content.
                            if (pageInfo.GridColumns.Count == 0)
                            {
                                errorText = SR.GetString("UltraGantViewPrintDocument_Error_ColumnsAreTooWide");
                                return pageInfos;
                            }
                        }
                    }
                    else if (showTimeline && printTimeline && fullTimelineRange != null && fullTimelineRange.Contains(fullTimelineStart))
                    {
                        // For example, 530 pixels left with 50-pixel cells give 10 intervals.
                        int howManyIntervalsFitOnPage = widthRemainingOnPage / cellExtent;

                        // The chunk starts at the cursor and grows by one primary interval for
                        // each cell that fits. For example, 10 day-cells starting on the 1st end
                        // on the 11th.
                        DateTime timelineStart = fullTimelineStart;

                        DateTime timelineEnd = timelineStart;

                        for (int i = 0; i < howManyIntervalsFitOnPage; i++)
                        {
                            timelineEnd = primaryInterval.GetNextDate(timelineEnd, true);
                        }

                        // Past the range end, the chunk is clamped to one interval beyond
                        // EndDateTime. The cursor then lies past the range, so no more pages
                        // follow.
                        if (timelineEnd > fullTimelineRange.EndDateTime)
                        {
                            timelineEnd = fullTimelineRange.EndDateTime;
                            timelineEnd = primaryInterval.GetNextDate(timelineEnd, true);
                        }

                        // The next page starts exactly at this chunk's end, whether or not the
                        // page was filled exactly, so no interval is skipped between pages.
                        fullTimelineStart = timelineEnd;

                        // A page holds at most one timeline chunk, so the page is closed right
                        // after it.
                        pageInfo.DateTimeRange = new DateTimeRange(timelineStart, timelineEnd);

                        widthRemainingOnPage = 0;
                    }
                    else
                    {
                        // Avoid another unnecessary loop that we couldn't possibly learn anything from.
                        widthRemainingOnPage = 0;

                        // Nothing is left to place. This page is still kept if it has content, and
                        // then the outer loop stops.
                        keepLooping = false;
                    }
                }

                // A page holding only the row selector width counts as empty and is not added.
                if (pageInfo.HasAnyContent)
                {
                    if (repeatingPageInfo != null)
                    {
                        pageInfo.RowSelectorExtent = repeatingPageInfo.RowSelectorExtent;
                        // The repeating columns go in front of this page's own columns.
                        // IdealGridAreaWidth has not been read on this page yet, so its cached sum
                        // will include them.
                        pageInfo.GridColumns.InsertRange(0, repeatingPageInfo.GridColumns);
                    }

                    pageInfos.Add(pageInfo);
                }
            }

            errorText = null;
            return pageInfos;
        }

        /// <summary>
        /// Splits the visible rows into vertically stacked pages. Usable height is the view height
        /// minus the column header, and minus the legend when it is on every page. Each page takes
        /// rows in order until the next row does not fit. The legend mode decides which pages show
        /// the legend and whether a legend-only page is appended.
        /// </summary>
        private void CalculateVerticalPageInfo()
        {
            UltraGanttView ganttView = this.GanttView;

            bool somethingToPrint = printInfo.HasAnyColumnsToPrint || printInfo.HasAnyTimelineIntervalsToPrint;

            Rectangle viewportRectangle = ganttView.UIElement.RectInsideBorders;

            int availableHeight = viewportRectangle.Height;

            int columnHeaderHeight = ganttView.Metrics.ColumnHeaderAreaHeight;

            availableHeight -= columnHeaderHeight;

            LegendSettings legendSettings = this.PrintDocument.LegendSettings;

            ShowLegend showLegend = legendSettings.ShowLegend;

            int legendHeight = this.PrintControl.LegendMetrics.RequiredHeight;

            if (ShowLegend.OnEveryPage == showLegend)
            {
                availableHeight -= legendHeight;
            }

            int heightRemainingOnPage;
            // When nothing is printable the row loop is skipped, but a legend-only page can still
            // be appended below.
            bool doneRows = !somethingToPrint;

            int currentRowIndex = 0;

            while (doneRows == false)
            {
                heightRemainingOnPage = availableHeight;
                VerticalPrintPageInfo pageInfo = new VerticalPrintPageInfo();
                // Content height starts at the header height plus one pixel, then grows by each
                // row added.
                int totalContentHeight = columnHeaderHeight + 1;

                RowsCollection allRows = ganttView.Grid.Rows;

                // A page filled exactly still looks at the next row, so its end sets the legend.
                while (heightRemainingOnPage >= 0)
                {
                    UltraGridRow row = null;
                    // Skips hidden rows; row becomes null once the index passes the end of the
                    // collection.
                    do
                    {
                        row = currentRowIndex < allRows.Count ? allRows[currentRowIndex] : null;

                        if (row == null)
                            break;

                        if (row.HiddenResolved)
                            currentRowIndex++;

                    } while (row.HiddenResolved);

                    if (row != null)
                    {
                        // Like columns, each row counts one pixel less than its height.
                        int rowHeight = row.Height - 1;

                        if (rowHeight <= heightRemainingOnPage)
                        {
                            pageInfo.GridRows.Add(row);
                            heightRemainingOnPage -= rowHeight;
                            currentRowIndex++;
                            totalContentHeight += rowHeight;
                        }
                        else
                        {
                            // The page is full. OnEveryPage and Never set the flag directly, while
                            // the other modes leave it unchanged on pages that are not last.
                            switch (showLegend)
                            {
                                case ShowLegend.OnEveryPage: pageInfo.ShowLegend = true; break;
                                case ShowLegend.Never: pageInfo.ShowLegend = false; break;
                                case ShowLegend.OnTheLegendPage: break;
                                case ShowLegend.OnBottomOfLastVerticalPage: break;
                            }

                            heightRemainingOnPage = -1;
                        }
                    }
                    else
                    {
                        switch (showLegend)
                        {
                            case ShowLegend.OnEveryPage: pageInfo.ShowLegend = true; break;
                            case ShowLegend.Never: pageInfo.ShowLegend = false; break;
                            // On the last page, the legend fits if its height is within the height
                            // left. For example, with 120 pixels left an 80-pixel legend is shown
                            // here, while a 150-pixel legend moves to a separate legend page.
                            case ShowLegend.OnBottomOfLastVerticalPage:
                                if (legendHeight <= heightRemainingOnPage)
                                {
                                    pageInfo.ShowLegend = true;
                                }
                                else
                                {
                                    showLegend = ShowLegend.OnTheLegendPage;
                                }
                                break;
                        }

                        heightRemainingOnPage = -1;
                        doneRows = true;
                    }
                }

                // Pages without rows are not added.
                if (pageInfo.HasGridRows)
                {
                    pageInfo.TotalContentHeight = totalContentHeight;
                    printInfo.VerticalPrintPageInfos.Add(pageInfo);
                }
            }

            // The legend-only page has no rows, so InitializeForPrintPage hides the gantt view and
            // prints just the legend.
            if (ShowLegend.OnTheLegendPage == showLegend)
            {
                VerticalPrintPageInfo legendOnlyPageInfo = new VerticalPrintPageInfo();
                legendOnlyPageInfo.ShowLegend = true;
                this.printInfo.VerticalPrintPageInfos.Add(legendOnlyPageInfo);
            }
        }


        /// <summary>
        /// Computes the legend's layout. The details area width is converted from inches. Key text
        /// size is the largest measured key text plus 5 pixels, using the resolved legend key font.
        /// Each key bar is one inch wide and as tall as the text. The column count is the most
        /// columns that fit beside the details area, and the row count is the number of keys
        /// divided by it, rounded up.
        /// </summary>
        private void CalculateLegendMetrics()
        {
            LegendMetrics legendMetrics = this.PrintControl.LegendMetrics;

            // The width of the details area in inches.
            float detailsAreaWidthInInches = this.printDocument.LegendSettings.DetailsAreaWidth;

            // The width of the details area in pixels.
            legendMetrics.DetailsAreaWidth = DrawUtility.InchesToPixels(detailsAreaWidthInInches, true);

            Font fontToUse = null;
            Graphics graphics = null;

            try
            {
                AppearanceData tempAppData = new AppearanceData();
                AppearancePropFlags tempAPFlags = (AppearancePropFlags)65011720L;
                this.PrintDocument.ResolveLegendKeyAppearance(ref tempAppData, ref tempAPFlags);

                Font defaultFont = this.PrintControl.Font;
                // The created font is disposed in the finally block; the control's own font is
                // used as a fallback and is not disposed.
                fontToUse = tempAppData.CreateFont(defaultFont);

                Font tempFont = fontToUse != null ? fontToUse : defaultFont;

                graphics = DrawUtility.GetCachedGraphics(this.PrintControl);

                Size largestSize = Size.Empty;
                foreach (LegendSettings.KeyType keyType in LegendSettings.KeyTypes)
                {
                    string keyText = LegendSettings.GetKeyText(keyType);
                    SizeF textSize = DrawUtility.MeasureString(graphics, keyText, tempFont);

                    // Both dimensions are rounded up, so the widest and tallest texts are never
                    // clipped.
                    largestSize.Height = (int)Math.Ceiling(Math.Max(largestSize.Height, textSize.Height));
                    largestSize.Width = (int)Math.Ceiling(Math.Max(largestSize.Width, textSize.Width));
                }

                largestSize.Width += 5;

                legendMetrics.KeyTextSize = largestSize;
            }
            finally
            {
                if (fontToUse != null)
                {
                    fontToUse.Dispose();
                    fontToUse = null;
                }
            }

            // The width of the key bar in pixels
            int keyBarWidth = DrawUtility.InchesToPixels(1.0f, true);

            // Determine key bar height.
            int keyBarHeight = legendMetrics.KeyTextSize.Height;
            legendMetrics.KeyBarSize = new Size(keyBarWidth, keyBarHeight);

            int nOfKeys = LegendSettings.KeyTypes.Length;

            int controlWidth = this.PrintControl.UIElement.RectInsideBorders.Width;

            int availableWidth = controlWidth - legendMetrics.DetailsAreaWidth;

            availableWidth -= KeyAreaSettings.leftRightMargin * 2;

            // Determine number of key columns in legend
            int columnWidth = legendMetrics.KeyTextSize.Width +
                KeyAreaSettings.leftRightMargin +
                legendMetrics.KeyBarSize.Width;

            // Tries the largest column count first. For example, with 200-pixel columns and a
            // 10-pixel margin, three columns need 200*3+10*2=620 pixels.
            for (int i = nOfKeys; i >= 1; i--)
            {
                int widthOfKeyColumns =
                    columnWidth * i +
                    KeyAreaSettings.leftRightMargin * (i - 1);

                if (widthOfKeyColumns <= availableWidth)
                {
                    legendMetrics.KeyColumnCount = i;
                    break;
                }
            }

            // When not even one column fits, the count keeps its earlier value, raised to at least
            // 1.
            legendMetrics.KeyColumnCount = Math.Max(1, legendMetrics.KeyColumnCount);

            // Rounds up. For example, 7 keys in 3 columns give 7/3=2 plus one for the remainder,
            // so 3 rows.
            legendMetrics.KeyRowCount = nOfKeys / legendMetrics.KeyColumnCount;

            if ((nOfKeys % legendMetrics.KeyColumnCount) > 0)
                legendMetrics.KeyRowCount += 1;

            legendMetrics.HasCalculated = true;
        }


        /// <summary>
        /// Applies the current logical page to the offscreen controls: legend flag, content height,
        /// display areas, grid width, row selector, visible columns, timeline start and first row.
        /// </summary>
        private void InitializeForPrintPage(Rectangle pageBodyRect)
        {
            if (!printInfo.HasMorePagesToPrint)
                return;

            UltraGanttView ganttView = this.GanttView;

            LogicalPrintPageInfo logicalPageInfo = printInfo.GetCurrentLogicalPrintPageInfo();

            // The gantt view is shown only when the page has rows, so the legend-only page prints
            // the legend alone.
            this.PrintControl.ShowGanttView = logicalPageInfo.VerticalPrintPageInfo.GridRows.Count > 0;

            this.PrintControl.ShowLegend = logicalPageInfo.VerticalPrintPageInfo.ShowLegend;
            this.PrintControl.GanttViewHeight = logicalPageInfo.VerticalPrintPageInfo.TotalContentHeight;

            if (this.PrintControl.ShowGanttView)
            {
                HorizontalPrintPageInfo hpInfo = logicalPageInfo.HorizontalPrintPageInfo;

                // A page with only a row selector still counts as showing grid content.
                bool showingAnyColumns = hpInfo.HasGridColumns || hpInfo.RowSelectorExtent > 0;
                bool showingAnyIntervals = hpInfo.HasDateTimeRange;

                if (showingAnyColumns && showingAnyIntervals)
                    ganttView.DisplayAreas = DisplayAreas.GridAndTimeLine;
                else if (showingAnyColumns)
                    ganttView.DisplayAreas = DisplayAreas.GridOnly;
                else
                    ganttView.DisplayAreas = DisplayAreas.TimelineOnly;

                if (showingAnyColumns)
                {
                    // The ideal width already includes the row selector and any repeating columns.
                    ganttView.GridAreaWidth = logicalPageInfo.HorizontalPrintPageInfo.IdealGridAreaWidth;

                    bool shouldShowRowSelector = hpInfo.RowSelectorExtent > 0;
                    ganttView.Grid.DisplayLayout.Override.RowSelectors = shouldShowRowSelector ?
                        DefaultableBoolean.True : DefaultableBoolean.False;

                    // All columns are hidden first, then only this page's columns are shown; the
                    // order matters.
                    foreach (UltraGridColumn column in this.printInfo.FullVisibleColumns)
                        column.Hidden = true;

                    foreach (UltraGridColumn column in hpInfo.GridColumns)
                        column.Hidden = false;
                }

                if (showingAnyIntervals)
                {
                    // Scrolls the timeline so that this page's range starts at the first visible
                    // position.
                    ganttView.EnsureDateTimeVisible(logicalPageInfo.HorizontalPrintPageInfo.DateTimeRange.StartDateTime, true);
                }

                // The page's row list is not empty here, because ShowGanttView is true only when
                // rows exist.
                UltraGridRow row = logicalPageInfo.VerticalPrintPageInfo.GridRows[0];

                // Forces an update to the first row and column region
                // so that it has the latest bounds information.
                ganttView.ScrollManager.VerifyFirstRow(row);
            }

            // Dirties the elements so that Print lays out the reconfigured controls.
            this.DirtyPrintControlElements();
        }

        /// <summary>
        /// Prints the print control first; the placeholder areas it leaves are then filled by
        /// printing the document's placeholder control into each one.
        /// </summary>
        private void Print(PrintPageEventArgs e)
        {
            this.PrintControlHelper(this.PrintControl, e.MarginBounds, e);
            this.PrintPlaceHolders(((IUltraControlElement)this.PrintControl).MainUIElement, e);
        }

        /// <summary>
        /// Sizes the control to the target rectangle, moves the graphics origin to that rectangle
        /// while the element tree prints, then moves it back. PageScale is restored if printing
        /// changed it.
        /// </summary>
        private void PrintControlHelper(UltraControlBase control, Rectangle rect, PrintPageEventArgs e)
        {
            if (!control.Created)
                control.CreateControl();

            float pageScale = e.Graphics.PageScale;

            control.Size = rect.Size;

            control.Location = Point.Empty;

            Infragistics.Win.UIElement mainElement = ((IUltraControlElement)control).MainUIElement;
            mainElement.VerifyChildElements(true);

            e.Graphics.TranslateTransform(rect.X, rect.Y);
            mainElement.Print(e.Graphics, this.printDocument.ClipText);
            e.Graphics.TranslateTransform(-rect.X, -rect.Y);

            if (pageScale != e.Graphics.PageScale)
                e.Graphics.PageScale = pageScale;
        }

        /// <summary>
        /// Descends the element tree, but stops at each placeholder element, which is printed with
        /// the document's placeholder control instead of being drilled into.
        /// </summary>
        private void PrintPlaceHolders(Infragistics.Win.UIElement element, PrintPageEventArgs e)
        {
            if (!element.HasChildElements)
                return;

            foreach (Infragistics.Win.UIElement childElement in element.ChildElements)
            {
                if (childElement is GanttViewControlPlaceHolderUIElement)
                {
                    Rectangle rect = childElement.Rect;
                    // We've got to translate the rect we calculated based on previous
                    // translations so that it offsets into the margin bounds appropriately.
                    rect.Offset(e.MarginBounds.Left, e.MarginBounds.Top);
                    this.PrintControlHelper(this.printDocument.GetPlaceHolderControl(), rect, e);
                }
                else
                {
                    this.PrintPlaceHolders(childElement, e);
                }
            }
        }

        #endregion //Private Methods

        #region OnDispose

        protected override void OnDispose()
        {
            this.FreeState();
        }

        #endregion //OnDispose

        #region PrintCache Class

        /// <summary>
        /// Holds the resources of one print run: the print control, the offscreen view hosted
        /// inside it, the measurement graphics and the base font. It listens to the document's
        /// property changes to refresh the font, and disposing it releases all of these.
        /// </summary>
        internal class PrintCache : DisposableObject
        {
            #region Private Members

            private UltraGanttViewPrintControl printControl;
            private UltraGanttViewPrintDocument printDocument;
            private Graphics measurementGraphics;
            private PrintManager printManager;

            private Font baseFont;
            private bool isBaseFontDirty = true;

            private UltraGanttView ganttView;

            #endregion // Private Members

            #region Constructor & Destructor

            internal PrintCache(PrintManager printManager)
            {
                this.printManager = printManager;

                this.printDocument = printManager.printDocument;
                // This handler is removed in OnDispose.
                this.printDocument.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(this.OnPrintDocumentChanged);
            }

            #endregion // Constructor & Destructor

            #region Internal Properties

            internal UltraGanttViewPrintControl PrintControl
            {
                get
                {
                    this.VerifyNotDisposed();

                    if (this.printControl == null)
                    {
                        this.printControl = new UltraGanttViewPrintControl(this.printDocument);
                        // Lets the manager apply the font, background and filters as soon as the
                        // control exists.
                        this.printManager.OnControlCreated(this.printControl);
                    }

                    return this.printControl;
                }
            }

            internal UltraGanttView GanttView
            {
                get
                {
                    this.VerifyNotDisposed();

                    if (this.ganttView == null)
                    {
                        this.ganttView = new UltraGanttView();
                        // The helper reads PrintControl, so creating the view also creates the
                        // print control if needed.
                        this.OnScheduleControlCreatedHelper(this.ganttView);
                    }

                    return this.ganttView;
                }
            }

            internal bool WasPrintControlCreated { get { return this.printControl != null; } }

            internal Graphics MeasurementGraphics
            {
                get
                {
                    this.VerifyNotDisposed();

                    if (this.measurementGraphics == null)
                        this.measurementGraphics = this.printDocument.PrinterSettings.CreateMeasurementGraphics();

                    return this.measurementGraphics;
                }
            }

            #endregion // Internal Properties

            #region Private Properties

            private Font DefaultFont { get { return Control.DefaultFont; } }

            #endregion // Private Properties

            #region Internal Methods

            /// <summary>
            /// Rebuilt on the first read after being marked dirty. The old font is disposed, the
            /// page body appearance is resolved, and a font is created only when that appearance
            /// has font data. Otherwise Control.DefaultFont is returned, which the cache does not
            /// own or dispose.
            /// </summary>
            internal Font BaseFont
            {
                get
                {
                    if (this.isBaseFontDirty)
                    {
                        // The flag is cleared first, so a failed rebuild is not retried on every
                        // read.
                        this.isBaseFontDirty = false;

                        this.DisposeFont(ref this.baseFont);

                        AppearanceData tempAppData = new AppearanceData();
                        Infragistics.Win.AppearancePropFlags tempAPFlags = (Infragistics.Win.AppearancePropFlags)65011720L;
                        this.printDocument.ResolvePageBodyAppearance(ref tempAppData, ref tempAPFlags);

                        if (tempAppData.HasFontData)
                            this.baseFont = tempAppData.CreateFont(this.DefaultFont);
                    }

                    return this.baseFont != null ? this.baseFont : this.DefaultFont;
                }
            }

            #endregion // Internal Methods

            #region Private Methods

            /// <summary>
            /// Adds the control to the print control between BeginInit and EndInit, then hands it
            /// to the manager for setup.
            /// </summary>
            private void OnScheduleControlCreatedHelper(UltraScheduleControlBase control)
            {
                control.BeginInit();

                // Add the GanttView to the print control so that if settings applied that are not publicly exposed 
                // from UltraGanttViewPrintDocument, then they can be set off the printControl on its CreationFilter.
                this.PrintControl.Controls.Add(control);
                
                control.EndInit();

                this.printManager.OnControlCreated(control);
            }

            private void DisposeFont(ref Font font)
            {
                if (font != null)
                {
                    font.Dispose();
                    font = null;
                }
            }

            /// <summary>
            /// Only font-related changes matter. Changes identified by GanttViewPropertyIds are
            /// ignored, and the document's appearance properties mark the base font dirty. The new
            /// font takes effect the next time BaseFont is read.
            /// </summary>
            private void OnPrintDocumentChanged(object sender, PropertyChangedEventArgs e)
            {
                if (!IsFontDataChange(e.ChangeInfo))
                    return;

                object propId = e.ChangeInfo.PropId;
                if (propId is GanttViewPropertyIds)
                {
                    return;
                }
                else if (propId is UltraPrintDocumentPropertyIds)
                {
                    //
                    // If the base font changed, we need to update our base font cache.
                    // 
                    UltraPrintDocumentPropertyIds pid = (UltraPrintDocumentPropertyIds)e.ChangeInfo.PropId;
                    switch(pid)
                    {
                        case UltraPrintDocumentPropertyIds.Appearance:
                        case UltraPrintDocumentPropertyIds.PageBodyAppearance:
                        case UltraPrintDocumentPropertyIds.BehaviorAppearance:
                            this.DirtyBaseFont();
                            break;
                    }
                }

                return;
            }

            /// <summary>
            /// A FontDataPropIds change counts directly. A change that came from an appearance is
            /// judged by its trigger, recursively. Otherwise only the appearance Font and FontData
            /// ids count.
            /// </summary>
            private static bool IsFontDataChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
            {
                if (propChangeInfo == null)
                    return false;

                // check to see if the prop is a font data prop
                object propId = propChangeInfo.PropId;
                if (propId is FontDataPropIds)
                    return true;

                // try to recursively check the trigger
                if (propChangeInfo.Source is AppearanceBase &&
                        propChangeInfo.Trigger != null)
                    return IsFontDataChange(propChangeInfo.Trigger);

                // else, check to see if it is prop that will 
                // collectively tell us that the font has changed.
                if (!(propId is AppearancePropIds))
                    return false;

                AppearancePropIds pid = (AppearancePropIds)propChangeInfo.PropId;
                return pid == AppearancePropIds.FontData || pid == AppearancePropIds.Font;
            }

            private void DirtyBaseFont()
            {
                this.isBaseFontDirty = true;
            }

            #endregion // Private Methods

            #region OnDispose

            /// <summary>
            /// Unhooks the event first, then disposes the offscreen view, the print control, the
            /// measurement graphics and the base font.
            /// </summary>
            protected override void OnDispose()
            {
                if (this.printDocument != null)
                    this.printDocument.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(this.OnPrintDocumentChanged);

                if (this.ganttView != null)
                {
                    this.ganttView.Dispose();
                    this.ganttView = null;
                }

                if (this.printControl != null)
                {
                    this.printControl.Dispose();
                    this.printControl = null;
                }

                if (this.measurementGraphics != null)
                {
                    this.measurementGraphics.Dispose();
                    this.measurementGraphics = null;
                }

                this.DisposeFont(ref this.baseFont);
            }

            #endregion //OnDispose
        }

        #endregion // PrintCache Class
    }
}
