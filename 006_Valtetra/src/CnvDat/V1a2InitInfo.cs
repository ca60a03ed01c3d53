/*
 * Reads an older-format mtfusen.ini through OpeIni and exposes its Counter, Info and Option values
 * as properties, with helpers that read, write and delete Item sections. The constructor loads the
 * three fixed sections only when the file exists. Each load goes through a property setter, so
 * every value read is also handed straight back to SetIniData under the same section and item.
 * ChangeIni builds one of these from the tool path and then removes the Info window size items
 * through DeleteSectionItem. Color values that are not known color names are turned back into
 * colors by parsing an eight-digit hex string.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using comINI;

namespace CnvDat
{

	public class V1a2InitInfo
	{
		/// <summary>
		/// True only when OpeIni found the file at construction; when false, every cached field
		/// keeps its default of zero or an empty string.
		/// </summary>
		private bool   PBOL_initial;
		private int    PINT_cntr_Count, PINT_info_winWidth, PINT_info_winHeight;
		private string PSTR_info_toolPath = string.Empty;
		private string PSTR_info_filePath = string.Empty;
		private string PSTR_opt_winColor  = string.Empty;
		private int    PINT_opt_winPos;
		private byte   PBYT_opt_fontGDI;
		private string PSTR_opt_fontName  = string.Empty;
		private float  PFLT_opt_fontSize;
		private int    PINT_opt_fontStyle, PINT_opt_fontUnit;
		private string PSTR_opt_fontColor = string.Empty;
		private string PSTR_item_fileName = string.Empty;
		private int    PINT_item_DelFlag;
		/// <summary>
		/// Every property setter and every read, write or delete method goes through this one
		/// OpeIni instance, opened in the constructor.
		/// </summary>
		private OpeIni POBJ_readINI;		// セクションは英語のまま処理する。

		//*************
		//
		// プロパティ。
		//
		//*************

		public bool Initial
		{
			set{PBOL_initial = value;}
			get{return PBOL_initial;}
		}

		public int Count
		{
			set
			{
			PINT_cntr_Count = value;
			POBJ_readINI.SetIniData("Counter","Count",Convert.ToString(PINT_cntr_Count));
			}
			get{return PINT_cntr_Count;}
		}

		public int WindowWidth
		{
			set
			{
			PINT_info_winWidth = value;
			POBJ_readINI.SetIniData("Info","WindowWidth",Convert.ToString(PINT_info_winWidth));
			}
			get{return PINT_info_winWidth;}
		}

		public int WindowHeight
		{
			set
			{
			PINT_info_winHeight = value;
			POBJ_readINI.SetIniData("Info","WindowHeight",Convert.ToString(PINT_info_winHeight));
			}
			get{return PINT_info_winHeight;}
		}

		public string ToolPath
		{
			set
			{
			PSTR_info_toolPath = value;
			POBJ_readINI.SetIniData("Info","ToolPath",PSTR_info_toolPath);
			}
			get{return PSTR_info_toolPath;}
		}

		public string FilePath
		{
			set
			{
			PSTR_info_filePath = value;
			POBJ_readINI.SetIniData("Info","FilePath",PSTR_info_filePath);
			}
			get{return PSTR_info_filePath;}
		}

		public string WindowColor
		{
		  set
		  {
			PSTR_opt_winColor = value;
			POBJ_readINI.SetIniData("Option","WindowColor",PSTR_opt_winColor);
		  }
		  get{return null;}
		}

		/// <summary>
		/// Color.FromName gives zero alpha, red, green and blue for a name it does not know, so
		/// that case is parsed as hex instead. For example, "ff336699" goes through Known2Color to
		/// A=255, R=51, G=102, B=153. A known name such as "Red" is returned as FromName gives it.
		/// </summary>
		public Color GetWindowColor()
		{
			Color Col = Color.FromName(PSTR_opt_winColor);

			if(0==Col.A && 0==Col.B && 0==Col.G && 0==Col.R)
			{
				Col = Known2Color(PSTR_opt_winColor);
			}
			else
			{
				Col = Color.FromName(PSTR_opt_winColor);
			}

			return Col;
		}

		public int WindowPos
		{
			set
			{
			PINT_opt_winPos = value;
			POBJ_readINI.SetIniData("Option","WindowPos",Convert.ToString(PINT_opt_winPos));
			}
			get{return PINT_opt_winPos;}
		}

		public byte FontGDI
		{
			set
			{
			PBYT_opt_fontGDI = value;
			POBJ_readINI.SetIniData("Option","FontGDI",Convert.ToString(PBYT_opt_fontGDI));
			}
			get{return PBYT_opt_fontGDI;}
		}

		public string FontName
		{
			set
			{
			PSTR_opt_fontName = value;
			POBJ_readINI.SetIniData("Option","FontName",PSTR_opt_fontName);
			}
			get{return PSTR_opt_fontName;}
		}

		public float FontSize
		{
			set
			{
			PFLT_opt_fontSize = value;
			POBJ_readINI.SetIniData("Option","FontSize",Convert.ToString(PFLT_opt_fontSize,CultureInfo.InvariantCulture));
			}
			get{return PFLT_opt_fontSize;}
		}

		public int FontStyle
		{
			set
			{
			PINT_opt_fontStyle = value;
			POBJ_readINI.SetIniData("Option","FontStyle",Convert.ToString(PINT_opt_fontStyle));
			}
			get{return PINT_opt_fontStyle;}
		}

		public int FontUnit
		{
			set
			{
			PINT_opt_fontUnit = value;
			POBJ_readINI.SetIniData("Option","FontUnit",Convert.ToString(PINT_opt_fontUnit));
			}
			get{return PINT_opt_fontUnit;}
		}

        public string FontColor
		{
		  set
		  {
			PSTR_opt_fontColor = value;
			POBJ_readINI.SetIniData("Option","FontColor",PSTR_opt_fontColor);
		  }
		  get{return null;}
		}

		/// <summary>
		/// Same rule as GetWindowColor, applied to the stored FontColor text.
		/// </summary>
		public Color GetFontColor()
		{
			Color Col = Color.FromName(PSTR_opt_fontColor);
			
			if(0==Col.A && 0==Col.B && 0==Col.G && 0==Col.R)
			{
				Col = Known2Color(PSTR_opt_fontColor);
			}
			else
			{
				Col = Color.FromName(PSTR_opt_fontColor);
			}

			return Col;
		}

		/// <summary>
		/// Unlike the settings properties, FileName and DelFlag only hold values; WriteItemSec does
		/// the INI write itself.
		/// </summary>
		public string FileName
		{
			get{return PSTR_item_fileName;}
			set{PSTR_item_fileName = value;}
		}

		public int DelFlag
		{
			get{return PINT_item_DelFlag;}
			set{PINT_item_DelFlag = value;}
		}


		//********
		//
		// 実体。
		//
		//********

		/// <summary>
        /// コンストラクタです。
		/// </summary>
		/// <param name="istr_ExecPath">v1.2.0.2 exe file path.</param>
		public V1a2InitInfo(string istr_ExecPath)
		{
			    // The argument is a file path: only its folder is kept and mtfusen.ini is
			    // appended. ChangeIni's tool path plus "\\mtfusen.ini" therefore resolves back to
			    // that same file.
			    POBJ_readINI = new OpeIni(Path.GetDirectoryName(istr_ExecPath)+"\\mtfusen.ini");
                // The assignment inside the condition records FileFound in Initial and also gates
                // the reads; the three sections load in this order, and no Item section is read
                // here.
                if (PBOL_initial = POBJ_readINI.FileFound)
                {
                    ReadCntrSec();
                    ReadInfoSec();
                    ReadOptionSec();
                }
		}

		//============================================
		//
		// 付箋紙の情報Section(Item000～)の読込処理。
		//
		//============================================
		public void ReadItemSec(string istr_KeyNumber)
		{
			// The section name is "Item" plus the caller's key text, for example "Item0001".
			// Delete is parsed with Convert.ToInt32, which throws FormatException for text that is
			// not a number.
			FileName = POBJ_readINI.GetIniData("Item"+istr_KeyNumber,"FileName");
			DelFlag  = Convert.ToInt32(POBJ_readINI.GetIniData("Item"+istr_KeyNumber,"Delete"));
		}

		//		以降、移行クラスChangeIniとの連携操作。

		//============================================
		//
		// 付箋紙の情報Section(Item000～)の書込処理。
		//
		//============================================
		public void WriteItemSec(
			string istr_KeyNumber  , string istr_FileName,
			int    iint_DelFlag)
		{
			// Only the file name part of the given path is stored, so "dir\\mf0003.ift" is written
			// as "mf0003.ift".
			FileName = Path.GetFileName(istr_FileName);
			POBJ_readINI.SetIniData("Item"+istr_KeyNumber,"FileName",FileName);
			DelFlag  = iint_DelFlag;
			POBJ_readINI.SetIniData("Item"+istr_KeyNumber,"Delete",System.Convert.ToString(DelFlag));
        }


		//============================================
		//
		// 付箋紙の情報Section(Item000～)の削除処理。
		//
		//============================================
		public void DeleteItemSec(string istr_KeyNumber)
		{
			POBJ_readINI.SetIniData("Item"+istr_KeyNumber,null,null);
		}

		//============================================
		//
		// 出力対象無効のSection, Itemの削除オーバーロード。
		//
		//============================================
		public void DeleteSectionItem(string istr_Section, string istr_Item)
		{
			// A null value is passed for the item; ChangeIni uses this to drop the Info
			// WindowWidth and WindowHeight items.
			POBJ_readINI.SetIniData(istr_Section, istr_Item, null);
		}



		//======================================================
		//
		// カウンターセクションの取り込みを処理する。。
		//
		// iString_Keyには、セクション名を英文字で渡す。
		// 例：Count --> カウンターの情報を取り出す。
		//
		//======================================================
		private void ReadCntrSec()
		{
			// The value passes through the Count setter, so it is also written back to the Counter
			// section. Convert.ToInt32 gives 0 for a null string and throws FormatException on
			// non-numeric text.
			Count = Convert.ToInt32(POBJ_readINI.GetIniData("Counter","Count"));
		}


		//======================================================
		//
		// 情報セクションの取り込みを処理する。
		//
		// iString_Keyには、セクション名を英文字で渡す。
		// 例：Info --> INIファイルのInfoセクションを取得する。
		//
		//======================================================
		private void ReadInfoSec()
		{
			// Width and height are parsed as integers and then rewritten to Info through their
			// setters; ToolPath and FilePath are kept as raw text.
			WindowWidth = Convert.ToInt32(POBJ_readINI.GetIniData("Info","WindowWidth"));
			WindowHeight= Convert.ToInt32(POBJ_readINI.GetIniData("Info","WindowHeight"));
			ToolPath = POBJ_readINI.GetIniData("Info","ToolPath");
			FilePath = POBJ_readINI.GetIniData("Info","FilePath");
		}


		//======================================================
		//
		// オプションセクションの取り込みを処理する。
		//
		// iString_Keyには、セクション名を英文字で渡す。
		// 例：Option --> INIファイルのOptionセクションを取得する。
		//
		//======================================================
		private void ReadOptionSec()
		{
			NumberFormatInfo nfi = new CultureInfo("en-us", false).NumberFormat;	// プロパティ経路。

			WindowColor  = POBJ_readINI.GetIniData("Option","WindowColor");
			WindowPos    = Convert.ToInt32(POBJ_readINI.GetIniData("Option","WindowPos"));
			// FontGDI is parsed as a byte, so a stored value above 255 throws OverflowException.
			FontGDI      = Convert.ToByte(POBJ_readINI.GetIniData("Option","FontGDI"));
			FontName     = POBJ_readINI.GetIniData("Option","FontName");
			// FontSize must use a dot as the decimal separator, because nfi fixes the parse format
			// to en-us.
			FontSize     =Convert.ToSingle(POBJ_readINI.GetIniData("Option","FontSize"),nfi);
			FontStyle    = Convert.ToInt32(POBJ_readINI.GetIniData("Option","FontStyle"));
			FontUnit     = Convert.ToInt32(POBJ_readINI.GetIniData("Option","FontUnit"));
			FontColor    = POBJ_readINI.GetIniData("Option","FontColor");
		}


		//======================================================
		//
		// 付箋紙、及びフォントの"Color"オプションを既知の名称に変換する。
		// 付箋紙、及びフォントの"Color"オプションに、バージョン1.4以降に書込む値(= 既知ではない"色名"の値)を
		// パラメータとして渡して変換する。
		//============================
		private Color Known2Color(string istr_Value)
		{
			// #ffffff00 の前半(ff:色成分表現1バイト)部分を取り出す(ff)。
			int A = Hex2Int(istr_Value.Substring(0,2));	// 透過値を16進数で表現した1バイトを10進数に変換して取り込む。

			// #ffffff00 の中央(ff)部分を取り出す。
			int R = Hex2Int(istr_Value.Substring(2,2));	// 赤色成分を16進数で表現した1バイトを10進数に変換して取り込む。

			// #ffffff00 の後半(ff)部分を取り出す。
			int G = Hex2Int(istr_Value.Substring(4,2));	// 緑色成分を16進数で表現した1バイトを10進数に変換して取り込む。

			// #ffffff00 の最後尾(00)分を取り出す。
			int B = Hex2Int(istr_Value.Substring(6,2));	// 青色成分を16進数で表現した1バイトを10進数に変換して取り込む。

			// Expects at least eight hex characters in alpha, red, green, blue order with no
			// leading '#'. A shorter string makes Substring throw ArgumentOutOfRangeException.
			return (Color.FromArgb(A, R, G, B));
		}


		//==============================
		//
		// 16進数に変換する。
		//
		//============================
		private int Hex2Int(string istr_Value)
		{
			int L16 = Str2Int(istr_Value.Substring(0,1));
			int R16	= Str2Int(istr_Value.Substring(1,1));

			// Two characters form one byte, high digit first: "c8" gives 12*16+8 = 200.
			return (L16*16)+R16;
		}


		//==============================
		//
		// istr_Value文字列1文字を10進数に変換する。
		//
		//============================
		private int Str2Int(string istr_Value)
		{
			// Num starts at -1 to mean "not a letter digit". Only lowercase a to f are matched, so
			// "A" or any other non-digit falls through to Convert.ToInt32 and throws
			// FormatException; "0" to "9" parse as themselves.
			int Num=-1, cnt;
			string[] strHex = {"a","b","c","d","e","f"};
			int[]    numHex = {10 , 11 , 12 , 13 , 14 , 15 };

			// 分岐処理。
			for(cnt=0; 6 > cnt; cnt++)
			{
				if(strHex[cnt].Equals(istr_Value))
				{
					Num = numHex[cnt];
					break;
				}
			}

			if(-1==Num)
			{
				Num = Convert.ToInt32(istr_Value);
			}

			return Num;
		}


	}

}
