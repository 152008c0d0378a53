/*
 * Wraps one ProgressBar in a user control: Minimum, Maximum and Value read and write the inner bar
 * directly, and setting Value equal to Maximum hides the whole control.
 */
#region Using Directives
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace pelbeDex.Apps.Resizer
{
	public class AutoHideProgressBar : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ProgressBar pbCurrentStatus;

		public AutoHideProgressBar()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.pbCurrentStatus = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// pbCurrentStatus
			// 
			this.pbCurrentStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbCurrentStatus.Location = new System.Drawing.Point(8, 0);
			this.pbCurrentStatus.Name = "pbCurrentStatus";
			this.pbCurrentStatus.Size = new System.Drawing.Size(304, 22);
			this.pbCurrentStatus.TabIndex = 4;
			// 
			// AutoHideProgressBar
			// 
			this.Controls.Add(this.pbCurrentStatus);
			this.Name = "AutoHideProgressBar";
			this.Size = new System.Drawing.Size(320, 30);
			this.ResumeLayout(false);

		}

		public int Minimum
		{
			get
			{
				return this.pbCurrentStatus.Minimum;
			}

			set
			{
				this.pbCurrentStatus.Minimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				return this.pbCurrentStatus.Maximum;
			}
			set
			{
				this.pbCurrentStatus.Maximum = value;
			}
		}

		public int Value
		{
			get
			{
				return this.pbCurrentStatus.Value;
			}
			set
			{
				this.pbCurrentStatus.Value = value;

				// With Maximum 100, setting Value to 100 hides the control; lower values leave its
				// visibility unchanged.
				if(value == pbCurrentStatus.Maximum)
					// Hide the control
					this.Visible = false;
			}
		}
	}
}
