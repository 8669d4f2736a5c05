using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.UltraWinGanttView.Printing;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GanttViewPrint.Tests
{
	/// <summary>Records, page by page, the elements that a print draws.</summary>
	internal class PageRecorder : IUIElementDrawFilter
	{
		internal readonly List<List<UIElement>> Pages = new List<List<UIElement>>();

		/// <summary>The left, center and right texts of each details area printed, as formatted for its page.</summary>
		internal readonly List<string[]> Details = new List<string[]>();

		internal PageRecorder(PrintDocument document)
		{
			document.BeginPrint += (s, e) => { this.Pages.Clear(); this.Details.Clear(); };
			document.PrintPage += (s, e) => this.Pages.Add(new List<UIElement>());
		}

		public bool DrawElement(UIElement element, Graphics graphics)
		{
			if (this.Pages.Count > 0)
				this.Pages[this.Pages.Count - 1].Add(element);

			if (element is LegendDetailsAreaUIElement)
			{
				UltraGanttViewPrintDocument document = ((UltraGanttViewPrintControl)element.Control).PrintDocument;
				DetailsAreaSettings settings = document.LegendSettings.DetailsAreaSettings;
				this.Details.Add(new[] { settings.TextLeft, settings.TextCenter, settings.TextRight }.Select(t => document.GetFormattedDetailsString(null, t)).ToArray());
			}

			return false;
		}

		internal IEnumerable<T> On<T>(int page) where T : UIElement
		{
			return this.Pages[page].OfType<T>();
		}

		/// <summary>The texts of the cells (headers included) printed on the page, top to bottom, left to right.</summary>
		internal List<string> Texts(int page)
		{
			return this.On<GanttViewTextUIElement>(page).Select(e => Support.Field<string>(e, "text") ?? string.Empty).ToList();
		}
	}

	internal static class Support
	{
		/// <summary>Prints the document with a preview controller and returns the page images.</summary>
		internal static PreviewPageInfo[] Preview(PrintDocument document)
		{
			PreviewPrintController controller = new PreviewPrintController();
			document.PrintController = controller;
			document.Print();
			return controller.GetPreviewPageInfo();
		}

		/// <summary>A Gantt view bound to a project with a summary task over the given number of tasks, one day each, one after the other.</summary>
		internal static UltraGanttView CreateView(int taskCount, out Task summary)
		{
			UltraCalendarInfo calendarInfo = new UltraCalendarInfo();
			calendarInfo.Owners.Add("Ann");
			Project project = new Project();
			project.Key = "P";
			calendarInfo.Projects.Add(project);

			summary = calendarInfo.Tasks.Add(new DateTime(2026, 1, 5), TimeSpan.FromDays(1), "Summary", "P");
			for (int i = 0; i < taskCount; i++)
				summary.Tasks.Add(new DateTime(2026, 1, 5).AddDays(i), TimeSpan.FromDays(1), "Task " + (i + 1)).Resources.Add("Ann");

			UltraGanttView view = new UltraGanttView();
			view.CalendarInfo = calendarInfo;
			view.Project = project;
			return view;
		}

		internal static UltraGanttViewPrintDocument CreateDocument(UltraGanttView view)
		{
			UltraGanttViewPrintDocument document = new UltraGanttViewPrintDocument();
			document.GanttView = view;
			document.Error += (s, e) => { throw new InvalidOperationException(e.ErrorDescription); };
			return document;
		}

		internal static bool HasPixel(Bitmap image, Func<Color, bool> predicate)
		{
			for (int y = 0; y < image.Height; y += 2)
			{
				for (int x = 0; x < image.Width; x += 2)
				{
					if (predicate(image.GetPixel(x, y)))
						return true;
				}
			}

			return false;
		}

		internal static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}
	}
}
