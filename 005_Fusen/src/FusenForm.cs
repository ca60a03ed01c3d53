/*
 * Shows one sticky note as an always-on-top tool window whose title, body, colors, font, bounds
 * and top-most flag are kept in an IniFusenText object built from a file path in the constructor.
 * Each property setter writes to that object first and then copies the stored value onto the
 * controls. Load_Form pushes every stored value at once through SetIFTData and starts watching the
 * file, so outside edits reload the body. A FusenMenu context menu keeps a back reference to the
 * form and makes its edits through the form's public properties. SetDefaultForm places a new note
 * at a screen corner or the center and starts a one-second color-swap blink, which the first click
 * on the note stops.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;

namespace Fusen
{
	/// <summary>
	/// FusenForm の概要の説明をします。
	/// </summary>
	public class FusenForm : System.Windows.Forms.Form {
		#region 定数定義

		/// <summary>
		/// 表示位置による定数：左上
		/// </summary>
		private const int CST_POS_LEFTTOP		= 0;

		/// <summary>
		/// 表示位置による定数：右上
		/// </summary>
		private const int CST_POS_RIGHTTOP		= 1;

		/// <summary>
		/// 表示位置による定数：真ん中
		/// </summary>
		private const int CST_POS_CENTER		= 2;

		/// <summary>
		/// 表示位置による定数：左下
		/// </summary>
		private const int CST_POS_LEFTBOTTOM	= 3;

		/// <summary>
		/// 表示位置による定数：右下
		/// </summary>
		private const int CST_POS_RIGHTBOTTOM	= 4;

		#endregion

		#region フィールド

//*** FusenForm初期化(Resize, Location, Color, Font etc...) ******************************

		/// <summary>
		/// 付箋のキー名
		/// </summary>
		private string  GSTR_FusenKey	= string.Empty;

//*** FusenForm処理(Resize, Location, Color, Font, etc...) ******************************
		/// <summary>
		/// コントロール群
		/// </summary>
		private System.Windows.Forms.Label GLBL_Title;
		/// <summary>
		/// Body display. Its mouse, key and link handlers all clear the selection and move focus to
		/// GLBL_Title, so the caret does not stay in it.
		/// </summary>
		private System.Windows.Forms.RichTextBox GRTB_Text;
		/// <summary>
		/// Watches only the note's own file for last-write changes. Because SynchronizingObject is
		/// this form, Changed is raised on the form's thread.
		/// </summary>
		private System.IO.FileSystemWatcher GFSW_File;
		protected System.Windows.Forms.TextBox GTXB_Title;
		/// <summary>
		/// Blink timer owned by components, so Dispose stops and releases it. Tick_Blink is
		/// attached to it only while blinking.
		/// </summary>
		private System.Windows.Forms.Timer GTIM_Blink;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 付箋文データ保持クラス
		/// </summary>
		private IniFusenText GIFT_Data;

		/// <summary>
		/// 付箋のコンテキストメニュー
		/// </summary>
		private FusenMenu GFMN_Main;

		/// <summary>
		/// DLL操作用
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		extern static void SendMessage( IntPtr h, int m, int w, int l);

		#endregion

		#region コンストラクタ、デストラクタ、その他

		/// <summary>
		/// インスタンス初期化
		/// </summary>
		/// <param name="istr_key">Keyプロパティの初期値設定</param>
		/// <param name="istr_FilePathname">ファイルパス名</param>
		public FusenForm(string istr_key, string istr_FilePathname) {
			// Key only stores the given string; nothing else in this form reads it.
			Key = istr_key;

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The menu is built after InitializeComponent because the next lines attach it to
			// GTXB_Title and GRTB_Text, which exist only once that call has run.
			GFMN_Main = new FusenMenu();
			// The back reference lets the menu handlers read and write this form's Title, colors,
			// font and FormTopMost.
			GFMN_Main.ParentForm = this;
			this.GTXB_Title.ContextMenu = GFMN_Main;
			this.GRTB_Text.ContextMenu  = GFMN_Main;
			// PopUp_ConTxtMenu runs each time the menu opens, so any body selection is cleared
			// before the menu shows.
			GFMN_Main.Popup += new EventHandler(this.PopUp_ConTxtMenu);

			// IniFusenTextプロパティ設定
			try {
				// If this throws, no form is returned to the caller, so on any constructed form
				// GIFT_Data is set and the property setters can use it without a null check.
				GIFT_Data = new IniFusenText(istr_FilePathname);
			}
			catch ( UnauthorizedAccessException ) {
				// Access errors reach the caller unchanged.
				throw;
			}
			catch ( System.IO.PathTooLongException e ) {
				// PathTooLongException derives from IOException, so this clause must stay above
				// the general one. The caller then sees a plain IOException with the same message.
				throw new System.IO.IOException(e.Message);
			}
			catch ( System.IO.IOException e ) {
				throw e;
			}
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components holds GTIM_Blink, so disposing it stops the timer. The child controls are
			// disposed by base.Dispose.
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
//*** FusenForm初期化(Resize, Location, Color, Font etc...) ******************************

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容
		/// を変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.GLBL_Title = new System.Windows.Forms.Label();
			this.GRTB_Text = new System.Windows.Forms.RichTextBox();
			this.GFSW_File = new System.IO.FileSystemWatcher();
			this.GTXB_Title = new System.Windows.Forms.TextBox();
			this.GTIM_Blink = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.GFSW_File)).BeginInit();
			this.SuspendLayout();
			// 
			// GLBL_Title
			// 
			this.GLBL_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.GLBL_Title.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GLBL_Title.Location = new System.Drawing.Point(217, 28);
			this.GLBL_Title.Name = "GLBL_Title";
			this.GLBL_Title.Size = new System.Drawing.Size(19, 20);
			this.GLBL_Title.TabIndex = 0;
			this.GLBL_Title.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.GLBL_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_TitleTxtBx);
			// 
			// GRTB_Text
			// 
			this.GRTB_Text.AcceptsTab = true;
			this.GRTB_Text.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.GRTB_Text.BackColor = System.Drawing.Color.Yellow;
			this.GRTB_Text.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GRTB_Text.CausesValidation = false;
			this.GRTB_Text.Cursor = System.Windows.Forms.Cursors.Default;
			this.GRTB_Text.HideSelection = false;
			this.GRTB_Text.Location = new System.Drawing.Point(0, 0);
			this.GRTB_Text.Name = "GRTB_Text";
			this.GRTB_Text.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.GRTB_Text.Size = new System.Drawing.Size(236, 41);
			this.GRTB_Text.TabIndex = 1;
			this.GRTB_Text.TabStop = false;
			this.GRTB_Text.Text = "";
			this.GRTB_Text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RchTxtBx);
			this.GRTB_Text.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_TextRchTxBx);
			this.GRTB_Text.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.Click_Link);
			this.GRTB_Text.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUp_TextRchTxBx);
			this.GRTB_Text.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_RchTxtBx);
			// 
			// GFSW_File
			// 
			this.GFSW_File.EnableRaisingEvents = true;
			this.GFSW_File.NotifyFilter = System.IO.NotifyFilters.LastWrite;
			this.GFSW_File.SynchronizingObject = this;
			this.GFSW_File.Changed += new System.IO.FileSystemEventHandler(this.Change_FileSysWch);
			// 
			// GTXB_Title
			// 
			this.GTXB_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.GTXB_Title.AutoSize = false;
			this.GTXB_Title.BackColor = System.Drawing.Color.Yellow;
			this.GTXB_Title.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GTXB_Title.CausesValidation = false;
			this.GTXB_Title.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.GTXB_Title.Font = new System.Drawing.Font("ＭＳ 明朝", 12F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GTXB_Title.HideSelection = false;
			this.GTXB_Title.Location = new System.Drawing.Point(0, 43);
			this.GTXB_Title.Name = "GTXB_Title";
			this.GTXB_Title.Size = new System.Drawing.Size(221, 23);
			this.GTXB_Title.TabIndex = 2;
			this.GTXB_Title.TabStop = false;
			this.GTXB_Title.Text = "";
			this.GTXB_Title.WordWrap = false;
			this.GTXB_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_TitleTxtBx);
			// 
			// GTIM_Blink
			// 
			this.GTIM_Blink.Interval = 1000;
			// 
			// FusenForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 13);
			this.BackColor = System.Drawing.Color.Yellow;
			this.ClientSize = new System.Drawing.Size(235, 63);
			this.ControlBox = false;
			this.Controls.Add(this.GTXB_Title);
			this.Controls.Add(this.GRTB_Text);
			this.Controls.Add(this.GLBL_Title);
			this.Font = new System.Drawing.Font("ＭＳ 明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FusenForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Closing_Form);
			this.Load += new System.EventHandler(this.Load_Form);
			((System.ComponentModel.ISupportInitialize)(this.GFSW_File)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#endregion

		#region プロパティ

		/// <summary>
		/// 付箋特定キー名
		/// </summary>
		/// <returns>付箋特定キー名プロパティ値</returns>
		public string Key {
			get{
				return GSTR_FusenKey;
			}
			set{
				GSTR_FusenKey = value;
			}
		}

		/// <summary>
		/// ファイルパス名
		/// </summary>
		/// <returns>ファイルパス名プロパティ値</returns>
		public string FilePathName {
			// Returns the path held by the data object, or an empty string before GIFT_Data is
			// assigned. The setter ignores its value, so the path is fixed at construction.
			get{
				if ( null == GIFT_Data ) {
					return string.Empty;
				}
				else {
					return GIFT_Data.FilePathName;
				}
			}
			set{
			}
		}

		/// <summary>
		/// 付箋のタイトル
		/// </summary>
		/// <returns>タイトルプロパティ値</returns>
		public string Title {
			get{
				if ( null == GIFT_Data ) {
					return string.Empty;
				}
				else {
					return this.GIFT_Data.Title;
				}
			}
			// Writes to the data object first and then shows what it holds, so the title box
			// always matches GIFT_Data.Title.
			set{
				GIFT_Data.Title = value;
				GTXB_Title.Text = GIFT_Data.Title;
			}
		}

		/// <summary>
		/// 付箋の本文
		/// </summary>
		/// <returns>本文プロパティ値</returns>
		public string FusenText {
			get{
				if ( null == GIFT_Data ) {
					return string.Empty;
				}
				else {
					return GIFT_Data.Text;
				}
			}
			// Same order as Title: the body box shows the text as stored in GIFT_Data, not the raw
			// argument.
			set{
				GIFT_Data.Text = value;
				GRTB_Text.Text = GIFT_Data.Text;
			}
		}

		/// <summary>
		/// 付箋の背景色
		/// </summary>
		/// <returns>背景色プロパティ値</returns>
		public Color BackGroundColor {
			get{
				if ( null == GIFT_Data ) {
					return Color.Empty;
				}
				else {
					return GIFT_Data.BackColor;
				}
			}
			// One color goes to the form and to both text controls. Tick_Blink changes only the
			// controls and leaves GIFT_Data.BackColor as the value StopBlink restores.
			set{
				GIFT_Data.BackColor = value;
				BackColor			= GIFT_Data.BackColor;
				GTXB_Title.BackColor= GIFT_Data.BackColor;
				GRTB_Text.BackColor = GIFT_Data.BackColor;
			}
		}

		/// <summary>
		/// 付箋の書体
		/// </summary>
		/// <returns>書体プロパティ値</returns>
		public Font FontInfo {
			get{
				if ( null == GIFT_Data ) {
					return null;
				}
				else {
					return GIFT_Data.FontInfo;
				}
			}
			// Only the body takes this font; the title keeps the bold underlined font set in
			// InitializeComponent.
			set{
				GIFT_Data.FontInfo = value;
				GRTB_Text.Font	= GIFT_Data.FontInfo;
			}
		}

		/// <summary>
		/// 付箋の文字色
		/// </summary>
		/// <returns>文字色プロパティ値</returns>
		public Color FontColor {
			get{
				if ( null == GIFT_Data ) {
					return Color.Empty;
				}
				else {
					return GIFT_Data.FontColor;
				}
			}
			// The color goes to both title and body. Tick_Blink reads the title's ForeColor as the
			// next background color.
			set{
				GIFT_Data.FontColor = value;
				GTXB_Title.ForeColor= GIFT_Data.FontColor;
				GRTB_Text.ForeColor = GIFT_Data.FontColor;
			}
		}

		/// <summary>
		/// 表示サイズと表示位置
		/// </summary>
		/// <returns>表示サイズと表示位置プロパティ値</returns>
		private Rectangle SizePoint {
			// Window rectangle in screen coordinates, stored in GIFT_Data.WinSizePoint. The setter
			// moves and resizes the form in one step through Bounds.
			get{
				if ( null == GIFT_Data ) {
					return Rectangle.Empty;
				}
				else {
					return GIFT_Data.WinSizePoint;
				}
			}
			set{
				GIFT_Data.WinSizePoint = value;
				Bounds = GIFT_Data.WinSizePoint;
			}
		}

		/// <summary>
		/// 最前面表示
		/// </summary>
		/// <returns>最前面表示プロパティ値</returns>
		public bool FormTopMost {
			get{
				if ( null == GIFT_Data ) {
					return false;
				}
				else {
					return GIFT_Data.TopMost;
				}
			}
			// Keeps three places in step: the data, the form's TopMost, and the menu's check mark,
			// which Click_TopMostMenu reads to choose the next state.
			set{
				GIFT_Data.TopMost	= value;
				TopMost				= GIFT_Data.TopMost;
				this.GFMN_Main.TopMost = GIFT_Data.TopMost;
			}
		}

		/// <summary>
		/// 本文コピー：下位オブジェクトからコピー操作アクセス用
		/// </summary>
		/// <returns>本文コピープロパティ値</returns>
		public MenuItem MenuCopy {
			// Exposes the menu's copy item so other code can attach a Click handler to it; the
			// setter ignores its value.
			get{
				return GFMN_Main.Copy;
			}
			set{
			}
		}

		/// <summary>
		/// 本文削除：下位オブジェクトから削除操作アクセス用
		/// </summary>
		/// <returns>本文削除プロパティ値</returns>
		public MenuItem MenuDelete {
			// Same as MenuCopy, for the delete item.
			get{
				return GFMN_Main.Delete;
			}
			set{
			}
		}

		#endregion

		#region メソッド

		#region override

		/// <summary>
		/// フォーム表示開始（メッセージループ開始）
		/// </summary>
		public void StartForm() {
			// Blocks the calling thread in a message loop, with this form as the main form, until
			// the form closes.
			System.Windows.Forms.Application.Run(this);
		}

		#endregion

		/// <summary>
		/// 指定バッファからの最大100文字取得
		/// </summary>
		/// <returns>任意のバッファに保持する最大100文字分の付箋文字列</returns>
		public string Get100Text() {

			// 念のため：値がおかしい場合は何も返却しない。
			if ( 0 > FusenText.Length ) {
				return null;
			}

			// 文字列が100文字以下ならそのまま返却
			if ( 100 > FusenText.Length ) {
				// Fewer than 100 characters are returned whole; exactly 100 also come back whole
				// through the Substring below. A 250-character body yields its first 100
				// characters.
				return FusenText;
			}

			// 100文字より多ければ100文字返却
			return FusenText.Substring(0, 100);
		}

		/// <summary>
		/// デフォルトフォーム表示
		/// </summary>
		/// <param name="iint_Pos">位置プロパティ値</param>
		/// <param name="iclr_Backcolor">背景色プロパティ値</param>
		public void SetDefaultForm(int iint_Pos, Color iclr_Backcolor) {

			// 画面表示サイズと表示位置
			SizePoint		= ChoicePos2Size(iint_Pos);

			// 背景色（強制的に）
			BackGroundColor	= iclr_Backcolor;

			// 改行状態
			GIFT_Data.WordWrap	= GRTB_Text.WordWrap;

			// Blinking starts last, after the colors are stored, because StopBlink restores from
			// GIFT_Data.BackColor and FontColor.
			StartBlink();
		}

		/// <summary>
		/// テキスティクス設定処理
		/// </summary>
		/// <param name="ifnt_Info">フォント情報</param>
		/// <param name="iclr_Font">フォント色</param>
		/// <param name="istr_Text">付箋文テキスト</param>
		public void SetTextInfo(Font ifnt_Info, Color iclr_Font, string istr_Text) {

			// 常に最前面表示
			FormTopMost = true;

			// フォント情報
			FontInfo = ifnt_Info;

			// フォント色
			FontColor = iclr_Font;

			// 本文
			FusenText	= istr_Text;
		}
		#endregion

		#region 付箋処理系

		/// <summary>
		/// IniFusenTextとFusenForm連携処理
		/// </summary>
		private void SetIFTData() {
			// Copies every stored value onto the form and controls in one pass, and Load_Form
			// calls it after setting up the file watcher. WordWrap is applied to the body only
			// here, since this form has no property for it.
			Bounds			= GIFT_Data.WinSizePoint;
			TopMost			= GIFT_Data.TopMost;
			this.GFMN_Main.TopMost	= GIFT_Data.TopMost;
			GRTB_Text.WordWrap	= GIFT_Data.WordWrap;
			BackColor			= GIFT_Data.BackColor;
			GTXB_Title.BackColor= GIFT_Data.BackColor;
			GRTB_Text.BackColor = GIFT_Data.BackColor;
			GRTB_Text.Font		= GIFT_Data.FontInfo;
			GTXB_Title.ForeColor= GIFT_Data.FontColor;
			GRTB_Text.ForeColor = GIFT_Data.FontColor;
			GTXB_Title.Text		= GIFT_Data.Title;
			GRTB_Text.Text		= GIFT_Data.Text;
		}

		/// <summary>
		/// 指定表示位置と現在の付箋サイズからの付箋表示位置計算
		/// </summary>
		/// <param name="iint_Pos">指定位置</param>
		/// <returns>付箋サイズ・位置情報</returns>
		private Rectangle ChoicePos2Size(int iint_Pos) {

			// The point (0,0) selects the screen that contains it, and GetWorkingArea leaves out
			// the taskbar.
			Point		PNT_Point		= new Point(0);
			Rectangle	RCT_WorkArea	= Screen.GetWorkingArea(PNT_Point);
			Rectangle	RCT_SizePoint	= Rectangle.Empty;

			// Only the four corner constants are matched; CST_POS_CENTER and any other value fall
			// to the default branch. The current Bounds size is kept and only the location
			// changes.
			switch ( iint_Pos ) {
			case CST_POS_LEFTTOP:		// 左上
				RCT_SizePoint = new Rectangle(RCT_WorkArea.Left,
					RCT_WorkArea.Top, this.Bounds.Width, this.Bounds.Height);
				break;
			case CST_POS_RIGHTTOP:		// 右上
				RCT_SizePoint = new Rectangle(RCT_WorkArea.Right - this.Bounds.Width,
					RCT_WorkArea.Top, this.Bounds.Width, this.Bounds.Height);
				break;
			case CST_POS_LEFTBOTTOM:	// 左下
				RCT_SizePoint = new Rectangle(RCT_WorkArea.Left,
					RCT_WorkArea.Bottom - this.Bounds.Height, this.Bounds.Width, this.Bounds.Height);
				break;
			// Example: a work area from 0,0 to 1920,1040 and a 250 by 80 form give a location of
			// 1670, 960.
			case CST_POS_RIGHTBOTTOM:	// 右下
				RCT_SizePoint = new Rectangle(RCT_WorkArea.Right - this.Bounds.Width,
					RCT_WorkArea.Bottom - this.Bounds.Height, this.Bounds.Width, this.Bounds.Height);
				break;
			// With the same 1920 by 1040 area and a 235 by 63 form, integer halves give 960 - 117
			// = 843 and 520 - 31 = 489.
			default:					// 真ん中
				RCT_SizePoint = new Rectangle(RCT_WorkArea.Right / 2 - this.Bounds.Width / 2,
					RCT_WorkArea.Bottom /2 - this.Bounds.Height /2,
					this.Bounds.Width, this.Bounds.Height);
				break;
			}

			return RCT_SizePoint;
		}

		/// <summary>
		/// [PROC]付箋点滅処理開始
		/// </summary>
		private void StartBlink() {

			// 待ち受け開始
			GTIM_Blink.Enabled	= true;
			// Tick_Blink is attached here and detached in StopBlink, so each start needs exactly
			// one matching stop to keep a single handler attached.
			GTIM_Blink.Tick		+= new EventHandler(this.Tick_Blink);
			GTIM_Blink.Start();
		}

		/// <summary>
		/// 付箋点滅処理停止
		/// </summary>
		private void StopBlink() {

			// 待ち受け停止
			GTIM_Blink.Stop();
			// A new delegate for the same method and target compares equal, so this removes the
			// one added in StartBlink.
			GTIM_Blink.Tick		-= new EventHandler(this.Tick_Blink);
			GTIM_Blink.Enabled	= false;

			// Colors are reset from GIFT_Data because Tick_Blink may have left the background and
			// text colors swapped.
			this.BackColor		= GIFT_Data.BackColor;
			GTXB_Title.BackColor= GIFT_Data.BackColor;
			GRTB_Text.BackColor = GIFT_Data.BackColor;
			GTXB_Title.ForeColor= GIFT_Data.FontColor;
			GRTB_Text.ForeColor = GIFT_Data.FontColor;
		}

		#endregion

		#region フォームイベント系処理

		/// <summary>
		/// EVENT：フォームロード時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Load_Form(object sender, System.EventArgs e) {

			// Focus goes to the small label so that neither text box starts with a caret.
			this.GLBL_Title.Focus();
			// Filter and Path split FilePathName so that only that one file in its folder raises
			// Changed. For example, C:\notes\a.ift gives the folder C:\notes and the filter a.ift.
			this.GFSW_File.Filter = System.IO.Path.GetFileName(this.FilePathName);	// 特定のファイル名を待ち受け対象とする
			this.GFSW_File.Path   = System.IO.Path.GetDirectoryName(this.FilePathName);		// 監視する親フォルダ
			this.SetIFTData();
		}

		/// <summary>
		/// EVENT：フォームクローズ時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Closing_Form(object sender, System.ComponentModel.CancelEventArgs e) {

			// 外部ファイル変更待ち受け停止
			this.GFSW_File.EnableRaisingEvents = false;

			// 自クラスの位置と大きさをiftファイルの値として更新
			// Storing the current bounds through SizePoint keeps the window size and place in the
			// data object on close.
			SizePoint = Bounds;
		}

		#endregion

		#region 本文リンク操作処理

		/// <summary>
		/// [EVENT]本文LinkラベルClick時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">リンク情報</param>
		private void Click_Link(object sender, System.Windows.Forms.LinkClickedEventArgs e) {
			// The selection is cleared, capture released and focus moved before the launch, so the
			// body is not left selected or holding the mouse.
			this.GRTB_Text.Select(0, 0);
			this.GRTB_Text.Capture = false;
			this.GLBL_Title.Focus();

			// リンク処理
			try {
				// Opens the link text with the shell's default handler. Only Win32Exception is
				// caught here; other exceptions propagate.
				Process.Start(e.LinkText);
			}
			catch ( System.ComponentModel.Win32Exception e1 ) {
				MessageBox.Show("リンクのオープンエラーです。\r\n詳細：" + e1.Message, "Valtetra",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

		#region コンテキストメニュー操作関連

		/// <summary>
		/// EVENT：コンテキストメニュー表示時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void PopUp_ConTxtMenu(object sender, System.EventArgs e) {
			this.GRTB_Text.Select(0, 0);
			this.GRTB_Text.Capture = false;
			this.GLBL_Title.Focus();
		}

		#endregion

		#region テキスティクス操作時処理

		/// <summary>
		/// [EVENT]ユーザーが付箋タイトルテキスト上クリック時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">イベント情報</param>
		private void MouseDown_TitleTxtBx(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Wired to both the title box and the label.
			this.GTXB_Title.Capture = false;
			this.GLBL_Title.Focus();
			// Sent to the form's own window after capture is released and focus moved. SendMessage
			// returns only once the window has handled the message.
			SendMessage(this.Handle, 0xA1, 2, 0);			// DLL呼び出し

			// 点滅状態なら点滅停止
			if ( this.GTIM_Blink.Enabled ) {
				// Any click on the note ends blinking and restores the stored colors.
				StopBlink();
			}
		}

		/// <summary>
		/// [EVENT]ユーザーが付箋本文テキスト上クリック時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">イベント情報</param>
		private void MouseDown_TextRchTxBx(object sender,
			System.Windows.Forms.MouseEventArgs e) {
			// リッチテキストボックス上で左クリックして、
			// リンクを実行中は何もしない！

			if ( !System.Windows.Forms.Cursor.Current.Equals(
				System.Windows.Forms.Cursors.Hand) ) {
				// Skipped while the cursor is the hand shape, so Click_Link can handle the link.
				// Blinking still stops either way.
				this.GRTB_Text.Select(0, 0);
				this.GRTB_Text.Capture = false;
				this.GLBL_Title.Focus();
				SendMessage(this.Handle, 0xA1, 2, 0);		// DLL呼び出し
			}

			// 点滅状態なら点滅停止
			if ( this.GTIM_Blink.Enabled ) {
				StopBlink();
			}
		}

		/// <summary>
		/// [EVENT]ユーザーが付箋本文テキスト上クリック離し時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">イベント情報</param>
		private void MouseUp_TextRchTxBx(object sender,
			System.Windows.Forms.MouseEventArgs e) {
			// リッチテキストボックス上で左クリックして、
			// リンクを実行中は何もしない！

			if ( !System.Windows.Forms.Cursor.Current.Equals(
				System.Windows.Forms.Cursors.Hand) ) {
				// Repeats the mouse-down reset so that a drag selection made in the body is
				// cleared on release.
				this.GRTB_Text.Select(0, 0);
				this.GRTB_Text.Capture = false;
				this.GLBL_Title.Focus();
			}
		}

		#endregion

		#region ファイル監視＆デフォルトパス変更時再設定処理

		/// <summary>
		/// EVENT：ファイルシステム（本ケースでは固定ファイル）更新時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">ファイルシステムイベント情報</param>
		private void Change_FileSysWch(object sender, System.IO.FileSystemEventArgs e) {

			// 外部ファイル変更待ち受け停止
			GFSW_File.EnableRaisingEvents = false;

			// データファイル再読込
			GIFT_Data.ReReadTextSection();

			// 本文テキスト表示
			GRTB_Text.Text = GIFT_Data.Text;

			// rtfファイルのタイムスタンプ変更による一度目の発生防止
			GFSW_File.NotifyFilter = System.IO.NotifyFilters.LastWrite;

			// 外部ファイル変更待ち受け再開
			GFSW_File.EnableRaisingEvents = true;
		}
		#endregion

		#region OnKey発生関連

		/// <summary>
		/// EVENT：テキストボックス上（本文のみ）でユーザーキー入力時
		/// クリックしたことを打ち消し
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">キーイベント情報</param>
		private void KeyDown_RchTxtBx(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Each key press drops the selection and moves focus to the label, so the caret leaves
			// the body.
			this.GRTB_Text.Select(0, 0);
			this.GLBL_Title.Focus();
		}

		/// <summary>
		/// EVENT：テキストボックス上（本文のみ）でユーザーキー入力後
		/// クリックしたことを打ち消し
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">キーイベント情報</param>
		private void KeyUp_RchTxtBx(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Repeated on key up so that a selection made during the key press is cleared as well.
			this.GRTB_Text.Select(0, 0);
			this.GLBL_Title.Focus();
		}

		#endregion

		#region タイマー処理

		/// <summary>
		/// EVENT:タイマー通知処理
		/// </summary>
		/// <param name="sender">イベント発生時オブジェクト</param>
		/// <param name="e">イベント情報</param>
		private void Tick_Blink(object sender, System.EventArgs e) {
			// 背景色と文字色をスワップする。

			Color CLR_Temp			= this.BackColor;
			// Each tick (every 1000 ms) uses the title's text color as the background for the form
			// and both boxes, and the old background as both text colors. A yellow background with
			// black text turns black with yellow text, and the next tick swaps it back.
			this.BackColor			= this.GTXB_Title.ForeColor;
			this.GTXB_Title.BackColor= this.GTXB_Title.ForeColor;
			this.GRTB_Text.BackColor = this.GTXB_Title.ForeColor;
			this.GTXB_Title.ForeColor= CLR_Temp;
			this.GRTB_Text.ForeColor = CLR_Temp;
		}

		#endregion

	}
}
