using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGanttView.Printing
{
	/// <summary>Where the legend prints.</summary>
	public enum ShowLegend
	{
		/// <summary>The legend is not printed.</summary>
		Never,

		/// <summary>The legend is printed at the bottom of every page.</summary>
		OnEveryPage,

		/// <summary>The legend is printed below the rows of the last vertical page, or on a page of its own when it does not fit there.</summary>
		OnBottomOfLastVerticalPage,

		/// <summary>The legend is printed on a page of its own after the others.</summary>
		OnTheLegendPage,
	}

	/// <summary>
	/// The settings of the legend that the print document prints: where it prints, the width of its
	/// details area, its appearances and the texts of its details area.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LegendSettings : SubObjectBase
	{
		/// <summary>The kinds of bar the gantt view draws; the legend has one key for each.</summary>
		public enum KeyType { Task, PercentComplete, Summary, Milestone, Deadline }

		public static readonly KeyType[] KeyTypes = (KeyType[])Enum.GetValues(typeof(KeyType));

		private const ShowLegend DefaultShowLegend = ShowLegend.OnBottomOfLastVerticalPage;
		private const float DefaultDetailsAreaWidth = 2f;

		[NonSerialized]
		private UltraGanttViewPrintDocument printDocument;
		private ShowLegend showLegend = DefaultShowLegend;
		private float detailsAreaWidth = DefaultDetailsAreaWidth;
		private Infragistics.Win.Appearance appearance;
		private KeyAreaSettings keyAreaSettings;
		private DetailsAreaSettings detailsAreaSettings;

		internal LegendSettings(UltraGanttViewPrintDocument printDocument, Infragistics.Win.Appearance appearance)
		{
			this.printDocument = printDocument;
			this.appearance = appearance;
			this.HookSubObjects();
		}

		internal void InitializePrintDocument(UltraGanttViewPrintDocument printDocument)
		{
			this.printDocument = printDocument;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			this.HookSubObjects();
		}

		private void HookSubObjects()
		{
			if (this.appearance != null)
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.keyAreaSettings != null)
				this.keyAreaSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.detailsAreaSettings != null)
				this.detailsAreaSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		public static string GetKeyText(KeyType keyType)
		{
			return SR.GetString("LegendKey_" + keyType);
		}

		[DefaultValue(DefaultShowLegend)]
		public ShowLegend ShowLegend
		{
			get
			{
				return this.showLegend;
			}
			set
			{
				if (GanttViewUtilities.SetValue(ref this.showLegend, value))
					this.NotifyPropChange(GanttViewPropertyIds.ShowLegend);
			}
		}

		/// <summary>The width of the details area, in inches.</summary>
		[DefaultValue(DefaultDetailsAreaWidth)]
		public float DetailsAreaWidth
		{
			get
			{
				return this.detailsAreaWidth;
			}
			set
			{
				if (GanttViewUtilities.SetValue(ref this.detailsAreaWidth, value))
					this.NotifyPropChange(GanttViewPropertyIds.DetailsAreaWidth);
			}
		}

		/// <summary>The appearance of the whole legend; the key and details areas' own appearances take precedence.</summary>
		public AppearanceBase Appearance { get { return GanttViewUtilities.GetSubObject(ref this.appearance, this.SubObjectPropChangeHandler); } }

		internal bool HasAppearance { get { return this.appearance != null; } }

		public KeyAreaSettings KeyAreaSettings { get { return GanttViewUtilities.GetSubObject(ref this.keyAreaSettings, this.SubObjectPropChangeHandler); } }

		internal bool HasKeyAreaSettings { get { return this.keyAreaSettings != null; } }

		public DetailsAreaSettings DetailsAreaSettings { get { return GanttViewUtilities.GetSubObject(ref this.detailsAreaSettings, this.SubObjectPropChangeHandler); } }

		internal bool HasDetailsAreaSettings { get { return this.detailsAreaSettings != null; } }

		public override bool ShouldSerialize()
		{
			return this.showLegend != DefaultShowLegend ||
				this.detailsAreaWidth != DefaultDetailsAreaWidth ||
				(this.appearance != null && this.appearance.ShouldSerialize()) ||
				(this.keyAreaSettings != null && this.keyAreaSettings.ShouldSerialize()) ||
				(this.detailsAreaSettings != null && this.detailsAreaSettings.ShouldSerialize());
		}

		public override void Reset()
		{
			this.ShowLegend = DefaultShowLegend;
			this.DetailsAreaWidth = DefaultDetailsAreaWidth;

			if (this.appearance != null)
				this.appearance.Reset();

			if (this.keyAreaSettings != null)
				this.keyAreaSettings.Reset();

			if (this.detailsAreaSettings != null)
				this.detailsAreaSettings.Reset();
		}
	}

	/// <summary>The settings shared by the legend's key area and details area.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class GanttViewLegendItemAreaSettings : SubObjectBase
	{
		private Infragistics.Win.Appearance appearance;

		public AppearanceBase Appearance { get { return GanttViewUtilities.GetSubObject(ref this.appearance, this.SubObjectPropChangeHandler); } }

		internal bool HasAppearance { get { return this.appearance != null; } }

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if (this.appearance != null)
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		public override bool ShouldSerialize()
		{
			return this.appearance != null && this.appearance.ShouldSerialize();
		}

		public override void Reset()
		{
			if (this.appearance != null)
				this.appearance.Reset();
		}
	}

	/// <summary>The area of the legend that shows a key for each kind of bar.</summary>
	[Serializable]
	public class KeyAreaSettings : GanttViewLegendItemAreaSettings
	{
		/// <summary>The space left and right of the key area and between its columns, in hundredths of an inch.</summary>
		internal const int leftRightMargin = 10;
	}

	/// <summary>The area of the legend that shows the left, center and right texts, with their tokens replaced for each page.</summary>
	[Serializable]
	public class DetailsAreaSettings : GanttViewLegendItemAreaSettings
	{
		private string textLeft;
		private string textCenter;
		private string textRight;

		public string TextLeft
		{
			get { return this.textLeft; }
			set { this.SetText(ref this.textLeft, value, GanttViewPropertyIds.TextLeft); }
		}

		public string TextCenter
		{
			get { return this.textCenter; }
			set { this.SetText(ref this.textCenter, value, GanttViewPropertyIds.TextCenter); }
		}

		public string TextRight
		{
			get { return this.textRight; }
			set { this.SetText(ref this.textRight, value, GanttViewPropertyIds.TextRight); }
		}

		private void SetText(ref string field, string value, GanttViewPropertyIds propId)
		{
			if (GanttViewUtilities.SetValue(ref field, value))
				this.NotifyPropChange(propId);
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.textLeft != null || this.textCenter != null || this.textRight != null;
		}

		public override void Reset()
		{
			base.Reset();
			this.TextLeft = this.TextCenter = this.TextRight = null;
		}
	}
}
