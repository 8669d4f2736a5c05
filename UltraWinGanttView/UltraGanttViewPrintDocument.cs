using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Infragistics.Win.Printing;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGanttView.Printing;
using Infragistics.Win.UltraWinGanttView.Internal;
using System.Security.Permissions;
using Infragistics.Win.UltraWinGanttView.Grid;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGanttView
{
	/// <summary>
	/// This class is used to contain settings for printing and producing print previews of an <see cref="UltraGanttView"/> control.
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(UltraGanttView), "ToolboxBitmaps.CLR2.UltraGanttViewPrintDocument.bmp"),
	Designer("Infragistics.Win.UltraWinGanttView.UltraGanttViewPrintDocumentDesigner, Pelvalio.Win.v12.1.Design, Version=12.1.20121.74, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"), 
	Infragistics.Shared.UltraLicense("UltraGanttViewPrintDocument"),
	LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider)),
	LocalizedDescription("LD_UltraGanttViewPrintDocument")]
	public class UltraGanttViewPrintDocument : Infragistics.Win.Printing.UltraPrintDocument, IUltraLicensedComponent, IUltraSchedulePrintDocument
	{
		#region Member Variables

		private static readonly object EVENT_INITIALIZEGANTTVIEW = new object();

		private static readonly object EVENT_ERROR = new object();

		private UltraLicense license;

		private IUIElementCreationFilter				creationFilter;
		private IUIElementDrawFilter					drawFilter;
		private UltraGanttView							ganttView;
		private bool									isPrintInProgress;
		private System.ComponentModel.IContainer		componentContainer;

		private Printing.PrintManager printManager;
		private bool										expandAllTasks;
		private LegendSettings								legendSettings;
		private AutoSize									autoSize = AutoSize.SizeColumnsAndRowsToContent;
		private System.DateTime								startDateTime = System.DateTime.MinValue;
		private System.DateTime								endDateTime = System.DateTime.MinValue;
		private int											printXColumnsOnEveryPage;

		#endregion //Member Variables

		#region Tokens

		/// <summary>
		/// Token used in a given header/footer string to represent the location where the vertical page number should be inserted.
		/// </summary>
		public static readonly string VerticalPageNumberToken = "[Vertical Page #]";

		/// <summary>
		/// Token used in a given header/footer string to represent the location where the horizontal page number should be inserted.
		/// </summary>
		public static readonly string HorizontalPageNumberToken = "[Horizontal Page #]";

		#endregion //Tokens

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraGanttViewPrintDocument"/> class.
		/// </summary>
		public UltraGanttViewPrintDocument() : this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraGanttViewPrintDocument"/> class.
		/// </summary>
		/// <param name="container">
		/// The <see cref="System.ComponentModel.IContainer"/> to which to add the component to which to add the component; cannot be null.
		/// </param>
		public UltraGanttViewPrintDocument(System.ComponentModel.IContainer container) : base(container)
		{
			// A missing license file only leaves the license unset; construction still succeeds
			// and the license stays null until disposal.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraGanttViewPrintDocument), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}

			// Set landscape by default
			//
			this.DefaultPageSettings.Landscape = true;
		}
		#endregion //Constructors

		#region Unsupported Methods and Properties, Responsive Methods and Properties

		#region Responsive Properties

		#region GanttViewAutoSize

		/// <summary>
		/// Gets or sets an enumerator indicating how the length and width of the print area should be calculated.
		/// </summary>
		/// <remarks>
		/// <para>By default, the <see cref="AutoSize"/> property is set to SuzeColumnsAndRowsToContent.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_P_AutoSize")]
		[LocalizedCategory("LC_Behaviour")]
		[DefaultValue(Infragistics.Win.UltraWinGanttView.AutoSize.SizeColumnsAndRowsToContent)]
		public AutoSize AutoSize
		{
			get
			{
				return this.autoSize;
			}
			set
			{
				// Setting the current value returns early, so no change notification is raised for
				// a repeat assignment.
				if ( this.autoSize == value )
				{
					return;
				}

				// Validate enum
				GanttViewUtilities.ValidateEnum("AutoSize", typeof(AutoSize), value);

				// Set value
				this.autoSize = value;

				// Notify prop change
				this.NotifyPropChange(GanttViewPropertyIds.AutoSize);
			}
		}

		#endregion	//GanttViewAutoSize

		#region CreationFilter

		/// <summary>
		/// <para>
		/// Provides access to a <see cref="UIElement"/> creation filter object. Any time an <see cref="UIElementsCollection"/> needs to create an <see cref="UIElement"/>, it will call the <see cref="UIElement.CreationFilter"/> if <b>CreationFilter</b> is non null.</para>
		/// <para><b>UIElement Creation Filter</b> can be used to customize which <see cref="UIElement"/> derived classes are used to create the various parts of the<see cref="UltraCalendarInfo"/>.</para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public IUIElementCreationFilter CreationFilter
		{
			get
			{
				return this.creationFilter;
			}
			set
			{
				// Setting the same filter instance again raises no notification.
				if ( value == this.creationFilter )
				{
					return;
				}

				this.creationFilter = value;

				this.NotifyPropChange(GanttViewPropertyIds.CreationFilter);			
			}
		}

		#endregion	//CreationFilter

		#region DrawFilter

		/// <summary>
		/// <para>
		/// Provides access to a Draw filter object. Any time an <see cref="UIElement"/> is about to call its Draw method, it will call the Draw Filter if <b>DrawFilter</b> is non null.</para>
		/// <para><b>Draw Filters</b> can be used to perform custom drawing on any UIElement. You call Draw before or after the UIElement performs its own drawing, or you can use this as an opportunity to draw entirely on your own, not allowing UIElement to perform its default drawing.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public IUIElementDrawFilter DrawFilter
		{
			get
			{
				return this.drawFilter;
			}
			set
			{
				if ( value == this.drawFilter )
				{
					return;
				}

				this.drawFilter = value;

				this.NotifyPropChange(GanttViewPropertyIds.DrawFilter);			
			}
		}

		#endregion	//DrawFilter

		#region GanttViewEndDateTime

		/// <summary>
		/// Gets or sets the end DateCalendar for the GanttView. Because scrolling is not supported in print previews, this is the mechanism by which users can specify what is shown in the preview (and printed).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b>  This property will override and set/reset the base class StartPage and EndPage properties.</para>
		/// </remarks>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(typeof(System.DateTime), "")]
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_P_EndDateTime")]
		[LocalizedCategory("LC_Appearance")]
		public System.DateTime EndDateTime
		{
			// An end earlier than the start is reported as the start, so readers never see a range
			// of negative length. The stored field keeps what the caller set, and the range
			// corrects itself once the start moves back.
			get
			{
				if (endDateTime < startDateTime)
					return startDateTime;

				return endDateTime;
			}
			set
			{
				// The raw field is compared here, not the clamped getter value, so writing the
				// value the getter showed can still store and notify.
				if (value == endDateTime)
					return;
				endDateTime = value;
                
				this.NotifyPropChange(GanttViewPropertyIds.EndDateTime);
			}
		}

		#endregion	//GanttViewEndDateTime

		#region ExpandTaskWithChildren

		/// <summary>
		/// Gets or sets a value indicating whether tasks should be automatically expanded to show their children when the GanttView is printed.
		/// </summary>
		/// <remarks>
		/// <para><b>Note:</b> This will work if values are hardcoded as <i>Visible = false</i> for an <b>UltraDataRow</b>. If trying to use this property with a grid that had a filter already applied then this will not work.</para>
		/// </remarks>
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_P_ExpandAllTasks")]
		[LocalizedCategory("LC_Behaviour")]
		[DefaultValue(false)]
		public bool ExpandAllTasks
		{
			get
			{
				return this.expandAllTasks;
			}
			set
			{
				if (this.expandAllTasks == value)
					return;
				
				this.expandAllTasks = value;

				this.NotifyPropChange(GanttViewPropertyIds.ExpandAllTasks);
			}
		}

		#endregion //ExpandTaskWithChildren

		#region LegendSettings

		/// <summary>
		/// Returns or sets the object used to configure how the legend is displayed in the print preview. The legend provides a listing of the symbols for each type of task (defaule, auto/manually scheduled, split, ompleted, summary, milestone and recurring).
		/// </summary>
		[LocalizedDescription("LD_UltraGanttView_LegendSettings")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LegendSettings LegendSettings
		{
			get
			{
				if (null == this.legendSettings)
				{
					// The settings object is created on first read and hooked to this document's
					// sub-object change handler, so legend edits propagate as property changes.
					// Reading this property therefore always returns a non-null object.
					this.legendSettings = new LegendSettings(this, null);
					this.legendSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.legendSettings;
			}
		}

		internal bool HasLegendSettings
		{
			get
			{
				// This uses the serialization check so it can test for legend settings without
				// forcing the lazy getter to create them.
				return this.ShouldSerializeLegendSettings();
			}
		}

		/// <summary>
		/// Indicates whether the LegendSettings property should be persisted.
		/// </summary>
		protected internal bool ShouldSerializeLegendSettings()
		{
			// False when the legend was never read, so merely having defaults never causes
			// persistence.
			return null != this.legendSettings && this.legendSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="LegendSettings"/> to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLegendSettings()
		{
			// Nothing happens if the legend settings were never created; the getter is not used
			// here, so none are created just to reset them.
			if (null != this.legendSettings)
				this.legendSettings.Reset();
		} 
		#endregion LegendSettings

		#region PrintXColumnsOnEveryPage

		/// <summary>
		/// Gets or sets an integer indicating the number of columns that should be printed on the each page horizontally, provided that there is room for the specified number of columns in the specified page body. <see cref="PrintXColumnsOnEveryPage"/> also indicates how many columns are actually printed, starting from the leftmost column. If the GanttView grid contains N columns and the <see cref="PrintXColumnsOnEveryPage"/> property is set to 1, then only the first column will be printed on every horizontal page; if the property is set to 2, only the first two columns will be printed, and so on. Setting the property to zero causes all N columns to be printed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that the printed columns will not be stretched or compressed on the page to span the entire width of the page body, and the printed columns will also not be split between pages. Non-horizontal pages will have blank space near the right side of the page body.</p>
		/// <p class="body">If the <see cref="PrintXColumnsOnEveryPage"/> property is set to zero (the default) and any column in the GanttView grid would not fit on the page by itself then the first column that would not fit on the page by itself, and any following columns, will all be excluded from all pages in all directions.</p>
		/// <p class="body"><b>Note</b> that if auto-sizing the columns and rows, the <see cref="PrintXColumnsOnEveryPage"/> takes into account the widths of the columns and not the those of the individual rows.</p>
		/// </remarks>
		/// <exception cref="ArgumentException">
		/// Thrown if value is negative.
		/// </exception>
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_P_PrintXColumnsOnEveryPage")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(0)]
		public int PrintXColumnsOnEveryPage
		{
			get
			{
				return this.printXColumnsOnEveryPage;
			}
			set
			{
				// The equality check comes before the range check, so assigning the current value
				// never throws.
				if (value == this.printXColumnsOnEveryPage)
					return;
				// Zero is allowed and means all columns; only negative values are rejected, and
				// the old value is kept when one is.
				if (value < 0)
				{
					throw new ArgumentException("PrintXColumnsOnEveryPage must be greater than or equal to zero.");
				}
				this.printXColumnsOnEveryPage = value;

				this.NotifyPropChange(GanttViewPropertyIds.PrintXColumnsOnEveryPage);
			}
		}

		#endregion //GanttViewPrintXColumnsOnEveryPage

		#region GanttViewStartDateTime

		/// <summary>
		///Gets or sets the DateCalendar in the GanttView to start printing. Because scrolling is not supported in print previews, this is the mechanism by which users can specify what is shown in the preview (and printed).
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b>  This property will override and set/reset the base class StartPage and EndPage properties.</para>
		/// </remarks>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(typeof(System.DateTime), "")]
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_P_StartDateTime")]
		[LocalizedCategory("LC_Appearance")]
		public System.DateTime StartDateTime
		{
			get
			{
				if (startDateTime < System.DateTime.MinValue)
					return endDateTime;

				return startDateTime;
			}
			set
			{
				if (value == startDateTime)
					return;

				startDateTime = value;

				this.NotifyPropChange(GanttViewPropertyIds.StartDateTime);
			}
		}

		#endregion //GanttViewStartDateTime

		#region GanttView

		/// <summary>
		/// Returns or sets the <see cref="UltraGanttView">object</see> associated with this instance.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.ReferenceConverter))]
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_P_GanttView")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(null)]
		public UltraGanttView GanttView
		{
			get
			{
				return this.ganttView;
			}
			set
			{
				// Same-instance assignment returns before the print-in-progress check, so it never
				// throws during printing.
				if ( this.ganttView == value )
					return;

				// The control cannot be swapped mid-print because the print manager works from it
				// for the whole job.
				this.VerifyNotInPrint( "GanttView" );

				// Unhooks the old control first so its later disposal cannot clear the new
				// reference.
				if ( this.ganttView != null )
					this.ganttView.Disposed -= new System.EventHandler(this.ganttView_Disposed);

				this.ganttView = value;

				// When the source control is disposed, the handler clears this reference so
				// printing never uses a disposed control.
				if ( this.ganttView != null )
					this.ganttView.Disposed += new System.EventHandler(this.ganttView_Disposed);

				this.NotifyPropChange( GanttViewPropertyIds.GanttView );
			}
		}

		#endregion	//GanttView

		#region ClipText

		internal bool ClipText
		{
			get
			{
				return false;
			}
		}

		#endregion	//ClipText
		#region ErrorText
		
		internal string ErrorText
		{
			get{return this.errorText;}
			set{this.errorText = value;}
		}

		string errorText = null;

		#endregion ErrorText
		#endregion	//Responsive Properties

		#endregion	//Unsupported Methods and Properties, Responsive Methods and Properties

		#region Initialize/Reset/Dispose

		private System.ComponentModel.IContainer ComponentContainer
		{
			get
			{
				// The container is created only on first use; Dispose releases it only if it was
				// created.
				if ( this.componentContainer == null )
					this.componentContainer = new System.ComponentModel.Container();

				return this.componentContainer;
			}
		}

		#region DisposePrintManager
		private void DisposePrintManager()
		{
			if (null != this.printManager)
			{
				// EndPrint runs before Dispose so the manager finishes its print-time state, then
				// the field is cleared so the next access to PrintManager builds a fresh one.
				this.printManager.EndPrint();
				this.printManager.Dispose();
				this.printManager = null;
			}
		}

		#endregion //DisposePrintManager

		/// <summary>
		/// Releases the resources used by the <see cref="Printing.UltraPrintDocument"/> including any base class and contained objects.
		/// </summary>
		/// <param name="disposing">
		/// True is the object is being disposed explicitly
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// The license and container are released only on explicit disposal; the finalizer
				// path leaves managed objects alone.
				if ( this.license != null )
				{
					this.license.Dispose();
					this.license = null;
				}

				if ( this.componentContainer != null )
				{
					this.componentContainer.Dispose();
					this.componentContainer = null;
				}
			}

			base.Dispose( disposing );
		}

		#endregion //Initialize/Reset/Dispose

		#region GetFormattedHeaderFooterString and GetObjectData methods...

		#region GetFormattedHeaderFooterString

		/// <summary>
		/// Replaces the page number tokens in the specified header/footer text.
		/// </summary>
		protected override string GetFormattedHeaderFooterString(HeaderFooterPageSection headerFooterPageSection, string text)
		{
			// Tokens are replaced here before the base call, so the base class formats the
			// remaining text with the page numbers already in place.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text);

			// A page number that is null leaves its token as literal text in the output. For
			// example, "Page [Horizontal Page #]" on the third horizontal page becomes "Page 3".
			if (this.PrintManager.CurrentHorizontalPageNumber != null)
				sb.Replace(HorizontalPageNumberToken,
					this.PrintManager.CurrentHorizontalPageNumber.Value.ToString());

			if (this.PrintManager.CurrentVerticalPageNumber != null)
				sb.Replace(VerticalPageNumberToken,
					this.PrintManager.CurrentVerticalPageNumber.Value.ToString());

			return base.GetFormattedHeaderFooterString (headerFooterPageSection, sb.ToString());
		}

		#endregion GetFormattedHeaderFooterString

		#region GetFormattedDetailsString

		internal string GetFormattedDetailsString(HeaderFooterPageSection headerFooterPageSection, string text)
		{
			// Detail text uses the same token replacement as headers and footers.
			return GetFormattedHeaderFooterString(headerFooterPageSection, text);
		}

		#endregion //GetFormattedDetailsString

		#endregion //GetFormattedHeaderFooterString and GetObjectData methods...


		#region Methods
		
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a subobect's property has been changed.
		/// </summary>
		/// <param name="propChangeInfo">
		/// A PropChangeInfo object that contains information about the property change that occurred.
		/// </param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			base.OnSubObjectPropChanged( propChangeInfo );
		}

		#endregion	//OnSubObjectPropChanged

		#region OnBeginPrint

		/// <summary>
		/// <para>
		/// Called when printing begins.</para>
		/// </summary>
		/// <param name="e">
		/// A <see cref="System.Drawing.Printing.PrintEventArgs"></see> that contains the event data.
		/// </param>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.OnEndPrint(System.Drawing.Printing.PrintEventArgs)"/>
		/// </remarks>
		protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
		{	
			// Any error text left from a previous run is cleared before the new run starts.
			this.ErrorText = null;

			base.OnBeginPrint(e);

			// A cancel set by the base class or by a BeginPrint handler stops the run before the
			// control is checked or the print manager is created.
			if ( e.Cancel )
				return;

			// Printing needs a source control; this throws instead of cancelling.
			if ( this.GanttView == null )
				throw new System.InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationExcepyion_GanttViewCannotBeNull") );

			// From here on, GanttView changes and Reset throw until the run ends.
			this.isPrintInProgress = true;

			string errorMessage;
			if ( !this.PrintManager.BeginPrint(out errorMessage) )
			{
				// When the manager cannot start, the run is cancelled and the error is reported.
				e.Cancel = true;

				if ( errorMessage != null )
				{
					// An Error handler can set Cancel to suppress the message box and show the
					// error its own way.
					ErrorEventArgs args = new ErrorEventArgs(Infragistics.Shared.SR.GetString("UltraGantViewPrintDocument_Error_Title"), errorMessage);
					this.OnError(args);
					if ( args.Cancel == false )
						Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(args.ErrorDescription, args.ErrorTitle);
				}

				// Cancelling at this point means the normal end-of-print path may not run, so
				// cleanup happens here: the manager is disposed and the in-progress flag cleared.
				this.OnPrintEnded();				
			}
		}

		#endregion	//OnBeginPrint

		#region OnEndPrint

		/// <summary>
		/// <para>
		/// Called when this print document ends printing...</para>
		/// </summary>
		/// <param name="e">
		/// A <see cref="System.Drawing.Printing.PrintEventArgs"></see> that contains the event data.
		/// </param>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.OnBeginPrint(System.Drawing.Printing.PrintEventArgs)"/>
		protected override void OnEndPrint(System.Drawing.Printing.PrintEventArgs e)
		{
			// The flag is cleared before the base call so that handlers of the end event can
			// change settings again.
			this.isPrintInProgress = false;
			this.DisposePrintManager();

			base.OnEndPrint (e);
		}

		#endregion	//OnEndPrint

		#region OnPrintPageBody

		/// <summary>
		/// <para>
		/// Called when printing body content...</para>
		/// </summary>
		/// <param name="e">
		/// A <see cref="System.Drawing.Printing.PrintPageEventArgs"></see> that contains the event data.
		/// </param>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.PrintPageBody"/>
		/// </remarks>
		protected override void OnPrintPageBody(System.Drawing.Printing.PrintPageEventArgs e)
		{	
			// The manager exists only between BeginPrint and cleanup; pages requested outside that
			// window draw nothing from it.
			if ( this.printManager != null )
				this.printManager.PrintPage( e );

			base.OnPrintPageBody (e);
		}

		#endregion	//OnPrintPageBody

		#region OnPagePrinting

		/// <summary>
		/// <para>
		/// Called when a page is about to be printed...</para>
		/// </summary>
		/// <param name="e">
		/// A <see cref="PagePrintingEventArgs"></see> that contains the event data.
		/// </param>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.OnPrintPageBody(System.Drawing.Printing.PrintPageEventArgs)"/>
		/// </remarks>
		protected override void OnPagePrinting(Infragistics.Win.Printing.PagePrintingEventArgs e)
		{
			base.OnPagePrinting (e);

			// A page cancelled by a handler of the base event is not started in the manager.
			if ( e.Cancel )
				return;

			if ( this.printManager != null )
				this.printManager.PrintPageStart( e );
		}

		#endregion	//OnPagePrinting

		#region OnPagePrinted

		/// <summary>
		/// <para>
		/// Called when a page has been printed...</para>
		/// </summary>
		/// <param name="e">
		/// A <see cref="PagePrintedEventArgs"></see> that contains the event data.
		/// </param>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.OnPrintPageBody(System.Drawing.Printing.PrintPageEventArgs)"/>
		/// </remarks>
		protected override void OnPagePrinted( Infragistics.Win.Printing.PagePrintedEventArgs e )
		{
			base.OnPagePrinted (e);

			if ( this.printManager != null )
				this.printManager.PrintPageEnd( e );
		}

		#endregion	//OnPageEnded

		#region OnPrintEnded

		/// <summary>
		/// Called when all printing has been completed
		/// </summary>
		protected override void OnPrintEnded()
		{
			// Both this method and OnEndPrint clean up, and the cleanup is written so that running
			// it twice is harmless, because the manager is null-checked.
			base.OnPrintEnded();

			this.DisposePrintManager();
			this.isPrintInProgress = false;
		}

		#endregion	//OnPrintEnded

		#region OnError
		
		/// <summary>
		/// Called when an error has occurred.
		/// </summary>
		/// <param name="e">Event arguments that determine what type of error occurred.</param>
		protected virtual void OnError(Infragistics.Win.UltraWinGanttView.Printing.ErrorEventArgs e)
		{		
			//get the delegate for this event
			Infragistics.Win.UltraWinGanttView.Printing.ErrorEventHandler eventDelegate = (Infragistics.Win.UltraWinGanttView.Printing.ErrorEventHandler)this.Events[ UltraGanttViewPrintDocument.EVENT_ERROR ];
					
			// Handlers are kept in the component's Events list under a private key; with no
			// handler attached nothing runs.
			if ( eventDelegate != null )
				eventDelegate( this, e );
		}
		
		#endregion //OnError

		#region OnInitializeGanttView

		/// <summary>
		/// Called when the <see cref="UltraGanttView"/> print preview control is initialized.
		/// </summary>
		/// <param name="e">The event arguments which contains a reference to the <see cref="UltraGanttView"/> print preview control.</param>
		protected virtual void OnInitializeGanttView(Infragistics.Win.UltraWinGanttView.Printing.InitializeGanttViewEventArgs e)
		{		
			//Get the delegate for this event
			Infragistics.Win.UltraWinGanttView.Printing.InitializeGanttViewEventHandler eventDelegate = (Infragistics.Win.UltraWinGanttView.Printing.InitializeGanttViewEventHandler)this.Events[ UltraGanttViewPrintDocument.EVENT_INITIALIZEGANTTVIEW ];
        
			if ( eventDelegate != null )
				eventDelegate( this, e );
		}
		
		#endregion //OnInitializeGanttView

		#region PrintManager

		internal Infragistics.Win.UltraWinGanttView.Printing.PrintManager PrintManager
		{
			get
			{
				// The manager is created on demand. Reading TotalNumberOfPages or the header
				// formatting before printing also creates one, which the next cleanup disposes.
				if ( this.printManager == null )
					this.printManager = new Infragistics.Win.UltraWinGanttView.Printing.PrintManager(this);

				return this.printManager;
			}
		}

		#endregion	//PrintManager

		#region TotalNumberOfPages

		/// <summary>
		/// Returns the total number of pages as calculated by the print manager.
		/// </summary>
		protected override int? TotalNumberOfPages
		{
			get
			{
				return this.PrintManager.TotalNumberOfPages;
			}
		}

		#endregion	//TotalNumberOfPages

		#endregion //Methods

		#region Events

		#region InitalizeGanttView

		/// <summary>
		/// Occurs when the <see cref="UltraGanttView"/> print preview control is initialized.
		/// </summary>
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_E_InitializeGanttView")]
		[LocalizedCategory("LC_Format")]
		public event InitializeGanttViewEventHandler InitializeGanttView
		{
			add
			{
				this.Events.AddHandler( UltraGanttViewPrintDocument.EVENT_INITIALIZEGANTTVIEW, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraGanttViewPrintDocument.EVENT_INITIALIZEGANTTVIEW, value );
			}
		}
	
		#endregion //InitializeGanttView

		#region Error


		/// <summary>
		/// Occurs when an error occurs while starting to print.
		/// </summary>
		[LocalizedDescription("LD_UltraGanttViewPrintDocument_E_Error")]
		[LocalizedCategory("LC_Format")]
		public event ErrorEventHandler Error
		{
			add
			{
				this.Events.AddHandler( UltraGanttViewPrintDocument.EVENT_ERROR, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraGanttViewPrintDocument.EVENT_ERROR, value );
			}
		}


		#endregion //Error

		#endregion	//Events

		#region Private Methods

		#region InitializePrintSettings
		/// <summary>
		/// Initializes the default print settings.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="beforeInitializeEvent">True to refer to logic that should be executed before the InitializeGanttView event is fired.</param>
		private void InitializePrintSettings(UltraGanttView control, bool beforeInitializeEvent)
		{
			// The spacing should be set before the InitializeGanttView event is fired so that the spacings
			// are correctly adjusted based on what the user specified				 
			if ( beforeInitializeEvent )
			{
				// This runs before the InitializeGanttView event so that handlers can override the
				// splitter width.
				control.VerticalSplitterWidth = 1;

				return;
			}

			// These grid settings are applied after the event, so they override anything a handler
			// set for scrolling, selection colors, flat mode, themes and the row selector header.
			GanttViewGrid grid = control.Grid;
			UltraGridLayout layout = grid.DisplayLayout;
			
			// No scrollbars and scroll-to-fill suit a static printed page that cannot be scrolled.
			layout.Scrollbars = Scrollbars.None;
			layout.ScrollBounds = ScrollBounds.ScrollToFill;

			UltraGridOverride ovr = layout.Override;

			// Set the selection overlay color to Empty, so we don't draw it
			//
			control.GridSettings.SelectionOverlayColor = Color.Empty;
			// With the selection overlay colors set to Empty and selected appearances disabled,
			// selected rows print like all other rows.
			control.GridSettings.SelectionOverlayBorderColor = Color.Empty;
			
			ovr.SelectedAppearancesEnabled = DefaultableBoolean.False;

			// Use Flat Mode
			//
			control.UseFlatMode = DefaultableBoolean.True;

			// Operating-system themes are turned off so that the output depends only on the
			// appearance settings.
			control.UseOsThemes = DefaultableBoolean.False;

			// Set the Row selectors
			//
			GridSettings gridSettings = control.GridSettings;
			gridSettings.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ExtensionOfRowSelector;
		}
		#endregion //InitializePrintSettings

		#region CopyProperties

		private static void CopyProperties(UltraGanttView source, UltraGanttView destination)
		{
			// TimelineSettings
			Timeline timeLineSettings = source.ShouldSerializeTimelineSettings() ? 
				source.TimelineSettings : null;
			if (null != timeLineSettings)
			{
				Timeline destinationTimelineSettings = destination.TimelineSettings;

				// Primary Interval
				DateTimeInterval primaryInterval = timeLineSettings.PrimaryInterval;
				System.ICloneable cloneable = primaryInterval as System.ICloneable;
				DateTimeInterval clonedPrimaryInterval = 
					null != cloneable ? cloneable.Clone() as DateTimeInterval : null;
				// A cloned interval is bound to the print copy so it is not tied to the source
				// control.
				clonedPrimaryInterval.SetControl( destination );
				destinationTimelineSettings.PrimaryInterval = clonedPrimaryInterval;

				// Additional Intevals
				foreach (DateTimeInterval interval in timeLineSettings.AdditionalIntervals)
				{
					// The primary interval was already copied above, so it is skipped here to
					// avoid adding it twice.
					if (!interval.IsPrimaryInterval)
					{
						cloneable = interval as System.ICloneable;
						DateTimeInterval clonedAdditionalInterval = 
							null != cloneable ? cloneable.Clone() as DateTimeInterval : null;
						if (null != clonedAdditionalInterval)
						{
							clonedAdditionalInterval.SetControl( destination );
							destinationTimelineSettings.AdditionalIntervals.Add( clonedAdditionalInterval );
						}
					}
				}

				// BarSettings
				if ( timeLineSettings.ShouldSerializeBarSettings() )
				{
					// The bar settings are copied only when the source differs from the defaults.
					destinationTimelineSettings.BarSettings.InitializeFrom( timeLineSettings.BarSettings );
				}

				// BarSettingsMilestone
				if ( timeLineSettings.ShouldSerializeBarSettingsMilestone() )
				{
					destinationTimelineSettings.BarSettingsMilestone.InitializeFrom( timeLineSettings.BarSettingsMilestone );
				}

				// BarSettingsSummary
				if ( timeLineSettings.ShouldSerializeBarSettingsSummary() )
				{
					destinationTimelineSettings.BarSettingsSummary.InitializeFrom( timeLineSettings.BarSettingsSummary );
				}

				// Appearance
				if ( source.ShouldSerializeAppearance() )
				{
					UltraGanttViewPrintDocument.MergeAppearance(source.Appearance, destination.Appearance);
				}

				// CalendarHeaderAppearances
				if ( timeLineSettings.HasColumnHeaderAppearance )
				{
					UltraGanttViewPrintDocument.MergeAppearance(timeLineSettings.ColumnHeaderAppearance, destinationTimelineSettings.ColumnHeaderAppearance);
				}

				// NonWorkingHourCalendarAppearance
				if ( timeLineSettings.HasNonWorkingHourAppearance )
				{
					UltraGanttViewPrintDocument.MergeAppearance(timeLineSettings.NonWorkingHourAppearance, destinationTimelineSettings.NonWorkingHourAppearance);
				}

				// WorkingHourCalendarAppearance
				if ( timeLineSettings.HasWorkingHourAppearance )
				{
					UltraGanttViewPrintDocument.MergeAppearance(timeLineSettings.WorkingHourAppearance, destinationTimelineSettings.WorkingHourAppearance);
				}

				// CalendarHeaderAppearance
				if ( timeLineSettings.HasColumnHeaderAppearance )
				{
					UltraGanttViewPrintDocument.MergeAppearance(timeLineSettings.ColumnHeaderAppearance, destinationTimelineSettings.ColumnHeaderAppearance);
				}

				// These plain values are copied unconditionally, inside the timeline block.
				destinationTimelineSettings.AutoAddAdditionalInterval	= timeLineSettings.AutoAddAdditionalInterval;
				destinationTimelineSettings.ColumnWidth					= timeLineSettings.ColumnWidth;
				destinationTimelineSettings.DependencyLinkColor			= timeLineSettings.DependencyLinkColor;
				destinationTimelineSettings.DrawDependencyLines			= timeLineSettings.DrawDependencyLines;			
				destinationTimelineSettings.MinimumColumnResizeWidth	= timeLineSettings.MinimumColumnResizeWidth;
			}

			// GridSettings
			GridSettings gridSettings = source.ShouldSerializeGridSettings() ?
				source.GridSettings : null;
			if ( gridSettings != null )
			{
				// ColumnSettings
				GridSettings destinationGridSettings = destination.GridSettings;

				if ( gridSettings.ShouldSerializeColumnSettings() )
				{
					
					// Sort columns by their visible position first so they are added to the destination in order
					//
					List<TaskColumnSettings> sortedColumnSettings = new List<TaskColumnSettings>(gridSettings.ColumnSettings.Values);
					Infragistics.Win.Utilities.SortMergeGeneric<TaskColumnSettings>(sortedColumnSettings, new TaskColumnSettingsVisiblePositionComparer());
					foreach (TaskColumnSettings sourceColumnSettings in sortedColumnSettings)
					{
						// The column settings are looked up by key in the print copy's collection,
						// which yields the matching column for each key.
						TaskColumnSettings newColumnSettings = destinationGridSettings.ColumnSettings[sourceColumnSettings.Key];

						newColumnSettings.CellMultiLine		= sourceColumnSettings.CellMultiLine;
						newColumnSettings.Editor			= sourceColumnSettings.Editor;
						newColumnSettings.Enabled			= sourceColumnSettings.Enabled;
						newColumnSettings.Format			= sourceColumnSettings.Format;
						newColumnSettings.FormatInfo		= sourceColumnSettings.FormatInfo;
						newColumnSettings.ImeMode			= sourceColumnSettings.ImeMode;
						newColumnSettings.ReadOnly			= sourceColumnSettings.ReadOnly;
						newColumnSettings.Tag				= sourceColumnSettings.Tag;
						newColumnSettings.ValueList			= sourceColumnSettings.ValueList;
						newColumnSettings.Visible			= sourceColumnSettings.Visible;
						newColumnSettings.VisiblePosition	= sourceColumnSettings.VisiblePosition;
						newColumnSettings.Width				= sourceColumnSettings.Width;

						// Text is copied only when set explicitly, so the print copy keeps its
						// default caption otherwise.
						if (sourceColumnSettings.ShouldSerializeText())
						{
							newColumnSettings.Text = sourceColumnSettings.Text;
						}

						if ( sourceColumnSettings.ShouldSerializeCellAppearance() )
						{
							UltraGanttViewPrintDocument.MergeAppearance(sourceColumnSettings.CellAppearance, newColumnSettings.CellAppearance);
						}

						if ( sourceColumnSettings.ShouldSerializeHeaderAppearance() )
						{
							UltraGanttViewPrintDocument.MergeAppearance(sourceColumnSettings.HeaderAppearance, newColumnSettings.HeaderAppearance);
						}
					
					}
				}

				// CellAppearance
				if ( gridSettings.ShouldSerializeCellAppearance() )
				{
					UltraGanttViewPrintDocument.MergeAppearance(gridSettings.CellAppearance, destinationGridSettings.CellAppearance);
				}

				// ColumnHeaderAppearance
				if ( gridSettings.ShouldSerializeColumnHeaderAppearance() )
				{
					UltraGanttViewPrintDocument.MergeAppearance(gridSettings.ColumnHeaderAppearance, destinationGridSettings.ColumnHeaderAppearance);
				}

				// RowAppearance
				if ( gridSettings.ShouldSerializeRowAppearance() )
				{
					UltraGanttViewPrintDocument.MergeAppearance(gridSettings.RowAppearance, destinationGridSettings.RowAppearance);
				}

				// RowSelectorAppearance
				if ( gridSettings.ShouldSerializeRowSelectorAppearance() )
				{
					UltraGanttViewPrintDocument.MergeAppearance(gridSettings.RowSelectorAppearance, destinationGridSettings.RowSelectorAppearance);
				}

				// RowSelectorHeaderAppearance
				if ( gridSettings.ShouldSerializeRowSelectorHeaderAppearance() )
				{
					UltraGanttViewPrintDocument.MergeAppearance(gridSettings.RowSelectorHeaderAppearance, destinationGridSettings.RowSelectorHeaderAppearance);
				}
			}
			// TaskSettings
			TaskSettings taskSettings = source.ShouldSerializeTaskSettings() ?
				source.TaskSettings : null;
			if ( null != taskSettings )
			{
				TaskSettings destinationTaskSettings = destination.TaskSettings;

				destinationTaskSettings.Enabled		= taskSettings.Enabled;
				destinationTaskSettings.ReadOnly	= taskSettings.ReadOnly;
			}

			// The display areas and the project are always shared with the source, whether or not
			// any settings were customized.
			destination.DisplayAreas		= source.DisplayAreas;
			destination.Project				= source.Project;
		}

		#endregion //CopyProperties

		#region MergeAppearance

		private static void MergeAppearance( AppearanceBase source, AppearanceBase destination )
		{
			// The method exits early when no render property is set on the source, leaving the
			// target untouched.
			if (false == source.HavePropertiesBeenSet(AppearancePropFlags.AllRender))
				return;

			// Every flag value is visited, combined flags included; the helper ignores flags it
			// has no case for.
			Array values = Enum.GetValues(typeof(AppearancePropFlags));

			foreach (object value in values)
			{
				MergeAppearanceHelper(source, destination, (AppearancePropFlags)value);
			}
		}

		private static void MergeAppearanceHelper( AppearanceBase source, AppearanceBase target, AppearancePropFlags propId )
		{
			// Only properties set on the source are copied, so values already set on the target
			// survive unless the source overrides them.
			if (false == source.HasPropertyBeenSet(propId))
				return;

			switch ( propId )
			{
				case AppearancePropFlags.BackColor:

					target.BackColor = source.BackColor;
					break;

				case AppearancePropFlags.BackColorDisabled:

					target.BackColorDisabled = source.BackColorDisabled;
					break;

				case AppearancePropFlags.BackColor2:

					target.BackColor2 = source.BackColor2;
					break;

				case AppearancePropFlags.BackColorDisabled2:

					target.BackColorDisabled2 = source.BackColorDisabled2;
					break;

				case AppearancePropFlags.BackColorAlpha:

					target.BackColorAlpha = source.BackColorAlpha;
					break;

				case AppearancePropFlags.BackHatchStyle:

					target.BackHatchStyle = source.BackHatchStyle;
					break;

				case AppearancePropFlags.BackGradientStyle:

					target.BackGradientStyle = source.BackGradientStyle;
					break;

				case AppearancePropFlags.BackGradientAlignment:

					target.BackGradientAlignment = source.BackGradientAlignment;
					break;

				case AppearancePropFlags.ForeColor:

					target.ForeColor = source.ForeColor;
					break;

				case AppearancePropFlags.ForeColorDisabled:

					target.ForeColorDisabled = source.ForeColorDisabled;
					break;

				case AppearancePropFlags.ForegroundAlpha:
			
					target.ForegroundAlpha = source.ForegroundAlpha;
					break;

				case AppearancePropFlags.BorderColor:

					target.BorderColor = source.BorderColor;
					break;

				case AppearancePropFlags.BorderColor3DBase:

					target.BorderColor3DBase = source.BorderColor3DBase;
					break;

				case AppearancePropFlags.BorderAlpha:

					target.BorderAlpha = source.BorderAlpha;
					break;

				case AppearancePropFlags.TextHAlign:

					target.TextHAlign = source.TextHAlign;
					break;

				case AppearancePropFlags.TextVAlign:

					target.TextVAlign = source.TextVAlign;
					break;

				case AppearancePropFlags.TextTrimming:

					target.TextTrimming = source.TextTrimming;
					break;

				case AppearancePropFlags.ImageHAlign:

					target.ImageHAlign = source.ImageHAlign;
					break;

				case AppearancePropFlags.ImageVAlign:

					target.ImageVAlign = source.ImageVAlign;
					break;

				case AppearancePropFlags.Image:

					target.Image = source.Image;
					break;
				
				case AppearancePropFlags.ImageAlpha:

					target.ImageAlpha = source.ImageAlpha;
					break;

				case AppearancePropFlags.ImageBackgroundAlpha:

					target.ImageBackgroundAlpha = source.ImageBackgroundAlpha;
					break;

				case AppearancePropFlags.ImageBackground:

					target.ImageBackground = source.ImageBackground;
					break;

				case AppearancePropFlags.ImageBackgroundOrigin:

					target.ImageBackgroundOrigin = source.ImageBackgroundOrigin;
					break;

				case AppearancePropFlags.ImageBackgroundStyle:

					target.ImageBackgroundStyle = source.ImageBackgroundStyle;
					break;
				
				case AppearancePropFlags.AlphaLevel:

					target.AlphaLevel = source.AlphaLevel;
					break;

				case AppearancePropFlags.Cursor:

					target.Cursor = source.Cursor;
					break;

				case AppearancePropFlags.FontData_Name:

					// Font parts are copied one by one so that a partly set font merges instead of
					// replacing the whole font.
					target.FontData.Name = source.FontData.Name;
					break;

				case AppearancePropFlags.FontData_SizeInPoints:

					target.FontData.SizeInPoints = source.FontData.SizeInPoints;
					break;

				case AppearancePropFlags.FontData_Bold:

					target.FontData.Bold = source.FontData.Bold;
					break;

				case AppearancePropFlags.FontData_Italic:

					target.FontData.Italic = source.FontData.Italic;
					break;

				case AppearancePropFlags.FontData_Strikeout:

					target.FontData.Strikeout = source.FontData.Strikeout;
					break;

				case AppearancePropFlags.FontData_Underline:

					target.FontData.Underline = source.FontData.Underline;
					break;

				case AppearancePropFlags.ThemedElementAlpha:
					
					target.ThemedElementAlpha = source.ThemedElementAlpha;
					break;

				case AppearancePropFlags.ImageBackgroundDisabled:

					target.ImageBackgroundDisabled = source.ImageBackgroundDisabled;
					break;

				case AppearancePropFlags.ImageBackgroundStretchMargins:

					target.ImageBackgroundStretchMargins = source.ImageBackgroundStretchMargins;
					break;
				
			}
		}
		#endregion //MergeAppearance

		#region VerifyNotInPrint

		private void VerifyNotInPrint( string propertyName )
		{
			// Used by setters that would disturb a running print job.
			if ( this.isPrintInProgress )
				throw new System.InvalidOperationException( 
					string.Format("The '{0}' property may not be changed while a print operation is in progress.", propertyName ) );
		}

		#endregion VerifyNotInPrint

		#region VerifyEnumPropertyIsValid

		private void VerifyEnumPropertyIsValid(System.Type enumType, int value )
		{
			if ( !System.Enum.IsDefined( enumType, value ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( "value", value, enumType );
		}

		#endregion //VerifyEnumPropertyIsValid

		#region CreateAppearanceHolder

		private void CreateAppearanceHolder( ref AppearanceHolder appearanceHolder )
		{
			if ( appearanceHolder == null )
			{
				appearanceHolder = new AppearanceHolder();
				appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		#endregion //CreateAppearanceHolder

		#region DisposeAppearanceHolder

		private void DisposeAppearanceHolder( ref AppearanceHolder appearanceHolder )
		{
			if ( appearanceHolder != null )
			{
				appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				appearanceHolder.Reset();
				appearanceHolder = null;
			}
		}

		#endregion //DisposeAppearanceHolder

		#region SetAppearanceHolder

		private void SetAppearanceHolder( ref AppearanceHolder appearanceHolder, Infragistics.Win.AppearanceBase value )
		{
			// Assigning the appearance the holder already has is a no-op.
			if ( appearanceHolder != null &&
				appearanceHolder.HasAppearance &&
				value == appearanceHolder.Appearance )
				return;

			if ( appearanceHolder == null )
				this.CreateAppearanceHolder( ref appearanceHolder );

			appearanceHolder.Appearance = value;
		}

		#endregion //SetAppearanceHolder

		#region AutoSizeColumns

		private bool AutoSizeColumns
		{
			get
			{
				// The two auto-size flags split the enum value. For example, SizeColumnsToContent
				// sizes columns but not rows, and SizeColumnsAndRowsToContent sizes both.
				return this.AutoSize == AutoSize.SizeColumnsAndRowsToContent ||
					this.AutoSize == AutoSize.SizeColumnsToContent;
			}
		}

		#endregion	//AutoSizeColumns

		#region AutoSizeRows

		private bool AutoSizeRows
		{
			get
			{
				return this.AutoSize == AutoSize.SizeColumnsAndRowsToContent ||
					this.AutoSize == AutoSize.SizeRowsToContent;
			}
		}

		#endregion	//AutoSizeRows

		#region ganttView_Disposed

		private void ganttView_Disposed(object sender, System.EventArgs e)
		{
			this.GanttView = null;
		}

		#endregion	//ganttView_Disposed
		
		#region OnGanttViewControlCreated
		/// <summary>
		/// Initializes the control that is created for printing from the settings of this print document.
		/// </summary>
		/// <param name="newGanttView">The newly created control.</param>
		protected internal virtual void OnGanttViewControlCreated( UltraGanttView newGanttView )
		{
			// The order matters. The print copy is linked to this document and given the source's
			// calendar objects and filters first, then the source settings are copied, then
			// defaults and auto-sizing are applied, then the event fires, and finally the
			// print-only grid settings are applied.
			newGanttView.PrintDocument = this;
			
			// Set the calendar info on the new control
			//
			newGanttView.CalendarInfo = this.GanttView.CalendarInfo;
			newGanttView.CalendarLook = this.GanttView.CalendarLook;

			// Set the filters on the new control
			//
			newGanttView.DrawFilter = this.DrawFilter;
			newGanttView.CreationFilter = this.CreationFilter;

			if ( this.ganttView != null )
				UltraGanttViewPrintDocument.CopyProperties(this.ganttView, newGanttView);

			// Initialize some values on the control before the event is fired
			//
			InitializePrintSettings(newGanttView,true);

			GanttViewGrid grid = newGanttView.Grid;
			UltraGridBand band = grid.DisplayLayout.Bands[0];

			// Columns are sized to the visible rows before the event, so a handler sees the
			// auto-sized widths and can adjust them.
			if ( this.AutoSizeColumns )
				grid.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);

			// Perform autosize of the row
			//
			if ( this.AutoSizeRows )
			{
				// Each top-level row is auto-sized on its own.
				foreach ( UltraGridRow row in grid.Rows )
					row.PerformAutoSize();
			}

			// Call the Event
			//
			Infragistics.Win.UltraWinGanttView.Printing.InitializeGanttViewEventArgs e = 
				new Infragistics.Win.UltraWinGanttView.Printing.InitializeGanttViewEventArgs(newGanttView);

			this.OnInitializeGanttView( e );

			// Now reset the values
			//
			InitializePrintSettings(newGanttView,false);
		} 
		#endregion //OnGanttViewControlCreated

		#endregion	//Private Methods

		#region Internal Methods

		#region GetMeasurementGraphics

		internal System.Drawing.Graphics GetMeasurementGraphics()
		{
			return this.PrintManager.GetMeasurementGraphics();
		}

		#endregion	//GetMeasurementGraphics

		#region GetPlaceHolderControl

		internal UltraGanttView GetPlaceHolderControl()
		{
			return this.PrintManager.GanttView;
		}

		#endregion	//GetPlaceHolderControl

		#region ResolvePageBodyAppearance

		internal void ResolvePageBodyAppearance( ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The page body appearance is merged before the document appearance, so values from
			// the page body take precedence.
			if ( this.PageBody.HasAppearance )
				this.PageBody.Appearance.MergeData( ref appearance, ref requestedProps );

			if (this.HasAppearance)
				this.Appearance.MergeData( ref appearance, ref requestedProps );
		}

		#endregion	//ResolvePageBodyAppearance

		#region ResolveLegendKeyAppearance

		internal void ResolveLegendKeyAppearance( ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// If the legend was never customized, the appearance passed in stays as it was.
			if (this.HasLegendSettings)
			{
				LegendSettings settings = this.LegendSettings;
				// Key-area settings are merged before the legend-wide appearance, so area-specific
				// values win.
				if ( settings.HasKeyAreaSettings )
				{
					GanttViewLegendItemAreaSettings keyAreaSettings = settings.KeyAreaSettings;
					if (keyAreaSettings.HasAppearance)
						keyAreaSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				}

				if ( settings.HasAppearance )
					settings.Appearance.MergeData( ref appearance, ref requestedProps );
			}
		}
		#endregion
		#region ResolveLegendDetailsAppearance

		internal void ResolveLegendDetailsAppearance( ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if (this.HasLegendSettings)
			{
				LegendSettings settings = this.LegendSettings;
				if ( settings.HasDetailsAreaSettings )
				{
					GanttViewLegendItemAreaSettings detailsAreaSettings = settings.DetailsAreaSettings;
					if (detailsAreaSettings.HasAppearance)
						detailsAreaSettings.Appearance.MergeData( ref appearance, ref requestedProps );

				}

				if ( settings.HasAppearance )
					settings.Appearance.MergeData( ref appearance, ref requestedProps );
			}
		}

		#endregion	//ResolveLegendDetailsAppearance

		#endregion	//Internal Methods

		#region Deserialization/Serialization

		#region Load/Reset

		/// <summary>
		/// <see cref="Infragistics.Win.Printing.UltraPrintDocument.Reset(bool)"/>
		/// </summary>
		/// <param name="deserializing"></param>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.Reset()"/>
		/// <seealso cref="Infragistics.Win.Printing.UltraPrintDocument.Reset(bool)"/>
		/// <seealso cref="Infragistics.Shared.PersistenceBase.Reset()"/>
		/// <seealso cref="Infragistics.Shared.PersistenceBase.Reset(bool)"/>
		/// <seealso cref="Infragistics.Shared.PersistenceBase.OnResetting(bool)"/>
		/// <seealso cref="Infragistics.Shared.PersistenceBase.OnReset(bool)"/>
		/// <seealso cref="Infragistics.Win.UltraPrintDocument.Load()"/>
		/// <seealso cref="Infragistics.Win.UltraPrintDocument.Save()"/>
		/// </remarks>
		public override void Reset(bool deserializing)
		{
			// Resetting or loading a layout during a print job is refused.
			if ( this.isPrintInProgress )
				throw new System.NotSupportedException("The component cannot be reset nor can a layout be loaded while a print operation is in progress.");

			base.Reset (deserializing);

			// The legend is reset on both reset and load; during a load, deserialization refills
			// it afterwards.
			this.ResetLegendSettings();

			// The filters and the control are kept during deserialization, because a load must not
			// cut the link to the control.
			if ( false == deserializing )
			{
				this.CreationFilter = null;
				this.DrawFilter = null;
				this.GanttView = null;
			}
		}

		#endregion	//Reset

		#region GetObjectData

		/// <summary>
		/// See <see cref="Infragistics.Shared.PersistenceBase.GetObjectData"/> for more information.
		/// </summary>
		protected override void GetObjectData( ObjectStreamer streamer )
		{
			base.GetObjectData( streamer );

			IDictionary dictionary = streamer.Dictionary;

			// The legend is written only when it differs from the defaults, which matches
			// ShouldSerializeLegendSettings.
			if ( this.ShouldSerializeLegendSettings())
				dictionary.Add( "LegendSettings", this.legendSettings );
		}

		#endregion	//GetObjectData

		#region DeserializeProperty

		/// <summary>
		/// Called during deserialization to restore the property described by the specified entry.
		/// </summary>
		protected override void DeserializeProperty(SerializationEntry entry)
		{
			switch (entry.Name)
			{
				case "LegendSettings":
				{
					// The old instance is unhooked first so the handler is never attached twice or
					// left on a discarded object.
					if (this.legendSettings != null)
						this.legendSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.legendSettings = (LegendSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(LegendSettings), this.legendSettings);
					if (this.legendSettings != null)
					{
						// A deserialized legend is reattached to this document and its change
						// events are hooked again, the same way the lazy getter does it.
						this.legendSettings.InitializePrintDocument(this);
						this.legendSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					break;
				}

				default:
				{
					base.DeserializeProperty (entry);
					break;
				}

			}
		}

		private void DeserializeAppearancePropertyHelper( SerializationEntry entry, ref AppearanceHolder appearanceHolder )
		{
			AppearanceHolder tempHolder = (AppearanceHolder) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(AppearanceHolder), appearanceHolder );

			// An existing holder is updated in place so anything referring to it sees the loaded
			// values; otherwise the new holder is adopted and hooked for change notification.
			if ( appearanceHolder != null )
				appearanceHolder.InitializeFrom( tempHolder );
			else
			{
				appearanceHolder = tempHolder;
				
				if ( appearanceHolder != null )
					appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		#endregion		//Deserialization

		#endregion

		#region IUltraSchedulePrintDocument Members

		ColorRenderMode IUltraSchedulePrintDocument.PrintColorStyle
		{
			get
			{
				// The schedule print interface maps straight onto the base class color style.
				return base.PrintColorStyle;
			}
			set
			{
				base.PrintColorStyle = value;
			}
		}

		System.Drawing.Graphics IUltraSchedulePrintDocument.GetMeasurementGraphics()
		{
			return this.PrintManager.GetMeasurementGraphics();
		}

		bool IUltraSchedulePrintDocument.IsDayOfWeekVisible(Infragistics.Win.UltraWinSchedule.DayOfWeek dayOfWeek, UltraScheduleControlBase control)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IUltraLicensedComponent Members

		UltraLicense IUltraLicensedComponent.License
		{
			get { return license; }
		}

		#endregion
	}
}
