using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinGanttView.Printing
{
	/// <summary>
	/// The state of one print job: what the gantt view shows, its horizontal and vertical page slices,
	/// and the logical page being printed. Logical pages run across the horizontal slices of each
	/// vertical slice; a vertical slice without rows (the legend's own page) is printed once.
	/// </summary>
	internal class PrintInfo
	{
		private readonly List<UltraGridColumn> fullVisibleColumns = new List<UltraGridColumn>();
		private readonly List<VerticalPrintPageInfo> verticalPrintPageInfos = new List<VerticalPrintPageInfo>();
		private readonly DateTimeRange fullTimelineRange;
		private readonly bool showGrid;
		private readonly bool showTimeline;
		private List<LogicalPrintPageInfo> logicalPrintPageInfos;
		private int currentLogicalPageIndex;

		internal PrintInfo(UltraGanttViewPrintDocument printDocument, UltraGanttView ganttView)
		{
			// The display areas and columns are taken now, because each printed page changes them
			// on the gantt view.
			this.showGrid = ganttView.DisplayAreas != DisplayAreas.TimelineOnly;
			this.showTimeline = ganttView.DisplayAreas != DisplayAreas.GridOnly;

			foreach (UltraGridColumn column in ganttView.Grid.DisplayLayout.Bands[0].Columns)
			{
				if (!column.Hidden)
					this.fullVisibleColumns.Add(column);
			}

			this.fullTimelineRange = CalculateTimelineRange(printDocument, ganttView);
		}

		/// <summary>
		/// The days to print: from the document's StartDateTime to its EndDateTime where they are
		/// set, else from the first task start to the day of the last task end. Null when there is
		/// neither a task nor a set date.
		/// </summary>
		private static DateTimeRange CalculateTimelineRange(UltraGanttViewPrintDocument printDocument, UltraGanttView ganttView)
		{
			DateTime start = DateTime.MaxValue;
			DateTime end = DateTime.MinValue;

			foreach (UltraGridRow row in ganttView.Grid.Rows)
			{
				Task task = row.ListObject as Task;
				if (task == null || row.HiddenResolved)
					continue;

				if (task.StartDateTime < start)
					start = task.StartDateTime;

				DateTime lastMoment = task.EndDateTime > task.StartDateTime ? task.EndDateTime.AddTicks(-1) : task.EndDateTime;
				if (lastMoment > end)
					end = lastMoment;
			}

			if (printDocument.StartDateTime != DateTime.MinValue)
				start = printDocument.StartDateTime;

			if (printDocument.EndDateTime != DateTime.MinValue)
				end = printDocument.EndDateTime;

			if (start == DateTime.MaxValue || end == DateTime.MinValue)
				return null;

			return new DateTimeRange(start.Date, end < start ? start.Date : end.Date);
		}

		internal List<UltraGridColumn> FullVisibleColumns { get { return this.fullVisibleColumns; } }

		internal DateTimeRange FullTimelineRange { get { return this.fullTimelineRange; } }

		internal bool ShowGrid { get { return this.showGrid; } }

		internal bool ShowTimeline { get { return this.showTimeline; } }

		internal bool HasAnyColumnsToPrint { get { return this.showGrid && this.fullVisibleColumns.Count > 0; } }

		internal bool HasAnyTimelineIntervalsToPrint { get { return this.showTimeline && this.fullTimelineRange != null; } }

		internal List<HorizontalPrintPageInfo> HorizontalPrintPageInfos { get; set; }

		internal List<VerticalPrintPageInfo> VerticalPrintPageInfos { get { return this.verticalPrintPageInfos; } }

		internal ShowLegend ShowLegend { get; set; }

		internal bool LogicalPageInfoCalculated { get; set; }

		private List<LogicalPrintPageInfo> LogicalPrintPageInfos
		{
			get
			{
				if (this.logicalPrintPageInfos == null)
				{
					this.logicalPrintPageInfos = new List<LogicalPrintPageInfo>();

					for (int v = 0; v < this.verticalPrintPageInfos.Count; v++)
					{
						VerticalPrintPageInfo verticalInfo = this.verticalPrintPageInfos[v];
						for (int h = 0; h < this.HorizontalPrintPageInfos.Count; h++)
						{
							this.logicalPrintPageInfos.Add(new LogicalPrintPageInfo(this.HorizontalPrintPageInfos[h], verticalInfo, h + 1, v + 1));

							if (!verticalInfo.HasGridRows)
								break;
						}
					}
				}

				return this.logicalPrintPageInfos;
			}
		}

		internal int? TotalNumberOfPages
		{
			get { return this.LogicalPageInfoCalculated ? (int?)this.LogicalPrintPageInfos.Count : null; }
		}

		internal bool HasMorePagesToPrint
		{
			get { return this.LogicalPageInfoCalculated && this.currentLogicalPageIndex < this.LogicalPrintPageInfos.Count; }
		}

		internal LogicalPrintPageInfo GetCurrentLogicalPrintPageInfo()
		{
			return this.HasMorePagesToPrint ? this.LogicalPrintPageInfos[this.currentLogicalPageIndex] : null;
		}

		internal int? CurrentHorizontalPageNumber
		{
			get
			{
				LogicalPrintPageInfo pageInfo = this.GetCurrentLogicalPrintPageInfo();
				return pageInfo != null ? (int?)pageInfo.HorizontalPageNumber : null;
			}
		}

		internal int? CurrentVerticalPageNumber
		{
			get
			{
				LogicalPrintPageInfo pageInfo = this.GetCurrentLogicalPrintPageInfo();
				return pageInfo != null ? (int?)pageInfo.VerticalPageNumber : null;
			}
		}

		internal void AdvanceToNextLogicalPage()
		{
			this.currentLogicalPageIndex++;
		}
	}

	/// <summary>One printed page: a horizontal slice of one vertical slice.</summary>
	internal class LogicalPrintPageInfo
	{
		internal LogicalPrintPageInfo(HorizontalPrintPageInfo horizontalPrintPageInfo, VerticalPrintPageInfo verticalPrintPageInfo, int horizontalPageNumber, int verticalPageNumber)
		{
			this.HorizontalPrintPageInfo = horizontalPrintPageInfo;
			this.VerticalPrintPageInfo = verticalPrintPageInfo;
			this.HorizontalPageNumber = horizontalPageNumber;
			this.VerticalPageNumber = verticalPageNumber;
		}

		internal HorizontalPrintPageInfo HorizontalPrintPageInfo { get; private set; }

		internal VerticalPrintPageInfo VerticalPrintPageInfo { get; private set; }

		internal int HorizontalPageNumber { get; private set; }

		internal int VerticalPageNumber { get; private set; }
	}

	/// <summary>One vertical page slice: its grid rows, whether the legend prints on it, and the height of header and rows.</summary>
	internal class VerticalPrintPageInfo
	{
		private readonly List<UltraGridRow> gridRows = new List<UltraGridRow>();

		internal List<UltraGridRow> GridRows { get { return this.gridRows; } }

		internal bool HasGridRows { get { return this.gridRows.Count > 0; } }

		internal bool ShowLegend { get; set; }

		internal int TotalContentHeight { get; set; }
	}
}
