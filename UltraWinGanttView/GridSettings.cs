/*
 * Holds the gantt view's grid and task settings as a tree of change-notifying sub-objects.
 * GridSettings owns a column settings collection and several appearance holders, and the
 * collection owns one TaskColumnSettings per TaskField. Each child's SubObjectPropChanged event is
 * wired to its parent's SubObjectPropChangeHandler, and lazily created children are wired when
 * created. Setters notify only when the value really changes. ShouldSerialize reports whether
 * anything differs from the defaults, and Reset restores the defaults through those same setters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinGanttView
{
	/// <summary>
	/// Settings of the gantt view's grid: its columns and appearances.
	/// </summary>
	public class GridSettings : SubObjectBase
	{
		private TaskColumnSettingsCollection columnSettings;
		private AppearanceHolder cellAppearance, columnHeaderAppearance, rowAppearance, rowSelectorAppearance, rowSelectorHeaderAppearance;
		private Color selectionOverlayColor, selectionOverlayBorderColor;
		private RowSelectorHeaderStyle rowSelectorHeaderStyle;

		internal GridSettings()
		{
		}

		/// <summary>The settings of each task column.</summary>
		public TaskColumnSettingsCollection ColumnSettings
		{
			get
			{
				// The collection is created and wired on first read. ShouldSerializeColumnSettings
				// reads the field instead, so checking alone never creates it.
				if (this.columnSettings == null)
				{
					this.columnSettings = new TaskColumnSettingsCollection();
					this.columnSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.columnSettings;
			}
		}

		public bool ShouldSerializeColumnSettings() { return this.columnSettings != null && this.columnSettings.ShouldSerialize(); }

		/// <summary>
		/// Each appearance getter or setter creates its holder on first use through Holder, while
		/// its ShouldSerialize method reads the field and treats a holder never created as unset.
		/// </summary>
		public AppearanceBase CellAppearance { get { return this.Holder(ref this.cellAppearance).Appearance; } set { this.Holder(ref this.cellAppearance).Appearance = value; } }

		public bool ShouldSerializeCellAppearance() { return GanttViewUtilities.HasAppearance(this.cellAppearance); }

		public AppearanceBase ColumnHeaderAppearance { get { return this.Holder(ref this.columnHeaderAppearance).Appearance; } set { this.Holder(ref this.columnHeaderAppearance).Appearance = value; } }

		public bool ShouldSerializeColumnHeaderAppearance() { return GanttViewUtilities.HasAppearance(this.columnHeaderAppearance); }

		public AppearanceBase RowAppearance { get { return this.Holder(ref this.rowAppearance).Appearance; } set { this.Holder(ref this.rowAppearance).Appearance = value; } }

		public bool ShouldSerializeRowAppearance() { return GanttViewUtilities.HasAppearance(this.rowAppearance); }

		public AppearanceBase RowSelectorAppearance { get { return this.Holder(ref this.rowSelectorAppearance).Appearance; } set { this.Holder(ref this.rowSelectorAppearance).Appearance = value; } }

		public bool ShouldSerializeRowSelectorAppearance() { return GanttViewUtilities.HasAppearance(this.rowSelectorAppearance); }

		public AppearanceBase RowSelectorHeaderAppearance { get { return this.Holder(ref this.rowSelectorHeaderAppearance).Appearance; } set { this.Holder(ref this.rowSelectorHeaderAppearance).Appearance = value; } }

		public bool ShouldSerializeRowSelectorHeaderAppearance() { return GanttViewUtilities.HasAppearance(this.rowSelectorHeaderAppearance); }

		/// <summary>The colour laid over selected rows (Empty = none).</summary>
		public Color SelectionOverlayColor
		{
			get { return this.selectionOverlayColor; }
			set { if (GanttViewUtilities.SetValue(ref this.selectionOverlayColor, value)) this.NotifyPropChange(GanttViewPropertyIds.SelectionOverlayColor); }
		}

		public Color SelectionOverlayBorderColor
		{
			get { return this.selectionOverlayBorderColor; }
			set { if (GanttViewUtilities.SetValue(ref this.selectionOverlayBorderColor, value)) this.NotifyPropChange(GanttViewPropertyIds.SelectionOverlayBorderColor); }
		}

		/// <summary>How the header above the row selectors is shown.</summary>
		public RowSelectorHeaderStyle RowSelectorHeaderStyle
		{
			get { return this.rowSelectorHeaderStyle; }
			set { if (GanttViewUtilities.SetValue(ref this.rowSelectorHeaderStyle, value)) this.NotifyPropChange(GanttViewPropertyIds.RowSelectorHeaderStyle); }
		}

		/// <summary>Whether anything differs from the defaults.</summary>
		public override bool ShouldSerialize()
		{
			// Reads the fields rather than the properties, so answering never creates a holder or
			// the collection.
			return this.ShouldSerializeColumnSettings() || this.ShouldSerializeCellAppearance() || this.ShouldSerializeColumnHeaderAppearance() ||
				this.ShouldSerializeRowAppearance() || this.ShouldSerializeRowSelectorAppearance() || this.ShouldSerializeRowSelectorHeaderAppearance() ||
				!this.selectionOverlayColor.IsEmpty || !this.selectionOverlayBorderColor.IsEmpty || this.rowSelectorHeaderStyle != RowSelectorHeaderStyle.Default;
		}

		public override void Reset()
		{
			if (this.columnSettings != null)
				this.columnSettings.Reset();

			// The array holds the current field values, and holders never created are skipped.
			foreach (AppearanceHolder holder in new[] { this.cellAppearance, this.columnHeaderAppearance, this.rowAppearance, this.rowSelectorAppearance, this.rowSelectorHeaderAppearance })
			{
				if (holder != null)
					holder.Reset();
			}

			// Going through the setters raises a notification for each value that actually
			// changes.
			this.SelectionOverlayColor = this.SelectionOverlayBorderColor = Color.Empty;
			this.RowSelectorHeaderStyle = RowSelectorHeaderStyle.Default;
		}

		private AppearanceHolder Holder(ref AppearanceHolder holder)
		{
			return GanttViewUtilities.GetSubObject(ref holder, this.SubObjectPropChangeHandler);
		}
	}

	/// <summary>
	/// The settings of all task columns, one per <see cref="TaskField"/>.
	/// </summary>
	public class TaskColumnSettingsCollection : SubObjectBase
	{
		private readonly List<TaskColumnSettings> list = new List<TaskColumnSettings>();

		internal TaskColumnSettingsCollection()
		{
			// One settings object per TaskField in enum order, each wired to this collection's
			// handler; afterwards the list is never added to or removed from.
			foreach (TaskField field in Enum.GetValues(typeof(TaskField)))
			{
				TaskColumnSettings settings = new TaskColumnSettings(field);
				settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.list.Add(settings);
			}
		}

		/// <summary>The settings of the column with the key (a <see cref="TaskField"/> name).</summary>
		public TaskColumnSettings GetValue(string key)
		{
			// A linear search by key, where an unknown key throws ArgumentException rather than
			// returning null.
			TaskColumnSettings settings = this.list.Find(s => s.Key == key);
			if (settings == null)
				throw new ArgumentException("There is no task column with the key '" + key + "'.", "key");

			return settings;
		}

		public TaskColumnSettings this[TaskField field] { get { return this.GetValue(field.ToString()); } }

		public TaskColumnSettings this[string key] { get { return this.GetValue(key); } }

		/// <summary>All column settings in field order.</summary>
		public ReadOnlyCollection<TaskColumnSettings> Values { get { return this.list.AsReadOnly(); } }

		public override bool ShouldSerialize() { return this.list.Exists(s => s.ShouldSerialize()); }

		public override void Reset() { this.list.ForEach(s => s.Reset()); }
	}

	/// <summary>
	/// The settings of one task column of the grid.
	/// </summary>
	public class TaskColumnSettings : SubObjectBase
	{
		/// <summary>
		/// Default captions indexed by the TaskField value, so their order must follow the enum.
		/// </summary>
		private static readonly string[] Captions = { "Task Name", "Duration", "Start", "Finish", "Predecessors", "Resource Names",
			"Constraint Type", "Constraint Date", "Deadline", "Milestone", "Notes", "% Complete", "Row", "ID" };

		private readonly TaskField field;
		private DefaultableBoolean cellMultiLine, enabled, readOnly, visible;
		private object editor, tag, valueList;
		private string format, text;
		private IFormatProvider formatInfo;
		/// <summary>
		/// NoControl is the default that ShouldSerialize and Reset compare against.
		/// </summary>
		private ImeMode imeMode = ImeMode.NoControl;
		private int visiblePosition, width;
		private AppearanceHolder cellAppearance, headerAppearance;

		internal TaskColumnSettings(TaskField field)
		{
			this.field = field;
			// The field's own value is the default position, which ShouldSerialize and Reset treat
			// as unchanged.
			this.visiblePosition = (int)field;
		}

		/// <summary>The key of the column: the name of its field.</summary>
		public string Key { get { return this.field.ToString(); } }

		internal TaskField Field { get { return this.field; } }

		public DefaultableBoolean CellMultiLine { get { return this.cellMultiLine; } set { this.Set(ref this.cellMultiLine, value, GanttViewPropertyIds.CellMultiLine); } }

		public object Editor { get { return this.editor; } set { this.Set(ref this.editor, value, GanttViewPropertyIds.Editor); } }

		public DefaultableBoolean Enabled { get { return this.enabled; } set { this.Set(ref this.enabled, value, GanttViewPropertyIds.Enabled); } }

		/// <summary>The format of the dates.</summary>
		public string Format { get { return this.format; } set { this.Set(ref this.format, value, GanttViewPropertyIds.Format); } }

		public IFormatProvider FormatInfo { get { return this.formatInfo; } set { this.Set(ref this.formatInfo, value, GanttViewPropertyIds.FormatInfo); } }

		public ImeMode ImeMode { get { return this.imeMode; } set { this.Set(ref this.imeMode, value, GanttViewPropertyIds.ImeMode); } }

		public DefaultableBoolean ReadOnly { get { return this.readOnly; } set { this.Set(ref this.readOnly, value, GanttViewPropertyIds.ReadOnly); } }

		public object Tag { get { return this.tag; } set { this.Set(ref this.tag, value, GanttViewPropertyIds.Tag); } }

		public object ValueList { get { return this.valueList; } set { this.Set(ref this.valueList, value, GanttViewPropertyIds.ValueList); } }

		/// <summary>Whether the column is shown; Default uses the field's default.</summary>
		public DefaultableBoolean Visible
		{
			get { return this.visible; }
			set { this.Set(ref this.visible, value, GanttViewPropertyIds.Visible); }
		}

		/// <summary>The position of the column among the others.</summary>
		public int VisiblePosition { get { return this.visiblePosition; } set { this.Set(ref this.visiblePosition, value, GanttViewPropertyIds.VisiblePosition); } }

		/// <summary>The width of the column; 0 keeps the column's width.</summary>
		public int Width
		{
			get { return this.width; }
			set { this.Set(ref this.width, value, GanttViewPropertyIds.Width); }
		}

		/// <summary>The caption of the column header.</summary>
		public string Text { get { return this.text ?? this.DefaultText; } set { this.Set(ref this.text, value, GanttViewPropertyIds.Text); } }

		public bool ShouldSerializeText() { return this.text != null; }

		public AppearanceBase CellAppearance { get { return this.Holder(ref this.cellAppearance).Appearance; } set { this.Holder(ref this.cellAppearance).Appearance = value; } }

		public bool ShouldSerializeCellAppearance() { return GanttViewUtilities.HasAppearance(this.cellAppearance); }

		public AppearanceBase HeaderAppearance { get { return this.Holder(ref this.headerAppearance).Appearance; } set { this.Holder(ref this.headerAppearance).Appearance = value; } }

		public bool ShouldSerializeHeaderAppearance() { return GanttViewUtilities.HasAppearance(this.headerAppearance); }

		// Shown by default: the name, duration, dates, dependencies, resources and the ID.
		internal bool IsVisible
		{
			// With Default, the result compares enum values, so it depends on the TaskField order;
			// True and False override the default.
			get { return this.visible == DefaultableBoolean.Default ? this.field <= TaskField.Resources || this.field == TaskField.ID : this.visible == DefaultableBoolean.True; }
		}

		private string DefaultText { get { return Captions[(int)this.field]; } }

		/// <summary>Whether anything differs from the defaults.</summary>
		public override bool ShouldSerialize()
		{
			// Each comparison mirrors the default that Reset restores, so after Reset this returns
			// false unless an appearance holder still reports a value.
			return this.cellMultiLine != DefaultableBoolean.Default || this.enabled != DefaultableBoolean.Default ||
				this.readOnly != DefaultableBoolean.Default || this.visible != DefaultableBoolean.Default ||
				this.editor != null || this.tag != null || this.valueList != null || this.format != null ||
				this.formatInfo != null || this.imeMode != ImeMode.NoControl || this.visiblePosition != (int)this.field ||
				this.width != 0 || this.text != null || this.ShouldSerializeCellAppearance() || this.ShouldSerializeHeaderAppearance();
		}

		public override void Reset()
		{
			// Each property goes through its setter, so each one that changes raises its own
			// notification.
			this.CellMultiLine = this.Enabled = this.ReadOnly = this.Visible = DefaultableBoolean.Default;
			this.Editor = this.Tag = this.ValueList = null;
			this.Format = this.Text = null;
			this.FormatInfo = null;
			this.ImeMode = ImeMode.NoControl;
			this.VisiblePosition = (int)this.field;
			this.Width = 0;

			if (this.cellAppearance != null)
				this.cellAppearance.Reset();

			if (this.headerAppearance != null)
				this.headerAppearance.Reset();
		}

		/// <summary>
		/// Shared setter that stores the value through SetValue and notifies with the given id only
		/// on a real change, so assigning the current value raises nothing.
		/// </summary>
		private void Set<T>(ref T target, T value, GanttViewPropertyIds id)
		{
			if (GanttViewUtilities.SetValue(ref target, value))
				this.NotifyPropChange(id);
		}

		private AppearanceHolder Holder(ref AppearanceHolder holder)
		{
			return GanttViewUtilities.GetSubObject(ref holder, this.SubObjectPropChangeHandler);
		}
	}

	/// <summary>
	/// Orders column settings by their <see cref="TaskColumnSettings.VisiblePosition"/>.
	/// </summary>
	public class TaskColumnSettingsVisiblePositionComparer : IComparer<TaskColumnSettings>
	{
		public int Compare(TaskColumnSettings x, TaskColumnSettings y)
		{
			// Nulls sort before any settings object, and two nulls compare equal.
			if (x == null || y == null)
				return x == y ? 0 : (x == null ? -1 : 1);

			return x.VisiblePosition.CompareTo(y.VisiblePosition);
		}
	}

	/// <summary>
	/// Settings of the tasks shown by the gantt view.
	/// </summary>
	public class TaskSettings : SubObjectBase
	{
		private DefaultableBoolean enabled, readOnly;

		internal TaskSettings()
		{
		}

		public DefaultableBoolean Enabled
		{
			get { return this.enabled; }
			set { if (GanttViewUtilities.SetValue(ref this.enabled, value)) this.NotifyPropChange(GanttViewPropertyIds.Enabled); }
		}

		public DefaultableBoolean ReadOnly
		{
			get { return this.readOnly; }
			set { if (GanttViewUtilities.SetValue(ref this.readOnly, value)) this.NotifyPropChange(GanttViewPropertyIds.ReadOnly); }
		}

		/// <summary>
		/// Both properties at Default means nothing needs saving.
		/// </summary>
		public override bool ShouldSerialize() { return this.enabled != DefaultableBoolean.Default || this.readOnly != DefaultableBoolean.Default; }

		public override void Reset()
		{
			this.Enabled = DefaultableBoolean.Default;
			this.ReadOnly = DefaultableBoolean.Default;
		}
	}
}
