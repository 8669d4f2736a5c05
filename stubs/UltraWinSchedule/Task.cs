// Stand-in for the vendor library that the code imports: a small working replacement, not the original.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Win.UltraWinSchedule
{
	public enum TaskDependencyType { FinishToStart, StartToStart, FinishToFinish, StartToFinish }

	public enum TaskField { Name, Duration, StartDateTime, EndDateTime, Dependencies, Resources, Constraint, ConstraintDateTime, Deadline, Milestone, Notes, PercentComplete, RowNumber, ID }

	/// <summary>A project task; a task with subtasks is a summary that spans them.</summary>
	public class Task
	{
		private readonly DateTime start;
		private readonly TimeSpan duration;

		internal Task(UltraCalendarInfo calendarInfo, Project project, Task parent, DateTime start, TimeSpan duration, string name)
		{
			this.CalendarInfo = calendarInfo;
			this.Parent = parent;
			this.ID = ++calendarInfo.LastTaskId;
			this.start = start;
			this.duration = duration;
			this.Name = name;
			this.Tasks = new TasksCollection(null, project, this);
			this.Dependencies = new TaskDependenciesCollection();
			this.Resources = new TaskResourcesCollection(this);
		}

		public int ID { get; }

		public string Name { get; set; }

		public Task Parent { get; }

		public UltraCalendarInfo CalendarInfo { get; }

		public TasksCollection Tasks { get; }

		public bool IsSummary => this.Tasks.Count > 0;

		public DateTime StartDateTime => this.IsSummary ? this.Tasks.Min(t => t.StartDateTime) : this.start;

		public DateTime EndDateTime => this.IsSummary ? this.Tasks.Max(t => t.EndDateTime) : this.start + this.duration;

		public TimeSpan Duration => this.IsSummary ? this.EndDateTime - this.StartDateTime : this.duration;

		public TaskDependenciesCollection Dependencies { get; }

		public TaskResourcesCollection Resources { get; }

		public bool Milestone { get; set; }

		/// <summary>How much of the task is done, from 0 to 100.</summary>
		public float PercentComplete { get; set; }

		public DateTime Deadline { get; set; } = DateTime.MinValue;

		public bool Expanded { get; set; } = true;

		public string Notes { get; set; }
	}

	/// <summary>The root tasks of a calendar info or of a project, or the subtasks of a task.</summary>
	public class TasksCollection : ReadOnlyCollection<Task>
	{
		private readonly UltraCalendarInfo calendarInfo;
		private readonly Project project;
		private readonly Task parent;

		internal TasksCollection(UltraCalendarInfo calendarInfo, Project project, Task parent) : base(new List<Task>())
		{
			this.calendarInfo = calendarInfo;
			this.project = project;
			this.parent = parent;
		}

		/// <summary>Adds a task that starts at the parent's start (for a root task, the project's start date).</summary>
		public Task Add(TimeSpan duration, string name)
		{
			return this.Add(this.parent != null ? this.parent.StartDateTime : this.project?.StartDate ?? DateTime.Today, duration, name);
		}

		public Task Add(DateTime start, TimeSpan duration, string name)
		{
			UltraCalendarInfo info = this.parent != null ? this.parent.CalendarInfo : this.project.CalendarInfo;
			Task task = new Task(info, this.project, this.parent, start, duration, name);
			this.Items.Add(task);
			if (this.parent == null)
			{
				info.Tasks.Items.Add(task);
			}
			return task;
		}

		/// <summary>Adds a root task to the project with the given key.</summary>
		public Task Add(DateTime start, TimeSpan duration, string name, string projectKey)
		{
			UltraCalendarInfo info = this.calendarInfo ?? this.project.CalendarInfo;
			Project target = info?.Projects[projectKey];
			if (target == null)
			{
				throw new ArgumentException("No project has the key '" + projectKey + "'.", "projectKey");
			}
			return target.Tasks.Add(start, duration, name);
		}
	}

	public class TaskDependency
	{
		public Task Predecessor { get; internal set; }

		public TaskDependencyType Type { get; internal set; }
	}

	public class TaskDependenciesCollection : ReadOnlyCollection<TaskDependency>
	{
		internal TaskDependenciesCollection() : base(new List<TaskDependency>())
		{
		}

		/// <summary>Records the dependency; the tasks are not rescheduled.</summary>
		public TaskDependency Add(Task predecessor, TaskDependencyType type)
		{
			TaskDependency dependency = new TaskDependency { Predecessor = predecessor, Type = type };
			this.Items.Add(dependency);
			return dependency;
		}
	}

	public class TaskResourcesCollection : ReadOnlyCollection<Owner>
	{
		private readonly Task task;

		internal TaskResourcesCollection(Task task) : base(new List<Owner>())
		{
			this.task = task;
		}

		/// <summary>Assigns the calendar info's owner with the given key to the task.</summary>
		public Owner Add(string ownerKey)
		{
			Owner owner = this.task.CalendarInfo.Owners[ownerKey];
			if (owner == null)
			{
				throw new ArgumentException("The calendar info has no owner with the key '" + ownerKey + "'.", "ownerKey");
			}
			if (!this.Items.Contains(owner))
			{
				this.Items.Add(owner);
			}
			return owner;
		}
	}
}
