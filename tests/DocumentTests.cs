/*
 * Tests that drive the Gantt view print document the way a caller would and check what it prints.
 * Each test gets a fresh view from Support.CreateView and a document from Support.CreateDocument.
 * A PageRecorder is installed as the document's draw filter, and its Texts, On and Pages members
 * are read after a run. Support.Preview runs the print into a preview and returns the pages it
 * produced, so each assertion runs after a complete print. Some tests also hook PrintPage to read
 * internal state or to try changes while printing is under way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.UltraWinGanttView.Printing;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace GanttViewPrint.Tests
{
	/// <summary>What the print document does and its paging rules, as a caller uses the document.</summary>
	public class DocumentTests
	{
		/// <summary>
		/// Keeps the result of each formatted header or footer text in the order it was formatted.
		/// Calls with a null section or a null text are skipped, so only the texts that were set
		/// end up in Strings.
		/// </summary>
		private class RecordingDocument : UltraGanttViewPrintDocument
		{
			internal readonly List<string> Strings = new List<string>();

			protected override string GetFormattedHeaderFooterString(HeaderFooterPageSection section, string text)
			{
				string result = base.GetFormattedHeaderFooterString(section, text);
				if (section != null && text != null)
					this.Strings.Add(result);

				return result;
			}
		}

		/// <summary>
		/// The date the assertions expect the printed timeline to begin on when no StartDateTime is
		/// set.
		/// </summary>
		private static readonly DateTime Start = new DateTime(2026, 1, 5);

		private Task summary;
		private readonly UltraGanttView view;
		private readonly UltraGanttViewPrintDocument document;
		private readonly PageRecorder recorder;

		/// <summary>
		/// xUnit builds a new instance for each test, so no test sees another's view, document,
		/// recorder or event handlers.
		/// </summary>
		public DocumentTests()
		{
			this.view = Support.CreateView(5, out this.summary);
			this.document = Support.CreateDocument(this.view);
			this.recorder = new PageRecorder(this.document);
			this.document.DrawFilter = this.recorder;
		}

		/// <summary>The timeline range of each horizontal page, read while the print runs.</summary>
		private List<DateTimeRange> PrintTimelineRanges()
		{
			List<DateTimeRange> ranges = null;
			PrintPageEventHandler handler = (s, e) => ranges = ranges ?? Support.Field<PrintInfo>(this.document.PrintManager, "printInfo")
				.HorizontalPrintPageInfos.Select(h => h.DateTimeRange).ToList();
			this.document.PrintPage += handler;
			Support.Preview(this.document);
			this.document.PrintPage -= handler;
			return ranges;
		}

		/// <summary>
		/// Case 0 hides every listed column with the grid shown alone, leaving nothing to print.
		/// Case 1 makes one column wider than a page. Case 2 is described below.
		/// </summary>
		[Theory]
		[InlineData(0, "UltraGantViewPrintDocument_Error_NothingToPrint")]
		[InlineData(1, "UltraGantViewPrintDocument_Error_ColumnsAreTooWide")]
		[InlineData(2, "UltraGantViewPrintDocument_Error_ColumnsAreTooWide")]
		public void ErrorsCancelThePrintAndRaiseError(int errorCase, string messageKey)
		{
			UltraGanttViewPrintDocument printDocument = new UltraGanttViewPrintDocument();
			printDocument.GanttView = this.view;
			printDocument.AutoSize = AutoSize.None;
			List<string> errors = new List<string>();
			// Setting Cancel in the handler stops the print, which is why no preview page is
			// expected.
			printDocument.Error += (s, e) => { errors.Add(e.ErrorTitle + ": " + e.ErrorDescription); e.Cancel = true; };

			if (errorCase == 0)
			{
				this.view.DisplayAreas = DisplayAreas.GridOnly;
				foreach (TaskField field in new[] { TaskField.Name, TaskField.Duration, TaskField.StartDateTime, TaskField.EndDateTime, TaskField.Dependencies, TaskField.Resources, TaskField.ID })
					this.view.GridSettings.ColumnSettings[field].Visible = DefaultableBoolean.False;
			}
			else if (errorCase == 1)
				this.view.GridSettings.ColumnSettings[TaskField.Duration].Width = 3000;
			else
			{
				// Each column fits on a page, but the four that repeat on every page don't.
				this.view.GridSettings.ColumnSettings[TaskField.Duration].Width = 500;
				this.view.GridSettings.ColumnSettings[TaskField.StartDateTime].Width = 500;
				printDocument.PrintXColumnsOnEveryPage = 4;
			}

			Assert.Empty(Support.Preview(printDocument));
			// Exactly one error is raised, and its text is the resource title and the resource
			// description joined by ": ".
			Assert.Equal(new[] { SR.GetString("UltraGantViewPrintDocument_Error_Title") + ": " + SR.GetString(messageKey) }, errors);
		}

		[Fact]
		public void HeaderAndFooterReplaceThePageNumberTokens()
		{
			Task root;
			RecordingDocument printDocument = new RecordingDocument();
			printDocument.GanttView = Support.CreateView(40, out root);
			printDocument.EndDateTime = Start.AddDays(60);
			printDocument.Header.TextLeft = "[Horizontal Page #].[Vertical Page #]";
			printDocument.Footer.TextRight = "[Page #]/[Total Pages]";

			Support.Preview(printDocument);

			// 40 tasks up to day 60 make 3 horizontal by 2 vertical pages, six in all, with the
			// horizontal number changing fastest: the fourth page is 1.2 and "4/6". Each page adds
			// its header text, then its footer text.
			Assert.Equal(new[] { "1.1", "1/6", "2.1", "2/6", "3.1", "3/6", "1.2", "4/6", "2.2", "5/6", "3.2", "6/6" }, printDocument.Strings);
		}

		[Fact]
		public void StartAndEndDateTimeLimitThePrintedTimeline()
		{
			// With no dates set, the timeline runs from Start to five days later.
			List<DateTimeRange> ranges = this.PrintTimelineRanges();
			Assert.Equal(Start, ranges[0].StartDateTime);
			Assert.Equal(Start.AddDays(5), ranges.Last().EndDateTime);

			this.document.StartDateTime = Start.AddDays(2);
			this.document.EndDateTime = Start.AddDays(50);
			ranges = this.PrintTimelineRanges();
			Assert.Equal(Start.AddDays(2), ranges[0].StartDateTime);
			// An EndDateTime of Start + 50 gives a last page ending at Start + 51, so the end day
			// is printed in full.
			Assert.Equal(Start.AddDays(51), ranges.Last().EndDateTime);
		}

		[Fact]
		public void ExpandAllTasksPrintsTheChildrenOfCollapsedTasks()
		{
			this.summary.Expanded = false;

			// The summary is collapsed, so its child "Task 1" is not drawn on the first page.
			Support.Preview(this.document);
			Assert.DoesNotContain(this.recorder.Texts(0), t => t.Contains("Task 1"));

			this.document.ExpandAllTasks = true;
			Support.Preview(this.document);
			Assert.Contains(this.recorder.Texts(0), t => t.Contains("Task 1"));
			// ExpandAllTasks only affects the printout; the view's own task stays collapsed.
			Assert.False(this.summary.Expanded);
		}

		[Fact]
		public void SaveLoadAndResetKeepOrClearTheSettings()
		{
			LegendSettings legend = this.document.LegendSettings;
			legend.ShowLegend = ShowLegend.OnTheLegendPage;
			legend.DetailsAreaWidth = 3;
			legend.KeyAreaSettings.Appearance.BackColor = Color.Red;
			legend.DetailsAreaSettings.TextLeft = "[Page #]";
			MemoryStream stream = new MemoryStream();
			this.document.Save(stream);

			UltraGanttViewPrintDocument loaded = new UltraGanttViewPrintDocument();
			// GanttView is set before Load, and the assertion below shows that Load keeps it.
			loaded.GanttView = this.view;
			stream.Position = 0;
			loaded.Load(stream);

			Assert.Equal(ShowLegend.OnTheLegendPage, loaded.LegendSettings.ShowLegend);
			Assert.Equal(3f, loaded.LegendSettings.DetailsAreaWidth);
			Assert.Equal(Color.Red, loaded.LegendSettings.KeyAreaSettings.Appearance.BackColor);
			Assert.Equal("[Page #]", loaded.LegendSettings.DetailsAreaSettings.TextLeft);
			Assert.Same(this.view, loaded.GanttView);

			// Reset also clears GanttView and DrawFilter, not just the saved legend settings.
			this.document.Reset();
			Assert.Equal(ShowLegend.OnBottomOfLastVerticalPage, legend.ShowLegend);
			Assert.False(legend.KeyAreaSettings.Appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor));
			Assert.Null(this.document.GanttView);
			Assert.Null(this.document.DrawFilter);
		}

		[Fact]
		public void GuardsRejectInvalidValuesAndChangesWhilePrinting()
		{
			// Range and enum checks throw as soon as the value is assigned.
			Assert.Throws<ArgumentException>(() => this.document.PrintXColumnsOnEveryPage = -1);
			Assert.Throws<InvalidEnumArgumentException>(() => this.document.AutoSize = (AutoSize)9);

			List<Exception> errors = new List<Exception>();
			// Record.Exception catches each throw, so the print runs on and the exceptions can be
			// checked after it.
			this.document.PrintPage += (s, e) =>
			{
				errors.Add(Record.Exception(() => this.document.GanttView = new UltraGanttView()));
				errors.Add(Record.Exception(() => this.document.Reset()));
			};
			Support.Preview(this.document);

			Assert.IsType<InvalidOperationException>(errors[0]);
			Assert.IsType<NotSupportedException>(errors[1]);
			// The rejected assignment leaves the view unchanged.
			Assert.Same(this.view, this.document.GanttView);
		}

		/// <summary>
		/// Runs after an element creates its children; it removes every legend element there, so
		/// none of them are drawn. It also records each parent it was called for.
		/// </summary>
		private class LegendRemover : IUIElementCreationFilter
		{
			internal readonly List<UIElement> Parents = new List<UIElement>();

			public void AfterCreateChildElements(UIElement parent)
			{
				this.Parents.Add(parent);
				parent.ChildElements.RemoveAll(e => e is LegendUIElement);
			}
		}

		[Fact]
		public void FiltersReachThePrintedElements()
		{
			LegendRemover creationFilter = new LegendRemover();
			this.document.CreationFilter = creationFilter;
			// The legend is set to show on every page, so an empty result below can only come from
			// the creation filter.
			this.document.LegendSettings.ShowLegend = ShowLegend.OnEveryPage;

			Support.Preview(this.document);

			Assert.Contains(creationFilter.Parents, e => e is GanttViewUIElement);
			Assert.Empty(this.recorder.On<LegendUIElement>(0));
			Assert.NotEmpty(this.recorder.On<GanttViewTaskBarUIElement>(0));
		}

		[Fact]
		public void PrintedCopyKeepsTheViewCustomisations()
		{
			// Each change below should appear in the view copy that is printed, not only in the
			// original view.
			this.document.AutoSize = AutoSize.None;
			this.view.GridSettings.ColumnSettings[TaskField.Name].Text = "Job";
			this.view.GridSettings.ColumnSettings[TaskField.Resources].VisiblePosition = 0;
			this.view.GridSettings.ColumnSettings[TaskField.Name].VisiblePosition = 1;
			this.view.GridSettings.ColumnSettings[TaskField.Duration].Width = 120;
			this.view.GridSettings.ColumnSettings[TaskField.Duration].HeaderAppearance.BackColor = Color.Red;
			this.view.TimelineSettings.ColumnWidth = 50;
			UltraGanttView copy = null;
			this.document.InitializeGanttView += (s, e) => copy = e.Control;

			PreviewPageInfo[] pages = Support.Preview(this.document);

			Assert.NotSame(this.view, copy);
			// The first recorded text on the page is skipped. The next three are the grid captions
			// in the reordered sequence, with the renamed Name column.
			Assert.Equal(new[] { "Resource Names", "Job", "Duration" }, this.recorder.Texts(0).Skip(1).Take(3));
			Assert.Equal(120, copy.Grid.DisplayLayout.Bands[0].Columns["Duration"].Width);
			Assert.Equal(50, copy.TimelineSettings.ColumnWidthResolved);
			// The red header back colour must reach the rendered page image.
			Assert.True(Support.HasPixel((Bitmap)pages[0].Image, c => c.R == 255 && c.G == 0 && c.B == 0));
		}

		[Fact]
		public void PagesSplitRowsAndColumnsWithoutSkippingAny()
		{
			Task root;
			// 60 tasks plus the root "Summary" give the 61 distinct names counted below.
			UltraGanttView bigView = Support.CreateView(60, out root);
			foreach (TaskField field in Enum.GetValues(typeof(TaskField)))
				bigView.GridSettings.ColumnSettings[field].Visible = DefaultableBoolean.True;
			UltraGanttViewPrintDocument printDocument = Support.CreateDocument(bigView);
			PageRecorder pages = new PageRecorder(printDocument);
			printDocument.DrawFilter = pages;
			printDocument.PrintXColumnsOnEveryPage = 2;
			printDocument.AutoSize = AutoSize.None;
			// Every column is visible and Notes is widened, so the grid has to split across
			// several horizontal pages, with two columns repeated on each.
			bigView.GridSettings.ColumnSettings[TaskField.Notes].Width = 400;

			Support.Preview(printDocument);

			List<string> texts = pages.Pages.Select((p, i) => pages.Texts(i)).SelectMany(t => t).ToList();
			// Names are trimmed before matching and the caption "Task Name" is excluded. Distinct
			// is needed because a name can be printed on more than one page.
			Assert.Equal(61, texts.Where(t => (t.Trim().StartsWith("Task ") && t != "Task Name") || t == "Summary").Distinct().Count());
			foreach (string caption in new[] { "Duration", "Start", "Finish", "Notes", "% Complete", "Row", "ID", "Deadline", "Milestone" })
				Assert.Contains(caption, texts);
		}

		[Fact]
		public void TimelinePagesFollowEachOtherWithoutAGap()
		{
			PageSettings settings = this.document.DefaultPageSettings;
			// The paper's height is taken as the printed width, which holds for a page turned to
			// landscape.
			int width = settings.PaperSize.Height - settings.Margins.Left - settings.Margins.Right;
			// The first width from 30 to 69 that divides the page width exactly makes each page
			// hold whole columns; for a width of 1000 that is 40. If none divides it, First
			// throws.
			this.view.TimelineSettings.ColumnWidth = Enumerable.Range(30, 40).First(w => width % w == 0);
			this.view.DisplayAreas = DisplayAreas.TimelineOnly;
			this.document.EndDateTime = Start.AddDays(100);

			List<DateTimeRange> ranges = this.PrintTimelineRanges();

			// 100 days on the timeline alone need more than two pages, and each page must start
			// where the previous one ended.
			Assert.True(ranges.Count > 2);
			for (int i = 1; i < ranges.Count; i++)
				Assert.Equal(ranges[i - 1].EndDateTime, ranges[i].StartDateTime);
		}
	}
}
