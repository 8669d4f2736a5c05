using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGanttView.Printing
{
	public delegate void InitializeGanttViewEventHandler(object sender, InitializeGanttViewEventArgs e);

	/// <summary>Hands the gantt view made for printing to the InitializeGanttView handlers.</summary>
	public class InitializeGanttViewEventArgs : EventArgs
	{
		public InitializeGanttViewEventArgs(UltraGanttView control)
		{
			this.Control = control;
		}

		/// <summary>The gantt view that prints; changes made to it never reach the source control.</summary>
		public UltraGanttView Control { get; private set; }
	}

	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

	/// <summary>An error that stops a print; set Cancel to show it in your own way instead of the message box.</summary>
	public class ErrorEventArgs : CancelEventArgs
	{
		public ErrorEventArgs(string errorTitle, string errorDescription)
		{
			this.ErrorTitle = errorTitle;
			this.ErrorDescription = errorDescription;
		}

		public string ErrorTitle { get; set; }

		public string ErrorDescription { get; set; }
	}
}
