using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace pelbeDex.Apps.Resizer.UserControls
{
	/// <summary>
	/// Wizard step that resizes the selected images.
	/// </summary> 
	public class ResizePage : WizardPage
	{
		/// <summary>
		/// Counter for appended-name outputs. It is not reset in StartStep, so numbering continues
		/// across runs on the same page.
		/// </summary>
		private int conventionIndex =0;
		private ResizerSettings settings = null;
		private Button btnNext = null;
		private Button btnCancel = null;
		private Thread threadResizeImages = null;

		private GroupBox groupBox1;
		private ProgressBar pbCurrentStatus;
		private ProgressBar pbOverallStatus;
		private Label label1;
		private Label lblCurrentlyResizing;
		private Label lblCurrentStatus;
		private Label lblOverallResizeStatus;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ResizePage(Button nextButton, Button cancelButton)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Store references
			this.btnNext = nextButton;
			btnCancel = cancelButton;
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblCurrentStatus = new System.Windows.Forms.Label();
			this.lblOverallResizeStatus = new System.Windows.Forms.Label();
			this.lblCurrentlyResizing = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pbCurrentStatus = new System.Windows.Forms.ProgressBar();
			this.pbOverallStatus = new System.Windows.Forms.ProgressBar();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lblCurrentStatus);
			this.groupBox1.Controls.Add(this.lblOverallResizeStatus);
			this.groupBox1.Controls.Add(this.lblCurrentlyResizing);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.pbCurrentStatus);
			this.groupBox1.Controls.Add(this.pbOverallStatus);
			this.groupBox1.Location = new System.Drawing.Point(8, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 216);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Resizing Images:";
			// 
			// lblCurrentStatus
			// 
			this.lblCurrentStatus.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCurrentStatus.Location = new System.Drawing.Point(16, 80);
			this.lblCurrentStatus.Name = "lblCurrentStatus";
			this.lblCurrentStatus.Size = new System.Drawing.Size(368, 23);
			this.lblCurrentStatus.TabIndex = 5;
			this.lblCurrentStatus.Text = "Current Image Status: 0%";
			this.lblCurrentStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOverallResizeStatus
			// 
			this.lblOverallResizeStatus.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblOverallResizeStatus.Location = new System.Drawing.Point(16, 152);
			this.lblOverallResizeStatus.Name = "lblOverallResizeStatus";
			this.lblOverallResizeStatus.Size = new System.Drawing.Size(368, 23);
			this.lblOverallResizeStatus.TabIndex = 0;
			this.lblOverallResizeStatus.Text = "Overall Image Status: 0 of 0";
			this.lblOverallResizeStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCurrentlyResizing
			// 
			this.lblCurrentlyResizing.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCurrentlyResizing.Location = new System.Drawing.Point(112, 32);
			this.lblCurrentlyResizing.Name = "lblCurrentlyResizing";
			this.lblCurrentlyResizing.Size = new System.Drawing.Size(272, 23);
			this.lblCurrentlyResizing.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Currently Resizing:";
			// 
			// pbCurrentStatus
			// 
			this.pbCurrentStatus.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbCurrentStatus.Location = new System.Drawing.Point(16, 104);
			this.pbCurrentStatus.Name = "pbCurrentStatus";
			this.pbCurrentStatus.Size = new System.Drawing.Size(368, 23);
			this.pbCurrentStatus.TabIndex = 2;
			// 
			// pbOverallStatus
			// 
			this.pbOverallStatus.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbOverallStatus.Location = new System.Drawing.Point(16, 176);
			this.pbOverallStatus.Name = "pbOverallStatus";
			this.pbOverallStatus.Size = new System.Drawing.Size(368, 23);
			this.pbOverallStatus.TabIndex = 1;
			// 
			// ucResizeSelection
			// 
			this.Controls.Add(this.groupBox1);
			this.Description = "Please wait while your images are being resized. Once completed you can view you" +
				"r files or start over.";
			this.Name = "ucResizeSelection";
			this.Size = new System.Drawing.Size(416, 304);
			this.Title = "Finish Step - Images Are Being Resized";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region | Overrides																|
		
		public void AbortThread()
		{
			if (threadResizeImages != null)
			{
				threadResizeImages.Abort(); 
			}
		}

		/// <summary>
		/// Saves the settings and starts resizing the images in a background thread.
		/// </summary>
		public override void StartStep(ResizerSettings settings)
		{
			this.settings = settings;
			// Settings are saved before resizing starts, so they are kept even if resizing stops
			// partway.
			this.settings.SaveSettings();

			threadResizeImages = new Thread(new ThreadStart(threadResizeImages_DoWork));
			threadResizeImages.Start();
		}
		#endregion

		#region | Private Methods, Events, Delegates, Enums, and Constants			   |

		#region | Delegates and threads												    |

		private void threadResizeImages_DoWork()
		{
			try
			{
				this.Invoke((MethodInvoker)delegate
				{
					//Set up the information in the Overall Progress Bars to show progress.
					pbOverallStatus.Minimum = 0;
					pbOverallStatus.Maximum = settings.ResizedImages.Count;
					pbOverallStatus.Value = 0;
					this.lblOverallResizeStatus.Text = "Overall Image Status: 0 of " + this.settings.ResizedImages.Count.ToString();
				});
				//Go through the selected icons that were entered.
				foreach(string fileName in this.settings.ResizedImages)
				{
					FileInfo fi = new FileInfo(fileName);
					this.Invoke((MethodInvoker)delegate
					{
						//Set up the values for the Current Progress Bars.
						pbCurrentStatus.Minimum = 0;
						// Matches the 15 Value++ calls made per image: 6 here and 9 inside ScaleImage.
						// Each percent label is steps/15, e.g. step 11 is 11/15, about 73%.
						pbCurrentStatus.Maximum = 15;
						pbCurrentStatus.Value = 0;
						this.lblCurrentStatus.Text = "Current Image Status: 0%";
						this.lblCurrentlyResizing.Text = fi.Name;
					});

					//** Resize the image and store it in memory
					Image imgActual = Image.FromFile(fi.FullName);
					// Step 1 (7%). ScaleImage then takes steps 2 to 10 (13% to 67%) before control
					// returns here.
					this.ShowStatus("Current Image Status: 7%");
					Image imgResized = ScaleImage(imgActual,this.settings.ResizeToSize.Width, this.settings.ResizeToSize.Height);
					this.ShowStatus("Current Image Status: 73%");
					imgActual.Dispose();
					this.ShowStatus("Current Image Status: 80%");
               
					//**Determine the type of image we are saving :)
					System.Drawing.Imaging.ImageFormat imageFormat = ImageFormat.Bmp;
					// The output format follows the source extension. Bmp is kept for anything
					// unmatched.
					switch(fi.Extension.ToLower())
					{
						case ".jpg":
						case ".jpeg":
							imageFormat = ImageFormat.Jpeg;
							break;
						case ".gif":
							imageFormat = ImageFormat.Gif;
							break;
						case ".bmp":
							imageFormat = ImageFormat.Bmp;
							break;
						case ".png":
							imageFormat = ImageFormat.Png;
							break;
						case ".tiff":
							imageFormat = ImageFormat.Tiff;
							break;
						default:
							break;
					}
					this.ShowStatus("Current Image Status: 87%");

					//Write the file out to the destination directory
					if (!String.IsNullOrEmpty(this.settings.NamingConvention))
					{
						conventionIndex++;
						// Names the output convention-counter plus the original extension. For
						// example, with convention "x", the third saved "a.png" becomes "x-3.png" in
						// the destination folder.
						imgResized.Save(Path.Combine(this.settings.DestinationDirectory, this.settings.NamingConvention + "-" + this.conventionIndex.ToString() +  fi.Extension), imageFormat);
					}
					else
					{
						// Keeps the source file name, so a file of the same name in the
						// destination is replaced.
						imgResized.Save(Path.Combine(this.settings.DestinationDirectory, fi.Name), imageFormat);
					}
					this.ShowStatus("Current Image Status: 93%");

					//Dispose of the image we have created.
					imgResized.Dispose();
					this.ShowStatus("Current Image Status: 100%");
					this.Invoke((MethodInvoker)delegate
					{
						pbOverallStatus.Value++;
						this.lblOverallResizeStatus.Text = "Overall Image Status: " + pbOverallStatus.Value.ToString() + " of " + this.settings.ResizedImages.Count.ToString();
					});
				}
			}
			catch(Exception ex) when (!(ex is ThreadAbortException))
			{
				// An image that cannot be read or saved ends the run with its reason; closing the
				// window still ends the thread.
				this.Invoke((MethodInvoker)delegate
				{
					MessageBox.Show(this, "Could not resize " + this.lblCurrentlyResizing.Text + ". " + ex.Message, "Resize Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				});
				return;
			}
			// Reached only when every image was saved. A thrown exception skips enabling Next and
			// the success prompt.
			this.Invoke((MethodInvoker)delegate
			{
				this.btnNext.Enabled = true;
				this.btnCancel.Text = "Close";

				if (MessageBox.Show(this, "Successfully resized " + this.settings.ResizedImages.Count.ToString() + " images. Would you like to open the folder where the images are located?", "Resize Successful", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				{
					// Passing a folder path to Process.Start opens it in the shell.
					Process.Start(this.settings.DestinationDirectory);
				}
			});
		}

		/// <summary>
		/// Shows the current image status and advances its progress bar. The worker thread hands
		/// each change of the page's controls to the thread that made them, as Mono's controls
		/// are not safe to change from another thread.
		/// </summary>
		private void ShowStatus(string status)
		{
			this.Invoke((MethodInvoker)delegate
			{
				this.lblCurrentStatus.Text = status;
				this.pbCurrentStatus.Value++;
			});
		}

		/// <summary>
		/// Scales the image to fit into the desired size, centered on a new bitmap.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="desiredWidth">The width.</param>
		/// <param name="desiredHeight">The height.</param>
		/// <returns>The scaled image.</returns>
		private Image ScaleImage(Image image, int desiredWidth, int desiredHeight)
		{
			// Fits the whole source inside desiredWidth x desiredHeight without distorting it,
			// then centres it on the smaller axis. The output is always exactly the desired size.
			int sourceWidth = image.Width;
			int sourceHeight = image.Height;
			int sourceX = 0;
			int sourceY = 0;
			int destinationX = 0;
			int destinationY = 0;

			//Updte the progeress bar
			this.ShowStatus("Current Image Status: 13%");
			float ratio=0;
			float ratioX=0;
			float ratioY=0;

			ratioX = (float)desiredWidth / (float)sourceWidth;
			ratioY = (float)desiredHeight / (float)sourceHeight;

			// The smaller ratio wins so both sides fit. For example, 4000x3000 into 800x800 gives
			// ratioX 0.2 and ratioY 0.267, so ratio is 0.2. That draws 800x600 at destinationY
			// (800-600)/2 = 100.
			if (ratioY < ratioX)
			{
				ratio = ratioY;
				// Convert.ToInt16 rounds to the nearest whole pixel rather than truncating.
				destinationX = Convert.ToInt16((desiredWidth - (sourceWidth * ratio)) / 2);
			}
			else
			{
				ratio = ratioX;
				destinationY = Convert.ToInt16((desiredHeight -(sourceHeight * ratio)) / 2);
			}

			//Update the progeress bar
			this.ShowStatus("Current Image Status: 20%");

			// Truncates, so the drawn area can be a pixel short of the centred gap.
			int destinationWidth = (int)(sourceWidth * ratio);
			int destinationHeight = (int)(sourceHeight * ratio);

			//Update the progeress bar
			this.ShowStatus("Current Image Status: 27%");


			//Create a new bitmap object to be the new image.
			Bitmap bmPhoto = new Bitmap(desiredWidth, desiredHeight, PixelFormat.Format24bppRgb);
			
			//Update the progeress bar
			this.ShowStatus("Current Image Status: 33%");
			

			// Copies the source DPI so the output carries the same resolution metadata. A source
			// with no resolution, reported as 0, keeps the new bitmap's own.
			if(image.HorizontalResolution > 0 && image.VerticalResolution > 0)
				bmPhoto.SetResolution(image.HorizontalResolution, image.VerticalResolution);

			//Update the progeress bar
			this.ShowStatus("Current Image Status: 40%");

			Graphics graphics = Graphics.FromImage(bmPhoto);
			//Update the progeress bar
			this.ShowStatus("Current Image Status: 47%");

			// The bands the scaled picture does not cover keep this clear colour.
			graphics.Clear(Color.Empty);
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			//Update the progeress bar
			this.ShowStatus("Current Image Status: 53%");

			//Actually stretch the bitmap onto the image holder

			graphics.DrawImage(image, new Rectangle(destinationX, destinationY, destinationWidth, destinationHeight), new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), GraphicsUnit.Pixel);

			//Update the progeress bar
			this.ShowStatus("Current Image Status: 60%");
			graphics.Dispose();
			//Update the progeress bar
			this.ShowStatus("Current Image Status: 67%");

			return bmPhoto;
		}

		#endregion

		#endregion
	}
}
