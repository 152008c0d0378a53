/*
 * Base wizard page: a white control with a light steel blue header that holds a bold title, a
 * description and a picture from resources. Title and Description read and write the header
 * labels. The virtual LoadState, StartStep and Validate either do nothing or accept by default, so
 * derived pages override only the hooks they need.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace pelbeDex.Apps.Resizer.UserControls
{
	public class WizardPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDescription;
		/// Required designer variable.
		private System.ComponentModel.Container components = null;
		
		public WizardPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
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
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardPage));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("pictureBox1.Image"));
			this.pictureBox1.Location = new System.Drawing.Point(440, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(56, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.panel1.Controls.Add(this.lblDescription);
			this.panel1.Controls.Add(this.lblTitle);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(512, 65);
			this.panel1.TabIndex = 1;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(16, 32);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(416, 32);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "[Description]";
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(16, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(416, 23);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "[Title]";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBaseWizardStep
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel1);
			this.Name = "ucBaseWizardStep";
			this.Size = new System.Drawing.Size(512, 352);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Stored only in the label, so the getter returns whatever text is currently displayed.
		/// </summary>
		public System.String Title
		{
			get
			{
				return this.lblTitle.Text;
			}		
			set
			{
				this.lblTitle.Text = value;
			}
		}

		public System.String Description
		{
			get
			{
				return this.lblDescription.Text;
			}		
			set
			{
				this.lblDescription.Text = value;
			}
		}

		public virtual void LoadState(ResizerSettings state)
		{
			
		}

		/// <summary>
		/// Called by the wizard when the step is shown after Next; the base page has nothing to start.
		/// </summary>
		public virtual void StartStep(ResizerSettings settings)
		{

		}

		/// <summary>
		/// Returns true, so a derived page that does not override this accepts any input.
		/// </summary>
		public virtual bool Validate()
		{
			return true;
		}
	}
}
