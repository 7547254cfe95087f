using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

// The tests share the licence server's port and answer each other's forms: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NorlaZa.Tests
{
	/// <summary>
	/// Answers the modal boxes that a call opens, as a person would: a background thread finds each
	/// form that is shown, notes "caption|message" and hands the form to answer on its own thread.
	/// </summary>
	internal sealed class Boxes : IDisposable
	{
		private readonly List<Form> seen = new List<Form>();
		private readonly Thread watcher;
		private volatile bool done;
		public readonly List<string> Shown = new List<string>();

		public Boxes(Action<Form> answer)
		{
			watcher = new Thread(() =>
			{
				for (Thread.Sleep(100); !done; Thread.Sleep(100))
				{
					Form[] forms;
					try { forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToArray(); }
					catch (InvalidOperationException) { continue; }
					foreach (Form form in forms)
					{
						seen.Add(form);
						form.BeginInvoke((Action)(() =>
						{
							lock (Shown) Shown.Add(form.Text + "|" + Message(form));
							answer(form);
						}));
					}
				}
			}) { IsBackground = true };
			watcher.Start();
		}

		// Mono's message box draws its text itself and keeps it in a private field.
		private static string Message(Form form) =>
			form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;

		public static void Ok(Form form) => ((Button)form.AcceptButton).PerformClick();

		public static void Cancel(Form form) => form.Close();

		/// <summary>Types the name into a file dialog's file name box and presses Open or Save.</summary>
		public static Action<Form> Choose(string name) => form =>
		{
			form.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
			Ok(form);
		};

		/// <summary>
		/// Makes the call on a thread of its own, as the host's UI thread would, so that no message left
		/// on a pooled thread by an earlier box reaches this call's boxes.
		/// </summary>
		public T Run<T>(Func<T> call)
		{
			T result = default(T);
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { result = call(); }
				catch (Exception e) { error = e; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
			return result;
		}

		/// <summary>Stops the watcher, so that it answers no box of a later test.</summary>
		public void Dispose()
		{
			done = true;
			watcher.Join();
		}
	}
}
