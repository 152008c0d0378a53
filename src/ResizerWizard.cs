#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;
using pelbeDex.Apps.Resizer.UserControls;
#endregion

namespace pelbeDex.Apps.Resizer
{
	/// <summary>
	/// The wizard window: shows one step at a time above the shared progress bar and the Back,
	/// Next and Cancel buttons, and carries the choices of each step into the settings.
	/// </summary>
	public class ResizerWizard : System.Windows.Forms.Form
	{
		#region Class Members

		// Private Members
		private System.Windows.Forms.Panel pnlButtons;
		private pelbeDex.Apps.Resizer.AutoHideProgressBar progressBar;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
		private pelbeDex.Apps.Resizer.UserControls.DirectorySelectionStep directorySelectionStep;
		private pelbeDex.Apps.Resizer.UserControls.ImageSelectionPage imageSelectionPage;
		private pelbeDex.Apps.Resizer.UserControls.SizeSelectionControl sizeSelectionControl;
		private pelbeDex.Apps.Resizer.UserControls.ResizePage resizePage;

		/// <summary>
		/// The choices carried between the steps; it starts with the folders saved last time.
		/// </summary>
		private ResizerSettings settings = new ResizerSettings();
		private WizardPage[] pages;
		private int currentPage = 0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Each step is made once, so Back shows a step as it was left.
		/// </summary>
		public ResizerWizard()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.pages = new WizardPage[] {this.directorySelectionStep, this.imageSelectionPage, this.sizeSelectionControl, this.resizePage};
			this.directorySelectionStep.LoadState(this.settings);
			this.ShowPage(0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.progressBar = new pelbeDex.Apps.Resizer.AutoHideProgressBar();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.directorySelectionStep = new pelbeDex.Apps.Resizer.UserControls.DirectorySelectionStep();
			this.imageSelectionPage = new pelbeDex.Apps.Resizer.UserControls.ImageSelectionPage(this.progressBar, this.btnBack, this.btnNext);
			this.sizeSelectionControl = new pelbeDex.Apps.Resizer.UserControls.SizeSelectionControl();
			this.resizePage = new pelbeDex.Apps.Resizer.UserControls.ResizePage(this.btnNext, this.btnCancel);
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.progressBar);
			this.pnlButtons.Controls.Add(this.btnBack);
			this.pnlButtons.Controls.Add(this.btnNext);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 368);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(512, 40);
			this.pnlButtons.TabIndex = 4;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(0, 9);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(248, 30);
			this.progressBar.TabIndex = 3;
			this.progressBar.Visible = false;
			// 
			// btnBack
			// 
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBack.Location = new System.Drawing.Point(256, 8);
			this.btnBack.Name = "btnBack";
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "< Back";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(336, 8);
			this.btnNext.Name = "btnNext";
			this.btnNext.TabIndex = 1;
			this.btnNext.Text = "Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(424, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// directorySelectionStep
			// 
			this.directorySelectionStep.Dock = System.Windows.Forms.DockStyle.Fill;
			this.directorySelectionStep.Name = "directorySelectionStep";
			this.directorySelectionStep.TabIndex = 0;
			// 
			// imageSelectionPage
			// 
			this.imageSelectionPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageSelectionPage.Name = "imageSelectionPage";
			this.imageSelectionPage.TabIndex = 1;
			// 
			// sizeSelectionControl
			// 
			this.sizeSelectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sizeSelectionControl.Name = "sizeSelectionControl";
			this.sizeSelectionControl.TabIndex = 2;
			// 
			// resizePage
			// 
			this.resizePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resizePage.Name = "resizePage";
			this.resizePage.TabIndex = 3;
			// 
			// ResizerWizard
			// 
			this.ClientSize = new System.Drawing.Size(512, 408);
			this.Controls.Add(this.directorySelectionStep);
			this.Controls.Add(this.imageSelectionPage);
			this.Controls.Add(this.sizeSelectionControl);
			this.Controls.Add(this.resizePage);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ResizerWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Image Resizer";
			this.Closed += new System.EventHandler(this.ResizerWizard_Closed);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Main
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Check for a newer version silently; Yes means the user went to download it, so the
			// application stops here.
			if(ResizerSettings.CheckForUpdates(false) == DialogResult.Yes)
				return;

			Application.Run(new ResizerWizard());
		}
		#endregion

		#region Custom Methods
		/// <summary>
		/// Shows one step. Back is off on the first step, and Back and Next are off on the last
		/// step while it resizes; ResizePage turns Next on when it is done.
		/// </summary>
		private void ShowPage(int index)
		{
			this.currentPage = index;
			for(int i = 0; i < this.pages.Length; i++)
				this.pages[i].Visible = (i == index);

			this.btnBack.Enabled = (index > 0 && index < this.pages.Length - 1);
			this.btnNext.Enabled = (index < this.pages.Length - 1);
		}
		#endregion

		#region Event Handlers
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			this.ShowPage(this.currentPage - 1);
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// Once the images are resized, Next starts over at the first step
			if(this.currentPage == this.pages.Length - 1)
			{
				this.ShowPage(0);
				return;
			}

			// A step that refuses its input keeps the wizard where it is
			if(!this.pages[this.currentPage].Validate())
				return;

			if(this.pages[this.currentPage] == this.directorySelectionStep)
			{
				this.settings.SourceDirectory = this.directorySelectionStep.SourceDirectoryName;
				this.settings.DestinationDirectory = this.directorySelectionStep.DestinationDirectoryName;
			}
			else if(this.pages[this.currentPage] == this.sizeSelectionControl)
			{
				this.settings.ResizeToSize = new Size(this.sizeSelectionControl.ResizeWidth, this.sizeSelectionControl.ResizeHeight);
				// An empty convention keeps the original file names
				this.settings.NamingConvention = this.sizeSelectionControl.Naming ? this.sizeSelectionControl.Convention : "";
			}

			this.ShowPage(this.currentPage + 1);
			this.pages[this.currentPage].StartStep(this.settings);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ResizerWizard_Closed(object sender, System.EventArgs e)
		{
			// End the worker threads, so that none keeps the application running
			this.imageSelectionPage.AbortThreads();
			this.resizePage.AbortThread();
		}
		#endregion
	}
}
