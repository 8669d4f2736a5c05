/*
 * Builds and paints the gantt view's element tree. The main element gives its rectangle to a grid
 * area, a splitter and a timeline area, or gives all of it to one area. Both areas walk the same
 * visible rows from the scroll manager, starting just under the header height and stepping by row
 * height minus one, so grid rows and timeline bars line up. While positioning its children, the
 * timeline records each task's bar rectangle, and its drawing pass reads those rectangles to draw
 * dependency links, so positioning must run before drawing. Text cells resolve their appearance
 * through a chain of settings that ends in the view's appearance and fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using KeyType = Infragistics.Win.UltraWinGanttView.Printing.LegendSettings.KeyType;

namespace Infragistics.Win.UltraWinGanttView
{
	/// <summary>
	/// The main element of the gantt view: the grid area, the timeline area and the splitter.
	/// </summary>
	public class GanttViewUIElement : ControlUIElementBase
	{
		internal GanttViewUIElement(UltraGanttView control) : base(control)
		{
		}

		/// <summary>
		/// DisplayAreas picks one of three layouts, and any value other than GridOnly and
		/// TimelineOnly gets the split layout.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraGanttView view = (UltraGanttView)this.Control;
			Rectangle rect = this.Rect;

			if (view.DisplayAreas == DisplayAreas.GridOnly)
				this.ChildElements.Add(new GanttViewGridAreaUIElement(this, rect));
			else if (view.DisplayAreas == DisplayAreas.TimelineOnly)
				this.ChildElements.Add(new GanttViewTimelineAreaUIElement(this, rect));
			else
			{
				// Both widths are clamped so the three pieces never exceed the rectangle. With a
				// 300-pixel rectangle and a 400-pixel grid width, the grid gets 300, the splitter
				// gets min(width, 0) = 0 and the timeline is left zero pixels wide.
				int gridWidth = Math.Min(view.GridAreaWidth, rect.Width);
				int splitterWidth = Math.Min(view.ResizeManager.SplitterWidth, rect.Width - gridWidth);
				int timelineX = rect.X + gridWidth + splitterWidth;

				// The splitter comes last so it covers the grid's last border pixel.
				this.ChildElements.Add(new GanttViewGridAreaUIElement(this, new Rectangle(rect.X, rect.Y, gridWidth, rect.Height)));
				this.ChildElements.Add(new GanttViewTimelineAreaUIElement(this, new Rectangle(timelineX, rect.Y, rect.Right - timelineX, rect.Height)));
				this.ChildElements.Add(new GanttViewSplitterUIElement(this, new Rectangle(rect.X + gridWidth, rect.Y, splitterWidth, rect.Height)));
			}
		}

		/// <summary>
		/// The view's appearance is merged only when it has been set, and white is applied only if
		/// the BackColor flag is still requested after the merge.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGanttView view = (UltraGanttView)this.Control;
			if (view.ShouldSerializeAppearance())
				view.Appearance.MergeData(ref appearance, ref requestedProps);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				appearance.BackColor = Color.White;
		}
	}

	/// <summary>
	/// The grid area: the header row and a row of cells per visible task row.
	/// </summary>
	public class GanttViewGridAreaUIElement : UIElement
	{
		internal GanttViewGridAreaUIElement(UIElement parent, Rectangle rect) : base(parent)
		{
			this.Rect = rect;
		}

		/// <summary>
		/// The header row is laid out first at the area's top, one pixel taller than the header
		/// height, so its bottom border overlaps the first data row's top border.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraGanttView view = (UltraGanttView)this.Control;
			UltraGridBand band = view.Grid.DisplayLayout.Bands[0];
			int headerHeight = view.Metrics.ColumnHeaderAreaHeight;
			this.AddRow(view, band, null, this.Rect.Y, headerHeight + 1);

			// Each row shares its top border pixel with the row above.
			int y = this.Rect.Y + headerHeight;
			foreach (UltraGridRow row in view.ScrollManager.GetVisibleRows(view.Grid.Rows))
			{
				// Rows that start at or below the area's bottom are not laid out, while a row that
				// starts inside but overruns is cut by AddRow.
				if (y >= this.Rect.Bottom)
					break;

				this.AddRow(view, band, row, y, row.Height);
				// With the area at Y = 0, a header height of 20 and rows 18 high, the rows start
				// at 20, 37 and 54.
				y += row.Height - 1;
			}
		}

		// The header row (row null) or the cells of a row.
		private void AddRow(UltraGanttView view, UltraGridBand band, UltraGridRow row, int y, int height)
		{
			// Height is clipped to the area's bottom, so the last visible row may be shorter than
			// its grid row.
			height = Math.Min(height, this.Rect.Bottom - y);
			// Right may reach one pixel past the area, so the last cell's border can meet the
			// splitter, but it never goes past the main element.
			int right = Math.Min(this.Rect.Right + 1, this.Parent.Rect.Right);
			int x = this.Rect.X;
			int selectorWidth = band.RowSelectorWidth;

			if (selectorWidth > 0)
			{
				// Data rows always get a selector cell, and the header row gets one only when the
				// header style is not None; the selector width is reserved either way.
				if (row != null || view.GridSettings.RowSelectorHeaderStyle != RowSelectorHeaderStyle.None)
					this.ChildElements.Add(new GanttViewTextUIElement(this, new Rectangle(x, y, Math.Min(selectorWidth + 1, right - x), height),
						row == null ? GanttViewCellKind.RowSelectorHeader : GanttViewCellKind.RowSelector, null, null));

				x += selectorWidth;
			}

			// Each column shares its left border pixel with the column before.
			foreach (UltraGridColumn column in band.Columns)
			{
				// Width is clamped to the room left, so the last visible column may be narrowed.
				// Hidden columns are skipped before the width check, and layout stops at the first
				// visible column that has no room.
				int width = Math.Min(column.Width, right - x);
				if (column.Hidden)
					continue;

				if (width <= 0)
					break;

				// Header cells show the column caption and data cells the grid's cell text, and
				// the column settings found by key drive the cell's appearance.
				this.ChildElements.Add(new GanttViewTextUIElement(this, new Rectangle(x, y, width, height), row == null ? GanttViewCellKind.Header : GanttViewCellKind.Cell,
					view.GridSettings.ColumnSettings[column.Key], row == null ? column.Caption : row.GetCellText(column)));
				// The step uses the column's full width minus one, not the clamped width. Starting
				// at x = 0 with widths 150 and 80, the cells begin at 0 and 149.
				x += column.Width - 1;
			}
		}
	}

	/// <summary>
	/// The timeline area: a header per interval, the task bars and the dependency lines.
	/// </summary>
	public class GanttViewTimelineAreaUIElement : UIElement
	{
		/// <summary>
		/// The bar rectangle of each task in the visible rows, kept even when the bar lies outside
		/// the body so links can still reach it.
		/// </summary>
		private readonly Dictionary<Task, Rectangle> barRects = new Dictionary<Task, Rectangle>();
		/// <summary>
		/// The date at the area's left edge, which GetX measures from.
		/// </summary>
		private DateTime firstDate;
		/// <summary>
		/// The horizontal scale GetX uses to turn a day offset into pixels.
		/// </summary>
		private double pixelsPerDay;
		/// <summary>
		/// The area below the header, used to drop and clip bars and to clip links.
		/// </summary>
		private Rectangle bodyRect;

		internal GanttViewTimelineAreaUIElement(UIElement parent, Rectangle rect) : base(parent)
		{
			this.Rect = rect;
		}

		protected override void PositionChildElements()
		{
			UltraGanttView view = (UltraGanttView)this.Control;
			Timeline timeline = view.TimelineSettings;
			int columnWidth = timeline.ColumnWidthResolved;
			int headerHeight = view.Metrics.ColumnHeaderAreaHeight;
			Rectangle rect = this.Rect;

			this.firstDate = view.FirstDateTime;
			// Column width is divided by the interval's units, which GetX treats as days. A
			// 24-pixel column gives 24 pixels per day with 1 unit, or about 3.43 with 7 units.
			this.pixelsPerDay = (double)columnWidth / timeline.PrimaryInterval.IntervalUnits;
			// The body starts one pixel below the header's bottom border. Math.Min keeps its top
			// inside the area when the area is shorter than the header, which leaves an empty
			// body.
			this.bodyRect = Rectangle.FromLTRB(rect.X, Math.Min(rect.Y + headerHeight + 1, rect.Bottom), rect.Right, rect.Bottom);
			this.barRects.Clear();

			DateTime date = this.firstDate;
			// One header cell per interval from firstDate. Each cell is one pixel wider than the
			// column so neighbours share a border, and the last cell is clipped at the right edge.
			for (int x = rect.X; x < rect.Right; x += columnWidth)
			{
				Rectangle cell = new Rectangle(x, rect.Y, Math.Min(columnWidth + 1, rect.Right - x), Math.Min(headerHeight + 1, rect.Height));
				this.ChildElements.Add(new GanttViewTextUIElement(this, cell, GanttViewCellKind.TimelineHeader, null, date.ToString("M/d")));
				date = timeline.PrimaryInterval.GetNextDate(date, true);
			}

			// The rows are walked exactly as the grid area walks them, so each bar sits in the
			// same vertical band as its grid row.
			int y = rect.Y + headerHeight;
			foreach (UltraGridRow row in view.ScrollManager.GetVisibleRows(view.Grid.Rows))
			{
				if (y >= rect.Bottom)
					break;

				// Rows whose list object is not a Task get no bars, but they still advance y.
				if (row.ListObject is Task)
					this.AddBars((Task)row.ListObject, y, row.Height);

				y += row.Height - 1;
			}
		}

		private int GetX(DateTime date)
		{
			// The day offset is rounded to the nearest pixel, and dates before firstDate fall left
			// of the area. At 24 pixels per day, a date 1.5 days after firstDate gives Rect.X +
			// 36.
			return this.Rect.X + (int)Math.Round((date - this.firstDate).TotalDays * this.pixelsPerDay);
		}

		// The summary bar, task bar or milestone mark, and the deadline mark of a row.
		private void AddBars(Task task, int y, int rowHeight)
		{
			// The bar is half the row height less one, but at least 4 pixels. A 20-pixel row gives
			// 9 and centres it (20 - 9) / 2 = 5 pixels down; the bar is at least one pixel wide
			// even when the end precedes the start.
			int barHeight = Math.Max(4, rowHeight / 2 - 1);
			int start = this.GetX(task.StartDateTime), end = this.GetX(task.EndDateTime);
			Rectangle bar = new Rectangle(start, y + (rowHeight - barHeight) / 2, Math.Max(1, end - start), barHeight);

			// Summary tasks always get a summary bar, including summary milestones, and other
			// tasks get a task bar unless they are milestones.
			if (task.IsSummary || !task.Milestone)
				this.AddBar(bar, task.IsSummary ? KeyType.Summary : KeyType.Task, task);

			if (task.Milestone)
			{
				// The mark is a square four pixels taller than the bar, centred on the end date.
				int size = barHeight + 4;
				Rectangle mark = new Rectangle(end - size / 2, y + (rowHeight - size) / 2, size, size);
				this.AddBar(mark, KeyType.Milestone, task);
				// Links attach to the mark for a plain milestone and to the bar in every other
				// case.
				bar = task.IsSummary ? bar : mark;
			}

			// DateTime.MinValue means no deadline. Otherwise the mark is centred on the deadline,
			// is at least six pixels wide and is inset two pixels at the top and bottom.
			if (task.Deadline != DateTime.MinValue)
			{
				int width = Math.Max(6, barHeight);
				this.AddBar(new Rectangle(this.GetX(task.Deadline) - width / 2, y + 2, width, Math.Max(1, rowHeight - 4)), KeyType.Deadline, task);
			}

			this.barRects[task] = bar;
		}

		private void AddBar(Rectangle rect, KeyType kind, Task task)
		{
			// Only rectangles that reach into the body become elements, and AddBars still records
			// the link rectangle of a task whose bar is dropped here.
			if (rect.IntersectsWith(this.bodyRect))
				this.ChildElements.Add(new GanttViewTaskBarUIElement(this, rect, kind, task, this.bodyRect));
		}

		/// <summary>Draws the background, weekends, interval lines and dependency lines.</summary>
		protected override void DrawElement(Graphics g)
		{
			UltraGanttView view = (UltraGanttView)this.Control;
			Timeline timeline = view.TimelineSettings;
			Rectangle rect = this.Rect, body = this.bodyRect;
			// The working-hour colour comes before the view's appearance, with white as the last
			// fallback. The weekend fill uses the non-working colour or a light grey.
			Color back = timeline.HasWorkingHourAppearance ? timeline.WorkingHourAppearance.BackColor : Color.Empty;
			Color weekend = timeline.HasNonWorkingHourAppearance ? timeline.NonWorkingHourAppearance.BackColor : Color.Empty;
			if (back.IsEmpty && view.ShouldSerializeAppearance())
				back = view.Appearance.BackColor;

			int columnWidth = timeline.ColumnWidthResolved;
			// Weekend shading applies only when each column is one interval unit.
			bool days = timeline.PrimaryInterval.IntervalUnits == 1;
			DateTime date = this.firstDate;
			using (Brush backBrush = new SolidBrush(this.RenderColor(back.IsEmpty ? Color.White : back)))
			using (Brush weekendBrush = new SolidBrush(this.RenderColor(weekend.IsEmpty ? Color.FromArgb(238, 238, 238) : weekend)))
			using (Pen line = new Pen(this.RenderColor(Color.FromArgb(225, 225, 225))))
			{
				g.FillRectangle(backBrush, rect);
				// x and the date step together, so each column's date matches the header text
				// built in PositionChildElements, and each column gets a vertical line at its left
				// edge in the body.
				for (int x = rect.X; x < rect.Right; x += columnWidth, date = timeline.PrimaryInterval.GetNextDate(date, true))
				{
					if (days && (date.DayOfWeek == System.DayOfWeek.Saturday || date.DayOfWeek == System.DayOfWeek.Sunday))
						g.FillRectangle(weekendBrush, x, body.Y, Math.Min(columnWidth, rect.Right - x), body.Height);

					g.DrawLine(line, x, body.Y, x, body.Bottom - 1);
				}
			}

			// Only False turns links off, so both Default and True draw them.
			if (timeline.DrawDependencyLines == DefaultableBoolean.False)
				return;

			// The state is saved before clipping to the body, so links stay out of the header, and
			// it is restored once they are drawn.
			GraphicsState state = g.Save();
			g.IntersectClip(body);
			using (Pen pen = new Pen(this.RenderColor(timeline.DependencyLinkColor.IsEmpty ? Color.FromArgb(40, 60, 140) : timeline.DependencyLinkColor)))
			using (Brush brush = new SolidBrush(pen.Color))
			{
				// A link is drawn only when the predecessor also has a stored rectangle, so
				// predecessors outside the visible rows are skipped.
				foreach (KeyValuePair<Task, Rectangle> pair in this.barRects)
				{
					foreach (TaskDependency dependency in pair.Key.Dependencies)
					{
						Rectangle from;
						if (dependency.Predecessor != null && this.barRects.TryGetValue(dependency.Predecessor, out from))
							DrawLink(g, pen, brush, from, pair.Value, dependency.Type);
					}
				}
			}
			g.Restore(state);
		}

		// An elbow line from the predecessor's start or finish to an arrow at the successor's start or finish.
		private static void DrawLink(Graphics g, Pen pen, Brush brush, Rectangle from, Rectangle to, TaskDependencyType type)
		{
			// FinishToStart and FinishToFinish leave from the predecessor's right edge, and the
			// other types leave from its left edge. FinishToStart and StartToStart arrive at the
			// successor's left edge.
			bool fromFinish = type == TaskDependencyType.FinishToStart || type == TaskDependencyType.FinishToFinish;
			bool toStart = type == TaskDependencyType.FinishToStart || type == TaskDependencyType.StartToStart;
			Point start = new Point(fromFinish ? from.Right : from.Left, from.Y + from.Height / 2);
			Point end = new Point(toStart ? to.Left : to.Right, to.Y + to.Height / 2);
			// The elbow sits six pixels outside the edge the line leaves from. For FinishToStart
			// from a bar ending at x = 100 to one starting at 140, the line runs to 106, turns to
			// the target row and stops at 136, and the arrow tip is at 140.
			int elbow = start.X + (fromFinish ? 6 : -6);
			int direction = toStart ? 1 : -1;

			g.DrawLines(pen, new[] { start, new Point(elbow, start.Y), new Point(elbow, end.Y), new Point(end.X - 4 * direction, end.Y) });
			g.FillPolygon(brush, new[] { end, new Point(end.X - 5 * direction, end.Y - 3), new Point(end.X - 5 * direction, end.Y + 3) });
		}
	}

	/// <summary>
	/// The splitter between the grid area and the timeline area.
	/// </summary>
	public class GanttViewSplitterUIElement : UIElement
	{
		internal GanttViewSplitterUIElement(UIElement parent, Rectangle rect) : base(parent)
		{
			this.Rect = rect;
		}

		/// <summary>A line when narrow, else a light bar between two lines.</summary>
		protected override void DrawElement(Graphics g)
		{
			using (Brush border = new SolidBrush(this.RenderColor(Color.LightGray)))
			using (Brush face = new SolidBrush(this.RenderColor(Color.FromArgb(230, 230, 230))))
			{
				g.FillRectangle(border, this.Rect);
				// A splitter two pixels wide or less shows only the border colour.
				if (this.Rect.Width > 2)
					g.FillRectangle(face, this.Rect.X + 1, this.Rect.Y, this.Rect.Width - 2, this.Rect.Height);
			}
		}
	}

	internal enum GanttViewCellKind { Header, Cell, RowSelectorHeader, RowSelector, TimelineHeader }

	/// <summary>
	/// A bordered cell with text: a grid cell, a column header, a row selector or a timeline header.
	/// </summary>
	public class GanttViewTextUIElement : UIElement
	{
		private readonly GanttViewCellKind kind;
		/// <summary>
		/// Null for row selectors, selector headers and timeline headers, which have no column
		/// settings.
		/// </summary>
		private readonly TaskColumnSettings column;
		private readonly string text;

		internal GanttViewTextUIElement(UIElement parent, Rectangle rect, GanttViewCellKind kind, TaskColumnSettings column, string text) : base(parent)
		{
			this.Rect = rect;
			this.kind = kind;
			this.column = column;
			this.text = text;
		}

		/// <summary>Column settings, then grid settings, then the view's appearance, then the defaults.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraGanttView view = (UltraGanttView)this.Control;
			GridSettings grid = view.GridSettings;
			TaskColumnSettings column = this.column;
			// Appearances never set are added as null so the merge loop can skip them.
			List<AppearanceBase> chain = new List<AppearanceBase>();

			switch (this.kind)
			{
				case GanttViewCellKind.Header:
					chain.Add(column != null && column.ShouldSerializeHeaderAppearance() ? column.HeaderAppearance : null);
					chain.Add(grid.ShouldSerializeColumnHeaderAppearance() ? grid.ColumnHeaderAppearance : null);
					break;

				case GanttViewCellKind.Cell:
					chain.Add(column != null && column.ShouldSerializeCellAppearance() ? column.CellAppearance : null);
					chain.Add(grid.ShouldSerializeCellAppearance() ? grid.CellAppearance : null);
					chain.Add(grid.ShouldSerializeRowAppearance() ? grid.RowAppearance : null);
					break;

				case GanttViewCellKind.RowSelectorHeader:
					chain.Add(grid.ShouldSerializeRowSelectorHeaderAppearance() ? grid.RowSelectorHeaderAppearance : null);
					// With ExtensionOfRowSelector the corner cell follows the row selector
					// appearance, and with any other style it follows the column header
					// appearance.
					if (grid.RowSelectorHeaderStyle == RowSelectorHeaderStyle.ExtensionOfRowSelector)
						chain.Add(grid.ShouldSerializeRowSelectorAppearance() ? grid.RowSelectorAppearance : null);
					else
						chain.Add(grid.ShouldSerializeColumnHeaderAppearance() ? grid.ColumnHeaderAppearance : null);
					break;

				case GanttViewCellKind.RowSelector:
					chain.Add(grid.ShouldSerializeRowSelectorAppearance() ? grid.RowSelectorAppearance : null);
					break;

				case GanttViewCellKind.TimelineHeader:
					chain.Add(view.TimelineSettings.HasColumnHeaderAppearance ? view.TimelineSettings.ColumnHeaderAppearance : null);
					break;
			}

			chain.Add(view.ShouldSerializeAppearance() ? view.Appearance : null);
			foreach (AppearanceBase source in chain)
			{
				if (source != null)
					source.MergeData(ref appearance, ref requestedProps);
			}

			// These are fixed fallbacks for whatever is still requested: white for data cells,
			// light grey for headers and selectors, a light grey border, and centred text only in
			// timeline headers.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				appearance.BackColor = this.kind == GanttViewCellKind.Cell ? Color.White : Color.FromArgb(240, 240, 240);

			if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
				appearance.BorderColor = Color.LightGray;

			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && this.kind == GanttViewCellKind.TimelineHeader)
				appearance.TextHAlign = HAlign.Center;
		}

		/// <summary>Fills the cell, draws its border and its text.</summary>
		protected override void DrawElement(Graphics g)
		{
			AppearanceData appearance = new AppearanceData();
			// Every render property is requested and resolved through InitAppearance before
			// painting.
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
			this.InitAppearance(ref appearance, ref requestedProps);

			Rectangle rect = this.Rect;
			using (Brush brush = new SolidBrush(this.RenderColor(appearance.BackColor)))
				g.FillRectangle(brush, rect);

			// Taking one off the width and height keeps the border inside the cell. Because cells
			// overlap by a pixel, this border lands on the neighbour's edge.
			using (Pen pen = new Pen(this.RenderColor(appearance.BorderColor)))
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

			// The text is inset three pixels on each side, except in timeline headers, and one
			// pixel top and bottom. Nothing is drawn when the inset leaves no room.
			Rectangle textRect = Rectangle.Inflate(rect, this.kind == GanttViewCellKind.TimelineHeader ? 0 : -3, -1);
			if (textRect.Width > 0 && textRect.Height > 0)
				this.DrawText(g, this.text, textRect, appearance, this.Font);
		}
	}

	/// <summary>
	/// A timeline bar drawn by <see cref="UltraGanttView"/>; a task bar holds its completed part.
	/// </summary>
	public class GanttViewTaskBarUIElement : UIElement
	{
		private readonly KeyType kind;
		private readonly Task task;
		/// <summary>
		/// The timeline body, passed on to the completed-part child so neither paints over the
		/// header.
		/// </summary>
		private readonly Rectangle clipRect;

		internal GanttViewTaskBarUIElement(UIElement parent, Rectangle rect, KeyType kind, Task task, Rectangle clipRect) : base(parent)
		{
			this.Rect = rect;
			this.kind = kind;
			this.task = task;
			this.clipRect = clipRect;
		}

		protected override void PositionChildElements()
		{
			// Only task bars get a child for the completed part, scaled from PercentComplete. A
			// 200-pixel bar at 37.5% gives 75 pixels, and a width that rounds to zero adds
			// nothing.
			int width = this.kind == KeyType.Task && this.task != null ? (int)Math.Round(this.Rect.Width * this.task.PercentComplete / 100f) : 0;
			if (width > 0)
				this.ChildElements.Add(new GanttViewTaskBarUIElement(this, new Rectangle(this.Rect.X, this.Rect.Y, width, this.Rect.Height), KeyType.PercentComplete, this.task, this.clipRect));
		}

		/// <summary>Draws the bar, clipped to the timeline's rows.</summary>
		protected override void DrawElement(Graphics g)
		{
			// Saving and restoring keeps this bar's clip from affecting elements drawn after it.
			GraphicsState state = g.Save();
			g.IntersectClip(this.clipRect);
			((UltraGanttView)this.Control).DrawTaskBar(g, this.Rect, this.kind);
			g.Restore(state);
		}
	}
}
