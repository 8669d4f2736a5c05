// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum BandOrigin { RowSelector, RowCellArea }

	public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

	public enum Scrollbars { Default, None, Horizontal, Vertical, Both, Automatic }

	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

	public enum RowSelectorHeaderStyle { Default, None, ExtensionOfRowSelector, SeparateElement, ColumnChooserButton }

	/// <summary>A plain grid data model: one band of columns and a flat, depth-first list of rows.</summary>
	public class UltraGrid
	{
		private static Graphics measureGraphics;
		private Font font;

		/// <summary>
		/// Unlike the Infragistics UltraGrid, which is a Windows Forms control bound to a data
		/// source, this stub is a plain object: it draws nothing, raises no events, and its Rows
		/// hold only the rows added to them, in one flat list.
		/// </summary>
		public UltraGrid()
		{
			this.DisplayLayout = new UltraGridLayout(this);
		}

		public UltraGridLayout DisplayLayout { get; }

		public RowsCollection Rows { get; } = new RowsCollection();

		public Font Font
		{
			get { return this.font ?? Control.DefaultFont; }
			set { this.font = value; }
		}

		protected internal virtual string GetCellText(UltraGridRow row, UltraGridColumn column)
		{
			return "";
		}

		internal int DefaultRowHeight => Math.Max(this.Font.Height + 6, 20);

		// Measures text with the grid font; a positive width wraps the text within it.
		internal SizeF MeasureText(string text, int width)
		{
			if (UltraGrid.measureGraphics == null)
			{
				UltraGrid.measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
			}
			return UltraGrid.measureGraphics.MeasureString(text ?? "", this.Font, width > 0 ? width : int.MaxValue);
		}
	}

	public class UltraGridLayout
	{
		internal UltraGridLayout(UltraGrid grid)
		{
			this.Grid = grid;
			this.Bands = new BandsCollection(new UltraGridBand(this));
		}

		public UltraGrid Grid { get; }

		public BandsCollection Bands { get; }

		public UltraGridOverride Override { get; } = new UltraGridOverride();

		public Scrollbars Scrollbars { get; set; }

		public ScrollBounds ScrollBounds { get; set; }

		/// <summary>Sizes each column to its widest text: the header caption and the cell texts of the rows.</summary>
		public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType type)
		{
			if (type == PerformAutoSizeType.None)
			{
				return;
			}
			foreach (UltraGridBand band in this.Bands)
			{
				foreach (UltraGridColumn column in band.Columns)
				{
					if (column.Hidden && !sizeHiddenColumns)
					{
						continue;
					}
					float width = this.Grid.MeasureText(column.Caption, 0).Width;
					foreach (UltraGridRow row in this.Grid.Rows)
					{
						if (type == PerformAutoSizeType.AllRowsInBand || !row.HiddenResolved)
						{
							width = Math.Max(width, this.Grid.MeasureText(row.GetCellText(column), 0).Width);
						}
					}
					column.Width = (int)Math.Ceiling(width) + 8;
				}
			}
		}
	}

	public class UltraGridOverride
	{
		public DefaultableBoolean RowSelectors { get; set; }

		public DefaultableBoolean SelectedAppearancesEnabled { get; set; }
	}

	public class UltraGridRow
	{
		private readonly UltraGrid grid;
		private int height;

		public UltraGridRow(UltraGrid grid, object listObject, UltraGridRow parentRow)
		{
			this.grid = grid;
			this.ListObject = listObject;
			this.ParentRow = parentRow;
		}

		public object ListObject { get; }

		public UltraGridRow ParentRow { get; }

		public int Level => this.ParentRow == null ? 0 : this.ParentRow.Level + 1;

		public bool Expanded { get; set; } = true;

		public bool Hidden { get; set; }

		public bool HiddenResolved => this.Hidden || (this.ParentRow != null && (!this.ParentRow.Expanded || this.ParentRow.HiddenResolved));

		public int Height
		{
			get { return this.height > 0 ? this.height : this.grid.DefaultRowHeight; }
			set { this.height = value; }
		}

		/// <summary>Sizes the row to its tallest cell text, wrapped within the column widths.</summary>
		public void PerformAutoSize()
		{
			float tallest = 0;
			foreach (UltraGridColumn column in this.grid.DisplayLayout.Bands[0].Columns)
			{
				if (!column.Hidden)
				{
					tallest = Math.Max(tallest, this.grid.MeasureText(this.GetCellText(column), column.Width).Height);
				}
			}
			this.height = Math.Max((int)Math.Ceiling(tallest) + 6, this.grid.DefaultRowHeight);
		}

		public string GetCellText(UltraGridColumn column)
		{
			return this.grid.GetCellText(this, column);
		}
	}

	public class RowsCollection : IEnumerable
	{
		private readonly List<UltraGridRow> list = new List<UltraGridRow>();

		public int Count => this.list.Count;

		public UltraGridRow this[int index] => this.list[index];

		public void Add(UltraGridRow row)
		{
			this.list.Add(row);
		}

		public void Clear()
		{
			this.list.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}
}
