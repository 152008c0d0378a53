using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace pelbeDex.Apps.Resizer.Tests
{
	/// <summary>
	/// Answers every message box the program shows, on whichever thread shows it: No where the
	/// box offers No, else its only button. The captions and texts are kept in the order they came.
	/// </summary>
	public sealed class MessageBoxAnswerer : IDisposable
	{
		private readonly List<string> captions = new List<string>();
		private readonly List<string> texts = new List<string>();
		private readonly Thread thread;
		private volatile bool running = true;

		public MessageBoxAnswerer()
		{
			this.thread = new Thread(this.Answer);
			this.thread.IsBackground = true;
			this.thread.Start();
		}

		public string[] Captions
		{
			get { lock(this.captions) return this.captions.ToArray(); }
		}

		public string[] Texts
		{
			get { lock(this.captions) return this.texts.ToArray(); }
		}

		private void Answer()
		{
			HashSet<Form> answered = new HashSet<Form>();
			while(this.running)
			{
				Thread.Sleep(50);
				Form[] forms;
				try
				{
					forms = Application.OpenForms.Cast<Form>().ToArray();
				}
				catch(InvalidOperationException)
				{
					continue;
				}
				foreach(Form box in forms.Where(f => f.GetType().Name == "MessageBoxForm" && !answered.Contains(f)))
				{
					try
					{
						// The box is read and answered on its own thread.
						box.BeginInvoke((MethodInvoker)delegate
						{
							lock(this.captions)
							{
								this.captions.Add(box.Text);
								// Mono's box draws its text, kept in this field, and has no control for it
								this.texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
							}
							Button[] buttons = box.Controls.OfType<Button>().ToArray();
							(buttons.FirstOrDefault(b => b.Text == "No") ?? buttons[0]).PerformClick();
						});
					}
					catch(InvalidOperationException)
					{
						// Its window is not made yet: try again on the next round.
						continue;
					}
					answered.Add(box);
				}
			}
		}

		public void Dispose()
		{
			this.running = false;
			this.thread.Join();
		}
	}
}
