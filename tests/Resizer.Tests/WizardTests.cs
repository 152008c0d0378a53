/*
 * Drives a real ResizerWizard through its named controls, with fresh temporary source and
 * destination folders for each test filled with solid-colour images drawn on the spot. Start must
 * run before any helper that calls Find, because they all search the wizard field it sets. Clicks
 * pump the message loop once with DoEvents. Work that finishes later, such as thumbnail loading,
 * scanning and resizing, is polled with WaitFor until the UI reaches the expected state. Every
 * message box is answered by the MessageBoxAnswerer, and the tests check the caption, and
 * sometimes the text, it recorded.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace pelbeDex.Apps.Resizer.Tests
{
	/// <summary>
	/// Drives the wizard window as Main builds it, through its own buttons and boxes.
	/// </summary>
	public sealed class WizardTests : IDisposable
	{
		private readonly string source;
		private readonly string destination;
		private readonly MessageBoxAnswerer answerer = new MessageBoxAnswerer();
		private ResizerWizard wizard;

		public WizardTests()
		{
			string root = Path.Combine(Path.GetTempPath(), "resizer-" + Guid.NewGuid().ToString("N"));
			this.source = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
			this.destination = Directory.CreateDirectory(Path.Combine(root, "destination")).FullName;
		}

		public void Dispose()
		{
			// The Cancel test already disposes the wizard, so Close is only called on a window
			// that is still open.
			if(this.wizard != null && !this.wizard.IsDisposed)
				this.wizard.Close();
			this.answerer.Dispose();
			// Deletes the common parent of source and destination; the recursive delete still
			// succeeds when a test has already removed one of the two folders.
			Directory.Delete(Path.GetDirectoryName(this.source), true);
		}

		#region Helpers

		private T Find<T>(string name) where T : Control
		{
			// Searches nested controls, and Single throws when no control or more than one control
			// has the name, so a missing or duplicated name fails the test instead of acting on
			// the wrong control.
			return (T)this.wizard.Controls.Find(name, true).Single();
		}

		private bool Showing(string page)
		{
			return this.Find<Control>(page).Visible;
		}

		private void Click(string button)
		{
			// PerformClick does nothing on a button that cannot be selected, so a disabled button
			// would otherwise be skipped silently instead of failing here.
			Assert.True(this.Find<Button>(button).Enabled, button + " is off");
			this.Find<Button>(button).PerformClick();
			Application.DoEvents();
		}

		private static void WaitFor(Func<bool> condition)
		{
			// Each pass runs DoEvents so that results posted back to the UI thread are handled,
			// then sleeps 20 ms; the condition gets 60 seconds before the test fails.
			DateTime end = DateTime.Now.AddSeconds(60);
			while(!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		private string LastCaption()
		{
			return this.answerer.Captions.LastOrDefault();
		}

		private void MakeImage(string name, int width, int height, Color color, ImageFormat format)
		{
			using(Bitmap bitmap = new Bitmap(width, height))
			{
				using(Graphics graphics = Graphics.FromImage(bitmap))
					graphics.Clear(color);
				bitmap.Save(Path.Combine(this.source, name), format);
			}
		}

		private void Start()
		{
			this.wizard = new ResizerWizard();
			this.wizard.Show();
			Application.DoEvents();
		}

		private void Folders(string sourceText, string destinationText)
		{
			this.Find<TextBox>("tbSourceDirectoryName").Text = sourceText;
			this.Find<TextBox>("tbDestinationDirectoryName").Text = destinationText;
		}

		/// <summary>
		/// Step 1 to Step 2, waiting until every thumbnail is in and the progress bar is hidden.
		/// </summary>
		private ListView StepTwo(int images)
		{
			this.Folders(this.source, this.destination);
			this.Click("btnNext");
			ListView list = this.Find<ListView>("lvImages");
			// Ready means the item count matches, every item has an ImageIndex above 0, the
			// progress bar is hidden and Next is enabled again; checking the count alone could
			// pass while thumbnails are still loading.
			WaitFor(() => list.Items.Count == images && list.Items.Cast<ListViewItem>().All(i => i.ImageIndex > 0)
				&& !this.Find<Control>("progressBar").Visible && this.Find<Button>("btnNext").Enabled);
			return list;
		}

		#endregion

		[Fact]
		public void StartShowsStepOneWithTheFoldersSavedLastTime()
		{
			ResizerSettings last = new ResizerSettings();
			last.SourceDirectory = this.source;
			last.DestinationDirectory = this.destination;
			// A wizard constructed after this call is expected to read these saved folders back
			// into the step-one boxes.
			last.SaveSettings();

			this.Start();

			Assert.True(this.Showing("directorySelectionStep"));
			Assert.Equal(this.source, this.Find<TextBox>("tbSourceDirectoryName").Text);
			Assert.Equal(this.destination, this.Find<TextBox>("tbDestinationDirectoryName").Text);
			Assert.False(this.Find<Button>("btnBack").Enabled);
		}

		[Fact]
		public void StepOneRefusesEachMissingOrSameFolderAndGoesOnWithTwoRealOnes()
		{
			string missing = Path.Combine(this.source, "missing");
			this.Start();

			// Each row gives the source text, the destination text and the caption expected. Each
			// refusal must raise exactly one box and leave step one showing.
			foreach(string[] refused in new string[][] {
				new string[] {"", this.destination, "Missing Information"},
				new string[] {missing, this.destination, "Invalid Information"},
				new string[] {this.source, "", "Missing Information"},
				new string[] {this.source, missing, "Invalid Information"},
				new string[] {this.source, this.source, "Invalid Selection"}})
			{
				int before = this.answerer.Captions.Length;
				this.Folders(refused[0], refused[1]);
				this.Click("btnNext");
				Assert.Equal(before + 1, this.answerer.Captions.Length);
				Assert.Equal(refused[2], this.LastCaption());
				Assert.True(this.Showing("directorySelectionStep"));
			}

			this.Folders(this.source, this.destination);
			this.Click("btnNext");
			Assert.True(this.Showing("imageSelectionPage"));
		}

		[Fact]
		public void StepTwoListsTheNonEmptyImagesOfTheSixExtensionsAndRefusesWhenNoneIsTicked()
		{
			this.MakeImage("a.jpg", 40, 30, Color.Red, ImageFormat.Jpeg);
			this.MakeImage("b.JPEG", 40, 30, Color.Red, ImageFormat.Jpeg);
			this.MakeImage("c.gif", 40, 30, Color.Red, ImageFormat.Gif);
			this.MakeImage("d.bmp", 40, 30, Color.Red, ImageFormat.Bmp);
			this.MakeImage("e.png", 40, 30, Color.Red, ImageFormat.Png);
			this.MakeImage("f.tiff", 40, 30, Color.Red, ImageFormat.Tiff);
			// A half-written picture cannot be read, so it is dropped from the list
			byte[] png = File.ReadAllBytes(Path.Combine(this.source, "e.png"));
			// Of nine files only six are expected to be listed: the truncated g.png, the zero-byte
			// empty.png and notes.txt are left out.
			File.WriteAllBytes(Path.Combine(this.source, "g.png"), png.Take(png.Length - 40).ToArray());
			File.WriteAllBytes(Path.Combine(this.source, "empty.png"), new byte[0]);
			File.WriteAllText(Path.Combine(this.source, "notes.txt"), "not an image");
			this.Start();

			ListView list = this.StepTwo(6);

			// Names are sorted before comparing because the test does not rely on the order in
			// which the list is filled.
			Assert.Equal(new string[] {"a.jpg", "b.JPEG", "c.gif", "d.bmp", "e.png", "f.tiff"},
				list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
			Assert.True(list.Items.Cast<ListViewItem>().All(i => i.Checked));

			this.Click("btnUnselectAll");
			Assert.Empty(list.CheckedItems);
			this.Click("btnNext");
			Assert.Equal("Missing Information", this.LastCaption());
			Assert.True(this.Showing("imageSelectionPage"));

			this.Click("btnSelectAll");
			Assert.Equal(6, list.CheckedItems.Count);
			this.Click("btnNext");
			Assert.True(this.Showing("sizeSelectionControl"));
		}

		[Fact]
		public void StepTwoWithoutImagesSaysSoAndLeavesOnlyBackOn()
		{
			File.WriteAllText(Path.Combine(this.source, "notes.txt"), "not an image");
			this.Start();
			this.Folders(this.source, this.destination);

			this.Click("btnNext");
			WaitFor(() => this.LastCaption() == "No Images Found");

			WaitFor(() => this.Find<Button>("btnBack").Enabled);
			// With no images, Next stays disabled and Back is the only way on.
			Assert.False(this.Find<Button>("btnNext").Enabled);
			Assert.Empty(this.Find<ListView>("lvImages").Items);

			// A source folder gone before the scan reads it: the box gives the reason
			this.Click("btnBack");
			int before = this.answerer.Captions.Length;
			// PerformClick is used here instead of Click, so no DoEvents runs before the source
			// folder is deleted.
			this.Find<Button>("btnNext").PerformClick();
			Directory.Delete(this.source, true);
			WaitFor(() => this.answerer.Captions.Length > before && this.Find<Button>("btnBack").Enabled);
			Assert.Equal("No Images Found", this.LastCaption());
			// The last box's text must include the source path, which identifies the folder that
			// could not be read.
			Assert.Contains(this.source, this.answerer.Texts.Last());
			Assert.False(this.Find<Button>("btnNext").Enabled);
		}

		[Fact]
		public void StepThreeShowsTheUnitsAndRefusesAnEmptyConventionWhileNamingIsTicked()
		{
			this.MakeImage("a.png", 40, 30, Color.Red, ImageFormat.Png);
			this.Start();
			this.StepTwo(1);
			this.Click("btnNext");

			ComboBox units = this.Find<ComboBox>("cbDisplay");
			// Index 1 gives the sizes in inches and index 2 in centimetres, as the expected radio
			// button texts show.
			units.SelectedIndex = 1;
			Assert.Equal("22.22in x 16.67in", this.Find<RadioButton>("rb1600").Text);
			units.SelectedIndex = 2;
			Assert.Equal("11.29cm x 8.47cm", this.Find<RadioButton>("rb320").Text);

			TextBox convention = this.Find<TextBox>("tbConvention");
			// The convention box is enabled only while cbUseNaming is ticked.
			Assert.False(convention.Enabled);
			this.Find<CheckBox>("cbUseNaming").Checked = true;
			Assert.True(convention.Enabled);

			this.Click("btnNext");
			Assert.Equal("Missing Information", this.LastCaption());
			Assert.True(this.Showing("sizeSelectionControl"));
		}

		[Fact]
		public void FinishWritesEachImageFittedAndCentredUnderTheConventionThenUnderItsOwnName()
		{
			this.MakeImage("wide.png", 400, 100, Color.Red, ImageFormat.Png);
			this.MakeImage("tall.bmp", 100, 400, Color.Blue, ImageFormat.Bmp);
			// GetFiles order is taken as the list order, so pic-1 is expected to carry the
			// extension of the first file returned and pic-2 that of the second.
			string[] order = Directory.GetFiles(this.source).Select(Path.GetExtension).ToArray();
			this.Start();

			// With a naming convention: <convention>-N<ext>, numbered in list order
			this.StepTwo(2);
			this.Click("btnNext");
			this.Find<RadioButton>("rb320").Checked = true;
			this.Find<CheckBox>("cbUseNaming").Checked = true;
			this.Find<TextBox>("tbConvention").Text = "pic";
			this.Click("btnNext");
			// Back is disabled while the resize runs.
			Assert.False(this.Find<Button>("btnBack").Enabled);
			WaitFor(() => this.LastCaption() == "Resize Successful");
			WaitFor(() => this.Find<Button>("btnNext").Enabled);

			Assert.Equal(new string[] {"pic-1" + order[0], "pic-2" + order[1]},
				Directory.GetFiles(this.destination).Select(Path.GetFileName).OrderBy(n => n));
			// After a successful run Cancel is relabelled Close.
			Assert.Equal("Close", this.Find<Button>("btnCancel").Text);
			ResizerSettings saved = new ResizerSettings();
			// A fresh ResizerSettings is expected to load the folders that the finished run saved.
			Assert.Equal(this.source, saved.SourceDirectory);
			Assert.Equal(this.destination, saved.DestinationDirectory);

			// Next starts over; without a convention each keeps its own name and format
			this.Click("btnNext");
			Assert.True(this.Showing("directorySelectionStep"));
			this.StepTwo(2);
			this.Click("btnNext");
			this.Find<CheckBox>("cbUseNaming").Checked = false;
			int before = this.answerer.Captions.Length;
			this.Click("btnNext");
			// The wait is on the caption count, not on the caption itself, because the previous
			// box already said Resize Successful and comparing captions would pass at once.
			WaitFor(() => this.answerer.Captions.Length > before);
			WaitFor(() => this.Find<Button>("btnNext").Enabled);

			using(Bitmap wide = new Bitmap(Path.Combine(this.destination, "wide.png")))
			{
				Assert.Equal(new Size(320, 240), wide.Size);
				Assert.Equal(Color.Red.ToArgb(), wide.GetPixel(160, 120).ToArgb());
				// A 400x100 image fitted into 320x240 scales by 0.8 to 320x80 and is centred at
				// rows 80 to 159, so row 120 is red and row 40 lies in the black band.
				Assert.Equal(Color.Black.ToArgb(), wide.GetPixel(160, 40).ToArgb());
			}
			using(Bitmap tall = new Bitmap(Path.Combine(this.destination, "tall.bmp")))
			{
				Assert.Equal(ImageFormat.Bmp, tall.RawFormat);
				Assert.Equal(new Size(320, 240), tall.Size);
				Assert.Equal(Color.Blue.ToArgb(), tall.GetPixel(160, 120).ToArgb());
				// A 100x400 image scales by 0.6 to 60x240 and is centred at columns 130 to 189, so
				// column 160 is blue and column 60 is black.
				Assert.Equal(Color.Black.ToArgb(), tall.GetPixel(60, 120).ToArgb());
			}

			// A destination gone by the Finish step ends the run with its reason, not the program
			this.Click("btnNext");
			this.StepTwo(2);
			this.Click("btnNext");
			// The destination is removed after step three is reached and before Finish, so the
			// failure happens during the write.
			Directory.Delete(this.destination, true);
			this.Click("btnNext");
			WaitFor(() => this.LastCaption() == "Resize Failed");
			Assert.False(this.Find<Button>("btnNext").Enabled);
		}

		[Fact]
		public void BackShowsStepOneAsItWasLeftAndCancelCloses()
		{
			// Twenty 1600x1200 images keep thumbnail loading busy long enough for Back to be
			// pressed while it is still running.
			for(int i = 0; i < 20; i++)
				this.MakeImage("a" + i + ".png", 1600, 1200, Color.Red, ImageFormat.Png);
			this.Start();
			// Back and Next again while the thumbnails are still loading
			this.Folders(this.source, this.destination);
			this.Click("btnNext");
			this.Click("btnBack");
			// The list must end with exactly twenty items, so work left over from the abandoned
			// scan must not add duplicates.
			this.StepTwo(20);

			this.Click("btnBack");
			Assert.True(this.Showing("directorySelectionStep"));
			Assert.Equal(this.source, this.Find<TextBox>("tbSourceDirectoryName").Text);
			Assert.Equal(this.destination, this.Find<TextBox>("tbDestinationDirectoryName").Text);

			this.Click("btnCancel");
			// Cancel is expected to close the wizard, which leaves it disposed.
			Assert.True(this.wizard.IsDisposed);
		}
	}
}
