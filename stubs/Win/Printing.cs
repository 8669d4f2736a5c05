// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Printing
{
	public enum UltraPrintDocumentPropertyIds { Appearance, PageBodyAppearance, BehaviorAppearance, Header, Footer, PrintColorStyle }

	public class PagePrintingEventArgs : CancelEventArgs
	{
	}

	public class PagePrintedEventArgs : EventArgs
	{
		/// <summary>True to print the same page again.</summary>
		public bool ReprintPage { get; set; }

		public bool HasMorePages { get; set; }
	}

	/// <summary>A part of the page: the body, or a header or footer with its texts.</summary>
	public class HeaderFooterPageSection : SubObjectBase
	{
		private readonly AppearanceHolder appearanceHolder = new AppearanceHolder();
		private string textLeft, textCenter, textRight;

		public HeaderFooterPageSection()
		{
			this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		public AppearanceBase Appearance { get { return this.appearanceHolder.Appearance; } set { this.appearanceHolder.Appearance = value; } }

		public bool HasAppearance { get { return this.appearanceHolder.HasAppearance; } }

		public string TextLeft { get { return this.textLeft; } set { this.textLeft = value; this.NotifyPropChange("TextLeft"); } }

		public string TextCenter { get { return this.textCenter; } set { this.textCenter = value; this.NotifyPropChange("TextCenter"); } }

		public string TextRight { get { return this.textRight; } set { this.textRight = value; this.NotifyPropChange("TextRight"); } }

		internal bool HasText { get { return !string.IsNullOrEmpty(this.textLeft + this.textCenter + this.textRight); } }

		internal Font CreateFont(Font baseFont)
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			if (this.HasAppearance)
				this.Appearance.MergeData(ref data, ref flags);

			return data.CreateFont(baseFont) ?? (Font)baseFont.Clone();
		}

		/// <summary>The height the section takes on the page: a line of its font, or none without text.</summary>
		public int Height
		{
			get
			{
				if (!this.HasText)
					return 0;

				using (Font font = this.CreateFont(Control.DefaultFont))
					return (int)Math.Ceiling(font.GetHeight(100f)) + 6;
			}
		}

		public override void Reset()
		{
			this.textLeft = this.textCenter = this.textRight = null;
			this.appearanceHolder.Reset();
		}
	}

	/// <summary>
	/// A print document with a header, a footer and a page body. Each page runs OnPagePrinting,
	/// then OnPrintPageBody with the body rectangle, then OnPagePrinted; after the last page,
	/// OnPrintEnded.
	/// </summary>
	public class UltraPrintDocument : PrintDocument
	{
		public static readonly string PageNumberToken = "[Page #]";
		public static readonly string TotalPagesToken = "[Total Pages]";
		public static readonly string DatePrintedToken = "[Date Printed]";

		private readonly HeaderFooterPageSection header = new HeaderFooterPageSection();
		private readonly HeaderFooterPageSection footer = new HeaderFooterPageSection();
		private readonly HeaderFooterPageSection pageBody = new HeaderFooterPageSection();
		private readonly AppearanceHolder appearanceHolder = new AppearanceHolder();
		private SubObjectPropChangeHandler subObjectPropChangeHandler;
		private ColorRenderMode printColorStyle;
		private int pageNumber;

		public UltraPrintDocument(IContainer container)
		{
			if (container != null)
				container.Add(this);

			this.header.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.footer.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.pageBody.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public HeaderFooterPageSection Header { get { return this.header; } }

		public HeaderFooterPageSection Footer { get { return this.footer; } }

		public HeaderFooterPageSection PageBody { get { return this.pageBody; } }

		public AppearanceBase Appearance { get { return this.appearanceHolder.Appearance; } set { this.appearanceHolder.Appearance = value; } }

		public bool HasAppearance { get { return this.appearanceHolder.HasAppearance; } }

		public ColorRenderMode PrintColorStyle
		{
			get
			{
				return this.printColorStyle;
			}
			set
			{
				if (this.printColorStyle == value)
					return;

				this.printColorStyle = value;
				this.NotifyPropChange(UltraPrintDocumentPropertyIds.PrintColorStyle);
			}
		}

		protected virtual int? TotalNumberOfPages { get { return null; } }

		protected SubObjectPropChangeHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>The page size less the header and the footer.</summary>
		public Size CalculateAvailablePageSize(Size pageSize)
		{
			return new Size(pageSize.Width, pageSize.Height - this.header.Height - this.footer.Height);
		}

		protected void NotifyPropChange(object propId)
		{
			this.NotifyPropChange(new PropChangeInfo(this, propId, null));
		}

		private void NotifyPropChange(PropChangeInfo changeInfo)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(changeInfo));
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			object source = propChangeInfo.Source;
			UltraPrintDocumentPropertyIds propId = source == this.header ? UltraPrintDocumentPropertyIds.Header
				: source == this.footer ? UltraPrintDocumentPropertyIds.Footer
				: source == this.pageBody ? UltraPrintDocumentPropertyIds.PageBodyAppearance
				: UltraPrintDocumentPropertyIds.Appearance;

			this.NotifyPropChange(new PropChangeInfo(this, propId, propChangeInfo));
		}

		/// <summary>Replaces the page number, total pages and date printed tokens.</summary>
		protected virtual string GetFormattedHeaderFooterString(HeaderFooterPageSection section, string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			int? totalPages = this.TotalNumberOfPages;
			text = text.Replace(PageNumberToken, this.pageNumber.ToString()).Replace(DatePrintedToken, DateTime.Today.ToShortDateString());

			return totalPages != null ? text.Replace(TotalPagesToken, totalPages.Value.ToString()) : text;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			this.pageNumber = 0;
			base.OnBeginPrint(e);
		}

		/// <summary>
		/// Hands a landscape page to the device as paper of the turned size, because Mono's preview
		/// and printer surfaces ignore Landscape and would cut the page off.
		/// </summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);

			PageSettings settings = e.PageSettings;
			if (settings.Landscape)
			{
				PaperSize paperSize = settings.PaperSize;
				settings.Landscape = false;
				settings.PaperSize = new PaperSize(paperSize.PaperName, paperSize.Height, paperSize.Width);
			}
		}

		/// <summary>
		/// Mono's printer surface draws most text wrongly or not at all, so there a page is drawn on
		/// a bitmap, as the preview does, and the bitmap goes to the printer.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			if ((this.PrintController != null && this.PrintController.IsPreview) || Type.GetType("Mono.Runtime") == null)
			{
				this.PrintPageCore(e);
				return;
			}

			using (Bitmap bitmap = new Bitmap(e.PageBounds.Width, e.PageBounds.Height))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);

				PrintPageEventArgs page = new PrintPageEventArgs(graphics, e.MarginBounds, e.PageBounds, e.PageSettings);
				this.PrintPageCore(page);
				e.HasMorePages = page.HasMorePages;
				e.Graphics.DrawImage(bitmap, e.PageBounds);
			}
		}

		private void PrintPageCore(PrintPageEventArgs e)
		{
			this.pageNumber++;
			base.OnPrintPage(e);

			PagePrintingEventArgs printing = new PagePrintingEventArgs();
			this.OnPagePrinting(printing);

			if (!printing.Cancel)
			{
				Rectangle bounds = e.MarginBounds;
				int headerHeight = this.header.Height;
				int footerHeight = this.footer.Height;

				this.PrintSection(e.Graphics, this.header, new Rectangle(bounds.X, bounds.Y, bounds.Width, headerHeight));
				this.PrintSection(e.Graphics, this.footer, new Rectangle(bounds.X, bounds.Bottom - footerHeight, bounds.Width, footerHeight));

				Rectangle body = new Rectangle(bounds.X, bounds.Y + headerHeight, bounds.Width, bounds.Height - headerHeight - footerHeight);
				this.OnPrintPageBody(new PrintPageEventArgs(e.Graphics, body, e.PageBounds, e.PageSettings));
			}

			PagePrintedEventArgs printed = new PagePrintedEventArgs();
			this.OnPagePrinted(printed);

			e.HasMorePages = printed.HasMorePages || printed.ReprintPage;
			if (!e.HasMorePages)
				this.OnPrintEnded();
		}

		private void PrintSection(Graphics graphics, HeaderFooterPageSection section, Rectangle rect)
		{
			if (!section.HasText)
				return;

			AppearanceData data = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			if (section.HasAppearance)
				section.Appearance.MergeData(ref data, ref flags);

			Color foreColor = DrawUtility.RenderColor(data.ForeColor.IsEmpty ? Color.Black : data.ForeColor, this.printColorStyle);
			string[] texts = { section.TextLeft, section.TextCenter, section.TextRight };

			using (Font font = section.CreateFont(Control.DefaultFont))
			using (Brush brush = new SolidBrush(foreColor))
			using (StringFormat format = new StringFormat())
			{
				format.LineAlignment = StringAlignment.Center;
				for (int i = 0; i < texts.Length; i++)
				{
					format.Alignment = (StringAlignment)i;
					graphics.DrawString(this.GetFormattedHeaderFooterString(section, texts[i]) ?? string.Empty, font, brush, rect, format);
				}
			}
		}

		protected virtual void OnPagePrinting(PagePrintingEventArgs e)
		{
		}

		protected virtual void OnPrintPageBody(PrintPageEventArgs e)
		{
		}

		protected virtual void OnPagePrinted(PagePrintedEventArgs e)
		{
		}

		protected virtual void OnPrintEnded()
		{
		}

		public void Reset()
		{
			this.Reset(false);
		}

		/// <summary>Restores the defaults; deserializing is true when a load follows.</summary>
		public virtual void Reset(bool deserializing)
		{
			this.header.Reset();
			this.footer.Reset();
			this.pageBody.Reset();
			this.appearanceHolder.Reset();
			this.PrintColorStyle = ColorRenderMode.Standard;
		}

		protected virtual void GetObjectData(ObjectStreamer streamer)
		{
			if (this.printColorStyle != ColorRenderMode.Standard)
				streamer.Dictionary.Add("PrintColorStyle", this.printColorStyle);
		}

		protected virtual void DeserializeProperty(SerializationEntry entry)
		{
			if (entry.Name == "PrintColorStyle")
				this.PrintColorStyle = (ColorRenderMode)entry.Value;
		}

		/// <summary>Saves the settings that differ from the defaults.</summary>
		public void Save(Stream stream)
		{
			ObjectStreamer streamer = new ObjectStreamer();
			this.GetObjectData(streamer);
			new BinaryFormatter().Serialize(stream, new Hashtable(streamer.Dictionary));
		}

		/// <summary>Resets the document, then restores the saved settings.</summary>
		public void Load(Stream stream)
		{
			IDictionary values = (IDictionary)new BinaryFormatter().Deserialize(stream);
			this.Reset(true);

			SerializationInfo info = new SerializationInfo(this.GetType(), new FormatterConverter());
			foreach (DictionaryEntry value in values)
				info.AddValue((string)value.Key, value.Value);

			foreach (SerializationEntry entry in info)
				this.DeserializeProperty(entry);
		}
	}

	/// <summary>Shows the framework's print preview dialog for the document.</summary>
	public class UltraPrintPreviewDialog : Component
	{
		public UltraPrintPreviewDialog(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public PrintDocument Document { get; set; }

		public string Name { get; set; }

		private void OnToolBarButtonClick(ToolBar toolBar, ToolBarButtonClickEventArgs e)
		{
			if (e.Button != toolBar.Buttons[0])
				return;

			this.Document.PrintController = new StandardPrintController();
			this.Document.Print();
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			using (PrintPreviewDialog dialog = new PrintPreviewDialog())
			{
				dialog.Document = this.Document;
				dialog.Bounds = Screen.PrimaryScreen.WorkingArea;

				// Mono's preview dialog leaves its print button unimplemented, so the button prints
				// the document here.
				if (Type.GetType("Mono.Runtime") != null)
				{
					foreach (Control control in dialog.Controls)
					{
						ToolBar toolBar = control as ToolBar;
						if (toolBar != null)
							toolBar.ButtonClick += (sender, e) => this.OnToolBarButtonClick(toolBar, e);
					}
				}

				return dialog.ShowDialog(owner);
			}
		}
	}
}
