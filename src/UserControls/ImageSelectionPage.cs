using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

namespace pelbeDex.Apps.Resizer.UserControls
{
	/// <summary>
	/// Wizard step that lets the user choose the images to resize.
	/// </summary> 
	public class ImageSelectionPage : WizardPage
	{
		private AutoHideProgressBar	progressBar = null;
		private Button	btnBack = null;
		private Button	btnNext = null;

		private ListView	lvImages = null;
		private Button		btnUnselectAll;
		private Button		btnSelectAll;

		private ImageList	imageList = null;
		private ResizerSettings settings = null;
		private Thread		threadIntializeControl = null;
		private Thread		threadLoadImages = null;
		private ArrayList	alImages = null;
		private GroupBox grpImages;
		private Label lblMessage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ImageSelectionPage(AutoHideProgressBar progressBar, Button backButton, Button nextButton)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Store references
			this.progressBar = progressBar;
			this.btnBack = backButton;
			this.btnNext = nextButton;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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


		#region | Component Designer generated code                                |
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grpImages = new System.Windows.Forms.GroupBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnUnselectAll = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.lvImages = new System.Windows.Forms.ListView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.grpImages.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpImages
			// 
			this.grpImages.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpImages.Controls.Add(this.lblMessage);
			this.grpImages.Controls.Add(this.btnUnselectAll);
			this.grpImages.Controls.Add(this.btnSelectAll);
			this.grpImages.Controls.Add(this.lvImages);
			this.grpImages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpImages.Location = new System.Drawing.Point(8, 80);
			this.grpImages.Name = "grpImages";
			this.grpImages.Size = new System.Drawing.Size(456, 184);
			this.grpImages.TabIndex = 2;
			this.grpImages.TabStop = false;
			this.grpImages.Text = "Image Selection";
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lblMessage.Location = new System.Drawing.Point(208, 152);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(240, 23);
			this.lblMessage.TabIndex = 3;
			this.lblMessage.Text = "Please Wait.  Your images are being loaded.";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnUnselectAll
			// 
			this.btnUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnUnselectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnUnselectAll.Location = new System.Drawing.Point(104, 152);
			this.btnUnselectAll.Name = "btnUnselectAll";
			this.btnUnselectAll.TabIndex = 2;
			this.btnUnselectAll.Text = "Unselect All";
			this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_OnClick);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelectAll.Location = new System.Drawing.Point(16, 152);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.TabIndex = 1;
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_OnClick);
			// 
			// lvImages
			// 
			this.lvImages.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvImages.CheckBoxes = true;
			this.lvImages.LargeImageList = this.imageList;
			this.lvImages.Location = new System.Drawing.Point(16, 24);
			this.lvImages.Name = "lvImages";
			this.lvImages.Size = new System.Drawing.Size(432, 120);
			this.lvImages.TabIndex = 0;
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageList.ImageSize = new System.Drawing.Size(80, 60);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ucImageSelection
			// 
			this.Controls.Add(this.grpImages);
			this.Description = "Please select the images you wish to automatically resize.";
			this.Name = "ucImageSelection";
			this.Size = new System.Drawing.Size(472, 272);
			this.Title = "Step 2 - Image Selection";
			this.Controls.SetChildIndex(this.grpImages, 0);
			this.grpImages.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region | Overrides																|



		/// <summary>
		/// Initializes the control by shoving the images into a ListView.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public override void StartStep(ResizerSettings settings)
		{
			this.settings = settings;
			// Back and Next again can come while the thumbnails still load; the earlier thread
			// ends here, so that it adds nothing to the new list or its progress bar.
			this.AbortThreads();
			imageList.Images.Clear();
			// Index 0 must be this placeholder. New items are created with ImageIndex 0, and
			// LoadImageList treats index 0 as "thumbnail not loaded yet", so the list is cleared
			// first to put it there.
			imageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("pelbeDex.Apps.Resizer.Images.Picture8060.png")));
			// The list makes its own copy of an added image only once its handle exists, so the
			// handle is made before LoadImageList adds and disposes the thumbnails.
			IntPtr imageListHandle = imageList.Handle;
			lvImages.Items.Clear();
			threadIntializeControl = new Thread(new ThreadStart(threadIntializeControl_DoWork));
			threadIntializeControl.Start();
		}


		/// <summary>
		/// Refuses to leave the step with nothing ticked. Otherwise it replaces ResizedImages with
		/// the full paths of the checked items, in list order.
		/// </summary>
		public override bool Validate()
		{
			if(lvImages.CheckedItems.Count == 0)
			{
				MessageBox.Show(this, "No Images were Selected.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else
			{
				//Store Data
				settings.ResizedImages.Clear(); 
				// Tag holds the full path set when the item was built; Text holds only the file
				// name.
				foreach(ListViewItem item in lvImages.CheckedItems)
					settings.ResizedImages.Add(item.Tag);
			}
			return true;
		}

		public void AbortThreads()
		{
			if (threadIntializeControl != null)
			{
				threadIntializeControl.Abort(); 
			}
			if (threadLoadImages != null)
			{
				threadLoadImages.Abort(); 
			}
		}

		#endregion

		#region | Private Methods, Events, Delegates, Enums, and Constants			   |

		/// <summary>
		/// Reuses the shared progress bar. Its Maximum is still the file count from the scan, and
		/// the thumbnail pass adds one per listed image, which is never more than that count.
		/// </summary>
		public void StartThumbnailThread()
		{
			progressBar.Value = 0;
			progressBar.Visible = true;
			threadLoadImages = new Thread(new ThreadStart(LoadImages_Thread));
			threadLoadImages.Start();
		}

		/// <summary>
		/// Loads the Image list. Can only be called from the worker thread, which hands each change
		/// of the controls to the thread that made them.
		/// </summary>
		/// <param name="items">The list view items whose thumbnails are added to the image list control.</param>
		private void LoadImageList(ArrayList items)
		{
			// Walks the items gathered by the scan (alImages), not lvImages.Items, so removing an
			// item from the view does not disturb this loop.
			foreach(ListViewItem item in items)
			{
				// Only load the image once.
				if(item.ImageIndex == 0)
				{
					try
					{
						// Load the image
						Image image = Image.FromFile((string)item.Tag);
						// The list and its images are changed on the thread that made them.
						this.Invoke((MethodInvoker)delegate
						{
							// Color.Empty is passed as the mask colour for each thumbnail.
							// The image list keeps its own copy scaled to its 80x60 ImageSize, which
							// is why the decoded source can be disposed right after.
							item.ImageIndex = this.imageList.Images.Add(image, Color.Empty);
							image.Dispose();
						});
					}
					catch(Exception ex) when (!(ex is ThreadAbortException))
					{
						// Remove broken images, and those that can no longer be read, from the list.
						this.Invoke((MethodInvoker)delegate { this.lvImages.Items.Remove(item); });
					}
				}

				// Increment the progress bar.
				this.Invoke((MethodInvoker)delegate { this.progressBar.Value++; });
			}

			// Hide the progress bar.
			this.Invoke((MethodInvoker)delegate { this.progressBar.Visible = false; });
		}


		#region | Events																	|
		
		/// <summary>
		/// Checks all images.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void btnSelectAll_OnClick(object sender, EventArgs e)
		{
			foreach(ListViewItem lvItem in lvImages.Items)
			{
				lvItem.Checked = true;
			}
		}


		/// <summary>
		/// Unchecks all images.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void btnUnselectAll_OnClick(object sender, EventArgs e)
		{
			foreach(ListViewItem lvItem in lvImages.Items)
			{
				lvItem.Checked = false;
			}
		}
		
		#endregion

		#region | Delegates and threads												    |
		
		/// <summary>
		/// Loads the important collections and determines if we have enough data to move on.
		/// </summary>
		private void threadIntializeControl_DoWork()
		{
			// Mono's controls are not safe to change from another thread, so the scan, which
			// fills the list, runs on the thread that made them.
			if(this.InvokeRequired)
			{
				this.Invoke(new ThreadStart(threadIntializeControl_DoWork));
				return;
			}

			//Boolean to determine if we have found images or not
			bool imagesFound =false;
			// A source folder that cannot be read shows its reason in place of this message.
			string message = "No images were found in your source directory.";
			try
			{
				// disable the buttons

				this.btnSelectAll.Enabled = false;
				this.btnUnselectAll.Enabled = false;
				this.btnBack.Enabled = false;
				this.btnNext.Enabled = false;
				this.lblMessage.Visible = true;
				//Get a list of all the files in the source directory.
				string[] files = Directory.GetFiles(this.settings.SourceDirectory);
				alImages = new ArrayList();
				this.progressBar.Visible = true;
				this.progressBar.Value = 0;
				this.progressBar.Minimum = 0;
				this.progressBar.Maximum = files.Length;
				foreach(string fileName in files)
				{
					FileInfo fi = new FileInfo(fileName);
					// Only these six extensions are listed, compared without regard to case.
					if(fi.Extension.ToLower() == ".jpg" || fi.Extension.ToLower() == ".jpeg" ||
						fi.Extension.ToLower() == ".gif" || fi.Extension.ToLower() == ".bmp" ||
						fi.Extension.ToLower() == ".png" || fi.Extension.ToLower() == ".tiff")
					{
						// Zero-length files are skipped and do not count as found images.
						if (fi.Length > 0)
						{
							imagesFound = true;
							ListViewItem lvItem = new ListViewItem(fi.Name, 0);
							lvItem.Tag = fileName;
							lvItem.Checked = true;
							lvImages.Items.Add(lvItem);
							alImages.Add(lvItem);
						}
					}
					// Advances once per directory entry, listed or not, so the bar ends at
					// files.Length.
					this.progressBar.Value++;
				}
			}
			catch(Exception ex)
			{
				message = ex.Message;
			}
			finally
			{
				// Runs even when the scan throws, so the buttons and message are always restored.
				if (imagesFound)
				{
					StartThumbnailThread();								
					btnSelectAll.Enabled = true;
					btnUnselectAll.Enabled = true;
					btnBack.Enabled = true;
					btnNext.Enabled = true;
					this.lblMessage.Visible = false;
				}
				else
				{
					btnSelectAll.Enabled = false;
					btnUnselectAll.Enabled = false;
					// Back stays enabled so another source folder can be chosen.
					btnBack.Enabled = true;
					btnNext.Enabled = false;
					this.lblMessage.Visible = false;
					MessageBox.Show(this, message, "No Images Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		
		/// <summary>
		/// Loads the images in a background thread
		/// </summary>
		private void LoadImages_Thread()
		{
			this.LoadImageList(alImages);
		}



		#endregion
		#endregion
	}
}
