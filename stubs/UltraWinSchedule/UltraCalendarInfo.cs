// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	public enum DayOfWeek { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

	/// <summary>Holds the owners, projects and tasks shown by the schedule controls.</summary>
	public class UltraCalendarInfo : Component
	{
		internal int LastTaskId;

		public UltraCalendarInfo()
		{
			this.Projects = new ProjectsCollection(this);
			this.Tasks = new TasksCollection(this, null, null);
		}

		public UltraCalendarInfo(IContainer container) : this()
		{
			container?.Add(this);
		}

		public OwnersCollection Owners { get; } = new OwnersCollection();

		public ProjectsCollection Projects { get; }

		public TasksCollection Tasks { get; }

		public CalendarDataBindings DataBindingsForAppointments { get; } = new CalendarDataBindings();

		public CalendarDataBindings DataBindingsForOwners { get; } = new CalendarDataBindings();
	}

	public class CalendarDataBindings
	{
		public Control BindingContextControl { get; set; }
	}

	public class UltraCalendarLook : Component
	{
		public UltraCalendarLook()
		{
		}

		public UltraCalendarLook(IContainer container)
		{
			container?.Add(this);
		}
	}

	public class Owner
	{
		internal Owner(string key)
		{
			this.Key = key;
		}

		public string Key { get; }
	}

	public class OwnersCollection
	{
		private readonly List<Owner> list = new List<Owner>();

		public Owner this[string key] => this.list.Find(o => o.Key == key);

		public int Count => this.list.Count;

		public Owner Add(string key)
		{
			Owner owner = new Owner(key);
			this.list.Add(owner);
			return owner;
		}
	}

	public class Project
	{
		public Project()
		{
			this.Tasks = new TasksCollection(null, this, null);
		}

		public string Key { get; set; }

		public string Name { get; set; }

		public DateTime StartDate { get; set; }

		public TasksCollection Tasks { get; }

		internal UltraCalendarInfo CalendarInfo { get; set; }
	}

	public class ProjectsCollection
	{
		private readonly UltraCalendarInfo calendarInfo;
		private readonly List<Project> list = new List<Project>();

		internal ProjectsCollection(UltraCalendarInfo calendarInfo)
		{
			this.calendarInfo = calendarInfo;
		}

		public Project this[int index] => this.list[index];

		public Project this[string key] => this.list.Find(p => p.Key == key);

		public int Count => this.list.Count;

		public Project Add(Project project)
		{
			project.CalendarInfo = this.calendarInfo;
			this.list.Add(project);
			return project;
		}
	}

	public class DateTimeRange
	{
		public DateTimeRange(DateTime start, DateTime end)
		{
			this.StartDateTime = start;
			this.EndDateTime = end;
		}

		public DateTime StartDateTime { get; }

		public DateTime EndDateTime { get; }

		public bool Contains(DateTime d)
		{
			return d >= this.StartDateTime && d <= this.EndDateTime;
		}
	}

	public abstract class UltraScheduleControlBase : UltraControlBase, ISupportInitialize
	{
		/// <summary>
		/// BeginInit and EndInit are empty in this stub, so no work is held back between them,
		/// whereas the Infragistics controls use this ISupportInitialize pair to defer setup while
		/// the designer sets properties.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public interface IUltraSchedulePrintDocument
	{
		ColorRenderMode PrintColorStyle { get; set; }

		Graphics GetMeasurementGraphics();

		bool IsDayOfWeekVisible(DayOfWeek dayOfWeek, UltraScheduleControlBase control);
	}
}
