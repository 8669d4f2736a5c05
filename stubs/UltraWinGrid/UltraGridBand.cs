// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// This stub holds only the single band the layout creates, whereas the Infragistics grid makes
	/// a band for each level of a hierarchical data source.
	/// </summary>
	public class BandsCollection : ReadOnlyCollection<UltraGridBand>
	{
		internal BandsCollection(params UltraGridBand[] bands) : base(bands)
		{
		}
	}

	public class UltraGridBand
	{
		internal UltraGridBand(UltraGridLayout layout)
		{
			this.Layout = layout;
			this.Columns = new ColumnsCollection(this);
		}

		public UltraGridLayout Layout { get; }

		public ColumnsCollection Columns { get; }

		public int RowSelectorWidth => this.Layout.Override.RowSelectors != DefaultableBoolean.False ? 15 : 0;

		/// <summary>The width from the origin to the right edge of the band; adjacent columns share a border pixel.</summary>
		public int GetExtent(BandOrigin origin)
		{
			int cells = this.Columns.Where(c => !c.Hidden).Sum(c => c.Width - 1);
			return origin == BandOrigin.RowSelector ? this.RowSelectorWidth + cells : cells;
		}
	}

	public class ColumnsCollection : ReadOnlyCollection<UltraGridColumn>
	{
		private readonly UltraGridBand band;

		internal ColumnsCollection(UltraGridBand band) : base(new List<UltraGridColumn>())
		{
			this.band = band;
		}

		public UltraGridColumn this[string key] => this.Items.FirstOrDefault(c => c.Key == key);

		public UltraGridColumn Add(string key, string caption)
		{
			UltraGridColumn column = new UltraGridColumn(this.band, key, caption);
			this.Items.Add(column);
			return column;
		}

		/// <summary>Stable sort.</summary>
		public void Sort(IComparer<UltraGridColumn> comparer)
		{
			List<UltraGridColumn> sorted = this.Items.OrderBy(c => c, comparer).ToList();
			this.Items.Clear();
			sorted.ForEach(this.Items.Add);
		}
	}

	public class UltraGridColumn
	{
		internal UltraGridColumn(UltraGridBand band, string key, string caption)
		{
			this.Band = band;
			this.Key = key;
			this.Caption = caption;
		}

		public string Key { get; }

		public string Caption { get; set; }

		public bool Hidden { get; set; }

		public int Width { get; set; } = 100;

		public UltraGridBand Band { get; }

		public Size CellSizeResolved => new Size(this.Width, this.Band.Layout.Grid.DefaultRowHeight);
	}
}
