/*
 * Exercises PlainMemo's EdtForm end to end: settings in mtedit.ini, opening and saving files, page
 * setup, printing to cups-pdf and previewing, close prompts, edit and find commands, options, drag
 * and drop, the toolbar and the note plug-in. Most tests build the editor in-process through Open.
 * They answer each dialog or message box in advance with a handler given to Gui.Answer, which
 * returns true only for the form it deals with. They then click menu items, and check the text
 * box, the window title, files on disk and ini keys. Starts of other editors are caught with
 * Gui.TakeEditors as argument strings, so no second window opens.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Fusen;
using PlainMemo;
using Xunit;

namespace Suite.Tests
{
	/// <summary>PlainMemo's jobs (P1–P19), through EdtForm, its menus and its plug-in.</summary>
	public class PlainMemoTests
	{
		/// <summary>
		/// Builds an editor the way Main does, from a mode, a file path and the settings in
		/// Gui.Dir. The data folder is created first unless data is false, because the plug-in
		/// tests depend on whether that folder exists. Pumping messages for 100 ms lets the form
		/// finish showing before the test touches it.
		/// </summary>
		internal static EdtForm Open(string mode = "", string path = "", bool data = true)
		{
			if (data) Directory.CreateDirectory(Gui.Data);
			var editor = new EdtForm(mode, path, new MemoInit(Gui.Dir));
			editor.Show();
			Gui.Pump(100);
			return editor;
		}

		static TextBox Box(EdtForm e) => Gui.Field<TextBox>(e, "GTXB_Edit");
		/// <summary>
		/// Uses EditMenu.ClickOn and not MenuItem.PerformClick, so the editor runs the same handler
		/// that a real menu choice runs.
		/// </summary>
		static void Menu(EdtForm e, string item) => Gui.Field<EditMenu>(e, item).ClickOn();
		static string TextFile(string name, string text)
		{
			var path = Path.Combine(Gui.Dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Answers the next file dialog of the editor with the path, as a user types it.</summary>
		static void Choose(FileDialog dialog, string path)
		{
			// The handler reads the file dialog's private fields by name. It declines any other
			// form, types the path into the file name box and presses the open/save button, so the
			// editor gets back exactly this path.
			Gui.Answer(f =>
			{
				if (f != Gui.Field<Form>(dialog, "form")) return false;
				Gui.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
				Gui.Field<Button>(dialog, "openSaveButton").PerformClick();
				return true;
			});
		}

		[Fact]
		public void P1_FirstStartWritesSettingsAndLaterStartsRestoreThem()
		{
			Gui.Run(() =>
			{
				// The expected first-start window is half the working area and centred. For an
				// area of 0..1920 by 0..1080, X is (1920 - 960) / 2 = 480 and the width is 960.
				var area = Screen.GetWorkingArea(new Point(0));
				var e = Open();
				Assert.Equal("1.a.5", Gui.Ini("mtedit.ini", "Soft", "Version"));
				Assert.Equal(((area.Right - area.Width / 2) / 2).ToString(), Gui.Ini("mtedit.ini", "Info", "WindowX"));
				Assert.Equal(((area.Bottom - area.Height / 2) / 2).ToString(), Gui.Ini("mtedit.ini", "Info", "WindowY"));
				Assert.Equal((area.Width / 2).ToString(), Gui.Ini("mtedit.ini", "Info", "WindowWidth"));
				Assert.Equal((area.Height / 2).ToString(), Gui.Ini("mtedit.ini", "Info", "WindowHeight"));
				Assert.Equal(Gui.Dir, Gui.Ini("mtedit.ini", "Info", "ToolPath"));
				foreach (var key in new[] { "WindowColor", "FontName", "FontSize", "FontColor" })
					Assert.NotNull(Gui.Ini("mtedit.ini", "Option", key));
				// Moves and resizes the window before closing it; closing must store the client
				// size, and the next Open must restore both the location and the size.
				e.Location = new Point(70, 80);
				e.ClientSize = new Size(400, 300);
				var size = e.ClientSize;
				e.Close();
				Assert.Equal(size.Width.ToString(), Gui.Ini("mtedit.ini", "Info", "WindowWidth"));
				var again = Open();
				Assert.Equal(new Point(70, 80), again.Location);
				Assert.Equal(size, again.ClientSize);
				again.Close();
			});
		}

		[Fact]
		public void P1_SecondRunningCopyOpens20DotsFurther()
		{
			Gui.Clean();
			Directory.CreateDirectory(Gui.Data);
			// Runs PlainMemo as real processes from Gui.Dir, because the 20-pixel offset applies
			// only when a second copy is running at the same time.
			var start = new ProcessStartInfo(Path.Combine(Gui.Dir, "PlainMemo"), "PlainMemo.exe") { WorkingDirectory = Gui.Dir, UseShellExecute = false };
			Process first = Process.Start(start), second = null;
			try
			{
				int x = 0, y = 0;
				// Waits up to 20 s for the first copy to write its window position, and keeps the
				// values in x and y so that the second copy's position can be compared with them.
				Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(Gui.Dir, "mtedit.ini"))
					&& int.TryParse(Gui.Ini("mtedit.ini", "Info", "WindowX"), out x) && int.TryParse(Gui.Ini("mtedit.ini", "Info", "WindowY"), out y), 20000));
				// The pause gives the first copy time to be fully running before the second one
				// starts and looks for it.
				Thread.Sleep(2000);
				second = Process.Start(start);
				Assert.True(SpinWait.SpinUntil(() => Gui.Ini("mtedit.ini", "Info", "WindowX") == (x + 20).ToString()
					&& Gui.Ini("mtedit.ini", "Info", "WindowY") == (y + 20).ToString(), 20000));
			}
			finally
			{
				// Kills both processes even when an assertion failed; p?. skips the second process
				// if it never started, and a kill that fails is ignored so that it does not hide
				// the real test failure.
				foreach (var p in new[] { first, second }) try { p?.Kill(); } catch (Exception) { }
			}
		}

		[Fact]
		public void P1_UpgradeFromBefore12MovesThePathToThePlugIn()
		{
			Gui.Run(() =>
			{
				// A culture with a comma as decimal separator shows that the old FontSize=10.5 is
				// still read as 10.5 after the conversion.
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				File.WriteAllText(Path.Combine(Gui.Dir, "mtedit.ini"),
					"[Info]\r\nWindowWidth=300\r\nWindowHeight=200\r\nWindowX=10\r\nWindowY=20\r\nToolPath=" + Gui.Dir + "\r\nFilePath=" + Gui.Data +
					"\r\nLastPath=/tmp\r\nWordWrap=False\r\n[Option]\r\nWindowColor=White\r\nFontGDI=1\r\nFontName=DejaVu Sans\r\nFontSize=10.5\r\nFontStyle=0\r\nFontUnit=3\r\nFontColor=Black\r\n");
				File.WriteAllText(Path.Combine(Gui.Dir, "ValtetraCommon.dll"), "old");
				// As EdtForm.Main does.
				var ini = new MemoInit(Gui.Dir);
				Assert.True(ini.Initial && ini.Version != new VerForm().SoftVersion);
				// Runs the converter by reflection, with the settings object and the old version
				// and tool path, as Main does when Initial is set and the stored version differs
				// from the program's.
				Activator.CreateInstance(typeof(MemoInit).Assembly.GetType("CnvDat.CnvDatMain"), ini, new[] { ini.Version, ini.ToolPath });
				Assert.Equal("ValtetraPlugIn", Gui.Ini("mtedit.ini", "Plugin1", "Name"));
				Assert.Equal(Gui.Data, Gui.Ini("mtedit.ini", "Plugin1", "DirPath"));
				Assert.Null(Gui.Ini("mtedit.ini", "Info", "FilePath"));
				Assert.Null(Gui.Ini("mtedit.ini", "Info", "LastPath"));
				Assert.False(File.Exists(Path.Combine(Gui.Dir, "ValtetraCommon.dll")));
				// The conversion leaves Version empty and drops FilePath and LastPath from [Info];
				// the old data folder moves into a Plugin1 section, and the stale
				// ValtetraCommon.dll is deleted.
				Assert.Equal("", Gui.Ini("mtedit.ini", "Soft", "Version"));
				Assert.Equal(10.5f, new MemoInit(Gui.Dir).FontInfo.Size);
			});
		}

		[Fact]
		public void P2_P5_P17_OpenEditAndOverwrite()
		{
			Gui.Run(() =>
			{
				var path = TextFile("a.txt", "one\r\ntwo\r\n");
				var e = Open("", path);
				// The title is "Valtetra[ " followed by the path, and a trailing "*" marks unsaved
				// changes until 上書き保存 clears it.
				Assert.Equal("Valtetra[ " + path, e.Text);
				Assert.Equal("one\r\ntwo\r\n", Box(e).Text);
				Box(e).Text = "three";
				Assert.Equal("Valtetra[ " + path + "*", e.Text);
				Menu(e, "GEMN_UpDate");
				Assert.Equal("Valtetra[ " + path, e.Text);
				e.Close();
				Assert.Equal("three", File.ReadAllText(path));
				var seen = Gui.Answer(Gui.Message());
				// Run as Main runs it: the form closes once it is shown, and Run ends without an error.
				Application.Run(new EdtForm("", Path.Combine(Gui.Dir, "nope.txt"), new MemoInit(Gui.Dir)));
				Assert.StartsWith("ファイルが見つかりません", seen.Single());
			});
		}

		[Fact]
		public void P3_NewStartsAnotherPlainMemo()
		{
			Gui.Run(() =>
			{
				var e = Open();
				// 新規 does not clear this window; it starts one other editor with an empty argument
				// string.
				Assert.Equal(new[] { "" }, Gui.TakeEditors(() => Menu(e, "GEMN_New")));
				e.Close();
			});
		}

		[Fact]
		public void P4_OpenLoadsIntoAnEmptyWindowElseStartsAnother()
		{
			Gui.Run(() =>
			{
				var path = TextFile("b.txt", "bee");
				var e = Open();
				// The open dialog is answered before 開く is clicked. Because the text box is empty,
				// the file loads into this same window.
				Choose(Gui.Field<OpenFileDialog>(e, "GDLG_OpenFile"), path);
				Menu(e, "GEMN_Open");
				Assert.Equal("bee\r\n".TrimEnd(), Box(e).Text.TrimEnd());
				Assert.EndsWith(path, e.Text);
				e.Close();
				Directory.CreateDirectory(Path.Combine(Gui.Dir, "with space"));
				var other = TextFile("with space/c d.txt", "sea");
				var full = Open();
				Box(full).Text = "not empty";
				Choose(Gui.Field<OpenFileDialog>(full, "GDLG_OpenFile"), other);
				// The new window's title names the whole path once the file is read.
				Assert.Contains(other, Gui.TakeEditors(() => Menu(full, "GEMN_Open"), "^Valtetra\\[ .*/with space/c d\\.txt$").Single());
				Assert.Equal("not empty", Box(full).Text);
				// The window's text changed, so closing asks whether to save; No lets it close
				// without a file.
				Gui.Answer(Gui.Message(DialogResult.No));
				full.Close();
			});
		}

		[Fact]
		public void P5_P6_UntitledOverwriteAndCloseGoToSaveAsThenSaveInPlace()
		{
			Gui.Run(() =>
			{
				var path = Path.Combine(Gui.Dir, "new.txt");
				var closed = Path.Combine(Gui.Dir, "closed.txt");
				File.Delete(path);
				File.Delete(closed);
				var e = Open();
				Box(e).Text = "fresh";
				// 上書き保存 of an untitled text goes to 名前をつけて保存.
				Choose(Gui.Field<SaveFileDialog>(e, "GDLG_SaveFile"), path);
				Menu(e, "GEMN_UpDate");
				Assert.Equal("Valtetra[ " + path, e.Text);
				Assert.Equal(path, e.FilePathName);
				Box(e).Text = "fresher";
				// The second 上書き保存 now writes in place, with no dialog, because a path is known.
				Menu(e, "GEMN_UpDate");
				// 名前をつけて保存 where no file can be made says so; the text then counts as untitled.
				var seen = Gui.Answer(Gui.Message());
				// A path that cannot be created must show the access message and clear
				// FilePathName, so the next 上書き保存 asks for a name again instead of reusing the old
				// path.
				Choose(Gui.Field<SaveFileDialog>(e, "GDLG_SaveFile"), "/sys/denied.txt");
				Gui.Click(e, "GMNI_Save");
				Assert.StartsWith("アクセスできません。", Assert.Single(seen));
				Assert.Equal("", e.FilePathName);
				var again = Path.Combine(Gui.Dir, "again.txt");
				File.Delete(again);
				Choose(Gui.Field<SaveFileDialog>(e, "GDLG_SaveFile"), again);
				Menu(e, "GEMN_UpDate");
				Assert.Equal("Valtetra[ " + again, e.Text);
				e.Close();
				Assert.Equal("fresher", File.ReadAllText(path));
				Assert.Equal("fresher", File.ReadAllText(again));
				// Closing a changed untitled text with 「はい」 saves it as well.
				e = Open();
				Box(e).Text = "kept on close";
				// Answers Yes to the close prompt and then names the file, so closing a changed
				// untitled text saves it.
				Gui.Answer(Gui.Message(DialogResult.Yes));
				Choose(Gui.Field<SaveFileDialog>(e, "GDLG_SaveFile"), closed);
				e.Close();
				Assert.Equal("kept on close", File.ReadAllText(closed));
			});
		}

		[Fact]
		public void P7_PageSetupKeepsAcceptedMarginsAndCancelChangesNothing()
		{
			Gui.Run(() =>
			{
				var e = Open();
				// The margins checked are those kept by the SettingDoc's page settings, and they
				// are read after each dialog closes.
				var margins = Gui.Field<comPrn.SettingDoc>(e, "GCOM_SettingDoc").PageSettingObj;
				var dialog = Gui.Field<PageSetupDialog>(Gui.Field<comPrn.PageDlg>(e, "GCOM_PageDlg"), "GDLG_PageSetup");
				// A user's answer: the margins shown (in millimetres), some typed in, then a button.
				string shown = null;
				// Builds a handler that records the left and top boxes as shown, types new values
				// if given, and presses the named button.
				Func<Form, bool> Answer(string button, string left, string top) => f =>
				{
					if (f.GetType().Name != "DialogForm") return false;
					shown = Gui.Field<Control>(dialog, "textbox_left").Text + " " + Gui.Field<Control>(dialog, "textbox_top").Text;
					if (left != null) Gui.Field<Control>(dialog, "textbox_left").Text = left;
					if (top != null) Gui.Field<Control>(dialog, "textbox_top").Text = top;
					Gui.Field<Button>(dialog, button).PerformClick();
					return true;
				};
				// Hundredths of an inch; the dialog's millimetres may cost one hundredth.
				void Kept(params int[] m) => Assert.True(new[] { margins.Margins.Left, margins.Margins.Right, margins.Margins.Top, margins.Margins.Bottom }
					.Zip(m, (got, want) => Math.Abs(got - want) <= 1).All(ok => ok), margins.Margins.ToString());
				// Accepting the untouched dialog must keep the defaults of 200, 200, 150 and 150
				// hundredths of an inch.
				Gui.Answer(Answer("button_ok", null, null));
				Gui.Click(e, "GMNI_Page");
				Kept(200, 200, 150, 150);
				Gui.Answer(Answer("button_ok", "30", "20"));
				Gui.Click(e, "GMNI_Page");
				// The dialog shows the old margins in millimetres: 200 hundredths is 50.8 mm,
				// shown as 51, and 150 is 38.1 mm, shown as 38.
				Assert.Equal("51 38", shown);
				// Typed 30 mm and 20 mm come back as 118.1 and 78.7 hundredths, stored as 118 and
				// 79; right and bottom stay unchanged.
				Kept(118, 200, 79, 150);
				Gui.Answer(Answer("button_cancel", "5", "5"));
				Gui.Click(e, "GMNI_Page");
				// Cancel shows the values accepted last, 30 and 20, and must not change any
				// margin.
				Assert.Equal("30 20", shown);
				Kept(118, 200, 79, 150);
				e.Close();
			});
		}

		/// <summary>The PDF files cups-pdf has written so far.</summary>
		static string[] Pdfs() => new[] { "/root/PDF", "/var/spool/cups-pdf/ANONYMOUS" }.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf")).ToArray();

		[Fact]
		public void P8_PrintPutsEveryLineInsideTheMarginsInOrder()
		{
			Gui.Run(() =>
			{
				var before = Pdfs();
				var e = Open();
				var seen = Gui.Answer(Gui.Message());
				Menu(e, "GEMN_Print");
				Assert.Equal("印刷するドキュメントがありません。", Assert.Single(seen));
				// Builds 150 numbered lines, and every 25th line gets 90 extra words, so some
				// lines are too long for one row and must wrap.
				Box(e).Text = string.Join("\r\n", Enumerable.Range(1, 150).Select(i => "line " + i + (i % 25 == 0 ? string.Concat(Enumerable.Repeat(" long", 90)) : "")));
				// A preview first, as a user may: the print after it still reaches the printer.
				Gui.Answer(f => { if (f.GetType().Name != "PrintPreviewDialog") return false; f.DialogResult = DialogResult.Cancel; return true; });
				Gui.Click(e, "GMNI_PrnView");
				Gui.Answer(Gui.Accept("DialogForm"));
				Menu(e, "GEMN_Print");
				string text = null, pdf = null;
				// Waits up to 30 s for a new cups-pdf file whose text already includes the last
				// line, so a PDF that is still being written is not read half-finished.
				Assert.True(Gui.WaitFor(() => (pdf = Pdfs().Except(before).FirstOrDefault()) != null
					&& (text = Gui.Output("pdftotext", "\"" + pdf + "\" -")).Contains("line 150"), 30000), "PDF from cups-pdf");
				// Every number from 1 to 150 must appear exactly once and in order, so the wrapped
				// rows of the long lines neither drop nor repeat a line.
				Assert.Equal(Enumerable.Range(1, 150), Regex.Matches(text, @"line (\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)));
				// Word boxes in points: inside the margins (200, 200, 150, 150 hundredths of an inch
				// on A4), and each line below the one before it.
				foreach (Match page in Regex.Matches(Gui.Output("pdftotext", "-bbox \"" + pdf + "\" -"), "<page.*?</page>", RegexOptions.Singleline))
				{
					var words = Regex.Matches(page.Value, "xMin=\"([\\d.]+)\" yMin=\"([\\d.]+)\" xMax=\"([\\d.]+)\" yMax=\"([\\d.]+)\"").Cast<Match>()
						.Select(m => Enumerable.Range(1, 4).Select(i => double.Parse(m.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToList();
					// The limits are in points on A4 (595 by 842). A left margin of 200 hundredths
					// is 144 pt, so the right edge is 595 - 144 = 451; the top is 108 pt, so the
					// bottom is 842 - 108 = 734. Each limit allows 1 pt of slack.
					Assert.All(words, w => Assert.True(w[0] >= 143 && w[2] <= 452 && w[1] >= 107 && w[3] <= 735, string.Join(",", w)));
					// Takes one word per row, keyed by its rounded top, and sorts the rows top to
					// bottom. Each row must start no more than 0.5 pt above the bottom of the row
					// before it.
					var lines = words.GroupBy(w => Math.Round(w[1])).Select(g => g.First()).OrderBy(w => w[1]).ToList();
					for (int i = 1; i < lines.Count; i++) Assert.True(lines[i][1] >= lines[i - 1][3] - 0.5, "lines overlap");
				}
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
			});
		}

		[Fact]
		public void P9_PreviewShowsThePagesAlsoAfterAPrintAndWarnsWhenEmpty()
		{
			Gui.Run(() =>
			{
				var e = Open();
				var seen = Gui.Answer(Gui.Message());
				Gui.Click(e, "GMNI_PrnView");
				Assert.Equal("印刷するドキュメントがありません。", Assert.Single(seen));
				Box(e).Text = string.Join("\r\n", Enumerable.Range(1, 100).Select(i => "page text " + i));
				var before = Pdfs();
				Gui.Answer(Gui.Accept("DialogForm"));
				Menu(e, "GEMN_Print");
				// Prints once before the preview, because the preview must not depend on a print
				// leaving its page counters at the end.
				Assert.True(Gui.WaitFor(() => Pdfs().Length > before.Length, 30000), "PDF from cups-pdf");
				int pages = -1;
				Gui.Answer(f =>
				{
					if (f.GetType().Name != "PrintPreviewDialog") return false;
					// Reads the preview control's page list by name; the handler declines until
					// the pages are there, and then records their number.
					var shown = Gui.Field<PreviewPageInfo[]>(Gui.Field<PrintPreviewControl>(f, "print_preview"), "page_infos");
					if (shown == null) return false;
					pages = shown.Length;
					f.DialogResult = DialogResult.Cancel;
					return true;
				});
				Gui.Click(e, "GMNI_PrnView");
				Assert.True(pages > 1, pages.ToString());
				// After the preview, no further PDF may appear, so the preview alone does not send
				// the document to the printer.
				Gui.Pump(5000);
				Assert.Equal(before.Length + 1, Pdfs().Length);
				// The preview's print button (Windows'; Mono's does nothing) prints the document again
				// without the dialogs: every page again, not a blank one.
				var again = new PreviewPrintController();
				// Prints again through a PreviewPrintController with no dialog, as the preview's
				// print button does; it must yield the same page count as the preview, not a blank
				// page.
				Gui.Field<comPrn.SettingDoc>(e, "GCOM_SettingDoc").PrintDocumentObj.PrintController = again;
				Gui.Field<comPrn.SettingDoc>(e, "GCOM_SettingDoc").PrintDocumentObj.Print();
				Assert.Equal(pages, again.GetPreviewPageInfo().Length);
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
			});
		}

		[Fact]
		public void P10_CloseAsksToSaveAChangedText()
		{
			Gui.Run(() =>
			{
				var path = TextFile("d.txt", "keep");
				var e = Open("", path);
				Box(e).Text = "changed";
				// Cancel at the save prompt must stop the close and leave the form alive; No then
				// closes it without writing, so the file keeps "keep".
				Gui.Answer(Gui.Message(DialogResult.Cancel));
				e.Close();
				Assert.False(e.IsDisposed);
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
				Assert.Equal("keep", File.ReadAllText(path));
				e = Open("", path);
				Box(e).Text = "saved";
				e.Location = new Point(33, 44);
				// Yes saves before closing, and closing also stores the window position, here X =
				// 33.
				Gui.Answer(Gui.Message(DialogResult.Yes));
				e.Close();
				Assert.Equal("saved", File.ReadAllText(path));
				Assert.Equal("33", Gui.Ini("mtedit.ini", "Info", "WindowX"));
				// 「はい」 and then no file chosen: the window stays, with its text.
				e = Open();
				Box(e).Text = "not saved yet";
				var save = Gui.Field<SaveFileDialog>(e, "GDLG_SaveFile");
				// Yes, followed by Cancel in the save dialog, must abort the close, so the window
				// and its unsaved text both remain.
				Gui.Answer(Gui.Message(DialogResult.Yes), f =>
				{
					if (f != Gui.Field<Form>(save, "form")) return false;
					Gui.Field<Button>(save, "cancelButton").PerformClick();
					return true;
				});
				e.Close();
				Assert.False(e.IsDisposed);
				Assert.Equal("not saved yet", Box(e).Text);
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
			});
		}

		[Fact]
		public void P11_EditCommandsAndTheirMenuStates()
		{
			Gui.Run(() =>
			{
				var e = Open();
				var box = Box(e);
				box.Text = "hello world";
				box.Select(0, 5);
				// Menu and toolbar states are refreshed by the key-up and mouse-up handlers, so
				// the test calls them after changing the selection.
				Gui.Call(e, "Click_KeyUp", box, new KeyEventArgs(Keys.Right));
				Assert.True(Gui.Field<EditMenu>(e, "GEMN_Copy").Enabled && Gui.Field<ToolBarButton>(e, "GTBB_Cut").Enabled);
				Menu(e, "GEMN_Cut");
				Assert.Equal(" world", box.Text);
				Assert.True(Gui.Field<EditMenu>(e, "GEMN_Paste").Enabled);
				box.Select(box.TextLength, 0);
				Menu(e, "GEMN_Paste");
				// "hello" was cut from the start and pasted at the end of " world".
				Assert.Equal(" worldhello", box.Text);
				Assert.True(Gui.Field<EditMenu>(e, "GEMN_UnDo").Enabled);
				Gui.Click(e, "GMNI_AllSelect");
				Assert.Equal(box.TextLength, box.SelectionLength);
				Assert.True(Gui.Field<MenuItem>(e, "GMNI_Delete").Enabled);
				box.Select(0, 1);
				Gui.Click(e, "GMNI_Delete");
				Assert.Equal("worldhello", box.Text);
				box.Select(5, 0);
				Gui.Click(e, "GMNI_DateTime");
				// Date and time go in at the caret, between "world" and "hello", in the form
				// yyyy/MM/dd HH:mm:ss.
				Assert.Matches(@"^world\d{4}/\d\d/\d\d \d\d:\d\d:\d\dhello$", box.Text);
				box.Select(0, 0);
				// With an empty selection, the mouse-up refresh must disable copy in both the menu
				// and the toolbar.
				Gui.Call(e, "Click_MouseUp", box, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
				Assert.False(Gui.Field<EditMenu>(e, "GEMN_Copy").Enabled || Gui.Field<ToolBarButton>(e, "GTBB_Copy").Enabled);
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
			});
		}

		[Fact]
		public void P12_FindUpDownNotFoundAndReplace()
		{
			Gui.Run(() =>
			{
				var e = Open();
				var box = Box(e);
				box.Text = "cat dog cat dog cat";
				box.Select(0, 0);
				Gui.Click(e, "GMNI_Find");
				var finder = Gui.Field<FindReplaceText>(e, "GFRT_FindReplace");
				var find = Gui.Field<FindForm>(finder, "GFRM_Find");
				find.TargetText = "dog";
				// Down from the start finds "dog" at 4; 次を検索 continues from there to 12, and a
				// third search finds nothing more and reports the text in quotes.
				find.GBTN_Next.PerformClick();
				Assert.Equal(4, box.SelectionStart);
				Gui.Click(e, "GMNI_NextFind");
				Assert.Equal(12, box.SelectionStart);
				var seen = Gui.Answer(Gui.Message());
				Gui.Click(e, "GMNI_NextFind");
				Assert.Equal("\"dog\"が見つかりません。", Assert.Single(seen));
				find.ChoiceRadioBtn = FindReplaceText.CST_TOUP;
				box.Select(10, 0);
				// Searching up from position 10 finds the "dog" at 4, the last match that starts
				// before the caret.
				find.GBTN_Next.PerformClick();
				Assert.Equal(4, box.SelectionStart);
				Gui.Click(e, "GMNI_Replace");
				var replace = Gui.Field<ReplaceForm>(finder, "GFRM_Replace");
				replace.TargetText = "cat";
				replace.ReplaceText = "cow";
				find.ChoiceRadioBtn = FindReplaceText.CST_TODOWN;
				box.Select(0, 3);
				// With "cat" selected at 0, 置換して次に replaces it and then selects the next "cat" at
				// 8.
				replace.GBTN_ReplaceNext.PerformClick();
				Assert.Equal("cow dog cat dog cat", box.Text);
				Assert.Equal(8, box.SelectionStart);
				replace.GBTN_ReplaceAll.PerformClick();
				Assert.Equal("cow dog cow dog cow", box.Text);
				// Up from the end of the text (where typing leaves the caret), then 次を検索 on up.
				box.Text = "apple pie, apple tart";
				box.Select(box.TextLength, 0);
				Gui.Click(e, "GMNI_Find");
				find.TargetText = "apple";
				find.ChoiceRadioBtn = FindReplaceText.CST_TOUP;
				// Up from the end of "apple pie, apple tart" finds the "apple" at 11, then 0, and
				// then reports that nothing is left.
				find.GBTN_Next.PerformClick();
				Assert.Equal(11, box.SelectionStart);
				Gui.Click(e, "GMNI_NextFind");
				Assert.Equal(0, box.SelectionStart);
				seen = Gui.Answer(Gui.Message());
				Gui.Click(e, "GMNI_NextFind");
				Assert.Equal("\"apple\"が見つかりません。", Assert.Single(seen));
				// Down from the end finds nothing.
				find.ChoiceRadioBtn = FindReplaceText.CST_TODOWN;
				box.Select(box.TextLength, 0);
				seen = Gui.Answer(Gui.Message());
				find.GBTN_Next.PerformClick();
				Assert.Equal("\"apple\"が見つかりません。", Assert.Single(seen));
				// Down from just before a one-character match at the end finds it.
				box.Text = "abc abc";
				box.Select(6, 0);
				find.TargetText = "c";
				// A one-character match in the last position must be found: the search from 6
				// returns "c" at 6.
				find.GBTN_Next.PerformClick();
				Assert.Equal(6, box.SelectionStart);
				// 全て置換 takes the replace dialog's text, also with the find dialog shown last and empty.
				Gui.Click(e, "GMNI_Replace");
				replace.TargetText = "abc";
				replace.ReplaceText = "x";
				find.TargetText = "";
				Gui.Click(e, "GMNI_Find");
				// Replace-all must use the replace dialog's target "abc", even though the find
				// dialog was shown after it and has an empty target.
				replace.GBTN_ReplaceAll.PerformClick();
				Assert.Equal("x x", box.Text);
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
			});
		}

		[Fact]
		public void P13_P14_WrapAndOptionsAreStored()
		{
			Gui.Run(() =>
			{
				// Where the decimal separator is a comma, too.
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				var e = Open();
				// Word wrap is stored in mtedit.ini as soon as it is toggled, not only when the
				// editor closes.
				Gui.Click(e, "GMNI_RTurn");
				Assert.True(Box(e).WordWrap);
				Assert.Equal("True", Gui.Ini("mtedit.ini", "Info", "WordWrap"));
				Gui.Answer(Gui.Close("OptForm", DialogResult.OK, f =>
				{
					var o = (OptForm)f;
					o.BackGroundColor = Color.Honeydew;
					o.FontColor = Color.DarkRed;
					o.FontInfo = new Font("DejaVu Sans", 13.5f, FontStyle.Bold);
				}));
				Gui.Click(e, "GMNI_Option");
				Assert.Equal("Honeydew", Gui.Ini("mtedit.ini", "Option", "WindowColor"));
				Assert.Equal("DarkRed", Gui.Ini("mtedit.ini", "Option", "FontColor"));
				Assert.Equal(13.5f, new MemoInit(Gui.Dir).FontInfo.Size);
				// FontStyle is stored as the enum's number, and Bold is 1; the size 13.5 must read
				// back as 13.5 under the comma-decimal culture.
				Assert.Equal("1", Gui.Ini("mtedit.ini", "Option", "FontStyle"));
				Assert.Equal(Color.Honeydew, Box(e).BackColor);
				e.Close();
				Assert.True(new MemoInit(Gui.Dir).WordWrap);
			});
		}

		[Fact]
		public void P15_VersionDialog()
		{
			Gui.Run(() =>
			{
				var e = Open();
				string label = null;
				Gui.Answer(Gui.Close("VerForm", DialogResult.OK, f => label = Gui.Field<Label>(f, "GLBL_Version").Text));
				Gui.Click(e, "GMNI_Version");
				// The version label ends with the same version that the first start writes to
				// [Soft].
				Assert.EndsWith("1.a.5", label);
				e.Close();
			});
		}

		[Fact]
		public void P16_DroppedTextFileLoadsOrOpensInAnotherPlainMemo()
		{
			Gui.Run(() =>
			{
				var path = TextFile("drop.txt", "dropped");
				var e = Open();
				var drop = new DataObject(DataFormats.FileDrop, new[] { path });
				// The first drop lands in an empty editor and loads the file there.
				Gui.Call(e, "FormDragDrop", e, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
				Assert.Equal("dropped", Box(e).Text.TrimEnd());
				// The window now holds text, so the same drop starts another editor, with the
				// arguments "0 " followed by the path.
				Assert.Equal(new[] { "0 " + path }, Gui.TakeEditors(() => Gui.Call(e, "FormDragDrop", e, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link))));
				e.Close();
			});
		}

		[Fact]
		public void P18_ToolbarButtonsDoWhatTheirMenusDo()
		{
			Gui.Run(() =>
			{
				var e = Open();
				var box = Box(e);
				box.Text = "abc";
				box.Select(0, 2);
				// ToolBarExec maps the clicked button to the matching command: Copy takes "ab" and
				// Paste at the end gives "abcab".
				Gui.Call(e, "ToolBarExec", e, new ToolBarButtonClickEventArgs(Gui.Field<ToolBarButton>(e, "GTBB_Copy")));
				box.Select(3, 0);
				Gui.Call(e, "ToolBarExec", e, new ToolBarButtonClickEventArgs(Gui.Field<ToolBarButton>(e, "GTBB_Paste")));
				Assert.Equal("abcab", box.Text);
				Assert.Single(Gui.TakeEditors(() => Gui.Call(e, "ToolBarExec", e, new ToolBarButtonClickEventArgs(Gui.Field<ToolBarButton>(e, "GTBB_New")))));
				Gui.Answer(Gui.Message(DialogResult.No));
				e.Close();
			});
		}

		[Fact]
		public void P19_PlugInIsOffWithoutTheDataFolder()
		{
			Gui.Run(() =>
			{
				var seen = Gui.Answer(Gui.Message());
				var e = Open(data: false);
				// Opening without the data folder shows one message, and the plug-in adds no items
				// under GMNI_OtherMain.
				Assert.Equal("Metickが未使用です。\r\nMetickとの連携機能をoffにします。", Assert.Single(seen));
				Assert.Equal(0, Gui.Field<MenuItem>(e, "GMNI_OtherMain").MenuItems.Count);
				e.Close();
			});
		}

		[Fact]
		public void P19_PlugInPathFoundElsewhereIsStoredWithoutABox()
		{
			Gui.Run(() =>
			{
				// A registered DirPath that is not the data folder (here the folder holding it).
				File.WriteAllText(Path.Combine(Gui.Dir, "mtedit.ini"), "[Soft]\r\nVersion=1.a.5\r\n[Plugin1]\r\nName=ValtetraPlugIn\r\nDirPath=" + Gui.Dir + "\r\n");
				var seen = Gui.Answer(Gui.Message());
				Open().Close();
				// The first start finds the data folder and writes it back as Gui.Dir followed by
				// "\data", without showing a message.
				Assert.Equal(Gui.Dir + "\\data", Gui.Ini("mtedit.ini", "Plugin1", "DirPath"));
				Open().Close();
				Gui.Pump(500);
				// The second start finds the stored path valid, so it shows no message and does
				// not register a second plug-in.
				Assert.Empty(seen);
				Assert.Null(Gui.Ini("mtedit.ini", "Plugin2", "Name"));
			});
		}

		[Fact]
		public void P19_PlugInReadsInsertsAndSavesNotes()
		{
			Gui.Run(() =>
			{
				var e = Open();
				var other = Gui.Field<MenuItem>(e, "GMNI_OtherMain");
				var plugin = Assert.Single(other.MenuItems.Cast<MenuItem>());
				Assert.Equal("Valtetra(M)", plugin.Text);
				Assert.Equal(new[] { "読み込み", "-", "保存" }, plugin.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.Equal("ValtetraPlugIn", Gui.Ini("mtedit.ini", "Plugin1", "Name"));
				Assert.Equal(Gui.Dir + "\\data", Gui.Ini("mtedit.ini", "Plugin1", "DirPath"));
				// Writes note 0007 directly, with title and text, so that the plug-in's list has a
				// note to show.
				var note = new IniFusenText(Path.Combine(Gui.Data, "mf0007.ift")) { Title = "t7" };
				note.Text = "NOTE";
				var box = Box(e);
				box.Text = "ab";
				box.Select(1, 0);
				Gui.Answer(Gui.Close("ListForm", DialogResult.None, f =>
				{
					var list = Gui.Field<ListView>(f, "GLVW_Fusenshi");
					// Each list row shows the note's file name without its extension, then its
					// title and its text; selecting the row fills the preview box.
					Assert.Equal(new[] { "mf0007", "t7", "NOTE" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
					list.Items[0].Selected = true;
					Assert.Equal("NOTE", Gui.Field<TextBox>(f, "GTXB_Text").Text);
					((ElviLio.ListForm)f).InsertButton.PerformClick();
				}));
				plugin.MenuItems[0].PerformClick();
				// The default insert puts the note text at the caret, position 1 in "ab".
				Assert.Equal("aNOTEb", box.Text);
				// 挿入位置を指定: the text goes in at the next click in the editor.
				Gui.Answer(Gui.Close("ListForm", DialogResult.None, f =>
				{
					Gui.Field<RadioButton>(f, "GRBN_PositionInsert").Checked = true;
					Gui.Field<ListView>(f, "GLVW_Fusenshi").Items[0].Selected = true;
					((ElviLio.ListForm)f).InsertButton.PerformClick();
				}));
				plugin.MenuItems[0].PerformClick();
				box.Select(0, 0);
				// In position mode nothing is inserted until the next mouse-up in the text box,
				// which here is at position 0.
				Gui.Call(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
				Assert.Equal("NOTEaNOTEb", box.Text);
				plugin.MenuItems[2].PerformClick();
				// 保存 writes the whole text box to mf0000.txt in the data folder, and in the normal
				// mode the editor stays open.
				Assert.Equal("NOTEaNOTEb", File.ReadAllText(Path.Combine(Gui.Data, "mf0000.txt")));
				Assert.False(e.IsDisposed);
				e.Close();
			});
		}

		[Fact]
		public void P19_FusenNewDisablesFileCommandsAndClosesAfterSave()
		{
			Gui.Run(() =>
			{
				var e = Open("FusenNew");
				// In FusenNew mode, the commands that would create, open or save an ordinary file
				// are disabled in the menu and on the toolbar.
				foreach (var item in new[] { "GEMN_New", "GEMN_Open", "GEMN_UpDate", "GMNI_Save" })
					Assert.False(Gui.Field<MenuItem>(e, item).Enabled, item);
				foreach (var button in new[] { "GTBB_New", "GTBB_Open", "GTBB_UpDate" })
					Assert.False(Gui.Field<ToolBarButton>(e, button).Enabled, button);
				Box(e).Text = "for a new note";
				var plugin = Gui.Field<MenuItem>(e, "GMNI_OtherMain").MenuItems[0];
				plugin.MenuItems[2].PerformClick();
				// In this mode, the plug-in's save writes mf0000.txt and then closes the editor.
				Assert.Equal("for a new note", File.ReadAllText(Path.Combine(Gui.Data, "mf0000.txt")));
				Assert.True(e.IsDisposed || !e.Visible);
			});
		}
	}
}
