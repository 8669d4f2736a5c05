/*
 * A Windows Forms control that shows a Project's tasks as a grid beside bars drawn on a day-based
 * timeline. The CalendarInfo, Project and PrintDocument setters mark the rows dirty. The Grid
 * getter, read at the start of each paint, reloads rows when that flag is set or when the nested
 * task count has changed. Every settings sub-object reports through one shared handler, which
 * syncs grid columns and relays out, while layout setters relay out through SetValue. The scroll
 * manager's date, or else the earliest task start, anchors the timeline, EnsureDateTimeVisible
 * moves it, and DrawTaskBar paints each bar kind in colours from the timeline's BarSettings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGanttView.Grid;
using Infragistics.Win.UltraWinGanttView.Internal;
using Infragistics.Win.UltraWinSchedule;
using KeyType = Infragistics.Win.UltraWinGanttView.Printing.LegendSettings.KeyType;

namespace Infragistics.Win.UltraWinGanttView
{
	/// <summary>
	/// A control that shows the tasks of a project as a grid and as bars on a timeline.
	/// </summary>
	public class UltraGanttView : UltraScheduleControlBase
	{
		#region Member Variables

		private UltraCalendarInfo calendarInfo;
		private UltraCalendarLook calendarLook;
		private Project project;
		/// <summary>
		/// The grid area starts 300 wide and the splitter 4, and their setters keep both at zero or
		/// above. EnsureDateTimeVisible subtracts both when grid and timeline are shown together.
		/// </summary>
		private int gridAreaWidth = 300, verticalSplitterWidth = 4, verticalSplitterMinimumResizeWidth;
		private DisplayAreas displayAreas;
		private DefaultableBoolean useFlatMode, useOsThemes;
		private UltraGanttViewPrintDocument printDocument;
		private AppearanceHolder appearance;
		private GridSettings gridSettings;
		private TaskSettings taskSettings;
		private Timeline timelineSettings;
		private GanttViewGrid grid;
		/// <summary>
		/// Starts true so the first Grid read loads rows; OnDataChanged and the PrintDocument
		/// setter set it again.
		/// </summary>
		private bool rowsDirty = true;
		private readonly ResizeManager resizeManager;
		private readonly ScrollManager scrollManager;
		private readonly GanttViewMetrics metrics;
		/// <summary>
		/// One delegate, made in the constructor, is passed to every settings sub-object, so all
		/// their changes land in OnSubObjectPropChanged.
		/// </summary>
		private readonly SubObjectPropChangeHandler subObjectPropChangeHandler;

		#endregion //Member Variables

		public UltraGanttView()
		{
			this.resizeManager = new ResizeManager(this);
			this.scrollManager = new ScrollManager(this);
			this.metrics = new GanttViewMetrics(this);
			this.subObjectPropChangeHandler = new SubObjectPropChangeHandler(this.OnSubObjectPropChanged);
		}

		#region Data

		public UltraCalendarInfo CalendarInfo
		{
			get { return this.calendarInfo; }
			// Only a real change reaches OnDataChanged, which reloads rows and resets scrolling.
			set { if (GanttViewUtilities.SetValue(ref this.calendarInfo, value)) this.OnDataChanged(); }
		}

		public UltraCalendarLook CalendarLook
		{
			get { return this.calendarLook; }
			set { this.SetValue(ref this.calendarLook, value); }
		}

		/// <summary>The project whose tasks are shown.</summary>
		public Project Project
		{
			get { return this.project; }
			set { if (GanttViewUtilities.SetValue(ref this.project, value)) this.OnDataChanged(); }
		}

		/// <summary>The print document this control was created for, if any.</summary>
		public UltraGanttViewPrintDocument PrintDocument
		{
			get { return this.printDocument; }
			set
			{
				if (GanttViewUtilities.SetValue(ref this.printDocument, value))
				{
					// A new print document leaves scrolling alone but forces a row reload on the
					// next Grid read.
					this.rowsDirty = true;
					this.DirtyElements();
				}
			}
		}

		/// <summary>The grid with a row per task; rows are reloaded when the task count changed.</summary>
		public GanttViewGrid Grid
		{
			get
			{
				if (this.grid == null)
				{
					this.grid = new GanttViewGrid(this);
					// All columns are synced once, at creation; after that, single columns follow
					// TaskColumnSettings changes through OnSubObjectPropChanged.
					this.grid.SyncColumns();
				}

				// The control's font is pushed on every read, so a font change reaches the grid on
				// the next access.
				this.grid.Font = this.Font;

				// The count check catches tasks added or removed without a data change. CountTasks
				// includes subtasks: two top tasks, the first with three subtasks, expect 5 rows.
				if (this.rowsDirty || this.grid.Rows.Count != CountTasks(this.project == null ? null : this.project.Tasks))
				{
					this.rowsDirty = false;
					this.grid.LoadRows();
					this.DirtyElements();
				}

				return this.grid;
			}
		}

		#endregion //Data

		#region Layout

		public int GridAreaWidth
		{
			get { return this.gridAreaWidth; }
			// Negative widths are clamped to 0.
			set { this.SetValue(ref this.gridAreaWidth, Math.Max(0, value)); }
		}

		public DisplayAreas DisplayAreas
		{
			get { return this.displayAreas; }
			set { this.SetValue(ref this.displayAreas, value); }
		}

		public int VerticalSplitterWidth
		{
			get { return this.verticalSplitterWidth; }
			set { this.SetValue(ref this.verticalSplitterWidth, Math.Max(0, value)); }
		}

		public int VerticalSplitterMinimumResizeWidth
		{
			get { return this.verticalSplitterMinimumResizeWidth; }
			// Stored only; unlike the other layout setters it does not call DirtyElements.
			set { this.verticalSplitterMinimumResizeWidth = value; }
		}

		public DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode; }
			set { this.SetValue(ref this.useFlatMode, value); }
		}

		public DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set { this.SetValue(ref this.useOsThemes, value); }
		}

		internal ResizeManager ResizeManager { get { return this.resizeManager; } }

		internal ScrollManager ScrollManager { get { return this.scrollManager; } }

		internal GanttViewMetrics Metrics { get { return this.metrics; } }

		public UIElement UIElement { get { return this.MainUIElement; } }

		/// <summary>Scrolls the timeline so the date is visible; scrollToStart makes it the first date shown.</summary>
		public void EnsureDateTimeVisible(DateTime date, bool scrollToStart)
		{
			DateTime first = this.FirstDateTime;
			int units = this.TimelineSettings.PrimaryInterval.IntervalUnits;
			// The timeline's width is the client width less the grid and splitter when both are
			// shown; a zero or negative width still counts as one column.
			int width = this.ClientSize.Width - (this.displayAreas == DisplayAreas.GridAndTimeLine ? this.gridAreaWidth + this.verticalSplitterWidth : 0);
			int columns = Math.Max(1, width / this.TimelineSettings.ColumnWidthResolved);

			// A forced start, or a date left of the view, becomes the first date. A date at or
			// past the end of the last column goes into the last column; anything else is already
			// visible and nothing changes. With client 1000, grid 300 and splitter 4, 696 / 36
			// gives 19 columns: from day D, day D+25 makes D+7 first.
			if (scrollToStart || date < first)
				first = date.Date;
			else if (date >= first.AddDays((double)columns * units))
				first = date.Date.AddDays(-(double)(columns - 1) * units);
			else
				return;

			// FirstDateTime prefers this stored date over the computed start from then on.
			this.scrollManager.FirstDateTime = first;
			this.DirtyElements();
		}

		// The first date shown: the scrolled-to date, else the project's earliest task start.
		internal DateTime FirstDateTime
		{
			get
			{
				if (this.scrollManager.FirstDateTime.HasValue)
					return this.scrollManager.FirstDateTime.Value;

				if (this.project == null)
					return DateTime.Today;

				// Project.StartDate counts only when there are no tasks, because the first task
				// replaces it even if it starts later; subtasks are not scanned.
				DateTime earliest = this.project.StartDate;
				for (int i = 0; i < this.project.Tasks.Count; i++)
				{
					DateTime start = this.project.Tasks[i].StartDateTime;
					if (i == 0 || start < earliest)
						earliest = start;
				}

				// The time of day is dropped, matching the midnight boundaries GetNextDate
				// produces.
				return earliest.Date;
			}
		}

		#endregion //Layout

		#region Settings

		public AppearanceBase Appearance
		{
			// Obtained through GetSubObject with the shared handler, so appearance changes relay
			// out the control.
			get { return GanttViewUtilities.GetSubObject(ref this.appearance, this.subObjectPropChangeHandler).Appearance; }
			set { GanttViewUtilities.GetSubObject(ref this.appearance, this.subObjectPropChangeHandler).Appearance = value; }
		}

		public bool ShouldSerializeAppearance() { return GanttViewUtilities.HasAppearance(this.appearance); }

		public GridSettings GridSettings { get { return GanttViewUtilities.GetSubObject(ref this.gridSettings, this.subObjectPropChangeHandler, () => new GridSettings()); } }

		public bool ShouldSerializeGridSettings() { return this.gridSettings != null && this.gridSettings.ShouldSerialize(); }

		public TaskSettings TaskSettings { get { return GanttViewUtilities.GetSubObject(ref this.taskSettings, this.subObjectPropChangeHandler, () => new TaskSettings()); } }

		public bool ShouldSerializeTaskSettings() { return this.taskSettings != null && this.taskSettings.ShouldSerialize(); }

		/// <summary>
		/// The factory passes this control so the timeline can bind its primary interval to it.
		/// </summary>
		public Timeline TimelineSettings { get { return GanttViewUtilities.GetSubObject(ref this.timelineSettings, this.subObjectPropChangeHandler, () => new Timeline(this)); } }

		public bool ShouldSerializeTimelineSettings() { return this.timelineSettings != null && this.timelineSettings.ShouldSerialize(); }

		#endregion //Settings

		#region Drawing

		/// <summary>While printing, colours follow the print document's colour style.</summary>
		protected override ColorRenderMode ColorRenderMode
		{
			// Standard unless a print document is attached.
			get { return this.printDocument != null ? this.printDocument.PrintColorStyle : ColorRenderMode.Standard; }
		}

		protected override UIElement CreateMainUIElement()
		{
			return new GanttViewUIElement(this);
		}

		/// <summary>Draws a task bar, a completed part, a summary bar, a milestone or a deadline mark in the rectangle.</summary>
		internal void DrawTaskBar(Graphics g, Rectangle rect, KeyType kind)
		{
			// Empty or inverted rectangles draw nothing.
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			Timeline timeline = this.TimelineSettings;
			// Milestone and Deadline switch to antialiasing, and the saved mode is restored after
			// the switch so later drawing on the same Graphics is unaffected.
			SmoothingMode smoothing = g.SmoothingMode;
			// KeyType values without a case here draw nothing.
			switch (kind)
			{
				case KeyType.Task:
					using (Brush brush = new SolidBrush(this.BarColor(timeline.BarSettings, AppearancePropFlags.BackColor, Color.FromArgb(140, 170, 230))))
						g.FillRectangle(brush, rect);
					// The outline is one pixel short on the right and bottom because DrawRectangle
					// covers Width+1 by Height+1 pixels; this keeps it inside rect.
					using (Pen pen = new Pen(this.BarColor(timeline.BarSettings, AppearancePropFlags.BorderColor, Color.FromArgb(50, 80, 150))))
						g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
					break;

				case KeyType.PercentComplete:
					// The band is a third of the bar's height, at least 2, and centred vertically:
					// a 12-high bar gives a 4-high band starting 4 below the top.
					int height = Math.Max(2, rect.Height / 3);
					using (Brush brush = new SolidBrush(this.BarColor(timeline.BarSettings, AppearancePropFlags.ForeColor, Color.FromArgb(20, 40, 110))))
						g.FillRectangle(brush, rect.X, rect.Y + (rect.Height - height) / 2, rect.Width, height);
					break;

				case KeyType.Summary:
					// A bar over the upper half with a downward tip at each end.
					int bottom = rect.Y + Math.Max(2, rect.Height / 2);
					// The bar's lower edge sits at least 2 below the top. The tip is as deep as
					// the space left below it, no wider than half the bar and at least 1. A 40 by
					// 16 rect gives an edge 8 down and a tip of 8.
					int tip = Math.Max(1, Math.Min(rect.Bottom - bottom, rect.Width / 2));
					using (Brush brush = new SolidBrush(this.BarColor(timeline.BarSettingsSummary, AppearancePropFlags.BackColor, Color.Black)))
					{
						g.FillRectangle(brush, rect.X, rect.Y, rect.Width, bottom - rect.Y);
						// Each end gets a right triangle hanging below the bar, with its vertical
						// side on the bar's outer edge.
						g.FillPolygon(brush, new[] { new Point(rect.X, bottom), new Point(rect.X + tip, bottom), new Point(rect.X, bottom + tip) });
						g.FillPolygon(brush, new[] { new Point(rect.Right, bottom), new Point(rect.Right - tip, bottom), new Point(rect.Right, bottom + tip) });
					}
					break;

				case KeyType.Milestone:
					// A diamond centred in rect, with a half-diagonal of half the smaller side.
					int half = Math.Min(rect.Width, rect.Height) / 2;
					int cx = rect.X + rect.Width / 2, cy = rect.Y + rect.Height / 2;
					g.SmoothingMode = SmoothingMode.AntiAlias;
					using (Brush brush = new SolidBrush(this.BarColor(timeline.BarSettingsMilestone, AppearancePropFlags.BackColor, Color.Black)))
						g.FillPolygon(brush, new[] { new Point(cx, cy - half), new Point(cx + half, cy), new Point(cx, cy + half), new Point(cx - half, cy) });
					break;

				case KeyType.Deadline:
					// A downward arrow.
					int x = rect.X + rect.Width / 2;
					// The arrowhead's half-width and height are half the smaller side, at least 2,
					// and the shaft stops where the head begins.
					int head = Math.Max(2, Math.Min(rect.Height, rect.Width) / 2);
					g.SmoothingMode = SmoothingMode.AntiAlias;
					// With null settings, BarColor never reads bar settings, so the deadline
					// starts from ForestGreen before RenderColor.
					using (Pen pen = new Pen(this.BarColor(null, AppearancePropFlags.BackColor, Color.ForestGreen), 2))
					using (Brush brush = new SolidBrush(pen.Color))
					{
						g.DrawLine(pen, x, rect.Y, x, rect.Bottom - head);
						g.FillPolygon(brush, new[] { new Point(x - head, rect.Bottom - head), new Point(x + head, rect.Bottom - head), new Point(x, rect.Bottom) });
					}
					break;
			}

			g.SmoothingMode = smoothing;
		}

		// The colour set on the bar settings, else the default, as the colour render mode draws it.
		private Color BarColor(BarSettings settings, AppearancePropFlags flag, Color defaultColor)
		{
			// Null settings or an unset colour fall back to the default, and either result goes
			// through DrawUtility.RenderColor with the current ColorRenderMode.
			Color color = settings != null ? settings.GetColor(flag) : Color.Empty;
			return DrawUtility.RenderColor(color.IsEmpty ? defaultColor : color, this.ColorRenderMode);
		}

		/// <summary>Loads rows for tasks added since the last paint, then paints.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Reading Grid before the base paint loads pending rows and relays out, so what is
			// drawn matches the current tasks.
			_ = this.Grid;
			base.OnPaint(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The grid itself receives the new font the next time Grid is read, which OnPaint
			// does.
			this.DirtyElements();
		}

		// Lays the elements out again and repaints.
		internal void DirtyElements()
		{
			// Every layout, data and settings change in this control ends here.
			this.MainUIElement.DirtyChildElements(true);
		}

		#endregion //Drawing

		#region Private Methods

		private void OnDataChanged()
		{
			this.rowsDirty = true;
			// Scrolling is reset together with the rows whenever the calendar info or project
			// changes.
			this.scrollManager.Reset();
			this.DirtyElements();
		}

		private void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A column setting change is applied to its grid column.
			for (PropChangeInfo info = propChange; info != null && this.grid != null; info = info.Trigger)
			{
				TaskColumnSettings columnSettings = info.Source as TaskColumnSettings;
				if (columnSettings != null)
				{
					this.grid.SyncColumn(columnSettings, info.PropId);
					break;
				}
			}

			this.DirtyElements();
		}

		private void SetValue<T>(ref T target, T value)
		{
			// Relays out only when GanttViewUtilities.SetValue returns true.
			if (GanttViewUtilities.SetValue(ref target, value))
				this.DirtyElements();
		}

		private static int CountTasks(TasksCollection tasks)
		{
			int count = 0;
			// Each task counts 1 plus its subtasks, recursively, and a null collection counts 0: A
			// with subtasks B and C, plus D, gives 3 + 1 = 4.
			for (int i = 0; tasks != null && i < tasks.Count; i++)
				count += 1 + CountTasks(tasks[i].Tasks);

			return count;
		}

		#endregion //Private Methods
	}
}
