// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	/// <summary>How colours are rendered: as they are, in shades of gray, or in black and white.</summary>
	public enum ColorRenderMode { Standard, GrayScale, Monochrome }

	public enum ButtonDisplayStyle { Always, OnMouseEnter, OnMouseEnterOrFocus, Never }

	public enum HAlign { Default, Left, Center, Right }

	public enum VAlign { Default, Top, Middle, Bottom }

	public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }

	public enum GradientStyle { Default, None, Vertical, Horizontal }

	public enum GradientAlignment { Default, Element, Client }

	public enum ImageBackgroundOrigin { Container, Client }

	public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled }

	/// <summary>One flag per appearance property. The six FontData flags are bits 3 and 21 to 25.</summary>
	[Flags]
	public enum AppearancePropFlags : long
	{
		BackColor = 1L << 0,
		BackColor2 = 1L << 1,
		BackGradientStyle = 1L << 2,
		FontData_Name = 1L << 3,
		ForeColor = 1L << 4,
		BorderColor = 1L << 5,
		TextHAlign = 1L << 6,
		TextVAlign = 1L << 7,
		Image = 1L << 8,
		ImageHAlign = 1L << 9,
		ImageVAlign = 1L << 10,
		ImageBackground = 1L << 11,
		ImageBackgroundStyle = 1L << 12,
		ImageBackgroundOrigin = 1L << 13,
		AlphaLevel = 1L << 14,
		BackColorAlpha = 1L << 15,
		ForegroundAlpha = 1L << 16,
		BorderAlpha = 1L << 17,
		ImageAlpha = 1L << 18,
		ImageBackgroundAlpha = 1L << 19,
		BackHatchStyle = 1L << 20,
		FontData_SizeInPoints = 1L << 21,
		FontData_Bold = 1L << 22,
		FontData_Italic = 1L << 23,
		FontData_Strikeout = 1L << 24,
		FontData_Underline = 1L << 25,
		BackColorDisabled = 1L << 26,
		BackColorDisabled2 = 1L << 27,
		ForeColorDisabled = 1L << 28,
		BorderColor3DBase = 1L << 29,
		TextTrimming = 1L << 30,
		Cursor = 1L << 31,
		BackGradientAlignment = 1L << 32,
		ThemedElementAlpha = 1L << 33,
		ImageBackgroundDisabled = 1L << 34,
		ImageBackgroundStretchMargins = 1L << 35,
		AllRender = (1L << 36) - 1,
	}

	public enum AppearancePropIds
	{
		BackColor, BackColor2, BackGradientStyle, ForeColor, BorderColor, TextHAlign, TextVAlign, Image, ImageHAlign,
		ImageVAlign, ImageBackground, ImageBackgroundStyle, ImageBackgroundOrigin, AlphaLevel, BackColorAlpha,
		ForegroundAlpha, BorderAlpha, ImageAlpha, ImageBackgroundAlpha, BackHatchStyle, BackColorDisabled,
		BackColorDisabled2, ForeColorDisabled, BorderColor3DBase, TextTrimming, Cursor, BackGradientAlignment,
		ThemedElementAlpha, ImageBackgroundDisabled, ImageBackgroundStretchMargins, FontData, Font, Reset,
	}

	public enum FontDataPropIds { Name, SizeInPoints, Bold, Italic, Strikeout, Underline }

	/// <summary>Values stored under their flag (a flag with no value is not set), and the properties appearances and resolved data share.</summary>
	[Serializable]
	public abstract class AppearanceValues : SubObjectBase
	{
		internal readonly Dictionary<AppearancePropFlags, object> values = new Dictionary<AppearancePropFlags, object>();

		private FontData fontData;

		public Color BackColor { get { return this.Get(AppearancePropFlags.BackColor, Color.Empty); } set { this.Set(AppearancePropFlags.BackColor, value, Color.Empty); } }

		public Color BackColor2 { get { return this.Get(AppearancePropFlags.BackColor2, Color.Empty); } set { this.Set(AppearancePropFlags.BackColor2, value, Color.Empty); } }

		public Color ForeColor { get { return this.Get(AppearancePropFlags.ForeColor, Color.Empty); } set { this.Set(AppearancePropFlags.ForeColor, value, Color.Empty); } }

		public Color BorderColor { get { return this.Get(AppearancePropFlags.BorderColor, Color.Empty); } set { this.Set(AppearancePropFlags.BorderColor, value, Color.Empty); } }

		public HAlign TextHAlign { get { return this.Get(AppearancePropFlags.TextHAlign, HAlign.Default); } set { this.Set(AppearancePropFlags.TextHAlign, value, HAlign.Default); } }

		public VAlign TextVAlign { get { return this.Get(AppearancePropFlags.TextVAlign, VAlign.Default); } set { this.Set(AppearancePropFlags.TextVAlign, value, VAlign.Default); } }

		public FontData FontData { get { return this.fontData ?? (this.fontData = new FontData(this)); } }

		internal T Get<T>(AppearancePropFlags flag, T defaultValue)
		{
			object value;
			return this.values.TryGetValue(flag, out value) ? (T)value : defaultValue;
		}

		internal void Set<T>(AppearancePropFlags flag, T value, T defaultValue)
		{
			object old;
			bool wasSet = this.values.TryGetValue(flag, out old);
			if (Equals(value, defaultValue))
				this.values.Remove(flag);
			else
				this.values[flag] = value;

			if (wasSet != this.values.ContainsKey(flag) || (wasSet && !Equals(old, value)))
				this.OnValueChanged(flag);
		}

		internal virtual void OnValueChanged(AppearancePropFlags flag)
		{
		}

		/// <summary>True when any of the flags has a value.</summary>
		public bool HavePropertiesBeenSet(AppearancePropFlags flags)
		{
			foreach (AppearancePropFlags flag in this.values.Keys)
			{
				if ((flags & flag) != 0)
					return true;
			}

			return false;
		}

		public bool HasPropertyBeenSet(AppearancePropFlags flag)
		{
			return this.values.ContainsKey(flag);
		}
	}

	/// <summary>The parts of a font that are set; the others come from a base font.</summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FontData
	{
		private readonly AppearanceValues owner;

		internal FontData(AppearanceValues owner)
		{
			this.owner = owner;
		}

		public string Name
		{
			get { return this.owner.Get<string>(AppearancePropFlags.FontData_Name, null); }
			set { this.owner.Set(AppearancePropFlags.FontData_Name, string.IsNullOrEmpty(value) ? null : value, null); }
		}

		public float SizeInPoints
		{
			get { return this.owner.Get(AppearancePropFlags.FontData_SizeInPoints, 0f); }
			set { this.owner.Set(AppearancePropFlags.FontData_SizeInPoints, value, 0f); }
		}

		public DefaultableBoolean Bold
		{
			get { return this.owner.Get(AppearancePropFlags.FontData_Bold, DefaultableBoolean.Default); }
			set { this.owner.Set(AppearancePropFlags.FontData_Bold, value, DefaultableBoolean.Default); }
		}

		public DefaultableBoolean Italic
		{
			get { return this.owner.Get(AppearancePropFlags.FontData_Italic, DefaultableBoolean.Default); }
			set { this.owner.Set(AppearancePropFlags.FontData_Italic, value, DefaultableBoolean.Default); }
		}

		public DefaultableBoolean Strikeout
		{
			get { return this.owner.Get(AppearancePropFlags.FontData_Strikeout, DefaultableBoolean.Default); }
			set { this.owner.Set(AppearancePropFlags.FontData_Strikeout, value, DefaultableBoolean.Default); }
		}

		public DefaultableBoolean Underline
		{
			get { return this.owner.Get(AppearancePropFlags.FontData_Underline, DefaultableBoolean.Default); }
			set { this.owner.Set(AppearancePropFlags.FontData_Underline, value, DefaultableBoolean.Default); }
		}

		public override string ToString()
		{
			return this.Name ?? string.Empty;
		}
	}

	/// <summary>The appearance properties resolved for drawing, gathered by merging appearances.</summary>
	public class AppearanceData : AppearanceValues
	{
		public bool HasFontData
		{
			get { return this.HavePropertiesBeenSet((AppearancePropFlags)65011720L); }
		}

		/// <summary>A new font from the base font with the font data that is set; null when none is set.</summary>
		public Font CreateFont(Font baseFont)
		{
			if (!this.HasFontData)
				return null;

			FontData data = this.FontData;
			FontStyle style = baseFont.Style;
			style = Apply(style, FontStyle.Bold, data.Bold);
			style = Apply(style, FontStyle.Italic, data.Italic);
			style = Apply(style, FontStyle.Strikeout, data.Strikeout);
			style = Apply(style, FontStyle.Underline, data.Underline);

			return new Font(data.Name ?? baseFont.Name, data.SizeInPoints > 0 ? data.SizeInPoints : baseFont.SizeInPoints, style, GraphicsUnit.Point);
		}

		private static FontStyle Apply(FontStyle style, FontStyle part, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True)
				return style | part;

			return value == DefaultableBoolean.False ? style & ~part : style;
		}
	}

	[Serializable]
	public abstract class AppearanceBase : AppearanceValues
	{
		public Color BackColorDisabled { get { return this.Get(AppearancePropFlags.BackColorDisabled, Color.Empty); } set { this.Set(AppearancePropFlags.BackColorDisabled, value, Color.Empty); } }

		public Color BackColorDisabled2 { get { return this.Get(AppearancePropFlags.BackColorDisabled2, Color.Empty); } set { this.Set(AppearancePropFlags.BackColorDisabled2, value, Color.Empty); } }

		public Alpha BackColorAlpha { get { return this.Get(AppearancePropFlags.BackColorAlpha, Alpha.Default); } set { this.Set(AppearancePropFlags.BackColorAlpha, value, Alpha.Default); } }

		public HatchStyle BackHatchStyle { get { return this.Get(AppearancePropFlags.BackHatchStyle, HatchStyle.Horizontal); } set { this.Set(AppearancePropFlags.BackHatchStyle, value, HatchStyle.Horizontal); } }

		public GradientStyle BackGradientStyle { get { return this.Get(AppearancePropFlags.BackGradientStyle, GradientStyle.Default); } set { this.Set(AppearancePropFlags.BackGradientStyle, value, GradientStyle.Default); } }

		public GradientAlignment BackGradientAlignment { get { return this.Get(AppearancePropFlags.BackGradientAlignment, GradientAlignment.Default); } set { this.Set(AppearancePropFlags.BackGradientAlignment, value, GradientAlignment.Default); } }

		public Color ForeColorDisabled { get { return this.Get(AppearancePropFlags.ForeColorDisabled, Color.Empty); } set { this.Set(AppearancePropFlags.ForeColorDisabled, value, Color.Empty); } }

		public Alpha ForegroundAlpha { get { return this.Get(AppearancePropFlags.ForegroundAlpha, Alpha.Default); } set { this.Set(AppearancePropFlags.ForegroundAlpha, value, Alpha.Default); } }

		public Color BorderColor3DBase { get { return this.Get(AppearancePropFlags.BorderColor3DBase, Color.Empty); } set { this.Set(AppearancePropFlags.BorderColor3DBase, value, Color.Empty); } }

		public Alpha BorderAlpha { get { return this.Get(AppearancePropFlags.BorderAlpha, Alpha.Default); } set { this.Set(AppearancePropFlags.BorderAlpha, value, Alpha.Default); } }

		public StringTrimming TextTrimming { get { return this.Get(AppearancePropFlags.TextTrimming, StringTrimming.None); } set { this.Set(AppearancePropFlags.TextTrimming, value, StringTrimming.None); } }

		public HAlign ImageHAlign { get { return this.Get(AppearancePropFlags.ImageHAlign, HAlign.Default); } set { this.Set(AppearancePropFlags.ImageHAlign, value, HAlign.Default); } }

		public VAlign ImageVAlign { get { return this.Get(AppearancePropFlags.ImageVAlign, VAlign.Default); } set { this.Set(AppearancePropFlags.ImageVAlign, value, VAlign.Default); } }

		public object Image { get { return this.Get<object>(AppearancePropFlags.Image, null); } set { this.Set(AppearancePropFlags.Image, value, null); } }

		public Alpha ImageAlpha { get { return this.Get(AppearancePropFlags.ImageAlpha, Alpha.Default); } set { this.Set(AppearancePropFlags.ImageAlpha, value, Alpha.Default); } }

		public Alpha ImageBackgroundAlpha { get { return this.Get(AppearancePropFlags.ImageBackgroundAlpha, Alpha.Default); } set { this.Set(AppearancePropFlags.ImageBackgroundAlpha, value, Alpha.Default); } }

		public Image ImageBackground { get { return this.Get<Image>(AppearancePropFlags.ImageBackground, null); } set { this.Set(AppearancePropFlags.ImageBackground, value, null); } }

		public ImageBackgroundOrigin ImageBackgroundOrigin { get { return this.Get(AppearancePropFlags.ImageBackgroundOrigin, ImageBackgroundOrigin.Container); } set { this.Set(AppearancePropFlags.ImageBackgroundOrigin, value, ImageBackgroundOrigin.Container); } }

		public ImageBackgroundStyle ImageBackgroundStyle { get { return this.Get(AppearancePropFlags.ImageBackgroundStyle, ImageBackgroundStyle.Default); } set { this.Set(AppearancePropFlags.ImageBackgroundStyle, value, ImageBackgroundStyle.Default); } }

		public short AlphaLevel { get { return this.Get(AppearancePropFlags.AlphaLevel, (short)0); } set { this.Set(AppearancePropFlags.AlphaLevel, value, (short)0); } }

		public Cursor Cursor { get { return this.Get<Cursor>(AppearancePropFlags.Cursor, null); } set { this.Set(AppearancePropFlags.Cursor, value, null); } }

		public Alpha ThemedElementAlpha { get { return this.Get(AppearancePropFlags.ThemedElementAlpha, Alpha.Default); } set { this.Set(AppearancePropFlags.ThemedElementAlpha, value, Alpha.Default); } }

		public Image ImageBackgroundDisabled { get { return this.Get<Image>(AppearancePropFlags.ImageBackgroundDisabled, null); } set { this.Set(AppearancePropFlags.ImageBackgroundDisabled, value, null); } }

		public Padding ImageBackgroundStretchMargins { get { return this.Get(AppearancePropFlags.ImageBackgroundStretchMargins, Padding.Empty); } set { this.Set(AppearancePropFlags.ImageBackgroundStretchMargins, value, Padding.Empty); } }

		/// <summary>
		/// Copies each requested property that is set here into the data and clears its flag, so a
		/// property resolved by an earlier merge is not overwritten.
		/// </summary>
		public void MergeData(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// AppearanceData is a class in this stub, so these writes reach the caller's object
			// and every variable that refers to it, whereas in Infragistics AppearanceData is a
			// struct, which is copied when it is assigned.
			foreach (KeyValuePair<AppearancePropFlags, object> pair in this.values)
			{
				if ((requestedProps & pair.Key) == 0)
					continue;

				appData.values[pair.Key] = pair.Value;
				requestedProps &= ~pair.Key;
			}
		}

		internal override void OnValueChanged(AppearancePropFlags flag)
		{
			string name = flag.ToString();
			if (name.StartsWith("FontData_"))
			{
				FontDataPropIds fontPropId = (FontDataPropIds)Enum.Parse(typeof(FontDataPropIds), name.Substring(9));
				this.NotifyPropChange(AppearancePropIds.FontData, new PropChangeInfo(this.FontData, fontPropId, null));
			}
			else
				this.NotifyPropChange(Enum.Parse(typeof(AppearancePropIds), name));
		}

		public override bool ShouldSerialize()
		{
			return this.values.Count > 0;
		}

		public override void Reset()
		{
			this.values.Clear();
			this.NotifyPropChange(AppearancePropIds.Reset);
		}
	}

	[Serializable]
	public class Appearance : AppearanceBase
	{
		public override string ToString()
		{
			return string.Empty;
		}
	}

	/// <summary>Holds an appearance that is created on first use and reports its changes.</summary>
	[Serializable]
	public class AppearanceHolder : SubObjectBase
	{
		private AppearanceBase appearance;

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.Appearance = new Appearance();

				return this.appearance;
			}
			set
			{
				if (this.appearance == value)
					return;

				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.appearance = value;

				if (this.appearance != null)
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				this.NotifyPropChange(AppearancePropIds.Reset);
			}
		}

		public bool HasAppearance { get { return this.appearance != null; } }

		public void InitializeFrom(AppearanceHolder source)
		{
			this.Appearance = source != null ? source.appearance : null;
		}

		public override bool ShouldSerialize()
		{
			return this.appearance != null && this.appearance.ShouldSerialize();
		}

		public override void Reset()
		{
			this.Appearance = null;
		}
	}
}
