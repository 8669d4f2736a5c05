namespace UltraGanttViewPrintDemo_CS
{
    partial class frmGanttViewPrintDemo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGanttViewPrintDemo));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraGanttView1 = new Infragistics.Win.UltraWinGanttView.UltraGanttView();
            this.btnPrintPreview = new Infragistics.Win.Misc.UltraButton();
            this.ultraCalendarInfo1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.ultraGanttViewPrintDocument1 = new Infragistics.Win.UltraWinGanttView.UltraGanttViewPrintDocument(this.components);
            this.ultraPrintPreviewDialog1 = new Infragistics.Win.Printing.UltraPrintPreviewDialog(this.components);
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblAppearance = new Infragistics.Win.Misc.UltraLabel();
            this.pgLegendAppearances = new System.Windows.Forms.PropertyGrid();
            this.txtRight = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtLeft = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCenter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbLegendAppearances = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.editDetailsAreaWidth = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbShowLegend = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbAutoSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbPrintColorStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.edPrintNoOfColumns = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGanttView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLegendAppearances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDetailsAreaWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShowLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAutoSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPrintColorStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintNoOfColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGanttView1
            // 
            this.ultraGanttView1.GridAreaWidth = 450;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Constraint").VisiblePosition = 6;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("ConstraintDateTime").VisiblePosition = 7;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Dependencies").VisiblePosition = 4;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Deadline").VisiblePosition = 8;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Duration").VisiblePosition = 1;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("EndDateTime").VisiblePosition = 3;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Milestone").VisiblePosition = 9;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Name").VisiblePosition = 0;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Notes").VisiblePosition = 10;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("PercentComplete").VisiblePosition = 11;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("Resources").VisiblePosition = 5;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("StartDateTime").VisiblePosition = 2;
            this.ultraGanttView1.GridSettings.ColumnSettings.GetValue("RowNumber").VisiblePosition = 12;
            resources.ApplyResources(this.ultraGanttView1, "ultraGanttView1");
            this.ultraGanttView1.Name = "ultraGanttView1";
            this.ultraGanttView1.VerticalSplitterMinimumResizeWidth = 10;
            // 
            // btnPrintPreview
            // 
            resources.ApplyResources(this.btnPrintPreview, "btnPrintPreview");
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // ultraCalendarInfo1
            // 
            this.ultraCalendarInfo1.DataBindingsForAppointments.BindingContextControl = this;
            this.ultraCalendarInfo1.DataBindingsForOwners.BindingContextControl = this;
            // 
            // ultraGanttViewPrintDocument1
            // 
            this.ultraGanttViewPrintDocument1.GanttView = this.ultraGanttView1;
            this.ultraGanttViewPrintDocument1.InitializeGanttView += new Infragistics.Win.UltraWinGanttView.Printing.InitializeGanttViewEventHandler(this.ultraGanttViewPrintDocument1_InitializeGanttView);
            // 
            // ultraPrintPreviewDialog1
            // 
            this.ultraPrintPreviewDialog1.Name = "ultraPrintPreviewDialog1";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.lblAppearance);
            this.ultraGroupBox1.Controls.Add(this.pgLegendAppearances);
            this.ultraGroupBox1.Controls.Add(this.txtRight);
            this.ultraGroupBox1.Controls.Add(this.txtLeft);
            this.ultraGroupBox1.Controls.Add(this.txtCenter);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.cmbLegendAppearances);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.editDetailsAreaWidth);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.cmbShowLegend);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // lblAppearance
            // 
            resources.ApplyResources(this.lblAppearance, "lblAppearance");
            this.lblAppearance.Name = "lblAppearance";
            // 
            // pgLegendAppearances
            // 
            resources.ApplyResources(this.pgLegendAppearances, "pgLegendAppearances");
            this.pgLegendAppearances.Name = "pgLegendAppearances";
            this.pgLegendAppearances.ToolbarVisible = false;
            // 
            // txtRight
            // 
            resources.ApplyResources(this.txtRight, "txtRight");
            this.txtRight.Name = "txtRight";
            // 
            // txtLeft
            // 
            resources.ApplyResources(this.txtLeft, "txtLeft");
            this.txtLeft.Name = "txtLeft";
            // 
            // txtCenter
            // 
            resources.ApplyResources(this.txtCenter, "txtCenter");
            this.txtCenter.Name = "txtCenter";
            // 
            // ultraLabel6
            // 
            resources.ApplyResources(appearance5, "appearance5");
            this.ultraLabel6.Appearance = appearance5;
            resources.ApplyResources(this.ultraLabel6, "ultraLabel6");
            this.ultraLabel6.Name = "ultraLabel6";
            // 
            // ultraLabel5
            // 
            resources.ApplyResources(appearance6, "appearance6");
            this.ultraLabel5.Appearance = appearance6;
            resources.ApplyResources(this.ultraLabel5, "ultraLabel5");
            this.ultraLabel5.Name = "ultraLabel5";
            // 
            // cmbLegendAppearances
            // 
            resources.ApplyResources(appearance7, "appearance7");
            this.cmbLegendAppearances.Appearance = appearance7;
            valueListItem4.DataValue = "Legend Appearance";
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem4.ForceApplyResources = "";
            valueListItem5.DataValue = "Details Area Appearance";
            resources.ApplyResources(valueListItem5, "valueListItem5");
            valueListItem5.ForceApplyResources = "";
            valueListItem6.DataValue = "Key Area Appearance";
            resources.ApplyResources(valueListItem6, "valueListItem6");
            valueListItem6.ForceApplyResources = "";
            this.cmbLegendAppearances.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5,
            valueListItem6});
            resources.ApplyResources(this.cmbLegendAppearances, "cmbLegendAppearances");
            this.cmbLegendAppearances.Name = "cmbLegendAppearances";
            this.cmbLegendAppearances.ValueChanged += new System.EventHandler(this.cmbLegendAppearances_ValueChanged);
            // 
            // ultraLabel4
            // 
            resources.ApplyResources(appearance8, "appearance8");
            this.ultraLabel4.Appearance = appearance8;
            resources.ApplyResources(this.ultraLabel4, "ultraLabel4");
            this.ultraLabel4.Name = "ultraLabel4";
            // 
            // editDetailsAreaWidth
            // 
            resources.ApplyResources(this.editDetailsAreaWidth, "editDetailsAreaWidth");
            this.editDetailsAreaWidth.Name = "editDetailsAreaWidth";
            this.editDetailsAreaWidth.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.editDetailsAreaWidth.ValueChanged += new System.EventHandler(this.editDetailsAreaWidth_ValueChanged);
            // 
            // ultraLabel3
            // 
            resources.ApplyResources(appearance9, "appearance9");
            this.ultraLabel3.Appearance = appearance9;
            resources.ApplyResources(this.ultraLabel3, "ultraLabel3");
            this.ultraLabel3.Name = "ultraLabel3";
            // 
            // cmbShowLegend
            // 
            resources.ApplyResources(this.cmbShowLegend, "cmbShowLegend");
            this.cmbShowLegend.Name = "cmbShowLegend";
            this.cmbShowLegend.ValueChanged += new System.EventHandler(this.cmbShowLegend_ValueChanged);
            // 
            // ultraLabel2
            // 
            resources.ApplyResources(appearance10, "appearance10");
            this.ultraLabel2.Appearance = appearance10;
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(appearance4, "appearance4");
            this.ultraLabel1.Appearance = appearance4;
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // ultraLabel7
            // 
            resources.ApplyResources(appearance3, "appearance3");
            this.ultraLabel7.Appearance = appearance3;
            resources.ApplyResources(this.ultraLabel7, "ultraLabel7");
            this.ultraLabel7.Name = "ultraLabel7";
            // 
            // cmbAutoSize
            // 
            resources.ApplyResources(this.cmbAutoSize, "cmbAutoSize");
            this.cmbAutoSize.Name = "cmbAutoSize";
            this.cmbAutoSize.ValueChanged += new System.EventHandler(this.cmbAutoSize_ValueChanged);
            // 
            // ultraLabel8
            // 
            resources.ApplyResources(appearance2, "appearance2");
            this.ultraLabel8.Appearance = appearance2;
            resources.ApplyResources(this.ultraLabel8, "ultraLabel8");
            this.ultraLabel8.Name = "ultraLabel8";
            // 
            // ultraLabel9
            // 
            resources.ApplyResources(appearance1, "appearance1");
            this.ultraLabel9.Appearance = appearance1;
            resources.ApplyResources(this.ultraLabel9, "ultraLabel9");
            this.ultraLabel9.Name = "ultraLabel9";
            // 
            // cmbPrintColorStyle
            // 
            resources.ApplyResources(this.cmbPrintColorStyle, "cmbPrintColorStyle");
            this.cmbPrintColorStyle.Name = "cmbPrintColorStyle";
            this.cmbPrintColorStyle.ValueChanged += new System.EventHandler(this.cmbPrintColorStyle_ValueChanged);
            // 
            // edPrintNoOfColumns
            // 
            resources.ApplyResources(this.edPrintNoOfColumns, "edPrintNoOfColumns");
            this.edPrintNoOfColumns.Name = "edPrintNoOfColumns";
            this.edPrintNoOfColumns.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.edPrintNoOfColumns.Value = 7;
            this.edPrintNoOfColumns.ValueChanged += new System.EventHandler(this.edPrintNoOfColumns_ValueChanged);
            // 
            // ultraLabel10
            // 
            resources.ApplyResources(this.ultraLabel10, "ultraLabel10");
            this.ultraLabel10.Name = "ultraLabel10";
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // frmGanttViewPrintDemo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.ultraLabel10);
            this.Controls.Add(this.edPrintNoOfColumns);
            this.Controls.Add(this.cmbPrintColorStyle);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.cmbAutoSize);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.ultraGanttView1);
            this.Controls.Add(this.btnPrintPreview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmGanttViewPrintDemo";
            this.Load += new System.EventHandler(this.frmGanttViewPrintDemo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGanttView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLegendAppearances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDetailsAreaWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShowLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAutoSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPrintColorStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintNoOfColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinGanttView.UltraGanttView ultraGanttView1;
        private Infragistics.Win.Misc.UltraButton btnPrintPreview;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarInfo ultraCalendarInfo1;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
        private Infragistics.Win.UltraWinGanttView.UltraGanttViewPrintDocument ultraGanttViewPrintDocument1;
        private Infragistics.Win.Printing.UltraPrintPreviewDialog ultraPrintPreviewDialog1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbShowLegend;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor editDetailsAreaWidth;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLegendAppearances;
        private System.Windows.Forms.PropertyGrid pgLegendAppearances;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRight;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLeft;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCenter;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel lblAppearance;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAutoSize;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPrintColorStyle;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor edPrintNoOfColumns;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private System.Windows.Forms.RichTextBox richTextBox1;
    }
}
