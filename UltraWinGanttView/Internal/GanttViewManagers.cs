using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGanttView.Internal
{
	/// <summary>
	/// Sizes of the splitter between the grid and the timeline.
	/// </summary>
	internal class ResizeManager
	{
		private readonly UltraGanttView control;

		internal ResizeManager(UltraGanttView control)
		{
			this.control = control;
		}

		/// <summary>The width of the splitter.</summary>
		internal int SplitterWidth { get { return this.control.VerticalSplitterWidth; } }
	}

	/// <summary>
	/// Which row and which date the view shows first.
	/// </summary>
	internal class ScrollManager
	{
		private readonly UltraGanttView control;
		private UltraGridRow firstRow;

		internal ScrollManager(UltraGanttView control)
		{
			this.control = control;
		}

		/// <summary>The first date shown by the timeline; null uses the project's earliest start.</summary>
		internal DateTime? FirstDateTime { get; set; }

		/// <summary>Makes the row the first row shown and lays the view out again.</summary>
		internal void VerifyFirstRow(UltraGridRow row)
		{
			this.firstRow = row;
			this.control.DirtyElements();
		}

		/// <summary>Clears the scroll position.</summary>
		internal void Reset()
		{
			this.firstRow = null;
			this.FirstDateTime = null;
		}

		/// <summary>The rows shown, from the first row on, without the hidden ones.</summary>
		internal IEnumerable<UltraGridRow> GetVisibleRows(RowsCollection rows)
		{
			int start = 0;
			for (int i = 0; this.firstRow != null && i < rows.Count; i++)
			{
				if (rows[i] == this.firstRow)
				{
					start = i;
					break;
				}
			}

			for (int i = start; i < rows.Count; i++)
			{
				if (!rows[i].HiddenResolved)
					yield return rows[i];
			}
		}
	}

	/// <summary>
	/// Sizes of the view's parts.
	/// </summary>
	internal class GanttViewMetrics
	{
		private readonly UltraGanttView control;

		internal GanttViewMetrics(UltraGanttView control)
		{
			this.control = control;
		}

		/// <summary>The height of the column header row: the font height plus 10.</summary>
		internal int ColumnHeaderAreaHeight { get { return this.control.Font.Height + 10; } }
	}
}
