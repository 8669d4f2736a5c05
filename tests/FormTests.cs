/*
 * Drives the demo form through its controls and checks what its print document draws. The
 * constructor shows the form and reads its print document from a private field. It then installs a
 * PageRecorder as the draw filter, so each print fills the recorder with the elements of each page
 * and the details texts. Each test sets a control and prints, either through Support.Preview or
 * the Print Preview button. It then asserts on the recorded pages, the details texts or the page
 * images. xUnit builds a new instance, and so a new form, for every test and disposes it
 * afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.UltraWinGanttView.Printing;
using Infragistics.Win.UltraWinSchedule;
using UltraGanttViewPrintDemo_CS;
using Xunit;

namespace GanttViewPrint.Tests
{
	/// <summary>What the demo does, through the form as Program starts it.</summary>
	public class FormTests : IDisposable
	{
		private readonly frmGanttViewPrintDemo form = new frmGanttViewPrintDemo();
		private readonly UltraGanttViewPrintDocument document;
		private readonly PageRecorder recorder;

		public FormTests()
		{
			this.form.Show();
			this.document = this.Get<UltraGanttViewPrintDocument>("ultraGanttViewPrintDocument1");
			this.recorder = new PageRecorder(this.document);
			// The recorder returns false from DrawElement, so it only watches and every element is
			// still drawn normally.
			this.document.DrawFilter = this.recorder;
		}

		public void Dispose()
		{
			this.form.Dispose();
		}

		private T Get<T>(string name)
		{
			// A misspelled name makes GetField return null, and the test then fails with a
			// NullReferenceException rather than an assertion.
			return Support.Field<T>(this.form, name);
		}

		private PreviewPageInfo[] Preview()
		{
			// A PreviewPrintController renders the pages into images instead of sending them to a
			// printer, and the recorder fills during this call.
			return Support.Preview(this.document);
		}

		[Fact]
		public void StartShowsTheSampleProjectInGridAndTimeline()
		{
			UltraGanttView view = this.Get<UltraGanttView>("ultraGanttView1");
			Infragistics.Win.UltraWinGrid.UltraGridBand band = view.Grid.DisplayLayout.Bands[0];

			Assert.Equal(56, view.Grid.Rows.Count);
			Assert.Equal("Kathy", view.Grid.Rows[9].GetCellText(band.Columns["Resources"]));
			Assert.Equal("7SS", view.Grid.Rows[10].GetCellText(band.Columns["Dependencies"]));

			// Passing true builds the element tree recursively, so the timeline's task bars exist
			// before they are inspected.
			view.UIElement.VerifyChildElements(true);
			GanttViewTimelineAreaUIElement timeline = view.UIElement.ChildElements.OfType<GanttViewTimelineAreaUIElement>().Single();
			Assert.Contains(timeline.ChildElements, e => e is GanttViewTaskBarUIElement);
		}

		/// <summary>Clicks Print Preview; once the dialog has previewed the pages, runs the action on it and closes it.</summary>
		private PrintPreviewDialog ClickPrintPreview(Action<PrintPreviewDialog> action)
		{
			PrintPreviewDialog dialog = null;
			// This Windows Forms timer ticks on the UI thread, so it keeps polling while the
			// dialog runs its own message loop.
			Timer timer = new Timer { Interval = 100 };
			DateTime end = DateTime.Now.AddSeconds(20);
			timer.Tick += (s, e) =>
			{
				// The ?? keeps the dialog already found once it is no longer among the open forms.
				dialog = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault() ?? dialog;
				// The sample prints two pages. The 20-second deadline acts on whatever has been
				// recorded instead of hanging.
				if (dialog != null && (this.recorder.Pages.Count >= 2 || DateTime.Now > end))
				{
					// Stopping first keeps a later tick from running the action a second time
					// while it is still pumping messages.
					timer.Stop();
					action(dialog);
					dialog.Close();
				}
			};
			timer.Start();

			this.Get<Infragistics.Win.Misc.UltraButton>("btnPrintPreview").PerformClick();
			// The returned dialog is whatever a tick captured, and it is null if no tick found one
			// before PerformClick returned.
			return dialog;
		}

		[Fact]
		public void PrintPreviewShowsThePagesWithTheLegendTextsOfEachPage()
		{
			this.Get<UltraTextEditor>("txtLeft").Text = "[Page #]/[Total Pages]";
			this.Get<UltraTextEditor>("txtRight").Text = "[Horizontal Page #]-[Vertical Page #]";

			PrintPreviewDialog dialog = this.ClickPrintPreview(d => { });

			Assert.Same(this.document, dialog.Document);
			Assert.Equal(2, this.recorder.Pages.Count);
			Assert.Contains("Task Name", this.recorder.Texts(0));
			Assert.Contains(this.recorder.Pages[0], e => e is GanttViewTaskBarUIElement);
			// With two pages stacked vertically, page 1 formats to "1/2" and "1-1" and page 2 to
			// "2/2" and "1-2".
			Assert.Equal(new[] { "1/2", "2/2" }, this.recorder.Details.Select(d => d[0]));
			Assert.Equal(new[] { "1-1", "1-2" }, this.recorder.Details.Select(d => d[2]));
		}

		/// <summary>
		/// The string has one character per printed page, with 1 where a page holds a
		/// LegendUIElement. OnTheLegendPage adds a third, legend-only page, giving "001".
		/// </summary>
		[Theory]
		[InlineData(ShowLegend.Never, "00")]
		[InlineData(ShowLegend.OnEveryPage, "11")]
		[InlineData(ShowLegend.OnBottomOfLastVerticalPage, "01")]
		[InlineData(ShowLegend.OnTheLegendPage, "001")]
		[InlineData(ShowLegend.OnEveryPage, "111", 16f)]	// its rows fill each page exactly
		public void ShowLegendPlacesTheLegend(ShowLegend showLegend, string legendOnPages, float legendFontSize = 0)
		{
			// The cast assumes the combo items are in the order of the enum values.
			this.Get<UltraComboEditor>("cmbShowLegend").SelectedIndex = (int)showLegend;
			if (legendFontSize > 0)
				((AppearanceBase)this.Get<PropertyGrid>("pgLegendAppearances").SelectedObject).FontData.SizeInPoints = legendFontSize;

			this.Preview();

			string found = string.Concat(this.recorder.Pages.Select(p => p.OfType<LegendUIElement>().Any() ? "1" : "0"));
			Assert.Equal(legendOnPages, found);
		}

		[Fact]
		public void DetailsAreaWidthSizesTheDetailsArea()
		{
			UltraNumericEditor editor = this.Get<UltraNumericEditor>("editDetailsAreaWidth");
			editor.Value = 3;
			this.Preview();
			// An editor value of 3 yields a Rect width of 300.
			Assert.Equal(300, this.recorder.On<LegendDetailsAreaUIElement>(0).Single().Rect.Width);

			editor.Value = 0;
			this.Preview();
			Assert.Empty(this.recorder.On<LegendDetailsAreaUIElement>(0));
		}

		[Fact]
		public void AppearanceEditedInThePropertyGridShowsInThePreview()
		{
			// Index 1 selects the details-area appearance, as the next assert confirms.
			this.Get<UltraComboEditor>("cmbLegendAppearances").SelectedIndex = 1;
			PropertyGrid grid = this.Get<PropertyGrid>("pgLegendAppearances");
			Assert.Same(this.document.LegendSettings.DetailsAreaSettings.Appearance, grid.SelectedObject);

			((AppearanceBase)grid.SelectedObject).BackColor = Color.Red;

			// HasPixel samples every second pixel in each direction, so a red area at least 2 by 2
			// pixels is found.
			Assert.True(Support.HasPixel((Bitmap)this.Preview()[0].Image, c => c.R == 255 && c.G == 0 && c.B == 0));
		}

		[Fact]
		public void AutoSizeSizesTheColumnsToTheirContent()
		{
			int width = 0;
			// This runs on each print against the printed copy, so width holds the Duration width
			// of the latest print.
			this.document.InitializeGanttView += (s, e) => width = e.Control.Grid.DisplayLayout.Bands[0].Columns["Duration"].Width;
			UltraComboEditor autoSize = this.Get<UltraComboEditor>("cmbAutoSize");

			autoSize.SelectedIndex = (int)AutoSize.None;
			this.Preview();
			Assert.Equal(80, width);

			autoSize.SelectedIndex = (int)AutoSize.SizeColumnsToContent;
			this.Preview();
			// Sizing to content narrows the column from its default of 80 to between 40 and 79.
			Assert.InRange(width, 40, 79);
		}

		[Fact]
		public void PrintColorStyleChangesThePrintedColors()
		{
			UltraComboEditor style = this.Get<UltraComboEditor>("cmbPrintColorStyle");
			// A gray pixel has R = G = B, so any pixel with channels that differ counts as
			// colored.
			Func<Color, bool> colored = c => c.R != c.G || c.G != c.B;

			Assert.True(Support.HasPixel((Bitmap)this.Preview()[0].Image, colored));

			style.SelectedIndex = (int)ColorRenderMode.GrayScale;
			Assert.False(Support.HasPixel((Bitmap)this.Preview()[0].Image, colored));
		}

		[Fact]
		public void ColumnsOnEveryPageRepeatOnEachHorizontalPage()
		{
			// A 70-day range widens the timeline across more horizontal pages.
			this.document.EndDateTime = DateTime.Today.AddDays(70);
			this.Get<UltraNumericEditor>("edPrintNoOfColumns").Value = 3;

			this.Preview();

			Assert.True(this.recorder.Pages.Count > 4);
			// The first recorded text is skipped. The next two are the repeated headers of the
			// first three columns.
			foreach (int page in Enumerable.Range(0, this.recorder.Pages.Count))
				Assert.Equal(new[] { "Task Name", "Duration" }, this.recorder.Texts(page).Skip(1).Take(2));
		}

		[Fact]
		public void InitializeGanttViewChangesOnlyThePrintedCopy()
		{
			UltraGanttView view = this.Get<UltraGanttView>("ultraGanttView1");

			this.Preview();

			Assert.Equal(new[] { "Task Name", "Duration", "ID", "Start", "Predecessors" }, this.recorder.Texts(0).Skip(1).Take(5));
			// The control's own grid keeps its columns, while the printed copy shows the columns
			// that InitializeGanttView arranged.
			Assert.Equal(new[] { "Name", "Duration", "StartDateTime", "EndDateTime", "Dependencies", "Resources", "ID" },
				view.Grid.DisplayLayout.Bands[0].Columns.Where(c => !c.Hidden).Select(c => c.Key));
		}

		[Fact]
		public void PrintFromThePreviewSendsThePagesToThePrinter()
		{
			string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
			// Only PDFs written after this moment count as output of this print.
			DateTime start = DateTime.Now;
			int previewPages = 0;

			this.ClickPrintPreview(dialog =>
			{
				// Printing raises BeginPrint, which clears the recorder, so the preview count is
				// taken first.
				previewPages = this.recorder.Pages.Count;
				ToolBar toolBar = dialog.Controls.OfType<ToolBar>().Single();
				// OnButtonClick is protected, so it is invoked through reflection. The test treats
				// Buttons[0] as the print button.
				typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(toolBar.Buttons[0]) });
			});

			// cups-pdf replaces its file on each print: the PDF written since the click, by its page objects.
			Func<int> printedPages = () => !Directory.Exists(folder) ? 0 : Directory.GetFiles(folder, "*.pdf")
				.Where(f => File.GetLastWriteTime(f) >= start)
				.Select(f => Regex.Matches(File.ReadAllText(f), @"/Type\s*/Page\b").Count).DefaultIfEmpty().Max();
			DateTime end = DateTime.Now.AddSeconds(30);
			// This polls every 250 ms for up to 30 seconds until the PDF's page count matches the
			// preview.
			while (DateTime.Now < end && printedPages() != previewPages)
				System.Threading.Thread.Sleep(250);
			Assert.Equal(2, previewPages);
			Assert.Equal(previewPages, printedPages());
		}
	}
}
