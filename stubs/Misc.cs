// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.Misc
{
	public class UltraButton : Button
	{
	}

	/// <summary>
	/// A label whose appearance's colours and font are applied to it.
	/// </summary>
	public class UltraLabel : Label
	{
		private Appearance appearance;

		public Appearance Appearance
		{
			get { return this.appearance; }
			set
			{
				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.OnAppearanceChanged;
				this.appearance = value;
				if (value != null)
					value.SubObjectPropChanged += this.OnAppearanceChanged;
				AppearanceApplier.Apply(this, value);
			}
		}

		private void OnAppearanceChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			AppearanceApplier.Apply(this, this.appearance);
		}
	}

	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }
	}
}
