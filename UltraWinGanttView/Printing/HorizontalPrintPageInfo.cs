/*
 * Describes one horizontal slice of a printed Gantt page: the grid columns and the timeline range
 * it shows, plus the row selector width reserved at its left. IdealGridAreaWidth sums these widths
 * on its first read and caches the result, so columns or a selector width changed after that read
 * are not reflected.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGanttView.Printing
{
    class HorizontalPrintPageInfo
    {
        List<UltraGridColumn> gridColumns = null;

        DateTimeRange dateTimeRange = null;
        /// <summary>
        /// -1 marks the width as not yet computed; any other value is returned as is.
        /// </summary>
        int idealGridAreaWidth = -1;
        int rowSelectorExtent = 0;

        internal HorizontalPrintPageInfo() : base() { }

        public DateTimeRange DateTimeRange { get { return this.dateTimeRange; } set { this.dateTimeRange = value; } }

        public List<UltraGridColumn> GridColumns
        {
            get
            {
                if (this.gridColumns == null)
                    this.gridColumns = new List<UltraGridColumn>();

                return this.gridColumns;
            }
        }

        public bool HasAnyContent { get { return this.HasGridColumns || this.HasDateTimeRange; } }

        public bool HasGridColumns { get { return this.gridColumns != null && this.gridColumns.Count > 0; } }

        public bool HasDateTimeRange { get { return this.dateTimeRange != null; } }

        public int IdealGridAreaWidth
        {
            get
            {
                if (this.idealGridAreaWidth == -1)
                    this.idealGridAreaWidth = this.CalculateIdealGridAreaWidth();

                return this.idealGridAreaWidth;
            }
        }

        public int RowSelectorExtent { get { return this.rowSelectorExtent; } set { this.rowSelectorExtent = value; } }

        private int CalculateIdealGridAreaWidth()
        {
            int retValue = this.RowSelectorExtent;

            foreach (UltraGridColumn column in this.GridColumns)
            {
                // Each column counts one pixel less than its cell width. For example, a 20-pixel
                // selector with columns of 100 and 80 gives 20+99+79=198.
                retValue += column.CellSizeResolved.Width - 1;
            }

            return retValue;
        }
    }
}
