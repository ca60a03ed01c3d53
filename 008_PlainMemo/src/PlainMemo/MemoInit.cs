/*
 * Loads the editor's settings from mtedit.ini in a given directory at construction and keeps them
 * in fields, one group per ini section. Each property setter updates its field and writes the
 * value back through OpeIni at once, so there is no separate save step. The reads treat the
 * CST_EMPTY_STRING text as a missing entry, and numeric settings then hold sentinel values that
 * the position, size and font getters turn into empty values or null. Plugins are kept in a
 * Hashtable from name to a pair of section number and path, and are mirrored into numbered Plugin
 * sections.
 */
namespace PlainMemo
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;
	using System.Collections;
	using comINI;
	using comColor;

	/// <summary>
	/// init の概要の説明です。
	/// </summary>
	public class MemoInit
	{
		/// <summary>
		/// Sentinels for missing entries: integers hold -1, the font character set holds 3, and
		/// string reads compare against "Nothing".
		/// </summary>
		public const byte CST_EMPTY_BYTE = 3;
		public const int CST_EMPTY_INT = -1;
		public const string CST_EMPTY_STRING = "Nothing";
	//--------------------------------------------------------------
		private const string CST_SECTION_SOFT = "Soft";
		private const string CST_SECTION_INFO = "Info";
		private const string CST_SECTION_OPTION = "Option";
		private const string CST_SECTION_PLUGIN = "Plugin";
		private const string CST_ENTRY_VERSION = "Version";

		private const string CST_ENTRY_WIDTH = "WindowWidth";
		private const string CST_ENTRY_HEIGHT = "WindowHeight";
		private const string CST_ENTRY_X = "WindowX";
		private const string CST_ENTRY_Y = "WindowY";
		private const string CST_ENTRY_TOOLPATH = "ToolPath";
		private const string CST_ENTRY_WORDWRAP = "WordWrap";

		private const string CST_ENTRY_BACKCOLOR = "WindowColor";
		private const string CST_ENTRY_FONTNAME = "FontName";
		private const string CST_ENTRY_FONTSIZE = "FontSize";
		private const string CST_ENTRY_FONTSTYLE = "FontStyle";
		private const string CST_ENTRY_FONTUNIT = "FontUnit";
		private const string CST_ENTRY_FONTGDI = "FontGDI";
		private const string CST_ENTRY_FONTCOLOR = "FontColor";

		private const string CST_ENTRY_PLGINNAME = "Name";
		private const string CST_ENTRY_PLGINPATH = "DirPath";
		//
		// ini file
		private OpeIni GRIN_IniFile;

		// [SOFT]
		private string GSTR_soft_Version = string.Empty;

		// [INFO]
		private int GINT_info_Width;
		private int GINT_info_Height;
		private int GINT_info_X;
		private int GINT_info_Y;
		private string GSTR_info_ToolPath = string.Empty;
		private bool GBOL_info_WordWrap;

		// [OPTION]
		private string GSTR_opt_BackColor = string.Empty;
		private string GSTR_opt_FontName = string.Empty;
		private byte GBYT_opt_FontGDI;
		private float GFLT_opt_FontSize;
		private int GINT_opt_FontStyle;
		private int GINT_opt_FontUnit;
		private string GSTR_opt_FontColor;

		// [PLUGIN]
		private Hashtable GHAS_PlugInS; // <KEY>PlunginName,<VALUE>PlugInData
		/// <summary>
		/// The next plugin section number. After loading it is one past the last Plugin section
		/// read; for example, it is 3 when Plugin1 and Plugin2 exist.
		/// </summary>
		private int GINT_PlugCounter;

		//------------------------------------------------------------
		public bool Initial
		{
			// Returns false when there is no ini object, otherwise OpeIni's FileFound; the setter
			// writes FileFound straight through.
			get{
				if(null == GRIN_IniFile){
					return false;
				}
				return GRIN_IniFile.FileFound;
			}
			set{GRIN_IniFile.FileFound = value;}
		}

		public string Version
		{
			get{return GSTR_soft_Version;}
			set{
				this.GSTR_soft_Version = value;
				// Null is stored and written as an empty string.
				if(null == value){
					this.GSTR_soft_Version = string.Empty;
				}
				GRIN_IniFile.SetIniData(CST_SECTION_SOFT, CST_ENTRY_VERSION, GSTR_soft_Version);
			}
		}

		public Point Position
		{
			get{
				// A -1 in either coordinate means no position was saved.
				if(CST_EMPTY_INT == GINT_info_X || CST_EMPTY_INT == GINT_info_Y){
					return Point.Empty;
				}
				return new Point(GINT_info_X, GINT_info_Y);
			}
			set{
				// Point.Empty is (0,0), so that position is neither stored nor written.
				if(value == Point.Empty){
					return;
				}
				GINT_info_X = value.X;
				GRIN_IniFile.SetIniData(CST_SECTION_INFO, CST_ENTRY_X, GINT_info_X.ToString());
				GINT_info_Y = value.Y;
				GRIN_IniFile.SetIniData(CST_SECTION_INFO, CST_ENTRY_Y, GINT_info_Y.ToString());
			}
		}

		public Size ClientSize
		{
			get{
				if(CST_EMPTY_INT == GINT_info_Width | CST_EMPTY_INT == GINT_info_Height){
					return Size.Empty;
				}
				return new Size(GINT_info_Width, GINT_info_Height);
			}
			set{
				// Size.Empty (0 by 0) is ignored in the same way.
				if(value == Size.Empty){
					return;
				}
				GINT_info_Width = value.Width;
				GRIN_IniFile.SetIniData(CST_SECTION_INFO, CST_ENTRY_WIDTH, GINT_info_Width.ToString());
				GINT_info_Height = value.Height;
				GRIN_IniFile.SetIniData(CST_SECTION_INFO, CST_ENTRY_HEIGHT, GINT_info_Height.ToString());
			}
		}

		public string ToolPath
		{
			get{return GSTR_info_ToolPath;}
			set{
				this.GSTR_info_ToolPath = value;
				if(null == value){
					this.GSTR_info_ToolPath = string.Empty;
				}
				GRIN_IniFile.SetIniData(CST_SECTION_INFO, CST_ENTRY_TOOLPATH, GSTR_info_ToolPath);
			}
		}

		public bool WordWrap
		{
			get{return GBOL_info_WordWrap;}
			set{
				GBOL_info_WordWrap = value;
				GRIN_IniFile.SetIniData(CST_SECTION_INFO, CST_ENTRY_WORDWRAP, GBOL_info_WordWrap.ToString());
			}
		}

		public Color BackGroundColor
		{
			get{
				if(GSTR_opt_BackColor.Equals(CST_EMPTY_STRING)){
					return Color.Empty;
				}
				// Color.FromName gives a color whose ARGB components are all zero when it does not
				// know the name. The setter stores Color.Name, which for a color without a known
				// name is its hex ARGB text, so such values take the KnownName.GetKnownName path.
				Color lcol_Color = Color.FromName(GSTR_opt_BackColor);
				if(0 == lcol_Color.A && 0 == lcol_Color.B 
					&& 0 == lcol_Color.G && 0 == lcol_Color.R){
					lcol_Color = KnownName.GetKnownName(GSTR_opt_BackColor);
				}
				return lcol_Color;
			}
			set{
				if(value == Color.Empty){
					return;
				}
				GSTR_opt_BackColor = value.Name;
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_BACKCOLOR, GSTR_opt_BackColor);
			}
		}

		public Font FontInfo
		{
			get{
				// If any part is still at its sentinel, the getter returns null instead of
				// building a Font, so a partly saved font is never used.
				if(GSTR_opt_FontName.Equals(CST_EMPTY_STRING)
						|| CST_EMPTY_INT == GFLT_opt_FontSize
						|| CST_EMPTY_INT == GINT_opt_FontStyle
						|| CST_EMPTY_INT == GINT_opt_FontUnit
						|| CST_EMPTY_BYTE == GBYT_opt_FontGDI){
					return null;
				}
				return new Font(GSTR_opt_FontName, GFLT_opt_FontSize
					, (FontStyle)GINT_opt_FontStyle, (GraphicsUnit)GINT_opt_FontUnit, GBYT_opt_FontGDI);
			}
			set{
				if(value == null){
					return;
				}
				// GetName(0) takes the family name in the neutral language.
				GSTR_opt_FontName = value.FontFamily.GetName(0);
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTNAME, GSTR_opt_FontName);
				GFLT_opt_FontSize = value.Size;
				// 小数点は読込み(en-us)と同じ「.」で書く(ロケールが「,」でも)
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTSIZE, GFLT_opt_FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
				// Style and unit are stored as their integer enum values, and the getter casts
				// them back.
				GINT_opt_FontStyle = (int)value.Style;
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTSTYLE, GINT_opt_FontStyle.ToString());
				GINT_opt_FontUnit = (int)value.Unit;
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTUNIT, GINT_opt_FontUnit.ToString());
				GBYT_opt_FontGDI = value.GdiCharSet;
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTGDI, GBYT_opt_FontGDI.ToString());
			}
		}

		public Color FontColor
		{
			get{
				if(GSTR_opt_FontColor.Equals(CST_EMPTY_STRING)){
					return Color.Empty;
				}
				Color lcol_Color = Color.FromName(GSTR_opt_FontColor);
				if(0 == lcol_Color.A && 0 == lcol_Color.B 
					&& 0 == lcol_Color.G && 0 == lcol_Color.R){
					lcol_Color = KnownName.GetKnownName(GSTR_opt_FontColor);
				}
				return lcol_Color;
			}
			set{
				if(value == Color.Empty){
					return;
				}
				GSTR_opt_FontColor = value.Name;
				GRIN_IniFile.SetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTCOLOR, GSTR_opt_FontColor);
			}
		}
		//------------------------------------------------------------
		/// <summary>
		/// init コンストラクタ
		/// </summary>
		public MemoInit(string istr_ExecPath)
		{
			// The ini path is istr_ExecPath followed by a backslash and mtedit.ini.
			GRIN_IniFile = new OpeIni(istr_ExecPath + @"\mtedit.ini");
			GINT_PlugCounter = 0;
			GHAS_PlugInS = new Hashtable();
			// mtedit.iniファイルの読み込み
			ReadSoftSec();
			ReadInfoSec();
			ReadOptionSec();
			ReadPluginSec();
		}

		public void DeleteSectionItem(string istr_Section, string istr_Item)
		{
			// Writes an empty value through SetIniData; the fields that are already loaded are not
			// changed.
			this.GRIN_IniFile.SetIniData(istr_Section, istr_Item, string.Empty);
		}
		//------------------------------------------------------------
		public void AddPlugin(string istr_Name, string istr_PluginPath)
		{
			string[] lstr_Param = new string[2];
			//
			if(string.Empty == istr_Name){
				return;
			}
			if(string.Empty == istr_PluginPath){
				return;
			}
			// 編集用Hash作成
			lstr_Param[0] = GINT_PlugCounter.ToString();
			lstr_Param[1] = istr_PluginPath;
			// Hashに登録
			try{
				// Hashtable.Add throws ArgumentException for a duplicate name before either ini
				// write, so a duplicate changes nothing and only shows the warning.
				GHAS_PlugInS.Add(istr_Name, lstr_Param);
				// mtedit.ini更新
				GRIN_IniFile.SetIniData(CST_SECTION_PLUGIN + lstr_Param[0], CST_ENTRY_PLGINNAME, istr_Name);
				GRIN_IniFile.SetIniData(CST_SECTION_PLUGIN + lstr_Param[0], CST_ENTRY_PLGINPATH, istr_PluginPath);
			}catch(System.ArgumentException e){
				MessageBox.Show("二重登録が発生しました。\r\n詳細："+e.Message, "PlainMemo"
								, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public string GetPluginPath(string istr_Name)
		{
			string[] lstr_Param = new string[2];
			//
			if(string.Empty == istr_Name){
				return string.Empty;
			}
			if(null == GHAS_PlugInS){
				return string.Empty;
			}
			if(0 >= GHAS_PlugInS.Count){
				return string.Empty;
			}
			// The stored pair is {section number, path}, and index 1 is the path.
			lstr_Param = (string[])GHAS_PlugInS[istr_Name];
			return lstr_Param[1];
		}

		public int GetPluginNextNo()
		{
			// Returns the current number and then increments it; for example, it returns 3 and the
			// counter becomes 4.
			return GINT_PlugCounter++;
		}

		public void ChangePluginPath(string istr_Name, string istr_PluginPath)
		{
			string[] lstr_Param = new string[2];
			//
			if(string.Empty == istr_Name){
				return;
			}
			if(string.Empty == istr_PluginPath){
				return;
			}
			if(null == GHAS_PlugInS){
				return;
			}
			if(0 >= GHAS_PlugInS.Count){
				return;
			}
			// 変更
			lstr_Param = (string[])GHAS_PlugInS[istr_Name];
			// The array in the table is changed in place, so later GetPluginPath calls see the new
			// path. Only DirPath is rewritten in the ini section.
			lstr_Param[1] = istr_PluginPath;
			// mtedit.ini更新
			GRIN_IniFile.SetIniData(CST_SECTION_PLUGIN + lstr_Param[0], CST_ENTRY_PLGINPATH, istr_PluginPath);
		}

		public void ChangePluginName(string istr_NameOld, string istr_NameNew)
		{
			string[] lstr_Param = new string[2];
			//
			if(string.Empty == istr_NameOld){
				return;
			}
			if(string.Empty == istr_NameNew){
				return;
			}
			if(null == GHAS_PlugInS){
				return;
			}
			if(0 >= GHAS_PlugInS.Count){
				return;
			}
			// 変更
			lstr_Param = (string[])GHAS_PlugInS[istr_NameOld];
			// The section number travels with the array, so a rename rewrites only the Name entry
			// of the same Plugin section.
			GHAS_PlugInS.Remove(istr_NameOld);
			try{
				GHAS_PlugInS.Add(istr_NameNew, lstr_Param);
				// mtedit.ini更新
				GRIN_IniFile.SetIniData(CST_SECTION_PLUGIN + lstr_Param[0], CST_ENTRY_PLGINNAME, istr_NameNew);
			}catch(System.ArgumentException e){
				// 変更できなかったプラグインは元の名前のまま残す
				GHAS_PlugInS.Add(istr_NameOld, lstr_Param);
				MessageBox.Show("二重登録が発生しました。\r\n詳細："+e.Message, "PlainMemo"
								, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		//------------------------------------------------------------
		/// <summary>
		/// mtedit.iniの[ソフト情報]のデータを読み込む
		/// </summary>
		private void ReadSoftSec()
		{
			// バージョン番号
			GSTR_soft_Version = GRIN_IniFile.GetIniData(CST_SECTION_SOFT, CST_ENTRY_VERSION);
		}

		/// <summary>
		/// mtedit.iniの[Info]のデータを読み込む
		/// </summary>
		private void ReadInfoSec()
		{
			string lstr_Data;
			// 画面の大きさ
			GINT_info_Width = ReadIntEntry(CST_SECTION_INFO, CST_ENTRY_WIDTH);
			GINT_info_Height = ReadIntEntry(CST_SECTION_INFO, CST_ENTRY_HEIGHT);
			// 画面の位置
			GINT_info_X = ReadIntEntry(CST_SECTION_INFO, CST_ENTRY_X);
			GINT_info_Y = ReadIntEntry(CST_SECTION_INFO, CST_ENTRY_Y);
			// Toolのパス
			GSTR_info_ToolPath = GRIN_IniFile.GetIniData(CST_SECTION_INFO, CST_ENTRY_TOOLPATH);
			//折り返し
			GBOL_info_WordWrap = false;
			// Convert.ToBoolean accepts "True" or "False" in any case, which matches what
			// bool.ToString writes in the WordWrap setter.
			if(CST_EMPTY_STRING != (lstr_Data = GRIN_IniFile.GetIniData(CST_SECTION_INFO, CST_ENTRY_WORDWRAP))){
				GBOL_info_WordWrap = Convert.ToBoolean(lstr_Data);
			}
		}

		/// <summary>
		/// mtedit.iniの[OPTION]のデータを読み込む
		/// </summary>
		private void ReadOptionSec()
		{
			string lstr_Data;
			// en-usの数値フォーマット作成
			System.Globalization.NumberFormatInfo lnfi_Format
				= new System.Globalization.CultureInfo("en-us", false).NumberFormat;

			// 画面の色
			GSTR_opt_BackColor = GRIN_IniFile.GetIniData(CST_SECTION_OPTION, CST_ENTRY_BACKCOLOR);
			GSTR_opt_FontName = GRIN_IniFile.GetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTNAME);
			// Size stays at the sentinel unless an entry exists; it is then parsed with the en-us
			// number format.
			GFLT_opt_FontSize = CST_EMPTY_INT;
			if(CST_EMPTY_STRING != (lstr_Data = GRIN_IniFile.GetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTSIZE))){
				GFLT_opt_FontSize = Convert.ToSingle(lstr_Data, lnfi_Format);
			}
			GINT_opt_FontStyle = ReadIntEntry(CST_SECTION_OPTION, CST_ENTRY_FONTSTYLE);
			GINT_opt_FontUnit = ReadIntEntry(CST_SECTION_OPTION, CST_ENTRY_FONTUNIT);
			GBYT_opt_FontGDI = CST_EMPTY_BYTE;
			if(CST_EMPTY_STRING != (lstr_Data = GRIN_IniFile.GetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTGDI))){
				// Convert.ToByte throws for text outside 0 to 255.
				GBYT_opt_FontGDI = Convert.ToByte(lstr_Data);
			}
			GSTR_opt_FontColor = GRIN_IniFile.GetIniData(CST_SECTION_OPTION, CST_ENTRY_FONTCOLOR);
		}

		/// <summary>
		/// mtedit.iniの[Plugin]のデータを読み込む
		/// </summary>
		private void ReadPluginSec()
		{
			string lstr_Section;
			string lstr_Name;
			string lstr_PluginPath;
			string[] lstr_Param;
			//
			GINT_PlugCounter++;
			lstr_Section = CST_SECTION_PLUGIN + GINT_PlugCounter.ToString();
			// Reading stops at the first section whose Name is missing. With Plugin1, Plugin2 and
			// Plugin4, only the first two are loaded and the counter ends at 3.
			while(CST_EMPTY_STRING != (lstr_Name = GRIN_IniFile.GetIniData(lstr_Section, CST_ENTRY_PLGINNAME))){
				lstr_PluginPath = GRIN_IniFile.GetIniData(lstr_Section, CST_ENTRY_PLGINPATH);
				lstr_Param = new string[2];
				lstr_Param[0] = GINT_PlugCounter.ToString();
				lstr_Param[1] = lstr_PluginPath;
				// A name that appears in two sections makes Hashtable.Add throw ArgumentException
				// here, and this method does not catch it.
				GHAS_PlugInS.Add(lstr_Name, lstr_Param);
				GINT_PlugCounter++;
				lstr_Section = CST_SECTION_PLUGIN + GINT_PlugCounter.ToString();
			}
		}

		private int ReadIntEntry(string istr_Section, string istr_Entry)
		{
			string lstr_Data;
			//
			lstr_Data = GRIN_IniFile.GetIniData(istr_Section, istr_Entry);
			// A missing entry gives CST_EMPTY_INT. Non-numeric text throws FormatException.
			if(!lstr_Data.Equals(CST_EMPTY_STRING)){
				return Convert.ToInt32(lstr_Data);
			}
			return CST_EMPTY_INT;
		}
	}
}
