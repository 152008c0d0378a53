/*
 * Wizard page where the user picks one of six preset output sizes and, optionally, a naming
 * convention for the output files. ResizeWidth and ResizeHeight turn whichever radio button is
 * checked into pixel numbers. The unit combo only rewrites the button captions, so the chosen
 * units never change the returned size. Validate rejects the page when naming is on but no name is
 * typed, and Naming and Convention expose those two inputs.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace pelbeDex.Apps.Resizer.UserControls
{
	public class SizeSelectionControl : pelbeDex.Apps.Resizer.UserControls.WizardPage
	{
		#region Class Members

		// Private Members
		private System.Windows.Forms.GroupBox grpSize;
		private System.Windows.Forms.RadioButton rb800;
		private System.Windows.Forms.RadioButton rb1024;
		private System.Windows.Forms.RadioButton rb640;
		private System.Windows.Forms.RadioButton rb320;
		private System.Windows.Forms.RadioButton rb1600;
		private System.Windows.Forms.RadioButton rb1280;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbUseNaming;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbConvention;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbDisplay;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor/Destructor
		public SizeSelectionControl()
		{
			
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();

			// Set combobox item
			this.cbDisplay.SelectedIndex = 0;

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.grpSize = new System.Windows.Forms.GroupBox();
			this.cbDisplay = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.rb1600 = new System.Windows.Forms.RadioButton();
			this.rb320 = new System.Windows.Forms.RadioButton();
			this.rb640 = new System.Windows.Forms.RadioButton();
			this.rb1024 = new System.Windows.Forms.RadioButton();
			this.rb800 = new System.Windows.Forms.RadioButton();
			this.rb1280 = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbConvention = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbUseNaming = new System.Windows.Forms.CheckBox();
			this.grpSize.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSize
			// 
			this.grpSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSize.Controls.Add(this.cbDisplay);
			this.grpSize.Controls.Add(this.label1);
			this.grpSize.Controls.Add(this.rb1600);
			this.grpSize.Controls.Add(this.rb320);
			this.grpSize.Controls.Add(this.rb640);
			this.grpSize.Controls.Add(this.rb1024);
			this.grpSize.Controls.Add(this.rb800);
			this.grpSize.Controls.Add(this.rb1280);
			this.grpSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSize.Location = new System.Drawing.Point(8, 80);
			this.grpSize.Name = "grpSize";
			this.grpSize.Size = new System.Drawing.Size(480, 128);
			this.grpSize.TabIndex = 2;
			this.grpSize.TabStop = false;
			this.grpSize.Text = "Image Size:";
			// 
			// cbDisplay
			// 
			this.cbDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplay.Items.AddRange(new object[] {
														"Pixels",
														"Inches",
														"Centimeters"});
			this.cbDisplay.Location = new System.Drawing.Point(104, 24);
			this.cbDisplay.Name = "cbDisplay";
			this.cbDisplay.Size = new System.Drawing.Size(121, 21);
			this.cbDisplay.TabIndex = 7;
			this.cbDisplay.SelectedIndexChanged += new System.EventHandler(this.cbDisplay_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.TabIndex = 6;
			this.label1.Text = "Display Size in:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rb1600
			// 
			this.rb1600.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb1600.Location = new System.Drawing.Point(48, 56);
			this.rb1600.Name = "rb1600";
			this.rb1600.Size = new System.Drawing.Size(136, 24);
			this.rb1600.TabIndex = 5;
			this.rb1600.Text = "1600 x 1200";
			// 
			// rb320
			// 
			this.rb320.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb320.Location = new System.Drawing.Point(336, 88);
			this.rb320.Name = "rb320";
			this.rb320.Size = new System.Drawing.Size(136, 24);
			this.rb320.TabIndex = 4;
			this.rb320.Text = "320 x 240";
			// 
			// rb640
			// 
			this.rb640.Checked = true;
			this.rb640.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rb640.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb640.Location = new System.Drawing.Point(200, 88);
			this.rb640.Name = "rb640";
			this.rb640.Size = new System.Drawing.Size(136, 24);
			this.rb640.TabIndex = 3;
			this.rb640.TabStop = true;
			this.rb640.Text = "640 x 480";
			// 
			// rb1024
			// 
			this.rb1024.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb1024.Location = new System.Drawing.Point(336, 56);
			this.rb1024.Name = "rb1024";
			this.rb1024.Size = new System.Drawing.Size(136, 24);
			this.rb1024.TabIndex = 2;
			this.rb1024.Text = "1024 x 780";
			// 
			// rb800
			// 
			this.rb800.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb800.Location = new System.Drawing.Point(48, 88);
			this.rb800.Name = "rb800";
			this.rb800.Size = new System.Drawing.Size(136, 24);
			this.rb800.TabIndex = 1;
			this.rb800.Text = "800 x 600";
			// 
			// rb1280
			// 
			this.rb1280.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb1280.Location = new System.Drawing.Point(200, 56);
			this.rb1280.Name = "rb1280";
			this.rb1280.Size = new System.Drawing.Size(136, 24);
			this.rb1280.TabIndex = 0;
			this.rb1280.Text = "1280 x 1024";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbConvention);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cbUseNaming);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 216);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 136);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Naming Convention:";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(128, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Output: MyPictures-1.jpg";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(128, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "Example: MyPictures";
			// 
			// tbConvention
			// 
			this.tbConvention.Enabled = false;
			this.tbConvention.Location = new System.Drawing.Point(128, 56);
			this.tbConvention.Name = "tbConvention";
			this.tbConvention.Size = new System.Drawing.Size(144, 20);
			this.tbConvention.TabIndex = 2;
			this.tbConvention.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 56);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "Convention Name:";
			// 
			// cbUseNaming
			// 
			this.cbUseNaming.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbUseNaming.Location = new System.Drawing.Point(16, 24);
			this.cbUseNaming.Name = "cbUseNaming";
			this.cbUseNaming.Size = new System.Drawing.Size(208, 24);
			this.cbUseNaming.TabIndex = 0;
			this.cbUseNaming.Text = "Use Naming Convention";
			this.cbUseNaming.CheckedChanged += new System.EventHandler(this.cbUseNaming_CheckedChanged);
			// 
			// SizeSelectionControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.grpSize);
			this.Description = "Please select the size you wish to resize the selected images to.  Also, if you w" +
				"ould like to apply a naming convention, you can choose to do this as well below.";
			this.Name = "ucSizeSelection";
			this.Size = new System.Drawing.Size(504, 368);
			this.Title = "Step 3 of 3 - Size Selection and Naming Convention";
			this.Controls.SetChildIndex(this.grpSize, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.grpSize.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Custom Methods
		public int ResizeWidth
		{
			get
			{
				// The six buttons share grpSize, so the user can check only one at a time; with
				// none checked, width and height fall back to 640 x 480.
				if(this.rb1280.Checked)
					return 1280;
				else if(this.rb800.Checked)
					return 800;
				else if(this.rb1024.Checked)
					return 1024;
				else if(this.rb640.Checked)
					return 640;
				else if(this.rb320.Checked)
					return 320;
				else if(this.rb1600.Checked)
					 return 1600;
				else
					return 640;
			}
		}

		public int ResizeHeight
		{
			get
			{
				if(this.rb1280.Checked)
					return 1024;
				else if(this.rb800.Checked)
					return 600;
				else if(this.rb1024.Checked)
					return 768;
				else if(this.rb640.Checked)
					return 480;
				else if(this.rb320.Checked)
					return 240;
				else if(this.rb1600.Checked)
					return 1200;
				else
					return 480;
			}
		}

		// This method is raised during the validation step of the wizard
		public override bool Validate()
		{
			if(this.cbUseNaming.Checked)
			{
				// Only an empty string fails; a name made of spaces passes, and with naming
				// unchecked the text is ignored.
				if(this.tbConvention.Text == "")
				{
					MessageBox.Show(this, "Please enter a naming convention name.", "Missing Information",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbConvention.Focus();
					// Focus moves to the empty box so the user can type the name before moving on
					// again.
					return false;
				}
			}

			// Return True since validation has passed
			return true;

		}

		public bool Naming
		{
			get
			{
				return this.cbUseNaming.Checked;
			}
		}

		public string Convention
		{
			get
			{
				return this.tbConvention.Text;
			}
		}

		#endregion

		#region Event Handlers
		private void cbUseNaming_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the name box editable only while naming is on, matching its disabled state at
			// start.
			this.tbConvention.Enabled = this.cbUseNaming.Checked;
		}

		private void cbDisplay_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Inch captions assume 72 pixels per inch, and centimetres multiply those by 2.54,
			// e.g. 1600 / 72 = 22.22 in and 22.22 x 2.54 = 56.44 cm.
			switch(this.cbDisplay.SelectedItem.ToString())
			{
				case "Pixels":
					this.rb1600.Text = "1600 x 1200";
					this.rb1280.Text = "1280 x 1024";
					this.rb1024.Text = "1024 x 768";
					this.rb800.Text = "800 x 600";
					this.rb640.Text = "640 x 480";
					this.rb320.Text = "320 x 240";
					break;
				case "Inches":
					this.rb1600.Text = "22.22in x 16.67in";
					this.rb1280.Text = "17.78in x 14.22in";
					this.rb1024.Text = "14.22in x 10.67in";
					this.rb800.Text = "11.11in x 8.33in";
					this.rb640.Text = "8.89in x 6.67in";
					this.rb320.Text = "4.44in x 3.33in";
					break;
				case "Centimeters":
					this.rb1600.Text = "56.44cm x 42.33cm";
					this.rb1280.Text = "45.16cm x 36.12cm";
					this.rb1024.Text = "36.12cm x 27.09cm";
					this.rb800.Text = "28.22cm x 21.17cm";
					this.rb640.Text = "22.58cm x 16.93cm";
					this.rb320.Text = "11.29cm x 8.47cm";
					break;
			}
		}
		#endregion
	}
}
