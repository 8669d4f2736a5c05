/*
 * Holds a gantt view's timeline settings and the nested objects they own: a one-day
 * DateTimeInterval as the primary interval, and three BarSettings, one per bar kind. Plain values
 * change through Set, which notifies with a property id only on a real change. Nested objects are
 * hooked to this object's SubObjectPropChangeHandler, so their changes are forwarded through
 * SubObjectPropChanged as well. ShouldSerialize and Reset read the backing fields, so they never
 * call GetSubObject for an object not yet obtained. BarSettings.GetColor reads a bar colour
 * without touching BarAppearance, and UltraGanttView's drawing code calls it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGanttView
{
	/// <summary>
	/// Settings of the gantt view's timeline: its intervals, bars and appearances.
	/// </summary>
	public class Timeline : SubObjectBase
	{
		/// <summary>
		/// ShouldSerialize and Reset both compare against this default, so the three stay in step.
		/// </summary>
		private const int DefaultMinimumColumnResizeWidth = 10;

		/// <summary>
		/// Handed to the primary interval so it can tell whether it is still its timeline's primary
		/// interval.
		/// </summary>
		private readonly UltraGanttView control;
		/// <summary>
		/// Every assignment goes through SetPrimaryInterval, so the change handler stays hooked to
		/// exactly the current interval.
		/// </summary>
		private DateTimeInterval primaryInterval;
		/// <summary>
		/// A plain list exposed as is: adding or removing intervals raises no change notice, though
		/// a non-empty list makes ShouldSerialize true.
		/// </summary>
		private readonly List<DateTimeInterval> additionalIntervals = new List<DateTimeInterval>();
		/// <summary>
		/// A column width of 0 means unset, and ColumnWidthResolved then supplies 36; a negative
		/// value also resolves to 36.
		/// </summary>
		private int columnWidth, minimumColumnResizeWidth = DefaultMinimumColumnResizeWidth;
		private BarSettings barSettings, barSettingsMilestone, barSettingsSummary;
		private AppearanceHolder columnHeaderAppearance, nonWorkingHourAppearance, workingHourAppearance;
		private DefaultableBoolean autoAddAdditionalInterval, drawDependencyLines;
		private Color dependencyLinkColor;

		internal Timeline(UltraGanttView control)
		{
			this.control = control;
		}

		/// <summary>The interval of one timeline column (a day by default).</summary>
		public DateTimeInterval PrimaryInterval
		{
			get
			{
				// Lazy creation goes through SetPrimaryInterval rather than the setter, so a first
				// read raises no change notice.
				if (this.primaryInterval == null)
					this.SetPrimaryInterval(new DateTimeInterval());

				return this.primaryInterval;
			}
			set
			{
				// Compared by reference, so even an equal but distinct interval rebinds and
				// notifies; the value must not be null, because SetPrimaryInterval calls
				// SetControl on it.
				if (value != this.primaryInterval)
				{
					this.SetPrimaryInterval(value);
					this.NotifyPropChange(GanttViewPropertyIds.PrimaryInterval);
				}
			}
		}

		public List<DateTimeInterval> AdditionalIntervals { get { return this.additionalIntervals; } }

		/// <summary>The width of a timeline column; 0 uses the default.</summary>
		public int ColumnWidth
		{
			get { return this.columnWidth; }
			set { this.Set(ref this.columnWidth, value, GanttViewPropertyIds.ColumnWidth); }
		}

		/// <summary>The width of a timeline column as drawn (36 by default).</summary>
		public int ColumnWidthResolved { get { return this.columnWidth > 0 ? this.columnWidth : 36; } }

		public BarSettings BarSettings { get { return this.GetBarSettings(ref this.barSettings); } }

		public BarSettings BarSettingsMilestone { get { return this.GetBarSettings(ref this.barSettingsMilestone); } }

		public BarSettings BarSettingsSummary { get { return this.GetBarSettings(ref this.barSettingsSummary); } }

		/// <summary>
		/// These read the fields rather than the properties, so asking whether to serialize never
		/// calls GetSubObject.
		/// </summary>
		public bool ShouldSerializeBarSettings() { return this.barSettings != null && this.barSettings.ShouldSerialize(); }

		public bool ShouldSerializeBarSettingsMilestone() { return this.barSettingsMilestone != null && this.barSettingsMilestone.ShouldSerialize(); }

		public bool ShouldSerializeBarSettingsSummary() { return this.barSettingsSummary != null && this.barSettingsSummary.ShouldSerialize(); }

		/// <summary>
		/// Each appearance sits in an AppearanceHolder obtained through GetSubObject with this
		/// object's handler, so changes inside it are forwarded to this timeline's owner.
		/// </summary>
		public AppearanceBase ColumnHeaderAppearance { get { return this.Holder(ref this.columnHeaderAppearance).Appearance; } set { this.Holder(ref this.columnHeaderAppearance).Appearance = value; } }

		public bool HasColumnHeaderAppearance { get { return GanttViewUtilities.HasAppearance(this.columnHeaderAppearance); } }

		/// <summary>The appearance of non-working days.</summary>
		public AppearanceBase NonWorkingHourAppearance { get { return this.Holder(ref this.nonWorkingHourAppearance).Appearance; } set { this.Holder(ref this.nonWorkingHourAppearance).Appearance = value; } }

		public bool HasNonWorkingHourAppearance { get { return GanttViewUtilities.HasAppearance(this.nonWorkingHourAppearance); } }

		public AppearanceBase WorkingHourAppearance { get { return this.Holder(ref this.workingHourAppearance).Appearance; } set { this.Holder(ref this.workingHourAppearance).Appearance = value; } }

		public bool HasWorkingHourAppearance { get { return GanttViewUtilities.HasAppearance(this.workingHourAppearance); } }

		public DefaultableBoolean AutoAddAdditionalInterval
		{
			get { return this.autoAddAdditionalInterval; }
			set { this.Set(ref this.autoAddAdditionalInterval, value, GanttViewPropertyIds.AutoAddAdditionalInterval); }
		}

		/// <summary>The colour of the dependency lines (Empty = the default).</summary>
		public Color DependencyLinkColor
		{
			get { return this.dependencyLinkColor; }
			set { this.Set(ref this.dependencyLinkColor, value, GanttViewPropertyIds.DependencyLinkColor); }
		}

		/// <summary>Whether dependency lines are drawn (Default draws them).</summary>
		public DefaultableBoolean DrawDependencyLines
		{
			get { return this.drawDependencyLines; }
			set { this.Set(ref this.drawDependencyLines, value, GanttViewPropertyIds.DrawDependencyLines); }
		}

		public int MinimumColumnResizeWidth
		{
			get { return this.minimumColumnResizeWidth; }
			set { this.Set(ref this.minimumColumnResizeWidth, value, GanttViewPropertyIds.MinimumColumnResizeWidth); }
		}

		/// <summary>Whether anything differs from the defaults.</summary>
		public override bool ShouldSerialize()
		{
			// True as soon as any one setting differs from its default; PrimaryInterval is not
			// among the checks.
			return this.additionalIntervals.Count > 0 ||
				this.columnWidth != 0 || this.ShouldSerializeBarSettings() || this.ShouldSerializeBarSettingsMilestone() ||
				this.ShouldSerializeBarSettingsSummary() || this.HasColumnHeaderAppearance || this.HasNonWorkingHourAppearance ||
				this.HasWorkingHourAppearance || this.autoAddAdditionalInterval != DefaultableBoolean.Default || !this.dependencyLinkColor.IsEmpty ||
				this.drawDependencyLines != DefaultableBoolean.Default || this.minimumColumnResizeWidth != DefaultMinimumColumnResizeWidth;
		}

		public override void Reset()
		{
			// A new instance always differs by reference, so this always rebinds and calls
			// NotifyPropChange.
			this.PrimaryInterval = new DateTimeInterval();
			this.additionalIntervals.Clear();
			// Going through the properties makes each reset raise its own change notice when the
			// value actually changes.
			this.ColumnWidth = 0;

			// Only sub-objects that already exist are reset; null entries are skipped rather than
			// created.
			foreach (SubObjectBase item in new SubObjectBase[] { this.barSettings, this.barSettingsMilestone, this.barSettingsSummary,
				this.columnHeaderAppearance, this.nonWorkingHourAppearance, this.workingHourAppearance })
			{
				if (item != null)
					item.Reset();
			}

			// Assigned right to left: DrawDependencyLines is set first, then the same value goes
			// to AutoAddAdditionalInterval, each through its own Set call.
			this.AutoAddAdditionalInterval = this.DrawDependencyLines = DefaultableBoolean.Default;
			this.DependencyLinkColor = Color.Empty;
			this.MinimumColumnResizeWidth = DefaultMinimumColumnResizeWidth;
		}

		private void SetPrimaryInterval(DateTimeInterval value)
		{
			// Unhooking the old interval first stops it from forwarding later changes to this
			// timeline.
			if (this.primaryInterval != null)
				this.primaryInterval.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.primaryInterval = value;
			// Binding to the control is what lets IsPrimaryInterval compare itself with this
			// timeline's current interval.
			this.primaryInterval.SetControl(this.control);
			this.primaryInterval.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		/// <summary>
		/// Shared by the three bar-settings properties; it passes this timeline's handler along
		/// with the field to GetSubObject.
		/// </summary>
		private T GetBarSettings<T>(ref T settings) where T : SubObjectBase, new()
		{
			return GanttViewUtilities.GetSubObject(ref settings, this.SubObjectPropChangeHandler);
		}

		private AppearanceHolder Holder(ref AppearanceHolder holder)
		{
			return GanttViewUtilities.GetSubObject(ref holder, this.SubObjectPropChangeHandler);
		}

		/// <summary>
		/// Raises the change with the given id only when GanttViewUtilities.SetValue returns true.
		/// </summary>
		private void Set<T>(ref T target, T value, GanttViewPropertyIds id)
		{
			if (GanttViewUtilities.SetValue(ref target, value))
				this.NotifyPropChange(id);
		}
	}

	/// <summary>
	/// A timeline interval of a day.
	/// </summary>
	public class DateTimeInterval : SubObjectBase, ICloneable
	{
		/// <summary>
		/// Fixed at one, so every interval spans a single day; EnsureDateTimeVisible multiplies it
		/// by its column count.
		/// </summary>
		private readonly int intervalUnits = 1;
		/// <summary>
		/// Set only through SetControl; it stays null for intervals never made primary, so
		/// IsPrimaryInterval is false for them.
		/// </summary>
		private UltraGanttView control;

		/// <summary>The number of days of the interval.</summary>
		public int IntervalUnits { get { return this.intervalUnits; } }

		/// <summary>Whether this is the primary interval of its control's timeline.</summary>
		public bool IsPrimaryInterval { get { return this.control != null && this.control.TimelineSettings.PrimaryInterval == this; } }

		/// <summary>The start of the interval that follows the one starting at the date.</summary>
		public DateTime GetNextDate(DateTime date, bool ignored)
		{
			// Drops the time of day before adding the units, so 14:30 on one day yields midnight
			// of the next; the bool argument is not read.
			return date.Date.AddDays(this.intervalUnits);
		}

		internal void SetControl(UltraGanttView control)
		{
			this.control = control;
		}

		/// <summary>A copy that belongs to no control.</summary>
		public object Clone()
		{
			// The fresh interval has the same fixed unit count, but no control and no subscribers.
			return new DateTimeInterval();
		}
	}

	/// <summary>
	/// The settings of one kind of timeline bar.
	/// </summary>
	public class BarSettings : SubObjectBase
	{
		/// <summary>
		/// GetColor and ShouldSerialize read this field directly, so neither one goes through
		/// BarAppearance.
		/// </summary>
		private Appearance barAppearance;

		/// <summary>BackColor fills the bar, BorderColor outlines it, ForeColor fills the completed part.</summary>
		public Appearance BarAppearance { get { return GanttViewUtilities.GetSubObject(ref this.barAppearance, this.SubObjectPropChangeHandler); } }

		// The colour set on the appearance, else Empty; never creates the appearance.
		internal Color GetColor(AppearancePropFlags flag)
		{
			// Bar settings whose appearance was never obtained give Empty for every flag.
			AppearanceBase appearance = this.barAppearance;
			if (appearance == null || !appearance.HasPropertyBeenSet(flag))
				return Color.Empty;

			// Any flag other than ForeColor or BorderColor reads BackColor.
			return flag == AppearancePropFlags.ForeColor ? appearance.ForeColor : flag == AppearancePropFlags.BorderColor ? appearance.BorderColor : appearance.BackColor;
		}

		/// <summary>Copies the colours of the other settings.</summary>
		public void InitializeFrom(BarSettings source)
		{
			// Resetting first keeps colours the source has not set from surviving; with a null
			// source, or one without an appearance, the reset is all that happens.
			this.Reset();
			if (source == null || source.barAppearance == null)
				return;

			// Going through BarAppearance obtains the target appearance via GetSubObject with this
			// object's handler.
			Appearance target = this.BarAppearance;
			AppearanceBase from = source.barAppearance;
			// Only the four colours the source has explicitly set are copied, BackColor2 included;
			// everything else stays as Reset left it.
			if (from.HasPropertyBeenSet(AppearancePropFlags.BackColor)) target.BackColor = from.BackColor;
			if (from.HasPropertyBeenSet(AppearancePropFlags.BackColor2)) target.BackColor2 = from.BackColor2;
			if (from.HasPropertyBeenSet(AppearancePropFlags.ForeColor)) target.ForeColor = from.ForeColor;
			if (from.HasPropertyBeenSet(AppearancePropFlags.BorderColor)) target.BorderColor = from.BorderColor;
		}

		public override bool ShouldSerialize() { return this.barAppearance != null && this.barAppearance.ShouldSerialize(); }

		public override void Reset()
		{
			if (this.barAppearance != null)
				this.barAppearance.Reset();
		}
	}
}
