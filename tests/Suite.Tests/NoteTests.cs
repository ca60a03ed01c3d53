/*
 * Exercises a note's menu commands, title handling, blinking and link errors against a running
 * Valtetra started through the shared helpers Start, NewNote, Note, Notes and OnNote imported from
 * ValtetraTests. Each test runs inside Gui.Run, creates a note with a fixed four-digit number,
 * drives it through its FusenMenu or a private handler, and then checks three things: the note's
 * controls, the note file read back through IniFusenText, and the item entries in mtfusen.ini.
 * Every test ends with v.Close(). The later steps depend on the state that the earlier steps
 * wrote.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Fusen;
using PlainMemo;
using Xunit;
using static Suite.Tests.ValtetraTests;

namespace Suite.Tests
{
	/// <summary>A note's jobs (N1–N9), through FusenForm and FusenMenu inside a running Valtetra.</summary>
	public class NoteTests
	{
		/// <summary>
		/// Clicks the menu item on the note's own UI thread through Invoke, because the note's
		/// controls belong to that thread and not to the test thread.
		/// </summary>
		static void Menu(FusenForm note, string item) =>
			note.Invoke(new MethodInvoker(() => Gui.Click(Gui.Field<FusenMenu>(note, "GFMN_Main"), item)));

		/// <summary>
		/// Reads the rich text box on the note's thread and makes every line break CRLF: carriage
		/// returns are dropped first and each LF is then widened, so "a\nb" and "a\r\nb" both give
		/// "a\r\nb" and can be compared with the file text.
		/// </summary>
		static string Shown(FusenForm note) => OnNote(note, () => Gui.Field<RichTextBox>(note, "GRTB_Text").Text.Replace("\r", "").Replace("\n", "\r\n"));

		[Fact]
		public void N1_N8_TextEditInPlainMemoWritesBackAndTheNoteReloads()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "before\r\n", "0001");
				OnNote(note, () => note.Title = "memo");
				// The text-edit command starts an external editor instead of editing in place;
				// TakeEditors collects the argument strings of the editors started, and one of
				// them must carry the mode FusenEdit and the note's file.
				Assert.Contains("FusenEdit " + note.FilePathName, Gui.TakeEditors(() => Menu(note, "GMNI_TextEdit")));
				// What the started editor does with those arguments.
				var editor = new EdtForm("FusenEdit", note.FilePathName, new MemoInit(Gui.Dir));
				editor.Show();
				var box = Gui.Field<TextBox>(editor, "GTXB_Edit");
				Assert.Equal("before\r\n", box.Text);
				Assert.EndsWith("memo", editor.Text);
				// A line typed with Enter in Mono's text box ends in LF alone.
				box.Text = "after\r\nedit\nmore";
				Gui.Field<EditMenu>(editor, "GEMN_UpDate").ClickOn();
				Assert.True(editor.IsDisposed || !editor.Visible);
				// The lone LF in the typed text comes back as CRLF in the note file, so update
				// normalises every line break before it writes.
				Assert.Equal("after\r\nedit\r\nmore", new IniFusenText(note.FilePathName).Text);
				// Polls rather than checking once, because the note shows the new text only after
				// it has reloaded its file.
				Assert.True(Gui.WaitFor(() => Shown(note) == "after\r\nedit\r\nmore"), Shown(note));
				v.Close();
			});
		}

		[Fact]
		public void N2_TitleEditOkStoresAndCancelKeeps()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "x", "0001");
				string seeded = null;
				Gui.Answer(Gui.Close("TitleEditForm", DialogResult.OK, f => { seeded = ((TitleEditForm)f).Title; ((TitleEditForm)f).Title = "todo"; }));
				Menu(note, "GMNI_TitleEdit");
				Assert.Equal("", seeded);
				Gui.Answer(Gui.Close("TitleEditForm", DialogResult.Cancel, f => { seeded = ((TitleEditForm)f).Title; ((TitleEditForm)f).Title = "no"; }));
				Menu(note, "GMNI_TitleEdit");
				Assert.Equal("todo", seeded);
				Assert.Equal("todo", OnNote(note, () => Gui.Field<TextBox>(note, "GTXB_Title").Text));
				Assert.Equal("todo", new IniFusenText(note.FilePathName).Title);
				v.Close();
			});
		}

		[Fact]
		public void N3_OptionsStoreColoursAndFont()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "x", "0001");
				Gui.Answer(Gui.Close("OptionForm", DialogResult.OK, f =>
				{
					var o = (Fusen.OptionForm)f;
					o.BackGroundColor = Color.LightBlue;
					o.FontColor = Color.FromArgb(255, 10, 20, 30);
					o.FontInfo = new Font("DejaVu Sans", 14f, FontStyle.Italic);
				}));
				// Accepting the options dialog must write the back colour by name, the font colour
				// as ARGB and the font's size and style to the note file, and must also recolour
				// the open note.
				Menu(note, "GMNI_Option");
				var file = new IniFusenText(note.FilePathName);
				Assert.Equal("LightBlue", file.BackColor.Name);
				Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), file.FontColor.ToArgb());
				Assert.Equal(14f, file.FontInfo.Size);
				Assert.Equal(FontStyle.Italic, file.FontInfo.Style);
				Assert.Equal(Color.LightBlue, OnNote(note, () => note.BackColor));
				v.Close();
			});
		}

		[Fact]
		public void N4_CopyMakesTheNextNumberedNote()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "copy me", "0001");
				Menu(note, "GMNI_Copy");
				// Copying note 0001 takes the next free number, so a new item 0002 appears with
				// its own file, a live (Delete=0) flag and the counter raised to 2.
				Assert.Equal("mf0002.ift", Gui.Ini("mtfusen.ini", "Item0002", "FileName"));
				Assert.Equal("0", Gui.Ini("mtfusen.ini", "Item0002", "Delete"));
				Assert.Equal("2", Gui.Ini("mtfusen.ini", "Counter", "Count"));
				Assert.Equal("copy me\r\n", new IniFusenText(Path.Combine(Gui.Data, "mf0002.ift")).Text);
				Assert.NotNull(Note(v, "0002"));
				// A copy that fails (a file of the next number is there) leaves no gap that stops the
				// next start from restoring later notes.
				File.WriteAllText(Path.Combine(Gui.Data, "mf0003.ift"), "[title]\r\nTitle=left over\r\n");
				// A file named for number 0003 already exists, so the next copy cannot create its
				// file and must report the failure.
				var seen = Gui.Answer(Gui.Message());
				Menu(note, "GMNI_Copy");
				Assert.StartsWith("付箋紙の複製に失敗しました。", Assert.Single(seen));
				// Creating 0004 after the failed copy, and restarting, shows that the number 0003
				// left unused does not stop note 0004 from being restored.
				NewNote(v, "after the gap", "0004");
				v.Close();
				v = Start();
				Assert.NotNull(Note(v, "0004"));
				v.Close();
			});
		}

		[Fact]
		public void N5_DeleteHidesTheNote()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "x", "0001");
				// Deleting hides the window rather than disposing it: the ini item gets Delete=1
				// and the note moves from ShowManager to HideManager under the same key.
				Menu(note, "GMNI_Delete");
				Assert.False(OnNote(note, () => note.Visible));
				Assert.Equal("1", Gui.Ini("mtfusen.ini", "Item0001", "Delete"));
				Assert.NotNull(Notes(v).HideManager.GetObject("0001"));
				Assert.Null(Notes(v).ShowManager.GetObject("0001"));
				v.Close();
			});
		}

		[Fact]
		public void N6_TopMostToggles()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "x", "0001");
				var menu = Gui.Field<FusenMenu>(note, "GFMN_Main");
				// The first toggle must clear TopMost, so a new note starts top-most; the second
				// toggle must set it on the note and on its menu together.
				Menu(note, "GMNI_TopMost");
				Assert.False(OnNote(note, () => note.TopMost || menu.TopMost));
				Assert.False(new IniFusenText(note.FilePathName).TopMost);
				Menu(note, "GMNI_TopMost");
				Assert.True(OnNote(note, () => note.TopMost && menu.TopMost));
				v.Close();
			});
		}

		[Fact]
		public void N7_PressOnTitleStopsBlinking()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "x", "0001");
				var blink = Gui.Field<System.Windows.Forms.Timer>(note, "GTIM_Blink");
				Assert.True(OnNote(note, () => blink.Enabled));
				// A new note blinks, and a left press on the title box stops the timer and leaves
				// the back colour at Yellow.
				OnNote(note, () => Gui.Call(note, "MouseDown_TitleTxtBx", note, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
				Assert.False(OnNote(note, () => blink.Enabled));
				Assert.Equal(Color.Yellow, OnNote(note, () => note.BackColor));
				v.Close();
			});
		}

		[Fact]
		public void N9_LinkThatFailsShowsAMessage()
		{
			Gui.Run(() =>
			{
				var v = Start();
				var note = NewNote(v, "see http://example.invalid/", "0001");
				var seen = Gui.Answer(Gui.Message());
				// A link whose target cannot be started must produce exactly one message box, not
				// an exception.
				OnNote(note, () => Gui.Call(note, "Click_Link", note, new LinkClickedEventArgs("nonexistent-program-xyz")));
				Assert.StartsWith("リンクのオープンエラーです。", Assert.Single(seen));
				v.Close();
			});
		}
	}
}
