/*
 * Builds a sample project of 56 tasks in an UltraCalendarInfo, shows it in the on-screen Gantt
 * view, and lets the user set how UltraGanttViewPrintDocument prints it before opening a print
 * preview. The Load handler runs first: it creates the owners, then the project and tasks, links
 * the print document to the chart and the preview dialog to the document, and fills the option
 * editors. Each editor's ValueChanged handler, wired in InitializeComponent, writes its value
 * straight into the print document. The three legend texts are copied only when the preview button
 * is clicked. The InitializeGanttView handler changes the grid columns of the control that is
 * handed in for printing.
 */
#region Using directives

using System;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.UltraWinGanttView.Printing;
using UltraGanttViewPrintDemo_CS.Properties;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;

#endregion // Using directives

namespace UltraGanttViewPrintDemo_CS
{
    public partial class frmGanttViewPrintDemo : System.Windows.Forms.Form
    {
        // The following members represents objects that are, for demonstrative purposes,
        // bound to the UltraGanttView at runtime
        private Infragistics.Win.UltraWinSchedule.Project sampleProject = null;

        // Resource file
        System.Resources.ResourceManager rm = UltraGanttViewPrintDemo_CS.Properties.Resources.ResourceManager;

        #region frmGanttViewPrintDemo Constructor

        /// <summary>
        /// Only builds the controls; no data exists until the Load handler runs CreateOwners and
        /// CreateData.
        /// </summary>
        public frmGanttViewPrintDemo()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

        }

        #endregion // frmGanttViewPrintDemo Constructor

        #region CreateData

        /// <summary>
        /// CreateOwners
        /// </summary>
        private void CreateOwners()
        {
            // Create the owners collection
            ultraCalendarInfo1.Owners.Add("Jon");
            // CreateData assigns these same names as task resources, so this method must run
            // before it, as the Load handler does.
            ultraCalendarInfo1.Owners.Add("Jim");
            ultraCalendarInfo1.Owners.Add("Tom");
            ultraCalendarInfo1.Owners.Add("Kim");
            ultraCalendarInfo1.Owners.Add("Ted");
            ultraCalendarInfo1.Owners.Add("Jun");
            ultraCalendarInfo1.Owners.Add("Daniel");
            ultraCalendarInfo1.Owners.Add("Kathy");
            ultraCalendarInfo1.Owners.Add("Jane");

        }

        /// <summary>
        /// CreateData
        /// </summary>
        public void CreateData()
        {
            #region Create the projects collection

            this.sampleProject = new Project();
            this.sampleProject.Key = "Project1";
            this.sampleProject.Name = rm.GetString("SampleProject");
            this.sampleProject.StartDate = DateTime.Today;

            // Add the Project instance to the projects collection of the CalendarInfo
            this.ultraCalendarInfo1.Projects.Add(this.sampleProject);

            #endregion // Create the projects collection

            #region Set the UltraGanttView settings

            // Set the calendarinfo and the data source of the UltraGanttView
            this.ultraGanttView1.CalendarInfo = this.ultraCalendarInfo1;
            // The tasks are added after this assignment, under the project's key, so they fall
            // within the project the chart displays.
            this.ultraGanttView1.Project = this.ultraCalendarInfo1.Projects["Project1"];

            #endregion // Set the UltraGanttView settings

            #region Create the tasks collection

            // Create the tasks
            // Create a root task
            Task rootTask = this.ultraCalendarInfo1.Tasks.Add(DateTime.Today,
                new TimeSpan(20, 0, 0, 0), rm.GetString("RootTask"), this.ultraCalendarInfo1.Projects[0].Key);

            // Create 5 parent tasks with rootTask as parent
            for (int i = 1; i <= 5; i++)
            {
                // Each of the five loop passes adds one parent with three children, and those
                // children have two, three and two sub-tasks. That is 11 tasks per pass, so 5 × 11
                // plus the root gives 56 tasks. Parents get only a duration here, without a start
                // date.
                Task parentTask = rootTask.Tasks.Add(new TimeSpan(4, 0, 0, 0), String.Format(rm.GetString("ParentTask"), i));

                // Create 3 children for each parent numbered 1-3. Create 3 sub children for the second task
                Task childTask11 = parentTask.Tasks.Add(DateTime.Today.AddDays(3), new TimeSpan(5, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.1", i));
                // Child names add a numeric suffix to the resource text, then fill {0} with the
                // loop counter. For example, with i = 2 this task ends in " 2.1.1".
                Task childTask111 = childTask11.Tasks.Add(DateTime.Today.AddDays(2), new TimeSpan(1, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.1.1", i));
                Task childTask112 = childTask11.Tasks.Add(DateTime.Today.AddDays(5), new TimeSpan(3, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.1.2", i));

                Task childTask12 = parentTask.Tasks.Add(DateTime.Today.AddDays(2), new TimeSpan(5, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.2", i));
                Task childTask121 = childTask12.Tasks.Add(DateTime.Today.AddDays(4), new TimeSpan(1, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.2.1", i));
                Task childTask122 = childTask12.Tasks.Add(DateTime.Today.AddDays(1), new TimeSpan(6, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.2.2", i));
                Task childTask123 = childTask12.Tasks.Add(DateTime.Today.AddDays(5), new TimeSpan(4, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.2.3", i));

                Task childTask13 = parentTask.Tasks.Add(DateTime.Today.AddDays(3), new TimeSpan(3, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.3", i));
                Task childTask131 = childTask13.Tasks.Add(DateTime.Today.AddDays(2), new TimeSpan(2, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.3.1", i));
                Task childTask132 = childTask13.Tasks.Add(DateTime.Today.AddDays(4), new TimeSpan(5, 0, 0, 0), String.Format(rm.GetString("ChildTask") + " {0}.3.2", i));


                // Set the dependencies 
                childTask112.Dependencies.Add(childTask111, TaskDependencyType.FinishToFinish);
                // Dependencies stay inside one parent's group. Each call makes the task it is
                // called on depend on the argument task, forming the chain 1.1.1 → 1.1.2 → 1.2.1 →
                // 1.3.1 → 1.3.2, plus 1.1.1 → 1.2.3 → 1.2.2.
                childTask121.Dependencies.Add(childTask112, TaskDependencyType.FinishToStart);
                childTask122.Dependencies.Add(childTask123, TaskDependencyType.StartToFinish);
                childTask131.Dependencies.Add(childTask121, TaskDependencyType.StartToStart);
                childTask132.Dependencies.Add(childTask131, TaskDependencyType.StartToStart);
                childTask123.Dependencies.Add(childTask111, TaskDependencyType.FinishToStart);

                // Set the Resources/Owners
                childTask11.Resources.Add("Jon");
                // The owner "Jon" is assigned twice in each group, to tasks x.1 and x.3.1.
                childTask111.Resources.Add("Jim");
                childTask112.Resources.Add("Tom");
                childTask12.Resources.Add("Ted");
                childTask121.Resources.Add("Kim");
                childTask122.Resources.Add("Jun");
                childTask123.Resources.Add("Daniel");
                childTask13.Resources.Add("Kathy");
                childTask131.Resources.Add("Jon");
                childTask132.Resources.Add("Jane");

                // Set some milestones
                childTask11.Milestone = true;
                childTask112.Milestone = true;
                childTask132.Milestone = true;

                // Set some percent complete
                childTask112.PercentComplete = 80;
                // PercentComplete values are whole percentages, so 80 shows the task as
                // four-fifths done.
                childTask121.PercentComplete = 20;
                childTask131.PercentComplete = 90;
                childTask132.PercentComplete = 20;

                // Set some deadlines
                childTask122.Deadline = DateTime.Today.AddDays(10);
                // Deadlines are counted from today, 5, 10 and 15 days out, so they move with the
                // day the form is opened.
                childTask111.Deadline = DateTime.Today.AddDays(5);
                childTask121.Deadline = DateTime.Today.AddDays(10);
                childTask132.Deadline = DateTime.Today.AddDays(15);

            }

            #endregion // Create the tasks collection

        }


        #endregion // CreateData

        #region RetrieveAppearanceBasedOnIndex



        /// <summary>
        /// Maps the appearance combo's index to the matching appearance object of the print
        /// document's legend. Index 0 is the whole legend, 1 the details area and 2 the key area,
        /// in the order of the three combo items. The method also returns a resource description
        /// through the out parameter.
        /// </summary>
        private AppearanceBase RetrieveAppearanceBasedOnIndex(int index, out string description)
        {
            switch (index)
            {
                case 0:
                    description = rm.GetString("DescriptionLegendAppearance");
                    return this.ultraGanttViewPrintDocument1.LegendSettings.Appearance;
                case 1:
                    description = rm.GetString("DescriptionDetailsAreaAppearance");
                    return this.ultraGanttViewPrintDocument1.LegendSettings.DetailsAreaSettings.Appearance;
                case 2:
                    description = rm.GetString("DescriptionKeyAreaAppearance");
                    return this.ultraGanttViewPrintDocument1.LegendSettings.KeyAreaSettings.Appearance;

            }

            // Any other index, such as -1 when nothing is selected, gives the default description
            // and a null appearance, which leaves the property grid empty.
            description = rm.GetString("DescriptionDefault");

            return null;
        }

        #endregion // RetrieveAppearanceBasedOnIndex

        #region frmGanttViewPrintDemo_Load

        private void frmGanttViewPrintDemo_Load(object sender, EventArgs e)
        {
            // Create the owners collection
            this.CreateOwners();

            // Add the project, tasks and dependencies at runtime
            this.CreateData();


            this.ultraGanttViewPrintDocument1.GanttView = this.ultraGanttView1;
            this.ultraPrintPreviewDialog1.Document = ultraGanttViewPrintDocument1;

            // The list holds the enum's values in numeric order, so index 1 selects the second
            // ShowLegend value. The selection raises ValueChanged, which copies that value into
            // the print document.
            this.cmbShowLegend.DataSource = Enum.GetValues(typeof(ShowLegend));
            this.cmbShowLegend.SelectedIndex = 1;

            // The width editor is limited to 0 through 5 before its value reaches the legend's
            // DetailsAreaWidth.
            this.editDetailsAreaWidth.MinValue = 0;
            this.editDetailsAreaWidth.MaxValue = 5;

            // Selecting the first item fills the property grid with the legend appearance and sets
            // its description label.
            this.cmbLegendAppearances.SelectedIndex = 0;

            // These resource strings are only defaults; the text boxes are read again each time
            // the preview button is clicked.
            this.txtCenter.Text = rm.GetString("DatePrinted");
            this.txtLeft.Text = rm.GetString("TotalPages");
            this.txtRight.Text = rm.GetString("Page");

            this.cmbAutoSize.DataSource = Enum.GetValues(typeof(AutoSize));
            // Index 3 selects the fourth AutoSize value in the enum's numeric order.
            this.cmbAutoSize.SelectedIndex = 3;

            this.cmbPrintColorStyle.DataSource = Enum.GetValues(typeof(Infragistics.Win.ColorRenderMode));
            // Uses Standard's numeric value as the list index.
            this.cmbPrintColorStyle.SelectedIndex = (int)Infragistics.Win.ColorRenderMode.Standard;

            // The range is set before the value, so 7 lies within 1 through 7 when it is assigned.
            this.edPrintNoOfColumns.MinValue = 1;
            this.edPrintNoOfColumns.MaxValue = 7;
            this.edPrintNoOfColumns.Value = 7;


        }

        #endregion // frmGanttViewPrintDemo_Load

        #region btnPrintPreview_Click

        /// <summary>
        /// The text boxes have no change handlers, so their contents reach the legend's details
        /// area only here. Edits take effect at the next preview.
        /// </summary>
        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            this.ultraGanttViewPrintDocument1.LegendSettings.DetailsAreaSettings.TextCenter = txtCenter.Text;
            this.ultraGanttViewPrintDocument1.LegendSettings.DetailsAreaSettings.TextLeft = txtLeft.Text;
            this.ultraGanttViewPrintDocument1.LegendSettings.DetailsAreaSettings.TextRight = txtRight.Text;

            // Opens modally with this form as owner; the dialog renders from the print document
            // linked in Load.
            this.ultraPrintPreviewDialog1.ShowDialog(this);
        }

        #endregion // btnPrintPreview_Click

        #region cmbShowLegend_ValueChanged

        private void cmbShowLegend_ValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraComboEditor cmb =
                (Infragistics.Win.UltraWinEditors.UltraComboEditor)sender;

            // The combo's data source is an array of ShowLegend values, so Value unboxes straight
            // to that enum.
            this.ultraGanttViewPrintDocument1.LegendSettings.ShowLegend = (ShowLegend)cmb.Value;
        }

        #endregion // cmbShowLegend_ValueChanged

        #region editDetailsAreaWidth_ValueChanged

        private void editDetailsAreaWidth_ValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraNumericEditor num =
                (Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender;

            // Value holds a boxed int, so it is unboxed to int, which widens to float. A direct
            // (float) cast from object would throw InvalidCastException. For example, 3 becomes 3.0f.
            this.ultraGanttViewPrintDocument1.LegendSettings.DetailsAreaWidth = (int)num.Value;
        }

        #endregion // editDetailsAreaWidth_ValueChanged

        #region cmbLegendAppearances_ValueChanged

        private void cmbLegendAppearances_ValueChanged(object sender, EventArgs e)
        {
            string description;

            Infragistics.Win.UltraWinEditors.UltraComboEditor cmb =
                (Infragistics.Win.UltraWinEditors.UltraComboEditor)sender;

            // The grid edits the returned appearance object itself, so changes made in it reach
            // the print document without further code.
            this.pgLegendAppearances.SelectedObject = this.RetrieveAppearanceBasedOnIndex(cmb.SelectedIndex, out description);
            this.lblAppearance.Text = description;

        }

        #endregion // cmbLegendAppearances_ValueChanged

        #region ultraGanttViewPrintDocument1_InitializeGanttView

        /// <summary>
        /// Runs for the Gantt view control used in printing; the column changes are made on
        /// e.Control.
        /// </summary>
        private void ultraGanttViewPrintDocument1_InitializeGanttView(object sender, InitializeGanttViewEventArgs e)
        {


            // Hides the end-date column in the printed grid.
            e.Control.GridSettings.ColumnSettings[TaskField.EndDateTime].Visible = DefaultableBoolean.False;


            // Change positions
            e.Control.GridSettings.ColumnSettings[TaskField.ID].VisiblePosition = 1;

        }

        #endregion // ultraGanttViewPrintDocument1_InitializeGanttView

        #region cmbAutoSize_ValueChanged

        private void cmbAutoSize_ValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraComboEditor cmb =
                (Infragistics.Win.UltraWinEditors.UltraComboEditor)sender;

            // The data source holds AutoSize values, so the boxed Value casts directly to the
            // enum.
            this.ultraGanttViewPrintDocument1.AutoSize = (AutoSize)cmb.Value;
        }

        #endregion // cmbAutoSize_ValueChanged

        #region cmbPrintColorStyle_ValueChanged

        private void cmbPrintColorStyle_ValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraComboEditor cmb =
                (Infragistics.Win.UltraWinEditors.UltraComboEditor)sender;

            // The data source holds ColorRenderMode values, so the boxed Value casts directly to
            // the enum.
            this.ultraGanttViewPrintDocument1.PrintColorStyle = (Infragistics.Win.ColorRenderMode)cmb.Value;
        }

        #endregion // cmbPrintColorStyle_ValueChanged

        #region edPrintNoOfColumns_ValueChanged

        private void edPrintNoOfColumns_ValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraNumericEditor num =
                (Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender;

            // Sets PrintXColumnsOnEveryPage to the editor's value, which the 1 to 7 range set in
            // Load keeps in bounds.
            this.ultraGanttViewPrintDocument1.PrintXColumnsOnEveryPage = (int)num.Value;

        }

        #endregion // edPrintNoOfColumns_ValueChanged
    }
}
