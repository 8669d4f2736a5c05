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
		private readonly AppearanceApplier appearance;

		public UltraLabel()
		{
			this.appearance = new AppearanceApplier(this);
		}

		public Appearance Appearance { get { return this.appearance.Appearance; } set { this.appearance.Appearance = value; } }
	}

	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }
	}
}
