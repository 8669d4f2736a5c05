/*
 * Mirrors the control's project in a grid. The constructor adds one column per TaskField, and
 * LoadRows adds one row per task, depth first, recording each task's row number. GetCellText turns
 * a task and a column into display text. Column settings reach the columns through SyncColumn and
 * SyncColumns, and column order follows VisiblePosition. Row numbers exist only for tasks added
 * since the last LoadRows, so the Row and predecessor text can be empty for others.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinGanttView.Grid
{
	/// <summary>
	/// The grid of a gantt view: one column per task field and one row per task, depth first.
	/// </summary>
	public class GanttViewGrid : UltraGrid
	{
		private readonly UltraGanttView control;
		/// <summary>
		/// One-based row number per task in load order, read for the Row column and for predecessor
		/// numbers.
		/// </summary>
		private readonly Dictionary<Task, int> rowNumbers = new Dictionary<Task, int>();

		internal GanttViewGrid(UltraGanttView control)
		{
			this.control = control;

			UltraGridBand band = this.DisplayLayout.Bands[0];
			foreach (TaskField field in Enum.GetValues(typeof(TaskField)))
				band.Columns.Add(field.ToString(), field.ToString()).Width = field == TaskField.Name ? 150 : 80;
		}

		/// <summary>Fills the rows from the tasks of the control's project.</summary>
		internal void LoadRows()
		{
			// Clearing both keeps the row numbers in step with the rows, and a null project leaves
			// the grid empty.
			this.Rows.Clear();
			this.rowNumbers.Clear();

			Project project = this.control.Project;
			if (project == null)
				return;

			foreach (Task task in project.Tasks)
				this.AddRow(task, null);
		}

		private void AddRow(Task task, UltraGridRow parentRow)
		{
			UltraGanttViewPrintDocument printDocument = this.control.PrintDocument;
			UltraGridRow row = new UltraGridRow(this, task, parentRow);
			// A row is expanded when its task is expanded or when the print document asks for
			// every task expanded.
			row.Expanded = task.Expanded || (printDocument != null && printDocument.ExpandAllTasks);
			this.Rows.Add(row);
			// The number is the row count just after adding, so the first task gets 1 and each
			// task's subtasks follow it directly. A task at 3 gets 4 for its first subtask.
			this.rowNumbers[task] = this.Rows.Count;

			foreach (Task subtask in task.Tasks)
				this.AddRow(subtask, row);
		}

		/// <summary>Applies every column setting to the columns.</summary>
		internal void SyncColumns()
		{
			foreach (TaskColumnSettings settings in this.control.GridSettings.ColumnSettings.Values)
				this.SyncColumn(settings, null);

			this.SortColumns();
		}

		/// <summary>Applies the changed property (null: all) of the column settings to its column.</summary>
		internal void SyncColumn(TaskColumnSettings settings, object propId)
		{
			UltraGridColumn column = this.DisplayLayout.Bands[0].Columns[settings.Key];
			if (column == null)
				return;

			// A null propId applies every property, and a width of 0 or less leaves the grid
			// column's width unchanged.
			if (propId == null || GanttViewPropertyIds.Visible.Equals(propId))
				column.Hidden = !settings.IsVisible;

			if ((propId == null || GanttViewPropertyIds.Width.Equals(propId)) && settings.Width > 0)
				column.Width = settings.Width;

			if (propId == null || GanttViewPropertyIds.Text.Equals(propId))
				column.Caption = settings.Text;

			// Only a VisiblePosition change re-sorts here, while SyncColumns sorts once after
			// every column.
			if (GanttViewPropertyIds.VisiblePosition.Equals(propId))
				this.SortColumns();
		}

		// Orders the columns by visible position; equal positions keep the field order.
		private void SortColumns()
		{
			TaskColumnSettingsCollection settings = this.control.GridSettings.ColumnSettings;
			// Two columns at the same position are ordered by their TaskField values.
			this.DisplayLayout.Bands[0].Columns.Sort(Comparer<UltraGridColumn>.Create((x, y) =>
			{
				TaskColumnSettings a = settings[x.Key], b = settings[y.Key];
				int result = a.VisiblePosition.CompareTo(b.VisiblePosition);
				return result != 0 ? result : a.Field.CompareTo(b.Field);
			}));
		}

		/// <summary>The text the cell of the task row shows.</summary>
		protected override string GetCellText(UltraGridRow row, UltraGridColumn column)
		{
			Task task = row.ListObject as Task;
			TaskField field;
			// Rows that aren't tasks and column keys that aren't TaskField names give empty text.
			if (task == null || !Enum.TryParse(column.Key, out field))
				return string.Empty;

			TaskColumnSettings settings = this.control.GridSettings.ColumnSettings[field];

			switch (field)
			{
				case TaskField.Name:
					// Indents three spaces per nesting level.
					return new string(' ', 3 * row.Level) + task.Name;

				case TaskField.Duration:
					// Rounded to two decimals, so exactly 1 reads "1 day" and any other value,
					// including 0.5, reads "days".
					double days = Math.Round(task.Duration.TotalDays, 2);
					return days + (days == 1 ? " day" : " days");

				case TaskField.StartDateTime:
					return FormatDate(task.StartDateTime, settings);

				case TaskField.EndDateTime:
					return FormatDate(task.EndDateTime, settings);

				case TaskField.Deadline:
					return task.Deadline == DateTime.MinValue ? string.Empty : FormatDate(task.Deadline, settings);

				case TaskField.Dependencies:
					StringBuilder dependencies = new StringBuilder();
					foreach (TaskDependency dependency in task.Dependencies)
					{
						int number;
						// Each predecessor shows as its row number plus a type code, as in "3FS,
						// 5SS", and predecessors without a row number are left out.
						if (dependency.Predecessor == null || !this.rowNumbers.TryGetValue(dependency.Predecessor, out number))
							continue;

						if (dependencies.Length > 0)
							dependencies.Append(", ");

						dependencies.Append(number).Append(GetAbbreviation(dependency.Type));
					}
					return dependencies.ToString();

				case TaskField.Resources:
					List<string> keys = new List<string>();
					foreach (Owner owner in task.Resources)
						keys.Add(owner.Key);
					return string.Join(", ", keys);

				case TaskField.PercentComplete:
					return Math.Round(task.PercentComplete, 1) + "%";

				case TaskField.Milestone:
					return task.Milestone ? "Yes" : "No";

				case TaskField.ID:
					return task.ID.ToString();

				case TaskField.RowNumber:
					int rowNumber;
					return this.rowNumbers.TryGetValue(task, out rowNumber) ? rowNumber.ToString() : string.Empty;

				case TaskField.Notes:
					return task.Notes ?? string.Empty;

				default:
					return string.Empty;
			}
		}

		private static string FormatDate(DateTime date, TaskColumnSettings settings)
		{
			// The column's Format is used with its FormatInfo when set, and otherwise the current
			// culture's short date pattern.
			if (!string.IsNullOrEmpty(settings.Format))
				return date.ToString(settings.Format, settings.FormatInfo);

			return date.ToShortDateString();
		}

		private static string GetAbbreviation(TaskDependencyType type)
		{
			switch (type)
			{
				case TaskDependencyType.StartToStart: return "SS";
				case TaskDependencyType.FinishToFinish: return "FF";
				case TaskDependencyType.StartToFinish: return "SF";
				// FinishToStart and any other value read FS.
				default: return "FS";
			}
		}
	}
}
