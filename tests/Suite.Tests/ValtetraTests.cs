/*
 * Drives Valtetra end to end: each test starts a real ValtetraForm (or, for V1's second start,
 * separate processes), acts through its tray menu items, its notes and the dialogs they open, and
 * then checks the settings file mtfusen.ini, the data folder's .ift files and the notes' window
 * state. The helpers here are shared by the tests: Start makes and shows the form, Notes and Note
 * reach its note manager by field name, NewNote makes a note the way the editor hands text over,
 * and OnNote reads note state on the note's own thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Fusen;
using Valtetra;
using Xunit;

namespace Suite.Tests
{
	/// <summary>Valtetra's jobs (V1–V10), through ValtetraForm and its tray menu.</summary>
	public class ValtetraTests
	{
		/// <summary>
		/// Registers the form in Gui.Started before showing it, then calls Gui.Pump(300) so the
		/// form has settled before the test reads its fields.
		/// </summary>
		internal static ValtetraForm Start()
		{
			var form = new ValtetraForm();
			Gui.Started.Add(form);
			form.Show();
			Gui.Pump(300);
			return form;
		}

		/// <summary>
		/// Reads the private field GMAN_Fusen by name, so renaming that field breaks every test
		/// here.
		/// </summary>
		internal static FusenManager Notes(ValtetraForm v) => Gui.Field<FusenManager>(v, "GMAN_Fusen");

		/// <summary>
		/// Looks only in ShowManager, so a hidden or deleted note gives null, as does a key with no
		/// entry.
		/// </summary>
		internal static FusenForm Note(ValtetraForm v, string key) => Notes(v).ShowManager.GetObject(key)?.Fusenshi;

		/// <summary>Hands a text over as PlainMemo's plug-in does, and waits for the note.</summary>
		internal static FusenForm NewNote(ValtetraForm v, string text, string key)
		{
			File.WriteAllText(Path.Combine(Gui.Data, "mf0000.txt"), text);
			// Waits for the handle as well as the entry, because Control.Invoke in OnNote throws
			// on a form whose handle is not yet created.
			Assert.True(Gui.WaitFor(() => Note(v, key) != null && Note(v, key).IsHandleCreated), "note " + key);
			return Note(v, key);
		}

		internal static T OnNote<T>(FusenForm note, Func<T> f)
		{
			T result = default(T);
			// Invoke blocks until f has run on the note's thread, so result is already set when it
			// is returned.
			note.Invoke(new MethodInvoker(() => result = f()));
			return result;
		}

		/// <summary>Valtetra's CnvDat.CnvDatMain.ConvMain, as Main calls it (PlainMemo has a class of that name too).</summary>
		static void Upgrade(ValtetraIni ini)
		{
			// Looks the type up in Valtetra's assembly by full name, so the same-named class
			// elsewhere is never picked; the first argument is the string array {Version,
			// ToolPath} and the second the ini itself.
			typeof(ValtetraIni).Assembly.GetType("CnvDat.CnvDatMain").GetMethod("ConvMain").Invoke(null, new object[] { new[] { ini.Version, ini.ToolPath }, ini });
		}

		[Fact]
		public void V1_FirstStartWritesSettingsAndDataFolder()
		{
			Gui.Run(() =>
			{
				var v = Start();
				// A first start with no mtfusen.ini writes these defaults, including the version
				// 1.a.5 that V7 and V10 expect.
				Assert.Equal("1.a.5", Gui.Ini("mtfusen.ini", "Soft", "Version"));
				Assert.Equal(Gui.Dir, Gui.Ini("mtfusen.ini", "Info", "ToolPath"));
				Assert.Equal(Gui.Dir + "\\data", Gui.Ini("mtfusen.ini", "Info", "FilePath"));
				Assert.Equal("Yellow", Gui.Ini("mtfusen.ini", "Option", "WindowColor"));
				Assert.Equal("2", Gui.Ini("mtfusen.ini", "Option", "WindowPos"));
				foreach (var key in new[] { "FontName", "FontSize", "FontStyle", "FontUnit", "FontGDI", "FontColor" })
					Assert.NotNull(Gui.Ini("mtfusen.ini", "Option", key));
				// The note counter starts at 0, so the first new note gets key 0001, as V3 checks.
				Assert.Equal("0", Gui.Ini("mtfusen.ini", "Counter", "Count"));
				Assert.True(Directory.Exists(Gui.Data));
				Assert.True(Gui.Field<NotifyIcon>(v, "GNIC_Task").Visible);
				// V4: with no notes, hide/show is off.
				Assert.False(Gui.Field<MenuItem>(v, "GMNI_Hide").Enabled);
				v.Close();
			});
		}

		[Fact]
		public void V1_SecondStartSaysAlreadyRunningAndEnds()
		{
			Gui.Clean();
			// Started as the README does: through the launcher named after the program.
			var start = new ProcessStartInfo(Path.Combine(Gui.Dir, "Valtetra"), "Valtetra.exe") { WorkingDirectory = Gui.Dir, UseShellExecute = false };
			// An editor that an earlier Valtetra started (through its own binary) and left open is no Valtetra.
			var editor = Process.Start(new ProcessStartInfo(start.FileName, Path.Combine(Gui.Dir, "PlainMemo.exe")) { UseShellExecute = false });
			var first = Process.Start(start);
			Process second = null;
			try
			{
				// SpinUntil gives up after 20 seconds; the ini appearing shows the first instance
				// got far enough to claim the program.
				Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(Gui.Dir, "mtfusen.ini")), 20000));
				Thread.Sleep(2000);
				second = Process.Start(start);
				Thread.Sleep(5000);
				// After five seconds the second process must still be alive, held open by its
				// already-running message.
				Assert.False(second.HasExited, "the second start waits on its message");
				// Presses OK on the message box: the one visible window named Valtetra.
				Process.Start("bash", "-c \"eval $(xdotool search --onlyvisible --name '^Valtetra$' getwindowgeometry --shell %1); xdotool mousemove $((X+WIDTH/2)) $((Y+HEIGHT-15)) click 1\"").WaitForExit();
				Assert.True(second.WaitForExit(15000));
				Assert.False(first.HasExited);
			}
			finally
			{
				// The null check covers second when an assert fails before it starts; Kill errors
				// on processes already gone are ignored.
				foreach (var p in new[] { editor, first, second }) try { p?.Kill(); } catch (Exception) { }
			}
		}

		[Fact]
		public void V2_StartRestoresShownHiddenAndFreeNotes()
		{
			Gui.Run(() =>
			{
				Directory.CreateDirectory(Gui.Data);
				// Item0001 has Delete=0, Item0002 has 1 and Item0003 has 2, which the asserts
				// below map to the shown, hidden and deleted lists; Item0005 is also 0 but has no
				// .ift file, and ShowManager is expected to hold only 0001.
				File.WriteAllText(Path.Combine(Gui.Dir, "mtfusen.ini"),
					"[Soft]\r\nVersion=1.a.5\r\n[Counter]\r\nCount=5\r\n" +
					"[Item0001]\r\nFileName=mf0001.ift\r\nDelete=0\r\n[Item0002]\r\nFileName=mf0002.ift\r\nDelete=1\r\n" +
					"[Item0003]\r\nFileName=mf0003.ift\r\nDelete=2\r\n[Item0005]\r\nFileName=mf0005.ift\r\nDelete=0\r\n");
				File.WriteAllText(Path.Combine(Gui.Data, "mf0001.ift"),
					"[window]\r\nWindowX=40\r\nWindowY=50\r\nWindowWidth=300\r\nWindowHeight=120\r\nWindowColor=ffc0ffc0\r\nTopMost=False\r\n" +
					"[font]\r\nName=DejaVu Sans\r\nSize=12\r\nStyle=1\r\nUnit=3\r\nGDI=1\r\nColor=Blue\r\n[title]\r\nTitle=shopping\r\n[text]\r\nCount=1\r\nText0=milk┼eggs\r\n");
				File.WriteAllText(Path.Combine(Gui.Data, "mf0002.ift"), "[title]\r\nTitle=hidden\r\n[text]\r\nCount=1\r\nText0=old\r\n");
				var v = Start();
				var m = Notes(v);
				Assert.Equal(new[] { "0001" }, m.ShowManager.Keys);
				Assert.Equal(new[] { "0002" }, m.HideManager.Keys);
				Assert.Equal(new[] { "0003" }, m.DeleteManager.Keys);
				var note = Note(v, "0001");
				Assert.True(Gui.WaitFor(() => note.IsHandleCreated));
				// Shown on Valtetra's own thread: Mono's Windows Forms breaks with one UI thread a note.
				Assert.False(note.InvokeRequired);
				// Evens out line ends before comparing: "milk\neggs" becomes "milk\r\neggs", and
				// "milk\r\neggs" passes through "milk\r\r\neggs" back to "milk\r\neggs".
				Assert.Equal("milk\r\neggs", OnNote(note, () => Gui.Field<RichTextBox>(note, "GRTB_Text").Text.Replace("\n", "\r\n").Replace("\r\r", "\r")));
				Assert.Equal("shopping", OnNote(note, () => Gui.Field<TextBox>(note, "GTXB_Title").Text));
				Assert.Equal(new Rectangle(40, 50, 300, 120), OnNote(note, () => note.Bounds));
				// WindowColor ffc0ffc0 is read as alpha ff, red c0, green ff, blue c0.
				Assert.Equal(Color.FromArgb(0xff, 0xc0, 0xff, 0xc0).ToArgb(), OnNote(note, () => note.BackColor.ToArgb()));
				Assert.Equal(Color.Blue, OnNote(note, () => Gui.Field<RichTextBox>(note, "GRTB_Text").ForeColor));
				Assert.False(OnNote(note, () => note.TopMost));
				Assert.False(m.HideManager.GetObject("0002").Fusenshi.Visible);
				v.Close();
			});
		}

		[Fact]
		public void V3_NewNoteFromTheEditorsHandOff()
		{
			Gui.Run(() =>
			{
				var v = Start();
				// Clicking New must start the editor with an argument that contains FusenNew.
				Assert.Contains("FusenNew", Gui.TakeEditors(() => Gui.Click(v, "GMNI_New")));
				var note = NewNote(v, "typed text\r\n", "0001");
				Assert.Equal("mf0001.ift", Gui.Ini("mtfusen.ini", "Item0001", "FileName"));
				Assert.Equal("0", Gui.Ini("mtfusen.ini", "Item0001", "Delete"));
				Assert.Equal("1", Gui.Ini("mtfusen.ini", "Counter", "Count"));
				// The hand-off file is removed once its text becomes note 0001, and that text is
				// stored as given.
				Assert.False(File.Exists(Path.Combine(Gui.Data, "mf0000.txt")));
				Assert.Equal("typed text\r\n", new IniFusenText(Path.Combine(Gui.Data, "mf0001.ift")).Text);
				// A new note's blink timer is running.
				Assert.True(OnNote(note, () => Gui.Field<System.Windows.Forms.Timer>(note, "GTIM_Blink").Enabled));
				Assert.True(Gui.Field<MenuItem>(v, "GMNI_Hide").Enabled);
				// A hand-off still being written is taken once it is closed, whole.
				using (var writer = new StreamWriter(Path.Combine(Gui.Data, "mf0000.txt")))
				{
					writer.Write("first half, ");
					writer.Flush();
					Gui.Pump(2500);
					writer.Write("second half");
				}
				Assert.True(Gui.WaitFor(() => Note(v, "0002") != null), "note 0002");
				// Text handed over without a final line break is stored with "\r\n" added.
				Assert.Equal("first half, second half\r\n", new IniFusenText(Path.Combine(Gui.Data, "mf0002.ift")).Text);
				v.Close();
			});
		}

		[Fact]
		public void V3_HandOffFileThereAtStartBecomesANote()
		{
			Gui.Run(() =>
			{
				Directory.CreateDirectory(Gui.Data);
				// A hand-off file already present before start becomes note 0001 and is removed.
				File.WriteAllText(Path.Combine(Gui.Data, "mf0000.txt"), "left over\r\n");
				var v = Start();
				Assert.NotNull(Note(v, "0001"));
				Assert.False(File.Exists(Path.Combine(Gui.Data, "mf0000.txt")));
				v.Close();
			});
		}

		[Fact]
		public void V4_HideAndShowAllNotes()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var a = NewNote(v, "a", "0001");
				var b = NewNote(v, "b", "0002");
				var item = Gui.Field<MenuItem>(v, "GMNI_Hide");
				item.PerformClick();
				// One menu item toggles: after hiding, its label switches to the show text, and
				// both notes are hidden.
				Assert.Equal("付箋紙を表示", item.Text);
				Assert.False(OnNote(a, () => a.Visible) || OnNote(b, () => b.Visible));
				item.PerformClick();
				Assert.Equal("付箋紙を隠す", item.Text);
				Assert.True(OnNote(a, () => a.Visible) && OnNote(b, () => b.Visible));
				v.Close();
			});
		}

		[Fact]
		public void V5_CommonSettingsOkWritesAndCancelKeeps()
		{
			Gui.Run(() =>
			{
				// Where the decimal separator is a comma, too.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				var v = Start();
				// Gui.Close is set up before the click that opens the modal dialog; Cancel after
				// moving Position to 0 must leave WindowPos at 2.
				Gui.Answer(Gui.Close("OptionForm", DialogResult.Cancel, f => ((Valtetra.OptionForm)f).Position = 0));
				Gui.Click(v, "GMNI_Option");
				Assert.Equal("2", Gui.Ini("mtfusen.ini", "Option", "WindowPos"));
				Gui.Answer(Gui.Close("OptionForm", DialogResult.OK, f =>
				{
					var o = (Valtetra.OptionForm)f;
					o.Position = Valtetra.OptionForm.CST_POS_LEFTTOP;
					o.BackGroundColor = Color.Pink;
					o.FontColor = Color.Navy;
				}));
				Gui.Click(v, "GMNI_Option");
				Assert.Equal("0", Gui.Ini("mtfusen.ini", "Option", "WindowPos"));
				Assert.Equal("Pink", Gui.Ini("mtfusen.ini", "Option", "WindowColor"));
				Assert.Equal("Navy", Gui.Ini("mtfusen.ini", "Option", "FontColor"));
				var note = NewNote(v, "x", "0001");
				// With the top-left position, a new note opens at the top-left corner of the
				// working area of the screen holding point 0,0.
				var area = Screen.GetWorkingArea(new Point(0));
				Assert.Equal(area.Location, OnNote(note, () => note.Location));
				Assert.Equal("Pink", new IniFusenText(note.FilePathName).BackColor.Name);
				// The next start reads the font size as it was stored.
				Assert.Equal(11.25f, new ValtetraIni(Gui.Dir).FontInfo.Size);
				v.Close();
			});
		}

		[Fact]
		public void V6_HiddenNotesRestoreAndErase()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var a = NewNote(v, "first", "0001");
				var b = NewNote(v, "second", "0002");
				// Delete is clicked on each note's own thread, moving both notes into the delete
				// list.
				a.Invoke(new MethodInvoker(a.MenuDelete.PerformClick));
				b.Invoke(new MethodInvoker(b.MenuDelete.PerformClick));
				Gui.Answer(Gui.Close("DeleteListForm", DialogResult.Cancel, f =>
				{
					var list = Gui.Field<ListView>(f, "GLVW_Delete");
					Assert.Equal(2, list.Items.Count);
					// Neither Restore nor Erase is enabled until an item is selected.
					Assert.False(Gui.Field<Button>(f, "GBTN_Restore").Enabled || Gui.Field<Button>(f, "GBTN_Erase").Enabled);
					foreach (ListViewItem i in list.Items) i.Selected = i.Text == "0001";
					// SubItems[2] shows the note's stored text, line break included.
					Assert.Equal("first\r\n", list.SelectedItems[0].SubItems[2].Text);
					Gui.Field<Button>(f, "GBTN_Restore").PerformClick();
					foreach (ListViewItem i in list.Items) i.Selected = true;
					Gui.Field<Button>(f, "GBTN_Erase").PerformClick();
					Assert.Empty(list.Items);
				}));
				Gui.Click(v, "GMNI_DeleteList");
				// Restore puts Delete back to 0 and shows the note again; Erase sets Delete to 2
				// and removes the .ift file, yet the key stays in DeleteManager.
				Assert.Equal("0", Gui.Ini("mtfusen.ini", "Item0001", "Delete"));
				Assert.True(OnNote(a, () => a.Visible));
				Assert.Equal("2", Gui.Ini("mtfusen.ini", "Item0002", "Delete"));
				Assert.False(File.Exists(Path.Combine(Gui.Data, "mf0002.ift")));
				Assert.Equal(new[] { "0002" }, Notes(v).DeleteManager.Keys);
				v.Close();
			});
		}

		[Fact]
		public void V7_VersionDialogShowsTheVersion()
		{
			Gui.Run(() =>
			{
				var v = Start();
				string label = null;
				Gui.Answer(Gui.Close("VersionForm", DialogResult.OK, f => label = Gui.Field<Label>(f, "GLBL_Version").Text));
				Gui.Click(v, "GMNI_Version");
				Assert.Equal("Version 1.a.5", label);
				v.Close();
			});
		}

		[Fact]
		public void V8_EditorStartsPlainMemoWithNoArgument()
		{
			Gui.Run(() =>
			{
				var v = Start();
				Assert.Equal(new[] { "" }, Gui.TakeEditors(() => Gui.Click(v, "GMNI_ExecEdit")));
				v.Close();
			});
		}

		[Fact]
		public void V9_ExitStoresBoundsAndEndsEveryNote()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var a = NewNote(v, "a", "0001");
				var b = NewNote(v, "b", "0002");
				// Note b is deleted before exit, so closing must also reach notes that are no
				// longer shown.
				b.Invoke(new MethodInvoker(b.MenuDelete.PerformClick));
				a.Invoke(new MethodInvoker(() => a.Bounds = new Rectangle(11, 22, 260, 90)));
				Gui.Click(v, "GMNI_Exit");
				Assert.True(v.IsDisposed || !v.Visible, "Valtetra closed");
				Assert.True(a.IsDisposed && b.IsDisposed, "every note closed");
				Assert.False(Gui.Field<NotifyIcon>(v, "GNIC_Task").Visible, "tray icon gone");
				var file = new IniFusenText(Path.Combine(Gui.Data, "mf0001.ift"));
				// The bounds set just before exit are what the note's file holds afterwards.
				Assert.Equal(new Rectangle(11, 22, 260, 90), file.WinSizePoint);
			});
		}

		[Fact]
		public void V10_UpgradeFromBefore1202()
		{
			Gui.Run(() =>
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				File.WriteAllText(Path.Combine(Gui.Dir, "mtfusen.ini"),
					"[Counter]\r\nCount=3\r\n[Info]\r\nWindowWidth=200\r\nWindowHeight=100\r\nToolPath=" + Gui.Dir + "\r\nFilePath=" + Gui.Data +
					"\r\n[Option]\r\nWindowColor=Yellow\r\nWindowPos=2\r\nFontGDI=1\r\nFontName=DejaVu Sans\r\nFontSize=9.75\r\nFontStyle=0\r\nFontUnit=3\r\nFontColor=Black\r\n");
				// A stand-alone ValtetraCommon.dll next to an ini with no [Soft] section is what
				// the upgrade removes.
				File.WriteAllText(Path.Combine(Gui.Dir, "ValtetraCommon.dll"), "old");
				// As ValtetraForm.Main does before the form starts.
				var ini = new ValtetraIni(Gui.Dir);
				Assert.True(ini.FileFound);
				Upgrade(ini);
				Assert.Null(Gui.Ini("mtfusen.ini", "Info", "WindowWidth"));
				Assert.Null(Gui.Ini("mtfusen.ini", "Info", "WindowHeight"));
				Assert.False(File.Exists(Path.Combine(Gui.Dir, "ValtetraCommon.dll")));
				// The upgrade leaves Version empty; only the form's start writes 1.a.5, keeping
				// the counter value 3.
				Assert.Equal("", Gui.Ini("mtfusen.ini", "Soft", "Version"));
				// A FontSize of 9.75 written with a dot must still read as 9.75 under de-DE.
				Assert.Equal(9.75f, new ValtetraIni(Gui.Dir).FontInfo.Size);
				var v = Start();
				Assert.Equal("1.a.5", Gui.Ini("mtfusen.ini", "Soft", "Version"));
				Assert.Equal("3", Gui.Ini("mtfusen.ini", "Counter", "Count"));
				v.Close();
			});
		}

		[Fact]
		public void V10_CurrentSettingsAreLeftAlone()
		{
			Gui.Run(() =>
			{
				// With Version already 1.a.5, the upgrade changes nothing: the old WindowWidth key
				// and the dll both stay.
				File.WriteAllText(Path.Combine(Gui.Dir, "mtfusen.ini"), "[Soft]\r\nVersion=1.a.5\r\n[Info]\r\nWindowWidth=200\r\n");
				File.WriteAllText(Path.Combine(Gui.Dir, "ValtetraCommon.dll"), "kept");
				var ini = new ValtetraIni(Gui.Dir);
				Upgrade(ini);
				Assert.Equal("200", Gui.Ini("mtfusen.ini", "Info", "WindowWidth"));
				Assert.True(File.Exists(Path.Combine(Gui.Dir, "ValtetraCommon.dll")));
			});
		}
	}
}
