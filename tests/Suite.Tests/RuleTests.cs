/*
 * Tests the lower-level rules behind the job tests: how note text is split into ini chunks, how
 * colours are parsed and stored, how free note numbers are reused, how a print page is laid out,
 * and how the plug-in finds its data folder. Most tests call the classes directly, and read
 * private fields and methods through Gui.Field and Gui.Call. Only the note-number test starts a
 * full Valtetra.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using comPrn;
using Fusen;
using Valtetra;
using Xunit;

namespace Suite.Tests
{
	/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void NoteTextIsStoredIn127CharacterChunksWithLineBreaksAsCross()
		{
			Gui.Clean();
			Directory.CreateDirectory(Gui.Data);
			var path = Path.Combine(Gui.Data, "mf0009.ift");
			var text = new string('a', 200) + "\r\n" + new string('b', 99);
			// Each CRLF is stored as the single character "┼", and the text is cut into
			// 127-character entries. Here 200 + 1 + 99 = 300 characters give 127, 127 and 46, so
			// Count=3, and Text1 holds 73 more a's, the cross and 53 b's.
			new IniFusenText(path) { Text = text };
			var lines = File.ReadAllLines(path);
			Assert.Contains("Count=3", lines);
			Assert.Contains("Text0=" + new string('a', 127), lines);
			Assert.Contains("Text1=" + new string('a', 73) + "┼" + new string('b', 53), lines);
			Assert.Equal(text, new IniFusenText(path).Text);
			new IniFusenText(path) { Text = "short\nLF" };
			// A lone LF is saved as a line break too, and reads back as CRLF.
			Assert.Equal("short\r\nLF", new IniFusenText(path).Text);
		}

		[Fact]
		public void ColourNamesAndHexColoursReadBack()
		{
			// An 8-digit hex string is read as alpha, red, green and blue in that order, and the
			// uppercase form throws FormatException.
			Assert.Equal(Color.FromArgb(0x80, 0x10, 0x20, 0xfe), comColor.KnownName.GetKnownName("801020fe"));
			Assert.Throws<FormatException>(() => comColor.KnownName.GetKnownName("FF102030"));
			Gui.Clean();
			var ini = new ValtetraIni(Gui.Dir);
			ini.BackColor = Color.FromArgb(255, 1, 2, 3);
			ini.FontColor = Color.Teal;
			var back = new ValtetraIni(Gui.Dir);
			Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), back.BackColor.ToArgb());
			Assert.Equal(Color.Teal, back.FontColor);
			var memo = new PlainMemo.MemoInit(Gui.Dir) { BackGroundColor = Color.FromArgb(255, 200, 100, 50) };
			Assert.Equal(Color.FromArgb(255, 200, 100, 50).ToArgb(), new PlainMemo.MemoInit(Gui.Dir).BackGroundColor.ToArgb());
		}

		[Fact]
		public void FreeNoteNumbersAreReusedSmallestFirstWithFourDigitKeys()
		{
			var free = new Manager();
			free.AddManager("0012", null, null);
			free.AddManager("0003", null, null);
			// GetMinKey returns the smallest key and removes it, so two calls drain both keys.
			Assert.Equal("0003", free.GetMinKey());
			Assert.Equal("0012", free.GetMinKey());
			Assert.Empty(free.Keys);
			Gui.Run(() =>
			{
				Directory.CreateDirectory(Gui.Data);
				// Seeds a counter of 41 and an item 0001 marked Delete=2, so the next note reuses
				// 0001 and the one after it takes 0042.
				File.WriteAllText(Path.Combine(Gui.Dir, "mtfusen.ini"), "[Soft]\r\nVersion=1.a.5\r\n[Counter]\r\nCount=41\r\n[Item0001]\r\nFileName=mf0001.ift\r\nDelete=2\r\n");
				var v = ValtetraTests.Start();
				ValtetraTests.NewNote(v, "reuses 1", "0001");
				ValtetraTests.NewNote(v, "takes 42", "0042");
				Assert.Equal("mf0042.ift", Gui.Ini("mtfusen.ini", "Item0042", "FileName"));
				v.Close();
			});
		}

		[Fact]
		public void PrintedPagesHoldWhatTheirMarginsHoldAndRowsWrapAtTheRightMargin()
		{
			var doc = new SettingDoc(new Margins(0, 0, 0, 0));
			doc.FontInfo = new Font("DejaVu Sans Mono", 10f);
			doc.Text = new[] { new string('x', 300), "", "end" };
			doc.ClearCounter();
			using (var bmp = new Bitmap(100, 100))
			using (var g = Graphics.FromImage(bmp))
			{
				// Margins in hundredths of an inch, 300 wide, with room for two rows a page.
				var margins = new Rectangle(50, 40, 300, (int)(2.5 * doc.FontInfo.GetHeight(g)));
				var pages = 0;
				PrintPageEventArgs page;
				do
				{
					page = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 827, 1169), new PageSettings());
					Gui.Call(doc, "SetPrPage", doc, page);
					// After the first page, half of GINT_LineIndex is taken as one row's length,
					// and that row must be exactly as wide as the margins allow.
					if (++pages == 1)
					{
						// The first page holds two rows of the long line, each as wide as the margins allow.
						var row = Gui.Field<int>(doc, "GINT_LineIndex") / 2;
						Assert.True(g.MeasureString(new string('x', row), doc.FontInfo).Width <= margins.Width, "row fits");
						Assert.True(g.MeasureString(new string('x', row + 1), doc.FontInfo).Width > margins.Width, "row is full");
					}
				} while (page.HasMorePages && pages < 50);
				Assert.False(page.HasMorePages);
				Assert.Equal(3, Gui.Field<int>(doc, "GINT_LineCount"));
				// A text that begins with a blank line is printed, blank line and all.
				doc.Text = new[] { "", "after a blank line" };
				doc.ClearCounter();
				Assert.Equal(2, doc.GetTextLineCnt());
				page = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 827, 1169), new PageSettings());
				Gui.Call(doc, "SetPrPage", doc, page);
				Assert.False(page.HasMorePages);
				Assert.Equal(2, Gui.Field<int>(doc, "GINT_LineCount"));
			}
			doc.Text = new[] { "" };
			// A text of one empty line counts as no lines, while a blank line followed by text
			// counts as two.
			Assert.Equal(0, doc.GetTextLineCnt());
		}

		[Fact]
		public void PlugInDataFolderRules()
		{
			Gui.Clean();
			Directory.CreateDirectory(Gui.Data);
			foreach (var given in new[] { "", Gui.Dir, Gui.Data })
			{
				var plugin = new ElviLio.PlugIn("") { DataPath = given };
				Gui.Call(plugin, "SrchDir", given);
				// The data path is kept only when it is already the data folder. An empty path or
				// the tool folder becomes Gui.Dir followed by "\data". The plug-in is enabled in
				// every case.
				Assert.Equal(given == Gui.Data ? Gui.Data : Gui.Dir + "\\data", plugin.DataPath);
				Assert.True(Gui.Field<bool>(plugin, "GBOL_PluginOK"));
			}
		}
	}
}
