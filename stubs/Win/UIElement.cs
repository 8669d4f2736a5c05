// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Draws an element in place of (true) or before (false) its own drawing.</summary>
	public interface IUIElementDrawFilter
	{
		bool DrawElement(UIElement element, Graphics graphics);
	}

	/// <summary>Called after an element has created its child elements, to change them.</summary>
	public interface IUIElementCreationFilter
	{
		void AfterCreateChildElements(UIElement parent);
	}

	public interface IUltraControlElement
	{
		UIElement MainUIElement { get; }
	}

	/// <summary>
	/// A rectangle of a control that positions its child elements and draws itself. The same
	/// drawing serves the screen and the printer.
	/// </summary>
	public class UIElement
	{
		private readonly UIElement parent;
		private readonly List<UIElement> childElements = new List<UIElement>();
		private Rectangle rect;
		private bool childElementsDirty = true;

		public UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		public UIElement Parent { get { return this.parent; } }

		public virtual Control Control { get { return this.parent != null ? this.parent.Control : null; } }

		public Rectangle Rect
		{
			get
			{
				return this.rect;
			}
			set
			{
				if (this.rect == value)
					return;

				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		public virtual Rectangle RectInsideBorders { get { return this.Rect; } }

		public List<UIElement> ChildElements { get { return this.childElements; } }

		public bool HasChildElements { get { return this.childElements.Count > 0; } }

		protected Font Font { get { return this.Control != null ? this.Control.Font : Control.DefaultFont; } }

		private UltraControlBase ControlBase { get { return this.Control as UltraControlBase; } }

		public void DirtyChildElements(bool invalidate)
		{
			this.childElementsDirty = true;

			if (invalidate && this.Control != null)
				this.Control.Invalidate();
		}

		public void VerifyChildElements(bool recursive)
		{
			if (this.childElementsDirty)
			{
				this.childElementsDirty = false;
				this.childElements.Clear();
				this.PositionChildElements();

				UltraControlBase control = this.ControlBase;
				if (control != null && control.CreationFilter != null)
					control.CreationFilter.AfterCreateChildElements(this);
			}

			if (recursive)
			{
				foreach (UIElement child in this.childElements)
					child.VerifyChildElements(true);
			}
		}

		protected virtual void PositionChildElements()
		{
		}

		public void Print(Graphics graphics, bool clipText)
		{
			this.VerifyChildElements(true);
			this.Draw(graphics);
		}

		/// <summary>Draws the element (unless the draw filter did) and then its children.</summary>
		public void Draw(Graphics graphics)
		{
			this.VerifyChildElements(false);

			UltraControlBase control = this.ControlBase;
			if (control == null || control.DrawFilter == null || !control.DrawFilter.DrawElement(this, graphics))
				this.DrawElement(graphics);

			foreach (UIElement child in this.childElements)
				child.Draw(graphics);
		}

		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		/// <summary>Fills the back colour and draws the border colour of the resolved appearance.</summary>
		protected virtual void DrawElement(Graphics graphics)
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.InitAppearance(ref data, ref flags);

			if (!data.BackColor.IsEmpty)
			{
				using (Brush brush = new SolidBrush(this.RenderColor(data.BackColor)))
					graphics.FillRectangle(brush, this.Rect);
			}

			if (!data.BorderColor.IsEmpty)
			{
				using (Pen pen = new Pen(this.RenderColor(data.BorderColor)))
					graphics.DrawRectangle(pen, this.Rect.X, this.Rect.Y, this.Rect.Width - 1, this.Rect.Height - 1);
			}
		}

		protected Color RenderColor(Color color)
		{
			UltraControlBase control = this.ControlBase;
			return DrawUtility.RenderColor(color, control != null ? control.ColorRenderMode : ColorRenderMode.Standard);
		}

		/// <summary>Draws text in the rectangle with the data's fore colour, alignment and font.</summary>
		protected void DrawText(Graphics graphics, string text, Rectangle rect, AppearanceData data, Font baseFont)
		{
			if (string.IsNullOrEmpty(text))
				return;

			using (Font font = data.CreateFont(baseFont))
			using (Brush brush = new SolidBrush(this.RenderColor(data.ForeColor.IsEmpty ? Color.Black : data.ForeColor)))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = Align(data.TextHAlign == HAlign.Right, data.TextHAlign == HAlign.Center);
				format.LineAlignment = Align(data.TextVAlign == VAlign.Bottom, data.TextVAlign != VAlign.Top);
				format.Trimming = StringTrimming.EllipsisCharacter;
				graphics.DrawString(text, font ?? baseFont, brush, rect, format);
			}
		}

		private static StringAlignment Align(bool far, bool center)
		{
			return far ? StringAlignment.Far : center ? StringAlignment.Center : StringAlignment.Near;
		}
	}

	/// <summary>The main element of a control: its rectangle is the control's client area.</summary>
	public class ControlUIElementBase : UIElement
	{
		private readonly Control control;

		public ControlUIElementBase(Control control) : base(null)
		{
			this.control = control;
		}

		public override Control Control { get { return this.control; } }
	}

	/// <summary>A control drawn by its element tree.</summary>
	public abstract class UltraControlBase : Control, IUltraControlElement
	{
		private UIElement mainElement;
		private int updateCount;

		protected UltraControlBase()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public IUIElementDrawFilter DrawFilter { get; set; }

		public IUIElementCreationFilter CreationFilter { get; set; }

		public bool IsUpdating { get { return this.updateCount > 0; } }

		public void BeginUpdate()
		{
			this.updateCount++;
		}

		public UIElement MainUIElement
		{
			get
			{
				if (this.mainElement == null)
					this.mainElement = this.CreateMainUIElement();

				this.mainElement.Rect = this.ClientRectangle;
				return this.mainElement;
			}
		}

		protected abstract UIElement CreateMainUIElement();

		protected internal virtual ColorRenderMode ColorRenderMode { get { return ColorRenderMode.Standard; } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (!this.IsUpdating)
				this.MainUIElement.Draw(e.Graphics);
		}
	}

	public static class DrawUtility
	{
		private static Graphics cachedGraphics;

		/// <summary>Layout units are hundredths of an inch, the unit of the printed page.</summary>
		public static int InchesToPixels(float inches, bool roundUp)
		{
			float units = inches * 100f;
			return (int)(roundUp ? Math.Ceiling(units) : Math.Round(units));
		}

		public static Graphics GetCachedGraphics(Control control)
		{
			if (cachedGraphics == null)
				cachedGraphics = Graphics.FromImage(new Bitmap(1, 1));

			return cachedGraphics;
		}

		public static SizeF MeasureString(Graphics graphics, string text, Font font)
		{
			return graphics.MeasureString(text, font);
		}

		/// <summary>The colour as the render mode draws it.</summary>
		public static Color RenderColor(Color color, ColorRenderMode mode)
		{
			if (mode == ColorRenderMode.Standard || color.IsEmpty)
				return color;

			int gray = (int)(color.R * 0.299 + color.G * 0.587 + color.B * 0.114);
			if (mode == ColorRenderMode.Monochrome)
				gray = gray >= 160 ? 255 : 0;

			return Color.FromArgb(color.A, gray, gray, gray);
		}
	}

	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

	public class PropertyChangedEventArgs : EventArgs
	{
		public PropertyChangedEventArgs(PropChangeInfo changeInfo)
		{
			this.ChangeInfo = changeInfo;
		}

		public PropChangeInfo ChangeInfo { get; private set; }
	}

	/// <summary>An item of a value list: a value and the text shown for it.</summary>
	public class ValueListItem
	{
		public object DataValue { get; set; }

		public string DisplayText { get; set; }

		/// <summary>Set by the designer so that resources are applied to the item.</summary>
		public string ForceApplyResources { get; set; }

		public override string ToString()
		{
			return this.DisplayText ?? Convert.ToString(this.DataValue);
		}
	}

	public static class Utilities
	{
		/// <summary>A stable merge sort.</summary>
		public static void SortMergeGeneric<T>(List<T> list, IComparer<T> comparer)
		{
			if (list.Count < 2)
				return;

			int half = list.Count / 2;
			List<T> left = list.GetRange(0, half);
			List<T> right = list.GetRange(half, list.Count - half);
			SortMergeGeneric(left, comparer);
			SortMergeGeneric(right, comparer);

			int l = 0, r = 0;
			for (int i = 0; i < list.Count; i++)
			{
				if (r >= right.Count || (l < left.Count && comparer.Compare(left[l], right[r]) <= 0))
					list[i] = left[l++];
				else
					list[i] = right[r++];
			}
		}
	}
}

namespace Infragistics.Win.UltraMessageBox
{
	public static class UltraMessageBoxManager
	{
		public static System.Windows.Forms.DialogResult Show(string text, string caption)
		{
			return System.Windows.Forms.MessageBox.Show(text, caption);
		}
	}
}
