/*
 * Runs CheckForUpdates against a Python script started for each test. The script serves a version
 * file that the test writes into a temporary folder, and it is made the process-wide web proxy.
 * Each check's return value and the captions of the message boxes it raised are compared as the
 * published version changes and then disappears.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace pelbeDex.Apps.Resizer.Tests
{
	/// <summary>
	/// CheckForUpdates against the stand-in update server, reached as the program's proxy.
	/// </summary>
	public sealed class UpdateTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "resizer-updates-" + Guid.NewGuid().ToString("N"));
		private readonly Process server;
		private readonly MessageBoxAnswerer answerer = new MessageBoxAnswerer();

		public UpdateTests()
		{
			Directory.CreateDirectory(Path.Combine(this.folder, "files", "Resizer"));
			ProcessStartInfo start = new ProcessStartInfo("python3", "update_server.py \"" + this.folder + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			this.server = Process.Start(start);
			// ReadLine blocks until the script writes its first line, which is used as the port;
			// only then is every WebRequest routed through that proxy.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + this.server.StandardOutput.ReadLine());
		}

		public void Dispose()
		{
			this.answerer.Dispose();
			// The server is killed and awaited before the folder is deleted, so the folder is
			// removed only after the process has exited.
			this.server.Kill();
			this.server.WaitForExit();
			Directory.Delete(this.folder, true);
		}

		private void Publish(string version)
		{
			File.WriteAllText(Path.Combine(this.folder, "files", "Resizer", "Resizerversion.xml"),
				"<Update><Resizer><Version>" + version + "</Version><UpdateUrl>http://127.0.0.1/</UpdateUrl></Resizer></Update>");
		}

		[Fact]
		public void CheckForUpdatesAsksAboutANewerVersionSaysWhenThereIsNoneAndIsQuietWhenItCannotRead()
		{
			this.Publish("9.0.0.0");
			Assert.Equal(DialogResult.No, ResizerSettings.CheckForUpdates(true));
			Assert.Equal(new string[] {"New Update Available"}, this.answerer.Captions);

			this.Publish("1.0.0.0");
			Assert.Equal(DialogResult.OK, ResizerSettings.CheckForUpdates(true));
			Assert.Equal("No Updates Available", this.answerer.Captions[1]);

			// Older, though its digits run together make the larger number
			this.Publish("0.99.0.0");
			Assert.Equal(DialogResult.OK, ResizerSettings.CheckForUpdates(true));
			Assert.Equal("No Updates Available", this.answerer.Captions[2]);

			File.Delete(Path.Combine(this.folder, "files", "Resizer", "Resizerversion.xml"));
			// With the version file gone, the check returns No and shows no box, so the caption
			// count stays at the three recorded by the earlier checks.
			Assert.Equal(DialogResult.No, ResizerSettings.CheckForUpdates(true));
			Assert.Equal(3, this.answerer.Captions.Length);
		}
	}
}
