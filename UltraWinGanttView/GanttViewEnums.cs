using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGanttView
{
	/// <summary>
	/// How the printed columns and rows are sized to their content.
	/// </summary>
	public enum AutoSize { None, SizeColumnsToContent, SizeRowsToContent, SizeColumnsAndRowsToContent }

	/// <summary>
	/// The areas the gantt view shows.
	/// </summary>
	public enum DisplayAreas { GridAndTimeLine, GridOnly, TimelineOnly }

	/// <summary>
	/// Identifies the property that changed in a change notification.
	/// </summary>
	public enum GanttViewPropertyIds
	{
		AutoSize, CreationFilter, DrawFilter, EndDateTime, ExpandAllTasks, GanttView, PrintXColumnsOnEveryPage,
		StartDateTime, LegendSettings, ShowLegend, DetailsAreaWidth, KeyAreaSettings, DetailsAreaSettings,
		TextLeft, TextCenter, TextRight, Appearance,

		SelectionOverlayColor, SelectionOverlayBorderColor, RowSelectorHeaderStyle,
		CellMultiLine, Editor, Enabled, Format, FormatInfo, ImeMode, ReadOnly, Tag, ValueList, Visible,
		VisiblePosition, Width, Text,
		PrimaryInterval, ColumnWidth, AutoAddAdditionalInterval, DependencyLinkColor,
		DrawDependencyLines, MinimumColumnResizeWidth,
	}

	/// <summary>
	/// Helpers shared by the gantt view classes.
	/// </summary>
	public static class GanttViewUtilities
	{
		/// <summary>
		/// Throws an <see cref="InvalidEnumArgumentException"/> when the value is not defined by the enum.
		/// </summary>
		public static void ValidateEnum(string propertyName, Type enumType, object value)
		{
			if (!Enum.IsDefined(enumType, value))
				throw new InvalidEnumArgumentException(propertyName, Convert.ToInt32(value), enumType);
		}

		// The sub-object, created and hooked to the owner's handler on first use.
		internal static T GetSubObject<T>(ref T subObject, SubObjectPropChangeHandler handler) where T : SubObjectBase, new()
		{
			return GetSubObject(ref subObject, handler, () => new T());
		}

		internal static T GetSubObject<T>(ref T subObject, SubObjectPropChangeHandler handler, Func<T> create) where T : SubObjectBase
		{
			if (subObject == null)
			{
				subObject = create();
				subObject.SubObjectPropChanged += handler;
			}

			return subObject;
		}

		internal static bool HasAppearance(AppearanceHolder holder)
		{
			return holder != null && holder.ShouldSerialize();
		}

		// Stores a changed value and returns whether it changed.
		internal static bool SetValue<T>(ref T target, T value)
		{
			if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(target, value))
				return false;

			target = value;
			return true;
		}
	}
}
