namespace Fusen {
	/// <summary>
	///	付箋IniFile動作クラス
	///
	///	@(h)IniFusenText.cs	Ver0.1	2003/09/25〜
	///
	///	The class for Fusen file operation.
	///
	///	@(h)IniFusenText.cs	Ver0.1	2003/09/25-
	/// </summary>
	/// <Digest>
	///	<version>0.1</version>
	///
	///	付箋断片を Ini 形式ファイルで記録する
	///
	///	Fusen file built upon Ini file
	/// </Digest>
	/// <Related>
	///		Client:	付箋とたいして同期, Synchronize to Fusen
	///		Server: comIni, comIni
	/// </Related>
	///
	public class IniFusenText {
		/// <value>読み込みに失敗していた入力値を表すシンボル</value>
		public const int	CST_EMPTY_INT = -1;
		/// <value>読み込みに失敗していた入力値を表すシンボル</value>
		/// <value>byte型用</value>
		public const byte	CST_EMPTY_BYTE = 3;
		/// <value>読み込みに失敗していた入力値を表すシンボル</value>
		public const string	CST_EMPTY_STRING = "Nothing";

		/// <value>[window] セクションの名前</value>
		private const string	CST_SECTION_WINDOW = "window";
		/// <value>[font] セクションの名前</value>
		private const string	CST_SECTION_FONT = "font";
		/// <value>[title] セクションの名前</value>
		private const string	CST_SECTION_TITLE = "title";
		/// <value>[text] セクションの名前</value>
		private const string	CST_SECTION_TEXT = "text";

		/// <value>[window] X座標 エントリー</value>
		private const string	CST_ENTRY_X = "WindowX";
		/// <value>[window] Y座標 エントリー</value>
		private const string	CST_ENTRY_Y = "WindowY";
		/// <value>[window] 幅 エントリー</value>
		private const string	CST_ENTRY_WIDTH = "WindowWidth";
		/// <value>[window] 高さ エントリー</value>
		private const string	CST_ENTRY_HEIGHT = "WindowHeight";
		/// <value>[window] ウィンドウを最前面表示するか エントリー</value>
		private const string	CST_ENTRY_TOPMOST = "TopMost";
		/// <value>[window] ワードラップするか エントリー</value>
		private const string	CST_ENTRY_WORDWRAP = "WordWrap";
		/// <value>[window] 背景色 エントリー</value>
		private const string	CST_ENTRY_WINCOLOR = "WindowColor";
		/// <value>[font] フォント名 エントリー</value>
		private const string	CST_ENTRY_FONTNAME = "Name";
		/// <value>[font] フォントのｻｲｽﾞ エントリー</value>
		private const string	CST_ENTRY_FONTSIZE = "Size";
		/// <value>[font] フォントの書体 エントリー</value>
		private const string	CST_ENTRY_FONTSTYLE = "Style";
		/// <value>[font] フォントの単位 エントリー</value>
		private const string	CST_ENTRY_FONTUNIT = "Unit";
		/// <value>[font] フォントGDIキャラセット エントリー</value>
		private const string	CST_ENTRY_FONTGDI = "GDI";
		/// <value>[font] フォント色 エントリー</value>
		private const string	CST_ENTRY_FONTCOLOR = "Color";
		/// <value>[title] タイトル エントリー</value>
		private const string	CST_ENTRY_TITLE = "Title";
		/// <value>[text] 本体 エントリー</value>
		private const string	CST_ENTRY_TEXT = "Text";
		/// <value>[text] 行数 エントリー</value>
		private const string	CST_ENTRY_COUNT = "Count";

		/// <value>付箋データIniFile</value>
		private comINI.OpeIni		GINI_Fusenshi;
		/// <value>付箋断片の座標点 X</value>
		private int						GINT_window_X;
		/// <value>付箋断片の座標点 Y</value>
		private int						GINT_window_Y;
		/// <value>付箋断片の幅</value>
		private int						GINT_window_Width;
		/// <value>付箋断片の高さ</value>
		private int						GINT_window_Height;
		/// <value>付箋断片を最前面表示するかどうかを指定する</value>
		private bool					GBOL_window_TopMost;
		/// <value>付箋断片をワードラップするかどうかを指定する</value>
		private bool					GBOL_window_WordWrap;
		/// <value>フォントのサイズ</value>
		private float					GFLT_font_Size;
		/// <value>フォントの書体: FontStyle 列挙型整数値</value>
		private int						GINT_font_Style;
		/// <value>フォントの書体: GraphicsUnit 列挙型整数値</value>
		private int						GINT_font_Unit;
		/// <value>フォントのGDIキャラセット</value>
		private byte					GBYT_font_GDI;
		/// <value>本文の行数</value>
		private int						GINT_text_LineCount;

		/// <summary>
		///	付箋ﾌｧｲﾙのﾊﾟｽ名を返す
		///
		///	Returns the path name of a Fusen file.
		/// </summary>
		/// <value>付箋ﾌｧｲﾙのﾊﾟｽ名, path name of a Fusen file</value>
		public string FilePathName {
			// Returns an empty string instead of null, both when there is no file object and when
			// it has no path.
			get {
				if(GINI_Fusenshi == null) {
					return System.String.Empty;
				}
				if(GINI_Fusenshi.FilePathName == null) {
					return System.String.Empty;
				} else {
					return GINI_Fusenshi.FilePathName;
				}
			}
			// Assignments are ignored; the path is fixed by the constructor.
			set {
			}
		}

		/// <summary>
		///	ファイルの読み込み状態 (ファイルが見つかったか) を返す
		///	Returns the status of loading file. (whether the file was found)
		/// </summary>
		/// <value>＞＞</value>
		public bool Initial {
			// False when there is no file object, so callers can check it before using any other
			// member.
			get {
				if(GINI_Fusenshi == null) {
					return false;
				}
				return GINI_Fusenshi.FileFound;
			}
			set {
				// Writes straight through to the file object, so it must already exist.
				GINI_Fusenshi.FileFound = value;
			}
		}

		/// <summary>
		///	付箋断片に必要な 座標点(左上) と サイズ(単位:ピクセル) を扱うプロパティ
		///
		///	Represents Sizes(pixel) and points(top left) of a Memo to be processed.
		/// </summary>
		/// <value>＞＞</value>
		public System.Drawing.Rectangle WinSizePoint {
			// Any coordinate still at CST_EMPTY_INT (-1) means that key could not be read, and
			// Rectangle.Empty tells the caller to use its own placement.
			get {
				if(CST_EMPTY_INT == GINT_window_Width || CST_EMPTY_INT == GINT_window_Height||
				   CST_EMPTY_INT == GINT_window_X || CST_EMPTY_INT == GINT_window_Y) {
					return System.Drawing.Rectangle.Empty;
				}
				return new System.Drawing.Rectangle(GINT_window_X, GINT_window_Y,
													GINT_window_Width, GINT_window_Height);
			}
			// Each field is cached and written at once, so the file matches the in-memory values
			// after every assignment.
			set {
				GINT_window_X = value.X;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_X,
											 GINT_window_X.ToString());
				GINT_window_Y = value.Y;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_Y,
											 GINT_window_Y.ToString());
				GINT_window_Width = value.Width;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_WIDTH,
											 GINT_window_Width.ToString());
				GINT_window_Height = value.Height;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_HEIGHT,
											 GINT_window_Height.ToString());
			}
		}

		/// <summary>
		///	付箋断片を最前面表示するかどうかを指定する値を返す
		///
		///	Returns a value, which specify the Memo is displayed as the topmost window or not.
		/// </summary>
		/// <value>＞＞</value>
		public bool TopMost {
			get {
				return GBOL_window_TopMost;
			}
			// bool.ToString writes "True" or "False", which ReadWindowSection parses back with
			// Convert.ToBoolean.
			set {
				GBOL_window_TopMost = value;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_TOPMOST,
											 GBOL_window_TopMost.ToString());
			}
		}

		/// <summary>
		///	付箋断片をワードラップするかどうかを指定する値を返す
		///
		///	Returns a value, which specify the Memo is word wrap or not.
		/// </summary>
		/// <value>＞＞</value>
		public bool WordWrap {
			get {
				return GBOL_window_WordWrap;
			}
			set {
				GBOL_window_WordWrap = value;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_WORDWRAP,
											 GBOL_window_WordWrap.ToString());
			}
		}

		/// <summary>
		///	フォントと付箋断片の背景色を 設定/取得 する
		/// </summary>
		/// <value>＞＞</value>
		public System.Drawing.Color BackColor {
			// If FromName does not know the stored name it gives a colour whose ARGB is 0; only
			// then is the comColor lookup tried as a fallback.
			get {
				if(GSTR_window_BackColor.Equals(CST_EMPTY_STRING)) {
					return System.Drawing.Color.Empty;
				} else {
					System.Drawing.Color	LCL_Color;
					LCL_Color = System.Drawing.Color.FromName(GSTR_window_BackColor);
					if(LCL_Color.ToArgb() == System.Drawing.Color.FromArgb(0,0,0,0).ToArgb()) {
						LCL_Color = comColor.KnownName.GetKnownName(GSTR_window_BackColor);
					}
					return LCL_Color;
				}
			}
			// Only the colour name is stored, so the getter has to rebuild the colour from that
			// name.
			set {
				GSTR_window_BackColor = value.Name;
				GINI_Fusenshi.SetIniData(CST_SECTION_WINDOW, CST_ENTRY_WINCOLOR,
											 GSTR_window_BackColor);
			}
		}

		/// <summary>
		///	フォントの 情報/情報取得 する
		/// </summary>
		/// <value>＞＞</value>
		public System.Drawing.Font FontInfo {
			// If any font entry still holds its read-failure value (-1, or 3 for the GDI byte),
			// null is returned and the caller keeps its own font.
			get {
				if(GSTR_font_Name.Equals(CST_EMPTY_STRING) || CST_EMPTY_INT == GFLT_font_Size ||
				   CST_EMPTY_INT == GINT_font_Style || CST_EMPTY_INT == GINT_font_Unit ||
				   CST_EMPTY_BYTE == GBYT_font_GDI) {
					return null;
				} else {
					return new System.Drawing.Font(GSTR_font_Name, GFLT_font_Size,
												   (System.Drawing.FontStyle)GINT_font_Style,
												   (System.Drawing.GraphicsUnit)GINT_font_Unit,
												   GBYT_font_GDI);
				}
			}
			set {
				GSTR_font_Name = value.Name;
				GINI_Fusenshi.SetIniData(CST_SECTION_FONT, CST_ENTRY_FONTNAME,
											GSTR_font_Name);
				GFLT_font_Size = value.Size;
				// Invariant culture always writes the size with '.', which matches the en-us
				// parsing in ReadFontSection.
				GINI_Fusenshi.SetIniData(CST_SECTION_FONT, CST_ENTRY_FONTSIZE,
											GFLT_font_Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
				GINT_font_Style = (int) value.Style;
				GINI_Fusenshi.SetIniData(CST_SECTION_FONT, CST_ENTRY_FONTSTYLE,
											GINT_font_Style.ToString());
				GINT_font_Unit = (int) value.Unit;
				GINI_Fusenshi.SetIniData(CST_SECTION_FONT, CST_ENTRY_FONTUNIT,
											GINT_font_Unit.ToString());
				GBYT_font_GDI = value.GdiCharSet;
				GINI_Fusenshi.SetIniData(CST_SECTION_FONT, CST_ENTRY_FONTGDI,
											GBYT_font_GDI.ToString());
			}
		}

		/// <summary>
		///	フォント色を 設定/取得 する
		/// </summary>
		/// <value><see cref="GSTR_font_Color"/>＞＞</value>
		public System.Drawing.Color FontColor {
			// Uses the same name lookup and fallback as BackColor.
			get {
				if(GSTR_font_Color.Equals(CST_EMPTY_STRING)) {
					return System.Drawing.Color.Empty;
				} else {
					System.Drawing.Color	LCL_Color;
					LCL_Color = System.Drawing.Color.FromName(GSTR_font_Color);
					if(LCL_Color.ToArgb() == System.Drawing.Color.FromArgb(0,0,0,0).ToArgb()) {
						LCL_Color = comColor.KnownName.GetKnownName(GSTR_font_Color);
					}
					return LCL_Color;
				}
			}
			set {
				GSTR_font_Color = value.Name;
				GINI_Fusenshi.SetIniData(CST_SECTION_FONT, CST_ENTRY_FONTCOLOR,
											 GSTR_font_Color);
			}
		}

		/// <summary>
		///	付箋断片のタイトルを扱うプロパティ
		///
		///	Represents title of a Memo to be processed.
		/// </summary>
		/// <value>＞＞</value>
		public string Title {
			get {
				return GSTR_title_Title;
			}
			set {
				GSTR_title_Title = value;
				GINI_Fusenshi.SetIniData(CST_SECTION_TITLE, CST_ENTRY_TITLE,
											GSTR_title_Title);
			}
		}

		/// <summary>
		///	付箋断片における本文の行数を扱う
		///	Represents lines of a Memo to be processed.
		/// </summary>
		/// <value>＞＞</value>
		public int LineCount {
			get {
				return GINT_text_LineCount;
			}
			// Writes Count directly; the Text setter also calls this after it has written the
			// chunks.
			set {
				GINT_text_LineCount = value;
				GINI_Fusenshi.SetIniData(CST_SECTION_TEXT, CST_ENTRY_COUNT,
											 GINT_text_LineCount.ToString());
			}
		}

		/// <summary>
		///	付箋断片の本文を扱う
		///	Represents Text of a Memo to be processed.
		/// </summary>
		/// <value>＞＞</value>
		public string Text {
			get {
				return GSTR_text_Text;
			}
			// Line breaks (CRLF, or LF as Mono's text box types them) become "┼" and the text is
			// stored in chunks of at most 127 characters, as Text0, Text1 and so on.
			set {
				// For example, 300 characters give the chunks 0-126, 127-253 and 254-299, so three
				// keys are written and LineCount is 3.
				int		LCL_Cnt = 0, LCL_Start = 0, LCL_Length = 127;
				GSTR_text_Text = value;
				string	LCL_Text = value.Replace("\r\n", "\n").Replace("\n", "┼");
				// Shortens the first chunk to what is left, so Substring never runs past the end.
				if(LCL_Length >= LCL_Text.Substring(LCL_Start).Length) {	// subString をごまかす
					LCL_Length = LCL_Text.Substring(LCL_Start).Length;
				}
				do {
					GINI_Fusenshi.SetIniData(CST_SECTION_TEXT, CST_ENTRY_TEXT + LCL_Cnt.ToString(),
												LCL_Text.Substring(LCL_Start, LCL_Length));
					LCL_Start += LCL_Length;
					// The last chunk is cut down to the remaining length; when nothing is left it
					// becomes 0, which ends the loop.
					if(LCL_Length >= LCL_Text.Substring(LCL_Start).Length) {	// subString をごまかす
						LCL_Length = LCL_Text.Substring(LCL_Start).Length;
					}
					LCL_Cnt = LCL_Cnt + 1;
				} while (0 < LCL_Length && LCL_Start + LCL_Length <= LCL_Text.Length);
				// Chunk keys above the new count are not removed; the reader stops at Count, so
				// they are never read.
				LineCount = LCL_Cnt;
			}
		}

		/// <value>windowセクションの背景色</value>
		private string	GSTR_window_BackColor = System.String.Empty;
		/// <value>fontセクションのフォント名</value>
		private string	GSTR_font_Name = System.String.Empty;
		/// <value>fontセクションのフォント色</value>
		private string	GSTR_font_Color = System.String.Empty;
		/// <value>titleセクションの題名</value>
		private string	GSTR_title_Title = System.String.Empty;
		/// <value>textセクションの本文</value>
		private string	GSTR_text_Text = System.String.Empty;

		/// <summary>
		///	付箋クラスのコンストラクタで指定可能なオーバーロード
		///
		///	@(t)付箋データIniFileの読み込み, read fusen-data file
		/// </summary>
		/// <param name="istr_FilePathName">付箋データIniFileのﾊﾟｽ名, path name of fusen-data file</param>
		/// <exception cref="System.IO.DirectoryNotFoundException">
		///	逐次例外：指定したﾊﾟｽが存在しないか無効です。
		/// </exception>
		/// <exception cref="System.ArgumentNullException">ﾊﾟｽ名は null にすることはできません。</exception>
		/// <exception cref="System.IO.FileNotFoundException">
		///	逐次例外：指定したﾌｧｲﾙが見つかりません。
		/// </exception>
		/// <exception cref="System.IO.IOException">
		///	逐次例外：I/O(入出力)ｴﾗｰが発生しました。
		/// </exception>
		/// <exception cref="System.IO.PathTooLongException">
		///	逐次例外：ﾌﾙﾊﾟｽ名がｼｽﾃﾑが定義済みの(拡張子込みﾌｧｲﾙ名)最大長を超えています。
		/// </exception>
		/// <exception cref="System.UnauthorizedAccessException">
		///	致命例外：ｱｸｾｽの権限がありません。
		/// </exception>
		public IniFusenText(string istr_FilePathName) {
			// The listed exceptions are rethrown to the caller; any other exception from OpeIni
			// also reaches the caller unchanged.
			try {
				GINI_Fusenshi = new comINI.OpeIni(istr_FilePathName);
			} catch(System.UnauthorizedAccessException LCL_ERR_UnAut) {
				throw LCL_ERR_UnAut;
			} catch(System.IO.PathTooLongException LCL_ERR_TooLong) {
				throw LCL_ERR_TooLong;
			} catch(System.IO.IOException LCL_ERR_IO) {
				throw LCL_ERR_IO;
			}
			// All four sections are read at once, so every property reflects the file right after
			// construction.
			ReadWindowSection();
			ReadFontSection();
			ReadTitleSection();
			ReadTextSection();
		}

		/// <summary>
		///	Iniファイルの text セクション　を再度読みこませる
		///	Re-reads a text section of the Ini file.
		///
		/// ? 変数クリアしてから呼び出すこと, Clear variables before calling.
		/// </summary>
		/// <history>
		///	Ver0.1	2003/09/27
		/// </history>
		public void ReReadTextSection() {
			// The text is only replaced when Count is present, so any old text is kept if that
			// entry is missing.
			ReadTextSection();
		}

		/// <summary>
		///	Iniファイル 'window' セクションを読み込む
		///	Reads the section of 'window' of Ini file.
		/// </summary>
		/// <history>
		///	Ver0.1	2003/09/25
		/// </history>
		/// <exception cref="System.ArgumentNullException">ファイル名は null にすることはできません。</exception>
		/// <exception cref="System.ArgumentException">
		///	逐次例外：path は、終端が　(スラッシュ<br />\)　などで、ファイル名ではありません
		/// </exception>
		/// <exception cref="System.IO.DirectoryNotFoundException">
		///	逐次例外：指定したﾊﾟｽが存在しないか無効です。
		/// </exception>
		/// <exception cref="System.IO.PathTooLongException">
		///	逐次例外：ﾌﾙﾊﾟｽ名がｼｽﾃﾑが定義済みの(拡張子込みﾌｧｲﾙ名)最大長を超えています。
		/// </exception>
		/// <exception cref="System.IO.IOException">
		///	逐次例外：I/O(入出力)ｴﾗｰが発生しました。
		/// </exception>
		private void ReadWindowSection() {
			/* 1. GET 背景色 in Win32 API format */
			GSTR_window_BackColor = GINI_Fusenshi.GetIniData(
										CST_SECTION_WINDOW, CST_ENTRY_WINCOLOR);
			/* 2. GET 座標X */
			GINT_window_X = CST_EMPTY_INT;
			// CST_EMPTY_STRING is treated as the marker for an entry that could not be read;
			// everything else is parsed.
			string	LCL_Data = GINI_Fusenshi.GetIniData(
									CST_SECTION_WINDOW, CST_ENTRY_X);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				// A value that is not an integer makes Convert throw, and that aborts
				// construction.
				GINT_window_X = System.Convert.ToInt32(LCL_Data);
			}
			/* 3. GET 座標Y */
			GINT_window_Y = CST_EMPTY_INT;
			LCL_Data = GINI_Fusenshi.GetIniData(
									CST_SECTION_WINDOW, CST_ENTRY_Y);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GINT_window_Y = System.Convert.ToInt32(LCL_Data);
			}
			/* 4. GET サイズ 幅 */
			GINT_window_Width = CST_EMPTY_INT;
			LCL_Data = GINI_Fusenshi.GetIniData(
									CST_SECTION_WINDOW, CST_ENTRY_WIDTH);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GINT_window_Width = System.Convert.ToInt32(LCL_Data);
			}
			/* 5. GET サイズ 高さ */
			GINT_window_Height = CST_EMPTY_INT;
			LCL_Data = GINI_Fusenshi.GetIniData(
									CST_SECTION_WINDOW, CST_ENTRY_HEIGHT);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GINT_window_Height = System.Convert.ToInt32(LCL_Data);
			}
			/* 6. GET 最前面表示 */
			GBOL_window_TopMost = true;	// default
			LCL_Data = GINI_Fusenshi.GetIniData(
									CST_SECTION_WINDOW, CST_ENTRY_TOPMOST);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GBOL_window_TopMost = System.Convert.ToBoolean(LCL_Data);
			}
			/* 7. GET ワードラップ */
			GBOL_window_WordWrap = false;	// default
			LCL_Data = GINI_Fusenshi.GetIniData(
									CST_SECTION_WINDOW, CST_ENTRY_WORDWRAP);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GBOL_window_WordWrap = System.Convert.ToBoolean(LCL_Data);
			}
		}

		/// <summary>
		///	Iniファイル 'font' セクションを読み込む
		///	Reads the section of 'font' of Ini file.
		/// </summary>
		/// <history>
		///	Ver0.1	2003/09/25
		/// </history>
		/// <exception cref="System.ArgumentNullException">ファイル名は null にすることはできません。</exception>
		/// <exception cref="System.ArgumentException">
		///	逐次例外：path は、終端が　(スラッシュ<br />\)　などで、ファイル名ではありません
		/// </exception>
		/// <exception cref="System.IO.DirectoryNotFoundException">
		///	逐次例外：指定したﾊﾟｽが存在しないか無効です。
		/// </exception>
		/// <exception cref="System.IO.PathTooLongException">
		///	逐次例外：ﾌﾙﾊﾟｽ名がｼｽﾃﾑが定義済みの(拡張子込みﾌｧｲﾙ名)最大長を超えています。
		/// </exception>
		/// <exception cref="System.IO.IOException">
		///	逐次例外：I/O(入出力)ｴﾗｰが発生しました。
		/// </exception>
		private void ReadFontSection() {
			string	LCL_Data;
			// en-us always uses '.' as the decimal point, so a size such as 11.25 written by
			// FontInfo parses the same in any culture.
			System.Globalization.NumberFormatInfo LCL_NumberFormat =
				(new System.Globalization.CultureInfo("en-us", false)).NumberFormat;
								/* フォントのポイント値は、小数値が	'.'(byte)46 なので、
									カルチャによっては異なる書式の数値になってしまう。
									このために、Convert でエラるのでアメリカに変更して置く */

			/* 1. GET フォント名 */
			GSTR_font_Name = GINI_Fusenshi.GetIniData(CST_SECTION_FONT, CST_ENTRY_FONTNAME);
			/* 2. GET フォントサイズ */
			GFLT_font_Size = CST_EMPTY_INT;
			LCL_Data = GINI_Fusenshi.GetIniData(CST_SECTION_FONT, CST_ENTRY_FONTSIZE);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GFLT_font_Size = System.Convert.ToSingle(LCL_Data, LCL_NumberFormat);
			}
			/* 3. GET フォントの筆圧/書体 : FontStyle 列挙型整数値 */
			GINT_font_Style = CST_EMPTY_INT;
			LCL_Data = GINI_Fusenshi.GetIniData(CST_SECTION_FONT, CST_ENTRY_FONTSTYLE);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GINT_font_Style = System.Convert.ToInt32(LCL_Data);
			}
			/* 4. GET フォントの 単位 : GraphicsUnit 列挙型整数値 */
			GINT_font_Unit = CST_EMPTY_INT;
			LCL_Data = GINI_Fusenshi.GetIniData(CST_SECTION_FONT, CST_ENTRY_FONTUNIT);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GINT_font_Unit = System.Convert.ToInt32(LCL_Data);
			}
			/* 5. GET フォントのGDIキャラセット */
			GBYT_font_GDI = CST_EMPTY_BYTE;
			LCL_Data = GINI_Fusenshi.GetIniData(CST_SECTION_FONT, CST_ENTRY_FONTGDI);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GBYT_font_GDI = System.Convert.ToByte(LCL_Data);
			}
			/* 6. GET フォント文字(色) 色*/
			GSTR_font_Color = GINI_Fusenshi.GetIniData(CST_SECTION_FONT, CST_ENTRY_FONTCOLOR);
		}

		/// <summary>
		///	Iniファイル 'title' セクションを読み込む
		///	Reads the section of 'title' of Ini file.
		/// </summary>
		/// <history>
		///	Ver0.1	2003/09/26
		/// </history>
		/// <exception cref="System.ArgumentNullException">ファイル名は null にすることはできません。</exception>
		/// <exception cref="System.ArgumentException">
		///	逐次例外：path は、終端が　(スラッシュ<br />\)　などで、ファイル名ではありません
		/// </exception>
		/// <exception cref="System.IO.DirectoryNotFoundException">
		///	逐次例外：指定したﾊﾟｽが存在しないか無効です。
		/// </exception>
		/// <exception cref="System.IO.PathTooLongException">
		///	逐次例外：ﾌﾙﾊﾟｽ名がｼｽﾃﾑが定義済みの(拡張子込みﾌｧｲﾙ名)最大長を超えています。
		/// </exception>
		/// <exception cref="System.IO.IOException">
		///	逐次例外：I/O(入出力)ｴﾗｰが発生しました。
		/// </exception>
		private void ReadTitleSection() {
			GSTR_title_Title = GINI_Fusenshi.GetIniData(CST_SECTION_TITLE, CST_ENTRY_TITLE);
			// A missing title becomes an empty string, so Title never returns the marker.
			if(GSTR_title_Title.Equals(CST_EMPTY_STRING)) {
				GSTR_title_Title = System.String.Empty;
			}
		}

		/// <summary>
		///	Iniファイル 'text' セクションを読み込む
		///	Reads the section of 'text' of Ini file.
		/// </summary>
		/// <history>
		///	Ver0.1	2003/09/27
		/// </history>
		/// <exception cref="System.ArgumentNullException">ファイル名は null にすることはできません。</exception>
		/// <exception cref="System.ArgumentException">
		///	逐次例外：path は、終端が　(スラッシュ<br />\)　などで、ファイル名ではありません
		/// </exception>
		/// <exception cref="System.IO.DirectoryNotFoundException">
		///	逐次例外：指定したﾊﾟｽが存在しないか無効です。
		/// </exception>
		/// <exception cref="System.IO.PathTooLongException">
		///	逐次例外：ﾌﾙﾊﾟｽ名がｼｽﾃﾑが定義済みの(拡張子込みﾌｧｲﾙ名)最大長を超えています。
		/// </exception>
		/// <exception cref="System.IO.IOException">
		///	逐次例外：I/O(入出力)ｴﾗｰが発生しました。
		/// </exception>
		private void ReadTextSection() {
			/* GET 本文の行数 */
			GINT_text_LineCount = CST_EMPTY_INT;
			int LCL_Cnt;
			// Without Count, LineCount stays -1 and the text is not touched.
			string	LCL_Data = GINI_Fusenshi.GetIniData(CST_SECTION_TEXT, CST_ENTRY_COUNT);
			if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
				GINT_text_LineCount = System.Convert.ToInt32(LCL_Data);
				/* GET 本文*/
				GSTR_text_Text = System.String.Empty;
				for(LCL_Cnt = 0; LCL_Cnt < GINT_text_LineCount; LCL_Cnt++) {
					LCL_Data = GINI_Fusenshi.GetIniData(CST_SECTION_TEXT, CST_ENTRY_TEXT
															+ LCL_Cnt.ToString());
					// Chunks that could not be read are skipped; the rest are joined in key order
					// and "┼" is turned back into CRLF.
					if(!LCL_Data.Equals(CST_EMPTY_STRING)) {
						GSTR_text_Text += LCL_Data.Replace("┼", "\r\n");
					}
				}
			}
		}
	}
}
