/*
 * Holds one note's settings read from an INI file through comINI.OpeIni: the title, body text,
 * window colour, position, size and flags, and font data. The constructor opens the file and fills
 * the fields section by section only when OpeIni reports the file as found; otherwise the fields
 * keep their defaults and Initial is false. Each property setter updates its field and writes the
 * matching key into the OpeIni object in the same step, while getters return the fields. The body
 * text is kept as 127-character chunks under text/Text0, Text1 and so on, with their number in
 * text/Count. Colours are stored either as a colour name or as an eight-digit hex ARGB string.
 */
using System;
using System.Drawing;
using comIni = comINI;

namespace Fusen
{
	/// <summary>
	/// 付箋情報を提供する機能を実現します。
	/// </summary>
	/// <remarks>
	/// FusenInfoクラスは、指定した付箋情報ファイルから情報を取得し、
	/// アプリで利用しやすいように種別ごとに分類する機能を実現する。
	/// </remarks>
	public class FusenInfo
	{
		#region member declare
		private string GSTR_FileName;		    //ファイルフルパス
		/// <summary>
		/// Whether the INI file was found at construction; when false, no section was read.
		/// </summary>
		private bool GBOL_Initial;			//読み込み状態
		//タイトルセクション
		private string GSTR_title_Title;        //付箋タイトル
		//テキストセクション
		private int GINT_text_Count;			//テキスト行数（保存用）
		/// <summary>
		/// Holds the text exactly as last set, or with CRLF line breaks when it was read from the
		/// file.
		/// </summary>
		private string GSTR_text_Text;          //付箋テキスト
		//ウィンドウセクション
		private string GSTR_window_WinColor;    //背景色
		private int GINT_window_WinWidth;		//ウィンドウ幅
		private int GINT_window_WinHeight;		//ウィンドウ高さ
		private int GINT_window_WinX;			//ウィンドウのX座標
		private int GINT_window_WinY;			//ウィンドウのY座標
		private bool GBOL_window_TopMost;		//常に最上部
		private bool GBOL_window_WordWrap;		//折り返し表示
		//フォントセクション
		private string GSTR_font_Color;         //フォント色
		/// <summary>
		/// Character-set byte passed straight to the Font constructor in the FontInfo getter.
		/// </summary>
		private byte GBYT_font_GDI;				//ＧＤＩ＋文字セット
		private string GSTR_font_Name;          //フォントファミリー名
		private float GFLT_font_Size;			//フォントのサイズ
		private int GINT_font_Style;			//フォントのスタイル
		private int GINT_font_Unit;				//フォントの単位
		//Iniファイル
		private comIni.OpeIni GRIN_FusenIni;    //INIファイル操作
        #endregion

        #region properties
        /// <summary>
        /// ファイル名を取得・セットするプロパティ。
        /// </summary>
        public string FileName
        {
            set
            {
                GSTR_FileName = value;
            }
            get
            {
                return GSTR_FileName;
            }
        }
        /// <summary>
        /// ファイル状態を取得するプロパティ。
        /// </summary>
        public bool Initial
        {
            set
            {
                GBOL_Initial = value;
            }
            get
            {
                return GBOL_Initial;
            }
        }
        /// <summary>
        /// 付箋のタイトルを取得・更新するプロパティ。
        /// </summary>
        public string Title
        {
            set
            {
                // As in every setter here, the field and the key in the OpeIni object are updated
                // together.
                GSTR_title_Title = value;    
                //本処理にて同時にキャッシュ上書き
                GRIN_FusenIni.SetIniData("title","Title",GSTR_title_Title);
            }
            get
            {
                return GSTR_title_Title;
            }
        }
        /// <summary>
        /// テキストフィールドに入力できる行数を取得・更新するプロパティ。
        /// </summary>
        public int TextCount
        {
            set
            {
                // Written by the Text setter when the chunk count changes; ReadTextSec reads
                // exactly this many TextN keys.
                GINT_text_Count = value;
                //本処理にて同時にキャッシュ上書き
                GRIN_FusenIni.SetIniData("text","Count",GINT_text_Count.ToString());
            }
            get
            {
                return GINT_text_Count;
            }
        }
        /// <summary>
        /// テキストフィールドのデータを取得・更新するプロパティ。
        /// </summary>
        public string Text
        {
            set 
            {
                int Len,Els;
                string STR_Temp = "";
                System.Collections.ArrayList ARR_Temp = new System.Collections.ArrayList();
                // Line breaks (CRLF, or LF as Mono's text box types them) are stored as the single
                // marker character so the text fits on one INI value per chunk; ReadTextSec turns
                // the marker back into CRLF.
                GSTR_text_Text = value;
                // The two-step replace makes a CRLF pair end up as one marker rather than two.
                STR_Temp = GSTR_text_Text.Replace("\r\n","\n").Replace("\n","┼");
                Els = 0;
				// Len is the index of the last character of the current chunk; starting at 126
				// makes every full chunk 127 characters long.
				Len = 126;
                //データプール領域に１２７文字ごとに格納
                for(;Len < STR_Temp.Length; Len += 127)
                {
                    // Substring(Els, Len - Els + 1) takes 127 characters; for a 300-character text
                    // the loop yields characters 0–126 and 127–253, then stops when Len reaches
                    // 380.
                    ARR_Temp.Add(STR_Temp.Substring(Els,Len - Els + 1));
                    Els = Len + 1;
                }
                // Adds the remainder, 254–299 (46 characters) in the 300-character case; a length
                // that is a multiple of 127 leaves no remainder, and an empty text gives no chunks
                // and a count of 0.
                if(Els < STR_Temp.Length)
                {
                    ARR_Temp.Add(STR_Temp.Substring(Els,STR_Temp.Length - Els));
                }
                //集積データをキャッシュへ格納
                Len = 0;
                for(;Len < ARR_Temp.Count;Len++)
                {
                    // Keys Text0, Text1 and so on are overwritten in order; keys beyond the new
                    // count stay in place but are not read, because ReadTextSec stops at Count.
                    GRIN_FusenIni.SetIniData("text","Text" + Len.ToString(),ARR_Temp[Len].ToString());
                }
                //テキスト行数が違っていればキャッシュ上書き
                if(TextCount != ARR_Temp.Count)
                {
                    // Goes through the TextCount setter, so text/Count is written as well.
                    TextCount = ARR_Temp.Count;
                }
            }
            get
            {
                return GSTR_text_Text;
            }
        }
        /// <summary>
        /// ウィンドウ背景色を取得・更新するプロパティ。
        /// </summary>
        public string WindowColor
        {
            set 
            {
                GSTR_window_WinColor = value;
                GRIN_FusenIni.SetIniData("window","WindowColor",GSTR_window_WinColor);     //キャッシュ上書き
            }
            get
            {
                return GSTR_window_WinColor;
            }
        }
        /// <summary>
        /// ウィンドウ座標を取得・更新するプロパティ。
        /// </summary>
        public Rectangle WindowSizePoint
        {
            set 
            {
                GINT_window_WinX = value.X;
                GRIN_FusenIni.SetIniData("window","WindowX",Convert.ToString(GINT_window_WinX));     //キャッシュ上書き
                GINT_window_WinY = value.Y;
                GRIN_FusenIni.SetIniData("window","WindowY",Convert.ToString(GINT_window_WinY));     //キャッシュ上書き
                GINT_window_WinWidth = value.Width;
                GRIN_FusenIni.SetIniData("window","WindowWidth",Convert.ToString(GINT_window_WinWidth));     //キャッシュ上書き
                GINT_window_WinHeight = value.Height;
                GRIN_FusenIni.SetIniData("window","WindowHeight",Convert.ToString(GINT_window_WinHeight));     //キャッシュ上書き
            }
            get
            {
                // Returns a new Rectangle on each read; ReadWindowSec clamps X and Y to 0 or more,
                // but values set through this property are stored as given.
                return new Rectangle(GINT_window_WinX,GINT_window_WinY,GINT_window_WinWidth,GINT_window_WinHeight);
            }
        }
        /// <summary>
        /// 常に最前面のステータスを取得・更新するプロパティ。
        /// </summary>
        public bool TopMost
        {
            set 
            {
                GBOL_window_TopMost = value;
                GRIN_FusenIni.SetIniData("window","TopMost",Convert.ToString(GBOL_window_TopMost));     //キャッシュ上書き
            }
            get
            {
                return GBOL_window_TopMost;
            }
        }
        /// <summary>
        /// 折り返し表示ステータスを取得・更新するプロパティ。
        /// </summary>
        public bool WordWrap
        {
            set 
            {
                GBOL_window_WordWrap = value;
                GRIN_FusenIni.SetIniData("window","WordWrap",Convert.ToString(GBOL_window_WordWrap));     //キャッシュ上書き
            }
            get
            {
                return GBOL_window_WordWrap;
            }
        }
        /// <summary>
        /// フォントの情報を取得・更新するプロパティ。
        /// </summary>
        public Font FontInfo
        {
            set
            {
                // Only the family name, size, style, unit and GDI character set are kept, and the
                // getter rebuilds a Font from these five values.
                GSTR_font_Name = value.FontFamily.GetName(0);
                GRIN_FusenIni.SetIniData("font","Name",GSTR_font_Name);     //キャッシュ上書き
                GFLT_font_Size = value.Size;
                // The en-US format keeps the decimal separator a dot (10.5, not 10,5) whatever the
                // system culture is; ReadFontSec parses with the same format.
                GRIN_FusenIni.SetIniData("font","Size",Convert.ToString(GFLT_font_Size,new System.Globalization.CultureInfo("en-us",false).NumberFormat));     //キャッシュ上書き
                // Style and Unit are stored as the integer values of their enums and cast back in
                // the getter.
                GINT_font_Style = (int)(value.Style);
                GRIN_FusenIni.SetIniData("font","Style",Convert.ToString(GINT_font_Style));     //キャッシュ上書き
                GINT_font_Unit = (int)(value.Unit);
                GRIN_FusenIni.SetIniData("font","Unit",Convert.ToString(GINT_font_Unit));     //キャッシュ上書き
                GBYT_font_GDI = value.GdiCharSet;
                GRIN_FusenIni.SetIniData("font","GDI",Convert.ToString(GBYT_font_GDI));     //キャッシュ上書き
            }
            get
            {
                // Creates a new Font on every read, which belongs to the caller.
                return new Font(GSTR_font_Name,GFLT_font_Size,(FontStyle)(GINT_font_Style),(GraphicsUnit)(GINT_font_Unit),GBYT_font_GDI);
            }
        }
        /// <summary>
        /// フォントの表示色を取得・更新するプロパティ。
        /// </summary>
        public string FontColor
        {
            set
            {
                GSTR_font_Color = value;
                GRIN_FusenIni.SetIniData("font","Color",GSTR_font_Color);     //キャッシュ上書き
            }
            get
            {
                return GSTR_font_Color;
            }
        }
        #endregion

        #region functions
		/// <summary>
		/// 付箋情報クラスのインスタンスを初期化する。
		/// </summary>
		/// <param name="istr_FilePath">読み取る付箋情報ファイルのパスを格納した文字列。</param>
		public FusenInfo(string istr_FilePath)
		{
            GSTR_FileName = istr_FilePath;
            GRIN_FusenIni = new comIni.OpeIni(GSTR_FileName);
            // Assigns FileFound to Initial and tests that same value, so the four section reads
            // run only when the file exists.
            if(Initial = GRIN_FusenIni.FileFound)
            {
                ReadTitleSec();     //タイトルデータ取得
                ReadTextSec();      //テキストのみ再取得を可能とするため分離
                ReadWindowSec();    //ウィンドウデータ取得
                ReadFontSec();      //フォントデータ取得
            }
		}
        /// <summary>
        /// テキスト情報を再取得する。
        /// </summary>
        public void ReReadText()
        {
            // Rebuilds the text and its count from the text section currently held by the OpeIni
            // object.
            ReadTextSec();
        }
        /// <summary>
        /// 指定された文字列をSystem.Drawing.Colorクラスに変換する。
        /// </summary>
        /// <returns>System.Drawing.Color:変換した色情報</returns>
        public Color GetWindowColor()
        {
            // Color.FromName returns a colour with A, R, G and B all zero for a name it does not
            // know, and that is taken as the sign to parse the string as hex ARGB.
            Color RES_Color = Color.FromName(GSTR_window_WinColor);
            if(0 == RES_Color.A && 0 == RES_Color.B && 0 == RES_Color.G && 0 == RES_Color.R)
            {
                RES_Color = Known2Color(GSTR_window_WinColor);
            }
            else
            {
                RES_Color = Color.FromName(GSTR_window_WinColor);
            }
            return RES_Color;
        }
        /// <summary>
        /// 指定された文字列をSystem.Drawing.Colorクラスに変換する。
        /// </summary>
        /// <returns>System.Drawing.Color:変換した色情報</returns>
        public Color GetFontColor()
        {
            // Same name-or-hex rule as GetWindowColor, applied to the font colour.
            Color RES_Color = Color.FromName(GSTR_font_Color);
            if(0 == RES_Color.A && 0 == RES_Color.B && 0 == RES_Color.G && 0 == RES_Color.R)
            {
                RES_Color = Known2Color(GSTR_font_Color);
            }
            else
            {
                RES_Color = Color.FromName(GSTR_font_Color);
            }
            return RES_Color;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Ini操作クラスよりタイトルセクションを取得する。
        /// </summary>
        private void ReadTitleSec()
        {
            GSTR_title_Title = GRIN_FusenIni.GetIniData("title","Title");
        }
        /// <summary>
        /// Ini操作クラスよりテキストセクションを取得する。
        /// </summary>
        private void ReadTextSec()
        {
            GSTR_text_Text = "";
            // Count decides how many TextN keys are joined; they are joined with no separator,
            // matching the way the Text setter split them.
            GINT_text_Count = Convert.ToInt32(GRIN_FusenIni.GetIniData("text","Count"));
            for(int var_Count = 0;var_Count < GINT_text_Count;var_Count++)
            {
                GSTR_text_Text += GRIN_FusenIni.GetIniData("text","Text" + var_Count.ToString());
            }
            // Every marker becomes CRLF, so text saved with LF-only line breaks comes back with
            // CRLF.
            GSTR_text_Text = GSTR_text_Text.Replace("┼","\r\n");
        }
        /// <summary>
        /// Ini操作クラスよりウィンドウセクションを取得する。
        /// </summary>
        private void ReadWindowSec()
        {
            GSTR_window_WinColor = GRIN_FusenIni.GetIniData("window","WindowColor");
            GINT_window_WinWidth = Convert.ToInt32(GRIN_FusenIni.GetIniData("window","WindowWidth"));
            GINT_window_WinHeight = Convert.ToInt32(GRIN_FusenIni.GetIniData("window","WindowHeight"));
            GINT_window_WinX = Convert.ToInt32(GRIN_FusenIni.GetIniData("window","WindowX"));
            // Negative positions are clamped to 0, while width and height are used as stored.
            if(0 > GINT_window_WinX)
            {
                GINT_window_WinX = 0;
            }
            GINT_window_WinY = Convert.ToInt32(GRIN_FusenIni.GetIniData("window","WindowY"));
            if(0 > GINT_window_WinY)
            {
                GINT_window_WinY = 0;
            }
            // Convert.ToBoolean accepts the "True" or "False" that Convert.ToString writes in the
            // TopMost and WordWrap setters.
            GBOL_window_TopMost = Convert.ToBoolean(GRIN_FusenIni.GetIniData("window","TopMost"));
            GBOL_window_WordWrap = Convert.ToBoolean(GRIN_FusenIni.GetIniData("window","WordWrap"));
        }
        /// <summary>
        /// Ini操作クラスよりフォントセクションを取得する。
        /// </summary>
        private void ReadFontSec()
        {
            //外人さんの文化カルチャで読み込み、流石に直接数値指定しちゃまずいので
            System.Globalization.NumberFormatInfo var_NumInfo;                 //利用文化情報
            // Same en-US format as the FontInfo setter, so the stored size parses the same way
            // under any system culture.
            var_NumInfo = new System.Globalization.CultureInfo("en-us",false).NumberFormat;
            GBYT_font_GDI = Convert.ToByte(GRIN_FusenIni.GetIniData("font","GDI"));
            GSTR_font_Name = GRIN_FusenIni.GetIniData("font","Name");
            GFLT_font_Size = Convert.ToSingle(GRIN_FusenIni.GetIniData("font","Size"),var_NumInfo);
            GINT_font_Style = Convert.ToInt32(GRIN_FusenIni.GetIniData("font","Style"));
            GINT_font_Unit = Convert.ToInt32(GRIN_FusenIni.GetIniData("font","Unit"));
            GSTR_font_Color = GRIN_FusenIni.GetIniData("font","Color");
        } 
        /// <summary>
        /// 16進数の色文字列からカラーコードに変換する。
        /// </summary>
        /// <param name="istr_Value">変換する色文字列</param>
        private Color Known2Color(string istr_Value)        //指定された文字列より色情報を作成
        {
            // Expects at least eight characters in AARRGGBB order; for example, "ff80c0ff" gives A
            // 255, R 128, G 192, B 255, and a shorter string makes Substring throw
            // ArgumentOutOfRangeException.
            int int_Alpha = Hex2Int(istr_Value.Substring(0,2));
            int int_Red = Hex2Int(istr_Value.Substring(2,2));
            int int_Green = Hex2Int(istr_Value.Substring(4,2));
            int int_Blue = Hex2Int(istr_Value.Substring(6,2));
            return Color.FromArgb(int_Alpha,int_Red,int_Green,int_Blue);
        }
        private int Hex2Int(string istr_Value)              //２桁16進数文字列を10進の数値に変換
        {
            int int_High,int_Low;
            int_High = Str2Int(istr_Value.Substring(0,1));
            int_Low = Str2Int(istr_Value.Substring(1,1));
            // High digit times 16 plus low digit: "c0" gives 12 * 16 + 0 = 192.
            return (int_High * 16 + int_Low);
        }                
        private int Str2Int(string istr_Value)              //16進数文字列を10進数の数値に変換
        {
            int int_Count,int_Ret = -1;
            // Only lowercase a–f are matched here; any other character goes to Convert.ToInt32, so
            // 0–9 convert and an uppercase letter throws FormatException.
            string[] STR_HEX = {"a","b","c","d","e","f"};
            int[] INT_HEX = {10,11,12,13,14,15};
            for(int_Count = 0;int_Count < 6;int_Count++)
            {
                if(STR_HEX[int_Count].Equals(istr_Value))
                {
                    int_Ret = INT_HEX[int_Count];
                    break;
                }
            }
            if(-1 == int_Ret)
            {
                int_Ret = Convert.ToInt32(istr_Value);              //数値文字列
            }
            return int_Ret;
        }
        #endregion
	}
}
