/*
 * Reads and writes mtfusen.ini in a given folder through OpeIni. The constructor loads the Soft,
 * Info, Option and Counter sections once into fields. Any item read back as "Nothing" becomes -1
 * for numbers and 3 for the font character set. After that, each property setter updates its field
 * and writes the INI item at once. Item sections are not cached: ReadFusenSection and
 * WriteFusenSection move one section at a time through the FusenFile and FusenStatus pair, which
 * FusenManager reads or sets around each call. Colors are stored as text and rebuilt when read.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using comINI;
using comColor;

namespace Valtetra
{
	//======================================================================
	// MT Kun mtfusen.exe が記載した設定情報の操作クラス。
	// 設定情報はミリ秒オーダーで頻繁な操作は不要であるため、
	// 定期的な要求によるインスタンス操作により取り扱うこととする。
	//
	// - CST_SECTION_?系の相対的な値は、暗黙を含む名前空間Metickで往復し、値のやり取りを実施する。
	//======================================================================
	public class ValtetraIni
	{
		/// <summary>
		/// Every GetIniData result is compared with this text to tell a missing item from a real
		/// value. A FileName equal to it also ends FusenManager's scan of Item sections.
		/// </summary>
		public const string CST_STRING_NOTHING="Nothing";	// 変更不可。INIファイルへ記載する際に使用。INIにないあるいは読取り不可の場合は必ずこの値を返却すること。
		/// <summary>
		/// Marks a numeric item that was missing. FontSize, a float, holds it as -1f, and
		/// FusenStatus holds it when an Item section has no Delete value.
		/// </summary>
		public const int	CST_INT_NOTHING=-1;			//  1. 0,1,2以外のどれかから値を取得したとき、
		/// <summary>
		/// Marks a missing FontGDI; the field is a byte and cannot hold -1.
		/// </summary>
		public const byte	CST_BYTE_NOTHING=3;			//     例) FontGDIが3(=未定義)ならばnew Font(args)が使用したcharSetを使えない。(FontGDIの説明)
		//     ※既定値というわけではないので配列には使用しないこと。
		//     ※値に3以上を代入する使用法は禁止する。(FontGDI)
		//  2. Positionとして返却する(Window表示位置)。
		public const int CST_STATUS_SHOW=0;			// 前のバージョンと値Showとを切って取り扱うバージョン1.3以降のために、
		/// <summary>
		/// These values are stored in each Item section's Delete key and are matched as 0, 1 and 2
		/// in FusenManager.Classify.
		/// </summary>
		public const int CST_STATUS_HIDE=1;			// ここと付箋紙本体のCST_STATUS_*とは一致させておくこと。
		public const int CST_STATUS_DELETE=2;

		// 倍数を扱うIni情報。
		private const string CST_SECTION_SOFT	="Soft";
		private const string CST_SECTION_INFO	="Info";
		private const string CST_SECTION_OPTION	="Option";
		private const string CST_SECTION_COUNTER="Counter";
		/// <summary>
		/// Item sections are named with this prefix plus the caller's key, for example "Item0001"
		/// from FusenManager's four-digit keys.
		/// </summary>
		private const string CST_SECTION_FUSEN	="Item";		// 付箋に関するIni情報(見た目とINIファイルとの差異を埋める。)。

		//======
		// 内部情報。
		//======
		private OpeIni GINI_Valtetra;			// MT kun mtfusen.iniオープンクラス。

		// Info
		private string GSTR_info_ToolPath = string.Empty;
		private string GSTR_info_DataPath = string.Empty;

		// Option
		private string GSTR_opt_BackColor = string.Empty;
		private int    GINT_opt_Position;
		private string GSTR_opt_FontName = string.Empty;
		private float  GFLT_opt_FontSize;
		private int    GINT_opt_FontStyle;
		private int    GINT_opt_FontUnit;
		private byte   GBYT_opt_FontGDI;
		private string GSTR_opt_FontColor = string.Empty;

		// Counter値。
		private int    GINT_cntr_FusenCount;

		// Item000に記載の情報及び、Deleteの状態情報。
		private string GSTR_item_FusenFileName = string.Empty;
		private int    GINT_item_StatusFlag;

		//***************
		//
		// プロパティ。
		//
		//***************
		//
		// OpeIni暗黙プロパティ。引数のないメソッドと記載位置を入替えて、アクセッサの代わりに使用する。
		//
		public bool FileFound
		{
			set{GINI_Valtetra.FileFound=value;}
			get{return GINI_Valtetra.FileFound;}
		}

		//
		// Versionセクション
		//
		private string GSTR_soft_Version = string.Empty;
		public string Version
		{
			set{
				GSTR_soft_Version=value;
				// ChangeIni sets this to an empty string, which writes an empty Version item to
				// the Soft section.
				GINI_Valtetra.SetIniData(CST_SECTION_SOFT,"Version",GSTR_soft_Version);
				}
			get{return GSTR_soft_Version;}
		}

		//
		// Infoセクション
		//

		// ToolPath
		public string ToolPath
		{
			set{
				GSTR_info_ToolPath=value;
				GINI_Valtetra.SetIniData(CST_SECTION_INFO,"ToolPath",GSTR_info_ToolPath);
				}
			get{return GSTR_info_ToolPath;}
		}

		// DataPath(FilePath では.ini上記載Section名は使用しないことに注意!)。
		public string DataPath
		{
			set{
				GSTR_info_DataPath=value;
				// FusenManager builds every note path from this value and creates the folder if it
				// does not exist.
				GINI_Valtetra.SetIniData(CST_SECTION_INFO,"FilePath",GSTR_info_DataPath);
				}
			get{return GSTR_info_DataPath;}
		}

		//
		// Optionセクション
		//

		// BackColor
		public Color BackColor
		{
			set{
				// Color.Name gives the known name for named colors and a hex string of the ARGB
				// value otherwise; the getter tells these two apart by what Color.FromName
				// returns.
				GSTR_opt_BackColor=value.Name;	// Name:Colorから名称を取り出し、IniInfo内で格納する。
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"WindowColor",GSTR_opt_BackColor);
				}
			get{
				if(GSTR_opt_BackColor.Equals(CST_STRING_NOTHING))
				{
					return Color.Empty;	// Colorクラスへの変換でエラーへつなげることもできるが、値なしの条件だけをここにおいておく。
				}
				else
				{
					// 独自の色名により男のa,r,g,b値が格納されているか否かによって.MT Kun本体側の.Colorプロパティへ引渡す値を分岐するための判定。
					Color chk= Color.FromName(GSTR_opt_BackColor);
					// Color.FromName returns zero alpha, red, green and blue for a name it does
					// not know. That is how a stored hex string is recognised and handed to
					// KnownName.GetKnownName.
					if(0==chk.A && 0==chk.R && 0==chk.G && 0==chk.B)
					{
						// 派生値を代入した色名用Color型変数を返却する。
						return KnownName.GetKnownName(GSTR_opt_BackColor);
					}
					else
					{
						// 派生していない色名の場合はそのままで返却する。
						return chk;
					}
				}}}

		// Position
		public int Position
		{
			set
				{
				// Holds -1 when WindowPos was missing at load; FusenManager passes it unchanged to
				// each new note's SetDefaultForm.
				GINT_opt_Position=value;
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"WindowPos",GINT_opt_Position.ToString());
				}
			get
				{return GINT_opt_Position;}
			}
		// FontInfo,FontColor
		public Font FontInfo
		{
			// Five Option items are written one after another. A null font throws
			// NullReferenceException at value.Name before any item is written.
			set
			{
				// 個別情報を個別にほかんして返却する。
				// --> それぞれを独立した設定情報(プロパティ)とする際は、Font型の戻って値判定をすること。
				GSTR_opt_FontName = value.Name;				// FontInfo.Name 保管
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"FontName",GSTR_opt_FontName);
				GFLT_opt_FontSize = value.Size;				// FontInfo.Size 保管
				// 小数点は読込み(en-us)と同じ「.」で書く(ロケールが「,」でも)。
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"FontSize",GFLT_opt_FontSize.ToString(CultureInfo.InvariantCulture));
				GINT_opt_FontStyle= (int)value.Style;		// FontInfo.Style保管
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"FontStyle",GINT_opt_FontStyle.ToString());
				GINT_opt_FontUnit = (int)value.Unit;		// FontInfo.Unitを整数値変換して保管
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"FontUnit",GINT_opt_FontUnit.ToString());
				GBYT_opt_FontGDI  = value.GdiCharSet;	// FontInfo.GdiChatSetを整数値変換して保管
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"FontGDI",GBYT_opt_FontGDI.ToString());
			}

			get
			{
				// INIにある値の中身とインスタンス変数側いずれかが存在しない場合は、nullを返却する。
				if(		GSTR_opt_FontName.Equals(CST_STRING_NOTHING)
					|| CST_INT_NOTHING==GFLT_opt_FontSize
					|| CST_INT_NOTHING==GINT_opt_FontStyle
					|| CST_INT_NOTHING==GINT_opt_FontUnit
					|| CST_BYTE_NOTHING==GBYT_opt_FontGDI )
				{
					// If any one part is missing, the whole font is null; FontSize is compared
					// with -1 as a float.
					return null;
				}
				else
				{
					// Style and unit are stored as the integer values of the FontStyle and
					// GraphicsUnit enums and cast back here. The Font constructor throws
					// ArgumentException for a size of zero or less.
					return new Font(GSTR_opt_FontName, GFLT_opt_FontSize, (FontStyle)GINT_opt_FontStyle,
					                                                      (GraphicsUnit)GINT_opt_FontUnit, GBYT_opt_FontGDI);
				}
			}
		}

		/// <summary>
		/// Uses the same name or hex scheme as BackColor, stored under the FontColor item.
		/// </summary>
		public Color FontColor
		{
			set{
				GSTR_opt_FontColor=value.Name;		// Name:Colorから名称を取り出し、IniInfo内で格納する。
				GINI_Valtetra.SetIniData(CST_SECTION_OPTION,"FontColor",GSTR_opt_FontColor);
				}
			get{
				if(GSTR_opt_FontColor.Equals(CST_STRING_NOTHING))
				{
					return Color.Empty;			// Colorクラスへの変換でエラーへつなげることもできるが、値なしの条件だけをここにおいておく。
				}
				else
				{
					// 独自の色名により男のa,r,g,b値が格納されているか否かによって.MT Kun本体側の.Colorプロパティへ引渡す値を分岐するための判定。
					Color chk= Color.FromName(GSTR_opt_FontColor);
					if(0==chk.A && 0==chk.R && 0==chk.G && 0==chk.B)
					{
						// 派生値を代入した色名用Color型変数を返却する。
						return KnownName.GetKnownName(GSTR_opt_FontColor);
					}
					else
					{
						// 派生していない色名の場合はそのままで返却する。
						return chk;
					}
				}}}

		//
		// Counterセクション
		//
		public int FusenCount
		{
			set{
				GINT_cntr_FusenCount=value;
				// Each increment in FusenManager writes the new count to the Counter section at
				// once; the field is -1 when Count was missing at load.
				GINI_Valtetra.SetIniData(CST_SECTION_COUNTER,"Count",GINT_cntr_FusenCount.ToString());
				}
			get{return GINT_cntr_FusenCount;}
		}

		//
		// 付箋紙Sectionは、インテックスに意味がないので、クラスに保管せず、各イベントの実行で渡す形とする。
		// インスタンスに保管するのは、FusenFile(ファイル名)、FusenStatus(状態)の2点とする。
		//
		public string FusenFile
		{
			// Plain fields with no INI write; they hold the Item section last read or about to be
			// written.
			set{GSTR_item_FusenFileName=value;}
			get{return GSTR_item_FusenFileName;}
		}
		public int FusenStatus
		{
			set{GINT_item_StatusFlag=value;}
			get{return GINT_item_StatusFlag;}
		}

		//*******
		//
		// 実体。
		//
		//************
		public ValtetraIni(string istr_ExecPath)
		{
			try
			{
				// The argument is a folder, and mtfusen.ini is appended directly, unlike
				// V1a2InitInfo, which strips a file name first.
				GINI_Valtetra = new OpeIni(istr_ExecPath + "\\mtfusen.ini");
			}
			catch(UnauthorizedAccessException UAE)
			{
				MessageBox.Show("高度なアクセスエラーにより、設定情報にアクセスできません。\r\nアプリケーションを終了します。\r\n詳細："+UAE.Message,
								"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw UAE;
			}
			catch(PathTooLongException PTLE)
			{
				throw PTLE;
			}
			catch(IOException IOE)
			{
				throw IOE;
			}

			// (Config)セクション各種の取得。
			ReadSoftSection();
			// Conversions inside the Option and Counter reads are not caught, so a stored value
			// that is not a number makes the constructor throw FormatException.
			ReadInfoSection();
			ReadOptionSection();
			ReadCounterSection();

			// ここではひとつ下の付箋紙Sectionの取り扱いをおこなわない。
		}

		//=============================
		// public.
		//=============================

		/// <summary>
		/// 与えられたセクション情報に含まれるIniItemのキーを削除する。
		/// </summary>
		/// <param name="istr_Section"></param>
		/// <param name="istr_Item"></param>
		public void DeleteSectionItem(string istr_Section, string istr_Item)
		{
			// Writes an empty string as the item's value; unlike the property setters, the cached
			// field for that item is left as it was.
			GINI_Valtetra.SetIniData(istr_Section, istr_Item, "");
		}

		//==============================
		// Itemセクション:上記に記載したとおり取り吸い方が多いので、メソッドにして、各処理から読書のみの操作とする。
		//==============================
		public void ReadFusenSection(string istr_Key)	// 引数に基づいて、FusenFile及びFusenStatusの値をプロパティへ格納。
		{
			// 付箋紙ファイル名
			FusenFile   = GINI_Valtetra.GetIniData(CST_SECTION_FUSEN+istr_Key,"FileName");

			// 状態ビット。
			FusenStatus = CST_INT_NOTHING;	// Nothing(-1)をセットしてから数値判定を開始。
			// Delete holds the status: 0 shown, 1 hidden, 2 free. A missing item leaves -1, and
			// text that is not a number throws FormatException. FusenFile above keeps "Nothing" as
			// read.
			string Chk  = GINI_Valtetra.GetIniData(CST_SECTION_FUSEN+istr_Key,"Delete");
			if(!Chk.Equals(CST_STRING_NOTHING))
			{
				FusenStatus = Convert.ToInt32(Chk);
			}
		}

		/// <summary>
		/// Both items are rewritten every time from the current FusenFile and FusenStatus, so
		/// writing status 2 still records the file name that was passed.
		/// </summary>
		public void WriteFusenSection(string istr_Key)	// 引数によるキーに基づいて、FusenFile及びFusenStatusの値をINIのItemSection各セクションへ記載。
		{
			// 付箋紙ファイル名
			GINI_Valtetra.SetIniData(CST_SECTION_FUSEN+istr_Key, "FileName", this.FusenFile);
			// 状態ビット。
			GINI_Valtetra.SetIniData(CST_SECTION_FUSEN+istr_Key,  "Delete",   this.FusenStatus.ToString());
		}

		//=============================
		// private.
		//=============================

//
// ValtetraIni起動時に読込を一度だけおこなうセクションの所在。
//
        //==============================================================
        // Softセクションの取り込みを処理する。
        // iStr_Keyには、セクション名を英文字で渡す。
        // 例：soft --> INIファイルのSoftセクションを取得する。
        //==============================================================
        private void ReadSoftSection()
        {
            GSTR_soft_Version = GINI_Valtetra.GetIniData(CST_SECTION_SOFT, "Version");
        }

        //==============================================================
        // Infoセクションの取り込みを処理する。
        // iStr_Keyには、セクション名を英文字で渡す。
        // 例：Info --> INIファイルのInfoセクションを取得する。
        //==============================================================
        private void ReadInfoSection()
        {
            GSTR_info_ToolPath = GINI_Valtetra.GetIniData(CST_SECTION_INFO, "ToolPath");
            GSTR_info_DataPath = GINI_Valtetra.GetIniData(CST_SECTION_INFO, "FilePath");
        }

        //==============================================================
        // Optionセクションの取り込みを処理する。
        // iStr_Keyには、セクション名を英文字で渡す。
        // 例：Option --> INIファイルのOptionセクションを取得する。
        //==============================================================
        private void ReadOptionSection()
        {
            // 一時変数(string型)。
            string STR_FontSize;

            // Parsing FontSize with en-us reads "10.5" as 10.5 whatever the user's locale; the
            // FontInfo setter writes with the invariant culture, which also uses a dot.
            NumberFormatInfo nfi = new CultureInfo("en-us", false).NumberFormat;   // プロパティ経路。

            GSTR_opt_BackColor  = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "WindowColor");

            // Initial Value.
            GINT_opt_Position = CST_INT_NOTHING;
            // Each numeric field is set to its sentinel first, so a missing item leaves -1 rather
            // than the default 0.
            string strPosition = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "WindowPos");
            if (!strPosition.Equals(CST_STRING_NOTHING))
            {
                GINT_opt_Position = Convert.ToInt32(strPosition);
            }

            GSTR_opt_FontName   = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "FontName");

            // Initial Value.
            GFLT_opt_FontSize = CST_INT_NOTHING;
            STR_FontSize        = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "FontSize");
            if (!STR_FontSize.Equals(CST_STRING_NOTHING))
            {
                GFLT_opt_FontSize   = Convert.ToSingle(STR_FontSize, nfi);
            }

            // Initial Value.
            GINT_opt_FontStyle = CST_INT_NOTHING;
            string strStyle = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "FontStyle");
            if (!strStyle.Equals(CST_STRING_NOTHING))
            {
                GINT_opt_FontStyle  = Convert.ToInt32(strStyle);  // GINT_opt_FontStyle初期値-1
            }

            // Initial Value.
            GINT_opt_FontUnit = CST_INT_NOTHING;
            string strUnit = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "FontUnit");
            if (!strUnit.Equals(CST_STRING_NOTHING))
            {
                GINT_opt_FontUnit   = Convert.ToInt32(strUnit);  // GINT_opt_FontUnit初期値-1
            }

            // int型で初期値を設定できないため、byte型初期値として3を代入。
            GBYT_opt_FontGDI = CST_BYTE_NOTHING;
            // Convert.ToByte throws OverflowException for a stored value above 255; a missing item
            // keeps 3.
            string strFontGDI = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "FontGDI");
            if (!strFontGDI.Equals(CST_STRING_NOTHING))
            {
                GBYT_opt_FontGDI = Convert.ToByte(strFontGDI);     // GBYT_opt_FontGDI初期値3
            }

            GSTR_opt_FontColor = GINI_Valtetra.GetIniData(CST_SECTION_OPTION, "FontColor");
        }

        //==============================================================
        // Counterセクションの取り込みを処理する。
        // iStr_Keyには、セクション名を英文字で渡す。
        // 例：Info --> INIファイルのCounterセクションを取得する。
        //==============================================================
        private void ReadCounterSection()
        {
            // The count stays -1 when the Counter section has no Count item.
            GINT_cntr_FusenCount = CST_INT_NOTHING;
            string strCount = GINI_Valtetra.GetIniData(CST_SECTION_COUNTER, "Count");
            if (!strCount.Equals(CST_STRING_NOTHING))
            {
                GINT_cntr_FusenCount = Convert.ToInt32(strCount);
            }
        }
    }

}
