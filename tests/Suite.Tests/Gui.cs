using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Suite.Tests
{
	/// <summary>
	/// Runs the programs' forms as the programs do, in the folder of this runner, which holds
	/// Valtetra.exe and PlainMemo.exe: each test gets its own UI thread, bounded in time, and
	/// answers the dialogs and message boxes that its path opens.
	/// </summary>
	public static class Gui
	{
		public static string Dir => Path.GetDirectoryName(Application.ExecutablePath);
		public static string Data => Path.Combine(Dir, "data");

		/// <summary>Removes the settings, notes and files that an earlier test left.</summary>
		public static void Clean()
		{
			foreach (var f in new[] { "mtfusen.ini", "mtedit.ini", "ValtetraCommon.dll" })
				File.Delete(Path.Combine(Dir, f));
			for (int i = 0; Directory.Exists(Data); i++)
			{
				try { Directory.Delete(Data, true); }
				catch (IOException) when (i < 20) { Thread.Sleep(250); }
			}
		}

		/// <summary>Runs the body on a UI thread of its own and fails when it passes the time.</summary>
		public static void Run(Action body, int seconds = 60)
		{
			Clean();
			Generation++;
			StepError = null;
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { body(); } catch (Exception e) { error = e; }
				// A failed test still closes what it started, so no note of it lives on.
				foreach (var form in Started.ToArray()) try { if (!form.IsDisposed) form.Close(); } catch (Exception) { }
				Started.Clear();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			if (!thread.Join(seconds * 1000)) throw new TimeoutException("GUI test hung");
			// Finalizers of the test's tray icons run now, while Mono's X connection is still open.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			if (StepError != null) error = StepError;
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		public static void Pump(int ms)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
		}

		public static bool WaitFor(Func<bool> done, int ms = 15000)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end) { if (done()) return true; Application.DoEvents(); Thread.Sleep(30); }
			return done();
		}

		/// <summary>
		/// Answers the forms that open from now on, in turn: each step is called on the form's own
		/// thread and returns true once it has dealt with it. Gives the texts of the message boxes seen.
		/// </summary>
		static Exception StepError;
		static int Generation;

		/// <summary>Main forms a test started; closed when the test ends.</summary>
		public static readonly List<Form> Started = new List<Form>();

		public static List<string> Answer(params Func<Form, bool>[] steps)
		{
			var seen = new List<string>();
			var before = new HashSet<Form>(OpenForms());
			var generation = Generation;
			var t = new Thread(() =>
			{
				int i = 0;
				var noted = new HashSet<Form>();
				var end = DateTime.Now.AddSeconds(30);
				// Steps left over when their test ends are dropped.
				while (i < steps.Length && DateTime.Now < end && generation == Generation)
				{
					Thread.Sleep(150);
					foreach (var f in OpenForms().Where(f => !before.Contains(f) && f.Visible && f.IsHandleCreated))
					{
						bool done = false;
						Exception failed = null;
						try
						{
							f.Invoke(new MethodInvoker(() =>
							{
								try { done = steps[i](f); } catch (Exception e) { failed = e; }
								// Noted on the form's thread, before the box's caller goes on.
								if (done && f.GetType().Name == "MessageBoxForm" && noted.Add(f))
									lock (seen) seen.Add(Field<string>(f, "msgbox_text"));
							}));
						}
						catch (Exception) { continue; }
						if (failed != null)
						{
							// A failed check inside a dialog closes it and fails the test.
							StepError = failed;
							try { f.Invoke(new MethodInvoker(() => f.DialogResult = DialogResult.Cancel)); } catch (Exception) { }
							return;
						}
						if (!done) continue;
						// Mono may drop a result set while a dialog is still opening: try again then.
						if (!SpinWait.SpinUntil(() => f.IsDisposed || !f.Visible, 3000)) continue;
						before.Add(f);
						i++;
						break;
					}
				}
			});
			t.IsBackground = true;
			t.Start();
			return seen;
		}

		static Form[] OpenForms()
		{
			try { return Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { return new Form[0]; }
		}

		/// <summary>A step that closes a form of the named type with the given result.</summary>
		public static Func<Form, bool> Close(string type, DialogResult result, Action<Form> before = null)
		{
			return f =>
			{
				if (f.GetType().Name != type) return false;
				before?.Invoke(f);
				f.DialogResult = result;
				return true;
			};
		}

		public static Func<Form, bool> Message(DialogResult result = DialogResult.OK) => Close("MessageBoxForm", result);

		/// <summary>A step that presses the OK (accept) button of a form of the named type, as a user does.</summary>
		public static Func<Form, bool> Accept(string type) => f =>
		{
			if (f.GetType().Name != type) return false;
			((Button)f.AcceptButton).PerformClick();
			return true;
		};

		public static T Field<T>(object o, string name)
		{
			for (var t = o.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		public static object Call(object o, string name, params object[] args)
		{
			for (var t = o.GetType(); t != null; t = t.BaseType)
			{
				var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (m != null) return m.Invoke(o, args);
			}
			throw new MissingMethodException(o.GetType().Name, name);
		}

		public static void Click(object o, string menuItem) => Field<MenuItem>(o, menuItem).PerformClick();

		/// <summary>
		/// Runs the step that starts PlainMemo, waits for the started editor's window (one more
		/// visible window whose name matches the title, by default "Valtetra[ …": an editor that
		/// cannot run shows none), and gives the command lines of the PlainMemo processes running
		/// then, killing them.
		/// </summary>
		public static List<string> TakeEditors(Action start, string title = "^Valtetra\\[")
		{
			var before = EditorWindows(title);
			start();
			Xunit.Assert.True(WaitFor(() => EditorWindows(title) > before, 30000), "the started PlainMemo shows its window");
			var lines = new List<string>();
			foreach (var p in Directory.GetDirectories("/proc").Where(d => char.IsDigit(Path.GetFileName(d)[0])))
			{
				string cmd;
				try { cmd = File.ReadAllText(Path.Combine(p, "cmdline")).Replace('\0', ' ').Trim(); } catch (Exception) { continue; }
				if (!cmd.Contains(Dir) || !cmd.Contains("PlainMemo.exe")) continue;
				lines.Add(cmd.Substring(cmd.IndexOf("PlainMemo.exe") + "PlainMemo.exe".Length).Trim());
				try { Process.GetProcessById(int.Parse(Path.GetFileName(p))).Kill(); } catch (Exception) { }
			}
			return lines;
		}

		static int EditorWindows(string title) =>
			Output("xdotool", "search --onlyvisible --name \"" + title + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;

		/// <summary>What a program prints, once it has ended.</summary>
		public static string Output(string program, string arguments)
		{
			var p = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
			var output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}

		public static string Ini(string file, string section, string key)
		{
			string current = null;
			foreach (var line in File.ReadAllLines(Path.Combine(Dir, file)))
			{
				var l = line.Trim();
				if (l.StartsWith("[")) current = l.Trim('[', ']');
				else if (current == section && l.StartsWith(key + "=")) return l.Substring(key.Length + 1);
			}
			return null;
		}
	}
}
