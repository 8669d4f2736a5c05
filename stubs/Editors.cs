// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A drop-down list whose Value is the selected item's value.
	/// </summary>
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private readonly AppearanceApplier appearance;
		private object lastValue;

		public UltraComboEditor()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.appearance = new AppearanceApplier(this);
		}

		/// <summary>
		/// Raised when the selection changes to an item with another value.
		/// </summary>
		public event EventHandler ValueChanged;

		public Appearance Appearance { get { return this.appearance.Appearance; } set { this.appearance.Appearance = value; } }

		/// <summary>
		/// The selected item's value: a <see cref="ValueListItem"/>'s DataValue, else the item; null when none is selected.
		/// </summary>
		public object Value
		{
			get
			{
				object item = this.SelectedIndex < 0 ? null : this.SelectedItem;
				ValueListItem listItem = item as ValueListItem;
				return listItem != null ? listItem.DataValue : item;
			}
			set
			{
				int index = -1;
				for (int i = 0; i < this.Items.Count && index < 0; i++)
				{
					ValueListItem listItem = this.Items[i] as ValueListItem;
					if (object.Equals(listItem != null ? listItem.DataValue : this.Items[i], value))
						index = i;
				}
				this.SelectedIndex = index;
			}
		}

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			this.OnValueMayHaveChanged();
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			this.OnValueMayHaveChanged();
		}

		private void OnValueMayHaveChanged()
		{
			object value = this.Value;
			if (object.Equals(value, this.lastValue))
				return;

			this.lastValue = value;
			if (this.ValueChanged != null)
				this.ValueChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A spin editor over whole numbers: Value, MinValue and MaxValue are boxed ints.
	/// </summary>
	public class UltraNumericEditor : NumericUpDown
	{
		private ButtonDisplayStyle spinButtonDisplayStyle = ButtonDisplayStyle.Always;

		public object MinValue
		{
			get { return (int)this.Minimum; }
			set { this.Minimum = Convert.ToInt32(value); }
		}

		public object MaxValue
		{
			get { return (int)this.Maximum; }
			set { this.Maximum = Convert.ToInt32(value); }
		}

		/// <summary>
		/// The value as a boxed int; a value set outside MinValue..MaxValue is clamped.
		/// </summary>
		public new object Value
		{
			get { return (int)Math.Round(base.Value, MidpointRounding.AwayFromZero); }
			set { base.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, (decimal)Convert.ToInt32(value))); }
		}

		/// <summary>
		/// The spin buttons are hidden for Never and shown otherwise.
		/// </summary>
		public ButtonDisplayStyle SpinButtonDisplayStyle
		{
			get { return this.spinButtonDisplayStyle; }
			set
			{
				this.spinButtonDisplayStyle = value;
				foreach (Control child in this.Controls)
				{
					if (!(child is TextBoxBase))
						child.Visible = value != ButtonDisplayStyle.Never;
				}
			}
		}
	}

	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }
	}

	/// <summary>
	/// Applies an appearance's colours and font to a control, again when it changes; what the
	/// appearance leaves unset is inherited.
	/// </summary>
	internal class AppearanceApplier
	{
		private readonly Control control;
		private Appearance appearance;

		internal AppearanceApplier(Control control)
		{
			this.control = control;
		}

		internal Appearance Appearance
		{
			get
			{
				return this.appearance;
			}
			set
			{
				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.OnAppearanceChanged;
				this.appearance = value;
				if (value != null)
					value.SubObjectPropChanged += this.OnAppearanceChanged;
				this.Apply();
			}
		}

		private void OnAppearanceChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			this.Apply();
		}

		private void Apply()
		{
			Control control = this.control;
			AppearanceData data = new AppearanceData();
			if (this.appearance != null)
			{
				AppearancePropFlags flags = AppearancePropFlags.AllRender;
				this.appearance.MergeData(ref data, ref flags);
			}

			if (data.ForeColor.IsEmpty)
				control.ResetForeColor();
			else
				control.ForeColor = data.ForeColor;

			if (data.BackColor.IsEmpty)
				control.ResetBackColor();
			else
				control.BackColor = data.BackColor;

			control.ResetFont();
			Font font = data.CreateFont(control.Font);
			if (font != null)
				control.Font = font;
		}
	}
}
