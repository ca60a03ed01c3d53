/*
 * Reads the old-format settings file and exposes its values through properties. The constructor
 * finds mtedit.ini and, only if the file exists, loads the Info section and then the Option
 * section. Every property setter and colour setter writes its value straight back through the
 * shared INI helper, so loading also rewrites each key it reads; ChangeIni then edits the same
 * file through DeleteSectionKey. Colours are kept as the raw strings from the file and become
 * Color values only on request, either by known colour name or by an eight-character AARRGGBB hex
 * string.
 */
using System;
using System.IO;
using System.Globalization;
using System.Drawing;
using PlainMemo;

namespace CnvDat
{
	/// <summary>
	/// IniFile のアクセスするクラス（Refactoring の前のもの）
	/// </summary>
	public class V1a2MemoInit
	{
		/// <summary>
		/// Set by the constructor from whether the settings file exists; false means no section was
		/// loaded and every field keeps its default.
		/// </summary>
		private bool PBOL_initial;				//初回起動か否か
		private string PSTR_info_toolPath = String.Empty;
		private int    PINT_info_winWidth;		//フォーム横の大きさ
		private int    PINT_info_winHeight;		//フォーム縦の大きさ
		private int    PINT_info_winX;			//フォーム横の位置
		private int    PINT_info_winY;			//フォーム縦の位置
		private string PSTR_info_filePath = String.Empty;	//Metickマクロのフルパス
		private string PSTR_info_lastPath = String.Empty;	//最終アクセスフォルダ
		private bool   PBOL_info_wordWrap;		//折り返し機能有りか、無しか
		private byte   PBYT_opt_fontGDI;		// 1:GDI or 0:GDI+
		private string PSTR_opt_winColor = String.Empty;		//背景色
		private string PSTR_opt_fontName = String.Empty;		//フォント名
		private float  PFLT_opt_fontSize;		//フォントサイズ
		private int    PINT_opt_fontStyle;		//フォントスタイル（太字とか）
		private int    PINT_opt_fontUnit;		//フォントサイズの単位
		private string PSTR_opt_fontColor = String.Empty;		//文字色
		/// <summary>
		/// Shared by every setter and by DeleteSectionKey, so each assignment reaches the file at
		/// once rather than in a later batch.
		/// </summary>
		private comINI.OpeIni POBJ_readINI;		//INI操作用

		/// <summary>
		/// 外部から参照される項目の定義
		/// </summary>
		public bool Initial
		{
			get
			{
				return this.PBOL_initial;
			}
			set
			{
				this.PBOL_initial = value;
			}
		}

		public int WindowWidth
		{
			get
			{
				return this.PINT_info_winWidth;
			}
			set
			{
				this.PINT_info_winWidth = value;
				// Setting the property also writes the new value to the Info section, keeping
				// field and file in step; the same write-through applies to every setter below.
				this.POBJ_readINI.SetIniData("Info","WindowWidth",PINT_info_winWidth.ToString());
			}
		}

		public int WindowHeight
		{
			get
			{
				return this.PINT_info_winHeight;
			}
			set
			{
				this.PINT_info_winHeight = value;
				this.POBJ_readINI.SetIniData("Info","WindowHeight",PINT_info_winHeight.ToString());
			}
		}

		public int WindowX
		{
			get
			{
				return this.PINT_info_winX;
			}
			set
			{
				this.PINT_info_winX = value;
				this.POBJ_readINI.SetIniData("Info","WindowX",PINT_info_winX.ToString());
			}
		}

		public int WindowY
		{
			get
			{
				return this.PINT_info_winY;
			}
			set
			{
				this.PINT_info_winY = value;
				this.POBJ_readINI.SetIniData("Info","WindowY",PINT_info_winY.ToString());
			}
		}

		public string ToolPath
		{
			get
			{
				return this.PSTR_info_toolPath;
			}
			set
			{
				this.PSTR_info_toolPath = value;
				// A null from the file or the caller is stored and written as an empty string, so
				// the getter never returns null; the other string setters do the same.
				if(value == null)
				{
					this.PSTR_info_toolPath = String.Empty;
				}
				this.POBJ_readINI.SetIniData("Info","ToolPath",PSTR_info_toolPath);
			}
		}

		public string FilePath
		{
			get
			{
				return this.PSTR_info_filePath;
			}
			set
			{
				this.PSTR_info_filePath = value;
				if(value == null)
				{
					this.PSTR_info_filePath = String.Empty;
				}
				// ChangeIni reads this value and compares it with the CnvDatMain sentinel to
				// decide whether a plugin entry is created.
				this.POBJ_readINI.SetIniData("Info","FilePath",PSTR_info_filePath);
			}
		}
		

		public string LastPath
		{
			get
			{ 
				return this.PSTR_info_lastPath;
			}
			set
			{
				this.PSTR_info_lastPath = value;
				if(value == null)
				{
					this.PSTR_info_lastPath = String.Empty;
				}
				this.POBJ_readINI.SetIniData("Info","LastPath",PSTR_info_lastPath);
			}
		}

		public bool WordWrap
		{
			get
			{
				return this.PBOL_info_wordWrap;
			}
			set
			{
				this.PBOL_info_wordWrap = value;
				this.POBJ_readINI.SetIniData("Info","WordWrap",PBOL_info_wordWrap.ToString());
			}
		}

		public byte GDIFont
		{
			get
			{
				return this.PBYT_opt_fontGDI;
			}
			set
			{
				this.PBYT_opt_fontGDI = value;
				this.POBJ_readINI.SetIniData("Option","FontGDI",PBYT_opt_fontGDI.ToString());
			}
		}
		public string NameFont
		{
			get
			{
				return this.PSTR_opt_fontName;
			}
			set
			{
				this.PSTR_opt_fontName = value;
				if(value == null)
				{
					this.PSTR_opt_fontName = String.Empty;
				}
				this.POBJ_readINI.SetIniData("Option","FontName",PSTR_opt_fontName);
			}
		}

		public float SizeFont
		{
			get
			{
				return this.PFLT_opt_fontSize;
			}
			set
			{
				this.PFLT_opt_fontSize = value;
				// Written with the invariant culture so the decimal point is always a dot,
				// matching the en-us parse on reading; e.g. 11.25 stays "11.25" even where the
				// system culture uses a comma.
				this.POBJ_readINI.SetIniData("Option","FontSize",PFLT_opt_fontSize.ToString(CultureInfo.InvariantCulture));
			}
		}

		public int StyleFont
		{

			get
			{
				return this.PINT_opt_fontStyle;
			}
			set
			{
				this.PINT_opt_fontStyle = value;
				this.POBJ_readINI.SetIniData("Option","FontStyle",PINT_opt_fontStyle.ToString());
			}
		}

		public int UnitFont
		{
			get
			{
				return this.PINT_opt_fontUnit;
			}
			set
			{
				this.PINT_opt_fontUnit = value;
				this.POBJ_readINI.SetIniData("Option","FontUnit",PINT_opt_fontUnit.ToString());
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="istr_ExecPath"></param>
		public V1a2MemoInit(string istr_ExecPath)
		{
			//INI読込みクラスのインスタンス化
			POBJ_readINI = new comINI.OpeIni(Path.GetDirectoryName(istr_ExecPath) + "\\mtedit.ini");
			// Path.GetDirectoryName drops the last segment of the argument, so ChangeIni's tool
			// folder plus mtedit.ini resolves back to mtedit.ini in that folder. The assignment
			// stores FileFound in Initial and tests it in one step, and the two reads run only
			// when the file exists, Info first.
			if(this.Initial = POBJ_readINI.FileFound)
			{
				//Infoセクション読込み処理
				ReadInfoSec();

				//Optionセクション読込み処理
				ReadOptionSec();
			}
		}
		
		/// <summary>
		/// INI ファイルのセクション、キー情報を削除する
		/// </summary>
		/// <param name="istr_Section"></param>
		/// <param name="istr_Key"></param>
		public void DeleteSectionKey(string istr_Section,string istr_Key)
		{
			// ChangeIni calls this after the pre-1a2 conversion for the FilePath and LastPath keys
			// of the Info section.
			POBJ_readINI.SetIniData(istr_Section,istr_Key,null);
		}

		/// <summary>
		/// 文字色の設定
		/// </summary>
		/// <param name="istr_Value">色情報（名前）</param>
		/// <remarks>Sharp の Color.FromName メソッドが16進数表現に対応してないので、
		/// 自作ルーチンに変更・・・って意味なかった orz</remarks>
		public void SetfontColor(string istr_Value)
		{
			//文字色の設定
			this.PSTR_opt_fontColor = istr_Value;
			// Stores the raw string unparsed; GetfontColor interprets it later, so a malformed
			// value surfaces only when the colour is requested.
			this.POBJ_readINI.SetIniData("Option","FontColor",istr_Value);
		}

		/// <summary>
		/// 文字色の読込
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Color GetfontColor()
		{
			// Color.FromName yields all four components zero for a name it does not recognise.
			// That is how a hex string such as "ff0000ff" is detected and sent to Known2Color,
			// while a known name such as "Red" has A=255 and takes the else branch.
			Color ocr_Color = System.Drawing.Color.FromName(this.PSTR_opt_fontColor);
			if(ocr_Color.A == 0 &&
			   ocr_Color.B == 0 &&
			   ocr_Color.G == 0 &&
			   ocr_Color.R == 0) 
			{
				ocr_Color = this.Known2Color(this.PSTR_opt_fontColor);
			}
			else
			{
				ocr_Color = System.Drawing.Color.FromName(this.PSTR_opt_fontColor);
			}

			return ocr_Color;
		}

		/// <summary>
		/// 背景色の読込
		/// </summary>
		/// <returns></returns>
		public Color GetwinColor()
		{
			// Same name-then-hex resolution as GetfontColor, applied to the stored background
			// colour string.
			Color ocr_Color = System.Drawing.Color.FromName(this.PSTR_opt_winColor);
			if(ocr_Color.A == 0 &&
			   ocr_Color.B == 0 &&
			   ocr_Color.G == 0 &&
			   ocr_Color.R == 0) 
			{
				ocr_Color = this.Known2Color(this.PSTR_opt_winColor);
			}
			else
			{
				ocr_Color = System.Drawing.Color.FromName(this.PSTR_opt_winColor);
			}

			return ocr_Color;
		}

		/// <summary>
		/// 背景色の設定
		/// </summary>
		/// <param name="istr_Value">色情報（名前）</param>
		/// <remarks>Sharp の Color.FromName メソッドが16進数表現に対応してないので、
		/// 自作ルーチンに変更・・・って意味なかった orz</remarks>
		public void SetwinColor(string istr_Value)
		{
			//背景色の設定
			this.PSTR_opt_winColor = istr_Value;
			this.POBJ_readINI.SetIniData("Option","WindowColor",istr_Value);
		}

		/// <summary>
		/// Infoセクションの読込み
		/// </summary>
		private void ReadInfoSec()
		{
			//アプリケーションの位置、サイズの読み込み
			WindowWidth = Convert.ToInt32(POBJ_readINI.GetIniData("Info","WindowWidth"));
			WindowHeight = Convert.ToInt32(POBJ_readINI.GetIniData("Info","WindowHeight"));
			WindowX = Convert.ToInt32(POBJ_readINI.GetIniData("Info","WindowX"));
			WindowY = Convert.ToInt32(POBJ_readINI.GetIniData("Info","WindowY"));

			//ファイルパスの読み込み
 			ToolPath = POBJ_readINI.GetIniData("Info","ToolPath");
			FilePath = POBJ_readINI.GetIniData("Info","FilePath");

			//最終アクセスフォルダの読み込みと、折り返しの機能の有りと無しの読み込み
			LastPath = POBJ_readINI.GetIniData("Info","LastPath");
			// Convert.ToBoolean accepts "True" or "False" in any letter case, the form that
			// bool.ToString writes in the WordWrap setter.
			WordWrap = Convert.ToBoolean(POBJ_readINI.GetIniData("Info","WordWrap"));
		}

		/// <summary>
		/// Optionセクションの読込み
		/// </summary>
		private void ReadOptionSec()
		{
			// Font size is parsed with en-us number formatting, so "11.25" reads as 11.25 whatever
			// the culture of the machine running the conversion.
			NumberFormatInfo ocl_NumInfo = new CultureInfo("en-us",false).NumberFormat;

			//背景色・文字色
			SetwinColor(POBJ_readINI.GetIniData("Option","WindowColor"));

			//フォント情報（GDIか、GDI+か、フォント名、フォントサイズ、フォントスタイル、フォントサイズの単位）の読込み
			GDIFont = Convert.ToByte(POBJ_readINI.GetIniData("Option","FontGDI"));
			NameFont = POBJ_readINI.GetIniData("Option","FontName");
			SizeFont = Convert.ToSingle(POBJ_readINI.GetIniData("Option","FontSize"),ocl_NumInfo);
			StyleFont = Convert.ToInt32(POBJ_readINI.GetIniData("Option","FontStyle"));
			UnitFont = Convert.ToInt32(POBJ_readINI.GetIniData("Option","FontUnit"));
			SetfontColor(POBJ_readINI.GetIniData("Option","FontColor"));
		}

		/// <summary>
		/// 色の16進数（AARRGGBB）を Color オブジェクトに変換する
		/// </summary>
		/// <param name="istr_Value"></param>
		/// <returns></returns>
		private Color Known2Color(string istr_Value)
		{
			// Expects at least eight characters, read as AA, RR, GG and BB pairs; e.g. "ff336699"
			// gives A=255, R=51, G=102, B=153. A shorter string makes Substring throw
			// ArgumentOutOfRangeException, and characters after the eighth are ignored.
			int oint_A = Hex2Int(istr_Value.Substring(0,2));
			int oint_R = Hex2Int(istr_Value.Substring(2,2));
			int oint_G = Hex2Int(istr_Value.Substring(4,2));
			int oint_B = Hex2Int(istr_Value.Substring(6,2));

			return Color.FromArgb(oint_A,oint_R,oint_G,oint_B);

		}

		/// <summary>
		/// 2桁の16進数（AARRGGBBの2文字分ずつ）を数値として変換する
		/// </summary>
		/// <param name="istr_Value"></param>
		/// <returns></returns>
		private int Hex2Int(string istr_Value)
		{

			// Weights the first character by 16 and adds the second: "3c" gives 3*16 + 12 = 60.
			int oint_1st = Str2Int(istr_Value.Substring(0,1));
			int oint_2nd = Str2Int(istr_Value.Substring(1,1));

			return oint_1st*16 + oint_2nd;
		}

		/// <summary>
		/// 文字単体を数値に変換
		/// </summary>
		/// <param name="istr_Value"></param>
		/// <returns></returns>
		private int Str2Int(string istr_Value)
		{
			// -1 means no hex letter matched yet; it is replaced either by the table lookup or by
			// the numeric conversion below.
			int i,oint_Result = -1;

			// The two arrays are parallel, so index i maps a letter to its value, e.g. "c" at
			// index 2 gives 12; Equals is case-sensitive, so only lowercase letters match.
			string[] ostrarr_HexStr = {"a","b","c","d","e","f"};
			int[] ointarr_CntStr = {10, 11, 12, 13, 14, 15};

			//16進数の英字の場合
			for(i=0; i<6; i++)
			{
				if(ostrarr_HexStr[i].Equals(istr_Value))
				{
					oint_Result = ointarr_CntStr[i];
					break;
				}
			}

			//16進数の数値の場合
			if(-1 == oint_Result)
			{
				// Anything that is not a lowercase letter goes to Convert.ToInt32, which returns
				// the digit for "0" to "9" and throws FormatException for other text such as "F"
				// or "g".
				oint_Result = Convert.ToInt32(istr_Value);
			}

			return oint_Result;
		}
	}
}
