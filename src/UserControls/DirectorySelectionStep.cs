/*
 * Wizard page that collects a source and a destination folder path. Two image buttons share one
 * folder dialog, which each click reconfigures before showing it, and the chosen path is written
 * into the matching text box. Choosing a source also fills an empty destination. LoadState fills
 * both boxes from saved settings, the two read-only properties expose the current text, and
 * Validate checks the paths in a fixed order and reports the first problem in a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace pelbeDex.Apps.Resizer.UserControls
{
	public class DirectorySelectionStep : pelbeDex.Apps.Resizer.UserControls.WizardPage
	{
		private System.Windows.Forms.GroupBox grpSource;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Shared by both browse handlers, so each handler sets its own start path, new-folder
		/// button and description before every ShowDialog.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.TextBox tbSourceDirectoryName;
		private System.Windows.Forms.TextBox tbDestinationDirectoryName;
		private System.Windows.Forms.Label label2;
		private pelbeDex.Apps.Resizer.UserControls.ImageAlignButton btnChooseSourceDirectory;
		private pelbeDex.Apps.Resizer.UserControls.ImageAlignButton btnChooseDestinationDirectory;
		/// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		
		public DirectorySelectionStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Each button gets its own Bitmap decoded from the same embedded resource. The
			// single-bitmap SetImage centres it with zero margins.
			this.btnChooseSourceDirectory.SetImage(new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
				GetManifestResourceStream("pelbeDex.Apps.Resizer.Images.Open.png")));
			this.btnChooseDestinationDirectory.SetImage(new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().
				GetManifestResourceStream("pelbeDex.Apps.Resizer.Images.Open.png")));
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpSource = new System.Windows.Forms.GroupBox();
			this.btnChooseDestinationDirectory = new pelbeDex.Apps.Resizer.UserControls.ImageAlignButton();
			this.tbDestinationDirectoryName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnChooseSourceDirectory = new pelbeDex.Apps.Resizer.UserControls.ImageAlignButton();
			this.tbSourceDirectoryName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.grpSource.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSource
			// 
			this.grpSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSource.Controls.Add(this.btnChooseDestinationDirectory);
			this.grpSource.Controls.Add(this.tbDestinationDirectoryName);
			this.grpSource.Controls.Add(this.label2);
			this.grpSource.Controls.Add(this.btnChooseSourceDirectory);
			this.grpSource.Controls.Add(this.tbSourceDirectoryName);
			this.grpSource.Controls.Add(this.label1);
			this.grpSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSource.Location = new System.Drawing.Point(8, 80);
			this.grpSource.Name = "grpSource";
			this.grpSource.Size = new System.Drawing.Size(488, 120);
			this.grpSource.TabIndex = 2;
			this.grpSource.TabStop = false;
			this.grpSource.Text = "Directory Selection";
			// 
			// btnChooseDestinationDirectory
			// 
			this.btnChooseDestinationDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnChooseDestinationDirectory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnChooseDestinationDirectory.Location = new System.Drawing.Point(440, 72);
			this.btnChooseDestinationDirectory.Name = "btnChooseDestinationDirectory";
			this.btnChooseDestinationDirectory.Size = new System.Drawing.Size(32, 21);
			this.btnChooseDestinationDirectory.TabIndex = 5;
			this.btnChooseDestinationDirectory.Click += new System.EventHandler(this.btnChooseDestinationDirectory_Click);
			// 
			// tbDestinationDirectoryName
			// 
			this.tbDestinationDirectoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDestinationDirectoryName.Location = new System.Drawing.Point(80, 72);
			this.tbDestinationDirectoryName.Name = "tbDestinationDirectoryName";
			this.tbDestinationDirectoryName.Size = new System.Drawing.Size(352, 20);
			this.tbDestinationDirectoryName.TabIndex = 4;
			this.tbDestinationDirectoryName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Destination:";
			// 
			// btnChooseSourceDirectory
			// 
			this.btnChooseSourceDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnChooseSourceDirectory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnChooseSourceDirectory.Location = new System.Drawing.Point(440, 32);
			this.btnChooseSourceDirectory.Name = "btnChooseSourceDirectory";
			this.btnChooseSourceDirectory.Size = new System.Drawing.Size(32, 21);
			this.btnChooseSourceDirectory.TabIndex = 2;
			this.btnChooseSourceDirectory.Click += new System.EventHandler(this.btnChooseSourceDirectory_Click);
			// 
			// tbSourceDirectoryName
			// 
			this.tbSourceDirectoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSourceDirectoryName.Location = new System.Drawing.Point(80, 32);
			this.tbSourceDirectoryName.Name = "tbSourceDirectoryName";
			this.tbSourceDirectoryName.Size = new System.Drawing.Size(352, 20);
			this.tbSourceDirectoryName.TabIndex = 1;
			this.tbSourceDirectoryName.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Source:";
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Please select the directory where your pictures are located.";
			this.folderBrowserDialog1.ShowNewFolderButton = false;
			// 
			// ucDirectorySelection
			// 
			this.Controls.Add(this.grpSource);
			this.Description = "Please select the source and destination directories below to retrieve and save available images to resize.";
			this.Name = "ucDirectorySelection";
			this.Size = new System.Drawing.Size(504, 208);
			this.Title = "Step 1 - Directory Selection";
			this.Controls.SetChildIndex(this.grpSource, 0);
			this.grpSource.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the raw text box content, which may be empty or point nowhere unless Validate
		/// has passed.
		/// </summary>
		public System.String SourceDirectoryName
		{
			get
			{
				return this.tbSourceDirectoryName.Text;
			}
		}

		public System.String DestinationDirectoryName
		{
			get
			{
				return this.tbDestinationDirectoryName.Text;
			}
		}

		private void btnChooseSourceDirectory_Click(object sender, System.EventArgs e)
		{
			this.folderBrowserDialog1.SelectedPath = this.tbSourceDirectoryName.Text;
			// This is reset on every click because the destination handler turns the new-folder
			// button on.
			this.folderBrowserDialog1.ShowNewFolderButton = false;
			this.folderBrowserDialog1.Description = "Please select the directory where you're pictures are located.";
			if(this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				this.tbSourceDirectoryName.Text = this.folderBrowserDialog1.SelectedPath;
				// A destination left empty is set to the same path as the source. Validate then
				// rejects the pair as identical until the user picks a different destination.
				if(this.tbDestinationDirectoryName.Text=="")
				{
					this.tbDestinationDirectoryName.Text = this.folderBrowserDialog1.SelectedPath;
				}
			}
		}

		private void btnChooseDestinationDirectory_Click(object sender, System.EventArgs e)
		{
			// The dialog opens at the current destination text. Cancelling leaves that text
			// unchanged.
			this.folderBrowserDialog1.SelectedPath = this.tbDestinationDirectoryName.Text;
			this.folderBrowserDialog1.ShowNewFolderButton = true;
			this.folderBrowserDialog1.Description = "Please select the directory into which you wish to place the resized images.";			
			if(this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				this.tbDestinationDirectoryName.Text = this.folderBrowserDialog1.SelectedPath;
			}
		}

		/// <summary>
		/// Copies saved settings straight into the boxes without checking them. Paths are only
		/// checked when Validate runs.
		/// </summary>
		public override void LoadState(ResizerSettings state)
		{
			this.tbSourceDirectoryName.Text = state.SourceDirectory;
			this.tbDestinationDirectoryName.Text = state.DestinationDirectory;
		}

		/// <summary>
		/// Checks run in this order: source empty, source missing on disk, destination empty,
		/// destination missing on disk, then source equal to destination. The first failure shows a
		/// message, focuses the offending box and returns false.
		/// </summary>
		public override bool Validate()
		{
			if(this.tbSourceDirectoryName.Text == "")
			{
				MessageBox.Show(this,"Please select a source folder.","Missing Information",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.tbSourceDirectoryName.Focus();
				return false;
			}

			if(!System.IO.Directory.Exists(this.tbSourceDirectoryName.Text))
			{
				MessageBox.Show(this,"Please select a valid source folder.","Invalid Information",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.tbSourceDirectoryName.Focus();
				return false;
			}

			if(this.tbDestinationDirectoryName.Text == "")
			{
				MessageBox.Show(this,"Please select a destination folder.","Missing Information",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.tbDestinationDirectoryName.Focus();
				return false;
			}

			if(!System.IO.Directory.Exists(this.tbDestinationDirectoryName.Text))
			{
				MessageBox.Show(this,"Please select a valid destination folder.","Invalid Information",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.tbDestinationDirectoryName.Focus();
				return false;
			}

			// Only reached once both directories exist. The comparison is an exact string match of
			// the two texts.
			if(this.tbSourceDirectoryName.Text == this.tbDestinationDirectoryName.Text)
			{
				MessageBox.Show(this,"Source and Destination Directories cannot be the same.","Invalid Selection",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				this.tbDestinationDirectoryName.Focus();
				return false;
			}

			return true;
		}
	}
}
