using System;
using System.Drawing;
using Infragistics.Win.Printing;

namespace Infragistics.Win.UltraWinGanttView.Printing
{
	/// <summary>
	/// The control that lays out a printed page body: a place holder where the gantt view prints
	/// and, when ShowLegend is set, the legend below it.
	/// </summary>
	public class UltraGanttViewPrintControl : UltraControlBase
	{
		private readonly UltraGanttViewPrintDocument printDocument;
		private readonly LegendMetrics legendMetrics = new LegendMetrics();
		private bool showGanttView = true;
		private bool showLegend;
		private int ganttViewHeight;

		internal UltraGanttViewPrintControl(UltraGanttViewPrintDocument printDocument)
		{
			this.printDocument = printDocument;
		}

		internal UltraGanttViewPrintDocument PrintDocument { get { return this.printDocument; } }

		internal LegendMetrics LegendMetrics { get { return this.legendMetrics; } }

		internal bool ShowGanttView
		{
			get { return this.showGanttView; }
			set { this.showGanttView = value; this.MainUIElement.DirtyChildElements(false); }
		}

		internal bool ShowLegend
		{
			get { return this.showLegend; }
			set { this.showLegend = value; this.MainUIElement.DirtyChildElements(false); }
		}

		/// <summary>The height of the gantt view's place holder; 0 gives it the whole body but the legend.</summary>
		internal int GanttViewHeight
		{
			get { return this.ganttViewHeight; }
			set { this.ganttViewHeight = value; this.MainUIElement.DirtyChildElements(false); }
		}

		public UIElement UIElement { get { return this.MainUIElement; } }

		protected override ColorRenderMode ColorRenderMode { get { return this.printDocument.PrintColorStyle; } }

		protected override UIElement CreateMainUIElement()
		{
			return new PrintControlUIElement(this);
		}

		private class PrintControlUIElement : ControlUIElementBase
		{
			internal PrintControlUIElement(UltraGanttViewPrintControl control) : base(control)
			{
			}

			protected override void PositionChildElements()
			{
				UltraGanttViewPrintControl control = (UltraGanttViewPrintControl)this.Control;
				Rectangle rect = this.RectInsideBorders;
				int legendHeight = control.ShowLegend ? Math.Min(control.LegendMetrics.RequiredHeight, rect.Height) : 0;

				if (control.ShowGanttView)
				{
					int height = rect.Height - legendHeight;
					if (control.GanttViewHeight > 0)
						height = Math.Min(height, control.GanttViewHeight);

					UIElement placeHolder = new GanttViewControlPlaceHolderUIElement(this);
					placeHolder.Rect = new Rectangle(rect.X, rect.Y, rect.Width, height);
					this.ChildElements.Add(placeHolder);
				}

				if (control.ShowLegend)
				{
					UIElement legend = new LegendUIElement(this);
					legend.Rect = new Rectangle(rect.X, control.ShowGanttView ? rect.Bottom - legendHeight : rect.Y, rect.Width, legendHeight);
					this.ChildElements.Add(legend);
				}
			}
		}
	}

	/// <summary>Reserves the part of the page body where the gantt view prints.</summary>
	public class GanttViewControlPlaceHolderUIElement : UIElement
	{
		public GanttViewControlPlaceHolderUIElement(UIElement parent) : base(parent)
		{
		}
	}

	/// <summary>The sizes of the legend, calculated once per print.</summary>
	internal class LegendMetrics
	{
		internal int DetailsAreaWidth { get; set; }

		internal Size KeyTextSize { get; set; }

		internal Size KeyBarSize { get; set; }

		internal int KeyColumnCount { get; set; }

		internal int KeyRowCount { get; set; }

		internal bool HasCalculated { get; set; }

		/// <summary>The height of a key row: the key's text or bar, and a gap.</summary>
		internal int KeyRowHeight { get { return Math.Max(this.KeyTextSize.Height, this.KeyBarSize.Height) + 4; } }

		/// <summary>The height of the key rows, or of three lines of details text, and the margins.</summary>
		internal int RequiredHeight
		{
			get
			{
				if (!this.HasCalculated)
					return 0;

				return Math.Max(this.KeyRowCount * this.KeyRowHeight, 3 * this.KeyTextSize.Height) + 2 * KeyAreaSettings.leftRightMargin;
			}
		}
	}

	/// <summary>The legend: the key area at the left and the details area at the right.</summary>
	internal class LegendUIElement : UIElement
	{
		internal LegendUIElement(UIElement parent) : base(parent)
		{
		}

		internal UltraGanttViewPrintControl PrintControl { get { return (UltraGanttViewPrintControl)this.Control; } }

		protected override void PositionChildElements()
		{
			Rectangle rect = this.Rect;
			int detailsWidth = Math.Min(this.PrintControl.LegendMetrics.DetailsAreaWidth, rect.Width);

			UIElement keyArea = new LegendKeyAreaUIElement(this);
			keyArea.Rect = new Rectangle(rect.X, rect.Y, rect.Width - detailsWidth, rect.Height);
			this.ChildElements.Add(keyArea);

			if (detailsWidth > 0)
			{
				UIElement detailsArea = new LegendDetailsAreaUIElement(this);
				detailsArea.Rect = new Rectangle(rect.Right - detailsWidth, rect.Y, detailsWidth, rect.Height);
				this.ChildElements.Add(detailsArea);
			}
		}

		protected override void DrawElement(Graphics graphics)
		{
			using (Pen pen = new Pen(this.RenderColor(Color.Gray)))
				graphics.DrawRectangle(pen, this.Rect.X, this.Rect.Y, this.Rect.Width - 1, this.Rect.Height - 1);
		}
	}

	/// <summary>The key area: a key for each kind of bar, in KeyColumnCount columns and KeyRowCount rows.</summary>
	internal class LegendKeyAreaUIElement : UIElement
	{
		internal LegendKeyAreaUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			((UltraGanttViewPrintControl)this.Control).PrintDocument.ResolveLegendKeyAppearance(ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			LegendMetrics metrics = ((UltraGanttViewPrintControl)this.Control).LegendMetrics;
			int margin = KeyAreaSettings.leftRightMargin;
			int columnWidth = metrics.KeyBarSize.Width + margin + metrics.KeyTextSize.Width;
			int columnCount = Math.Max(1, metrics.KeyColumnCount);

			for (int i = 0; i < LegendSettings.KeyTypes.Length; i++)
			{
				UIElement key = new LegendKeyUIElement(this, LegendSettings.KeyTypes[i]);
				key.Rect = new Rectangle(
					this.Rect.X + margin + (i % columnCount) * (columnWidth + margin),
					this.Rect.Y + margin + (i / columnCount) * metrics.KeyRowHeight,
					columnWidth,
					metrics.KeyRowHeight);
				this.ChildElements.Add(key);
			}
		}
	}

	/// <summary>One key: a sample bar drawn by the gantt view's own bar drawing, and its text.</summary>
	internal class LegendKeyUIElement : UIElement
	{
		private readonly LegendSettings.KeyType keyType;

		internal LegendKeyUIElement(UIElement parent, LegendSettings.KeyType keyType) : base(parent)
		{
			this.keyType = keyType;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			((UltraGanttViewPrintControl)this.Control).PrintDocument.ResolveLegendKeyAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawElement(Graphics graphics)
		{
			UltraGanttViewPrintControl control = (UltraGanttViewPrintControl)this.Control;
			Size barSize = control.LegendMetrics.KeyBarSize;
			Rectangle barRect = new Rectangle(this.Rect.X, this.Rect.Y + (this.Rect.Height - barSize.Height) / 2, barSize.Width, barSize.Height);

			UltraGanttView ganttView = control.PrintDocument.GetPlaceHolderControl();
			if (ganttView != null)
				ganttView.DrawTaskBar(graphics, barRect, this.keyType);

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.InitAppearance(ref appearance, ref flags);
			appearance.TextHAlign = HAlign.Left;

			int textLeft = barRect.Right + KeyAreaSettings.leftRightMargin;
			Rectangle textRect = new Rectangle(textLeft, this.Rect.Y, this.Rect.Right - textLeft, this.Rect.Height);
			this.DrawText(graphics, LegendSettings.GetKeyText(this.keyType), textRect, appearance, this.Font);
		}
	}

	/// <summary>The details area: the left, center and right texts, formatted for the page.</summary>
	internal class LegendDetailsAreaUIElement : UIElement
	{
		internal LegendDetailsAreaUIElement(UIElement parent) : base(parent)
		{
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			((UltraGanttViewPrintControl)this.Control).PrintDocument.ResolveLegendDetailsAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawElement(Graphics graphics)
		{
			base.DrawElement(graphics);

			UltraGanttViewPrintDocument printDocument = ((UltraGanttViewPrintControl)this.Control).PrintDocument;
			DetailsAreaSettings settings = printDocument.LegendSettings.DetailsAreaSettings;
			string[] texts = { settings.TextLeft, settings.TextCenter, settings.TextRight };
			Rectangle rect = Rectangle.Inflate(this.Rect, -KeyAreaSettings.leftRightMargin / 2, -KeyAreaSettings.leftRightMargin / 2);

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.InitAppearance(ref appearance, ref flags);

			// The left text is at the top left, the center text in the middle and the right text
			// at the bottom right, so that all three stay readable in a narrow area.
			for (int i = 0; i < texts.Length; i++)
			{
				appearance.TextHAlign = (HAlign)(i + 1);
				appearance.TextVAlign = (VAlign)(i + 1);

				this.DrawText(graphics, printDocument.GetFormattedDetailsString(null, texts[i]), rect, appearance, this.Font);
			}
		}
	}
}
