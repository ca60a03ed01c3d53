/*
 * Runs a single-window plain-text editor. Main loads the saved settings into a MemoInit, shifts
 * the window when another instance is already running, and hands an edit mode and a file path from
 * the command line to the form. The constructor applies the settings, builds the File and Edit
 * menus and wires up the plug-in, and only then reads the file, so the plug-in gets the first
 * chance to supply the text. GSTR_OriginalText holds the last loaded or saved text: Change_TextBox
 * compares the box against it to add '*' to the title and set Modified, and AfterSave resets both.
 * New, Open on a busy window and file drops start a further PlainMemo process instead of replacing
 * the current text. The print objects are created in Load_Form and share one SettingDoc, which
 * receives the text and font just before printing or preview.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing.Printing;
using comFile;
using comPrn;
using ElviLio;

#pragma warning disable 1591

namespace PlainMemo
{
	/// <summary>
	/// テキスト編集フォーム
	/// </summary>
	public class EdtForm : Form
	{

		#region System form items
		// ダイアログ・フォーム設定系
		private MemoInit GMIT_Info;												// Memo初期化クラス
		/// <summary>
		/// Stays null until Find or Replace is first used. After that, one instance serves both
		/// dialogs, and Find Next reuses its search state.
		/// </summary>
		private FindReplaceText GFRT_FindReplace;								// 検索・置き換え文字列クラス
		/// <summary>
		/// Null while the document is untitled. FilePathName returns an empty string in that case,
		/// and many handlers use that empty path to mean "no file".
		/// </summary>
		private comFile.TextFile GCOM_TextFile;									// テキストファイルクラス
		/// <summary>
		/// These four print objects are created in Load_Form, not in the constructor, and all of
		/// them share the one SettingDoc held in GCOM_SettingDoc.
		/// </summary>
		private PageDlg GCOM_PageDlg;											// 印刷設定ダイアログクラス
		private PreViewDlg GCOM_PreViewDlg;										// 印刷プレビュークラス
		private PrintDlg GCOM_PrintDlg;											// 印刷ダイアログクラス
		private SettingDoc GCOM_SettingDoc;										// Document印刷クラス
		private MenuItem menuItem26;
		private MenuItem menuItem27;
		private MenuItem menuItem28;
		private MenuItem menuItem35;
		private ToolBarButton toolBarButton7;
		private ToolBarButton toolBarButton10;
		private ToolBarButton toolBarButton11;
		private MenuItem menuItem15;
		private MenuItem menuItem16;
		private MenuItem menuItem17;
		private MenuItem menuItem18;
		private MenuItem menuItem37;
		private MainMenu GMNU_Main;
		private MenuItem GMNI_FileMain;
		private MenuItem GMNI_Save;
		private MenuItem GMNI_Page;
		private MenuItem GMNI_PrnView;
		private MenuItem GMNI_Exit;
		private MenuItem GMNI_EditMain;
		private MenuItem GMNI_Delete;
		private MenuItem GMNI_Find;
		private MenuItem GMNI_NextFind;
		private MenuItem GMNI_Replace;
		private MenuItem GMNI_AllSelect;
		private MenuItem GMNI_DateTime;
		private MenuItem GMNI_ToolMain;
		private MenuItem GMNI_RTurn;
		private MenuItem GMNI_Option;
		private MenuItem GMNI_HelpMain;
		private MenuItem GMNI_Help;
		private MenuItem GMNI_Version;
		private ToolBar GTLB_Main;
		private ToolBarButton GTBB_New;
		private ToolBarButton GTBB_Open;
		private ToolBarButton GTBB_UpDate;
		private ToolBarButton GTBB_Print;
		private ToolBarButton GTBB_Cut;
		private ToolBarButton GTBB_Copy;
		private ToolBarButton GTBB_Paste;
		private ToolBarButton GTBB_UnDo;
		private ImageList GIML_Icon;
		private OpenFileDialog GDLG_OpenFile;
		private SaveFileDialog GDLG_SaveFile;
		private System.Windows.Forms.PageSetupDialog GDLG_PageSetup;
		/// <summary>
		/// The single editing surface. Every handler reads its text and selection, and its Modified
		/// flag drives the save prompt on close.
		/// </summary>
		private System.Windows.Forms.TextBox GTXB_Edit;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Baseline for change detection. ReadFile, PlugInCheck and AfterSave set it, and Open
		/// reloads the box from it when the same file is chosen again.
		/// </summary>
		private string GSTR_OriginalText = string.Empty;			// テキストボックスの元テキスト
		/// <summary>
		/// An empty string means no edit mode. AddPlugIn uses it to decide whether the plug-in's
		/// first callback is AfterSave or Exit.
		/// </summary>
		private string GSTR_EditMode = string.Empty;				// 編集モード
		private MenuItem GMNI_OtherMain;
		private ElviLio.PlugIn GPGI_Fusenshi;
		/// <summary>
		/// These menu items are built in MakeOperatMenu, not in InitializeComponent. The toolbar
		/// and the close prompt trigger them through ClickOn.
		/// </summary>
		private EditMenu GEMN_New;
		private EditMenu GEMN_Open;
		private EditMenu GEMN_UpDate;
		private EditMenu GEMN_Print;
		private EditMenu GEMN_Cut;
		private EditMenu GEMN_Copy;
		private EditMenu GEMN_Paste;
		private EditMenu GEMN_UnDo;

		/// <summary>
		/// テキスト編集フォームの初期化
		/// </summary>
		/// <param name="istr_EditMode">編集モード</param>
		/// <param name="istr_FilePathName">ファイルパス情報.ファイルが指定されなかった（新規作成の時など）は文字列.Emptyを渡す事。</param>
		/// <param name="imit_Info">初期化情報クラス</param>
		public EdtForm( string istr_EditMode ,string istr_FilePathName, MemoInit imit_Info )
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// 検索テキストは起動直後はnull
			GFRT_FindReplace = null;
			// 初期化情報を記憶
			GMIT_Info = imit_Info;
			// The mode must be stored before the PlugIn is constructed, because it is passed in.
			// The order that follows also matters: AddPlugIn's fallback touches GEMN_UpDate, which
			// only exists after MakeOperatMenu, and ReadFile asks the configured plug-in first.
			GSTR_EditMode = istr_EditMode;
			// プラグイン定義
			GPGI_Fusenshi = new PlugIn( GSTR_EditMode );

			// 引数情報とともにオプションフォームを生成して引数情報をチェックする。
			OptForm.SetIniFile( GMIT_Info );

			// メモ帳起動
			SetIniInfo();
			// 操作メニューの初期化（こちらに置くとパス情報が確定してから生成できる。）
			MakeOperatMenu();
			// プラグイン情報は編集モードが無い状態でしか実行しない
			AddPlugIn();
			// テキストファイル読み込みはプラグインチェックよりも後。
			if( string.Empty != istr_FilePathName )
			{
				// テキストファイルの読み込み
				try
				{
					// ReadFile has already shown a message for the I/O errors it knows and
					// rethrows them. Any failure here, known or not, ends in Close once the form
					// is shown (a Close here would dispose the form that Main is about to run).
					ReadFile( istr_FilePathName );
				}
				catch
				{
					// 読込エラー時はテキストが表示されないので、表示されたら閉じる。
					this.Shown += new EventHandler( delegate( Object sender , EventArgs e ) { this.Close(); } );
				}
			}

		}
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose( bool disposing )
		{
			// The container holds components such as the ImageList, which was created with
			// this.components.
			if( disposing && ( components != null ) )
				components.Dispose ();
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EdtForm));
			this.GMNU_Main = new System.Windows.Forms.MainMenu();
			this.GMNI_FileMain = new System.Windows.Forms.MenuItem();
			this.GMNI_EditMain = new System.Windows.Forms.MenuItem();
			this.GMNI_ToolMain = new System.Windows.Forms.MenuItem();
			this.GMNI_RTurn = new System.Windows.Forms.MenuItem();
			this.GMNI_Option = new System.Windows.Forms.MenuItem();
			this.GMNI_OtherMain = new System.Windows.Forms.MenuItem();
			this.GMNI_HelpMain = new System.Windows.Forms.MenuItem();
			this.GMNI_Help = new System.Windows.Forms.MenuItem();
			this.menuItem37 = new System.Windows.Forms.MenuItem();
			this.GMNI_Version = new System.Windows.Forms.MenuItem();
			this.GMNI_Page = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.GMNI_Save = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.GMNI_PrnView = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.GMNI_Exit = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.GMNI_Delete = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.GMNI_Find = new System.Windows.Forms.MenuItem();
			this.GMNI_NextFind = new System.Windows.Forms.MenuItem();
			this.GMNI_Replace = new System.Windows.Forms.MenuItem();
			this.menuItem28 = new System.Windows.Forms.MenuItem();
			this.GMNI_AllSelect = new System.Windows.Forms.MenuItem();
			this.menuItem35 = new System.Windows.Forms.MenuItem();
			this.GMNI_DateTime = new System.Windows.Forms.MenuItem();
			this.GTLB_Main = new System.Windows.Forms.ToolBar();
			this.GTBB_New = new System.Windows.Forms.ToolBarButton();
			this.GTBB_Open = new System.Windows.Forms.ToolBarButton();
			this.GTBB_UpDate = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.GTBB_Print = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.GTBB_Cut = new System.Windows.Forms.ToolBarButton();
			this.GTBB_Copy = new System.Windows.Forms.ToolBarButton();
			this.GTBB_Paste = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.GTBB_UnDo = new System.Windows.Forms.ToolBarButton();
			this.GIML_Icon = new System.Windows.Forms.ImageList(this.components);
			this.GDLG_OpenFile = new System.Windows.Forms.OpenFileDialog();
			this.GDLG_SaveFile = new System.Windows.Forms.SaveFileDialog();
			this.GDLG_PageSetup = new System.Windows.Forms.PageSetupDialog();
			this.GTXB_Edit = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// GMNU_Main
			// 
			this.GMNU_Main.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.GMNI_FileMain,
																					  this.GMNI_EditMain,
																					  this.GMNI_ToolMain,
																					  this.GMNI_OtherMain,
																					  this.GMNI_HelpMain});
			// 
			// GMNI_FileMain
			// 
			this.GMNI_FileMain.Index = 0;
			this.GMNI_FileMain.Text = "ファイル(F)";
			// 
			// GMNI_EditMain
			// 
			this.GMNI_EditMain.Index = 1;
			this.GMNI_EditMain.Text = "編集(E)";
			// 
			// GMNI_ToolMain
			// 
			this.GMNI_ToolMain.Index = 2;
			this.GMNI_ToolMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.GMNI_RTurn,
																						  this.GMNI_Option});
			this.GMNI_ToolMain.Text = "書式・ツール(O)";
			// 
			// GMNI_RTurn
			// 
			this.GMNI_RTurn.Index = 0;
			this.GMNI_RTurn.Text = "右端折り返し(W)";
			this.GMNI_RTurn.Click += new System.EventHandler(this.Click_RTurnMenu);
			// 
			// GMNI_Option
			// 
			this.GMNI_Option.Index = 1;
			this.GMNI_Option.Text = "オプション(O)";
			this.GMNI_Option.Click += new System.EventHandler(this.Click_OptionMenu);
			// 
			// GMNI_OtherMain
			// 
			this.GMNI_OtherMain.Index = 3;
			this.GMNI_OtherMain.Text = "追加機能(A)";
			this.GMNI_OtherMain.Popup += new System.EventHandler(this.PopUp_OtherMainMenu);
			// 
			// GMNI_HelpMain
			// 
			this.GMNI_HelpMain.Index = 4;
			this.GMNI_HelpMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.GMNI_Help,
																						  this.menuItem37,
																						  this.GMNI_Version});
			this.GMNI_HelpMain.Text = "ヘルプ(H)";
			// 
			// GMNI_Help
			// 
			this.GMNI_Help.Enabled = false;
			this.GMNI_Help.Index = 0;
			this.GMNI_Help.Text = "ヘルプ(H)";
			this.GMNI_Help.Click += new System.EventHandler(this.Click_HelpMenu);
			// 
			// menuItem37
			// 
			this.menuItem37.Index = 1;
			this.menuItem37.Text = "-";
			// 
			// GMNI_Version
			// 
			this.GMNI_Version.Index = 2;
			this.GMNI_Version.Text = "バージョン情報(A)";
			this.GMNI_Version.Click += new System.EventHandler(this.Click_VersionMenu);
			// 
			// GMNI_Page
			// 
			this.GMNI_Page.Index = -1;
			this.GMNI_Page.Text = "ページ設定(U)";
			this.GMNI_Page.Click += new System.EventHandler(this.Click_SetPageMenu);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = -1;
			this.menuItem15.Text = "-";
			// 
			// menuItem16
			// 
			this.menuItem16.Index = -1;
			this.menuItem16.Text = "-";
			// 
			// GMNI_Save
			// 
			this.GMNI_Save.Index = -1;
			this.GMNI_Save.Text = "名前をつけて保存(A)";
			this.GMNI_Save.Click += new System.EventHandler(this.Click_SaveMenu);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = -1;
			this.menuItem17.Text = "-";
			// 
			// GMNI_PrnView
			// 
			this.GMNI_PrnView.Index = -1;
			this.GMNI_PrnView.Text = "印刷プレビュー(V)";
			this.GMNI_PrnView.Click += new System.EventHandler(this.Click_PreViewMenu);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = -1;
			this.menuItem18.Text = "-";
			// 
			// GMNI_Exit
			// 
			this.GMNI_Exit.Index = -1;
			this.GMNI_Exit.Text = "終了(X)";
			this.GMNI_Exit.Click += new System.EventHandler(this.Click_ExitMenu);
			// 
			// menuItem26
			// 
			this.menuItem26.Index = -1;
			this.menuItem26.Text = "-";
			// 
			// GMNI_Delete
			// 
			this.GMNI_Delete.Enabled = false;
			this.GMNI_Delete.Index = -1;
			this.GMNI_Delete.Text = "削除(L)";
			this.GMNI_Delete.Click += new System.EventHandler(this.Click_DeleteMenu);
			// 
			// menuItem27
			// 
			this.menuItem27.Index = -1;
			this.menuItem27.Text = "-";
			// 
			// GMNI_Find
			// 
			this.GMNI_Find.Index = -1;
			this.GMNI_Find.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.GMNI_Find.Text = "検索(F)";
			this.GMNI_Find.Click += new System.EventHandler(this.Click_FindMenu);
			// 
			// GMNI_NextFind
			// 
			this.GMNI_NextFind.Index = -1;
			this.GMNI_NextFind.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.GMNI_NextFind.Text = "次を検索(F3)";
			this.GMNI_NextFind.Click += new System.EventHandler(this.Click_FindNextMenu);
			// 
			// GMNI_Replace
			// 
			this.GMNI_Replace.Index = -1;
			this.GMNI_Replace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.GMNI_Replace.Text = "置き換え(H)";
			this.GMNI_Replace.Click += new System.EventHandler(this.Click_ReplaceMenu);
			// 
			// menuItem28
			// 
			this.menuItem28.Index = -1;
			this.menuItem28.Text = "-";
			// 
			// GMNI_AllSelect
			// 
			this.GMNI_AllSelect.Index = -1;
			this.GMNI_AllSelect.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.GMNI_AllSelect.Text = "すべてを選択(A)";
			this.GMNI_AllSelect.Click += new System.EventHandler(this.Click_SelectAllMenu);
			// 
			// menuItem35
			// 
			this.menuItem35.Index = -1;
			this.menuItem35.Text = "-";
			// 
			// GMNI_DateTime
			// 
			this.GMNI_DateTime.Index = -1;
			this.GMNI_DateTime.Text = "日付と時刻(D)";
			this.GMNI_DateTime.Click += new System.EventHandler(this.Click_DateTimeMenu);
			// 
			// GTLB_Main
			// 
			this.GTLB_Main.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.GTLB_Main.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.GTBB_New,
																						 this.GTBB_Open,
																						 this.GTBB_UpDate,
																						 this.toolBarButton7,
																						 this.GTBB_Print,
																						 this.toolBarButton10,
																						 this.GTBB_Cut,
																						 this.GTBB_Copy,
																						 this.GTBB_Paste,
																						 this.toolBarButton11,
																						 this.GTBB_UnDo});
			this.GTLB_Main.DropDownArrows = true;
			this.GTLB_Main.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.GTLB_Main.ImageList = this.GIML_Icon;
			this.GTLB_Main.Location = new System.Drawing.Point(0, 0);
			this.GTLB_Main.Name = "GTLB_Main";
			this.GTLB_Main.ShowToolTips = true;
			this.GTLB_Main.Size = new System.Drawing.Size(544, 28);
			this.GTLB_Main.TabIndex = 1;
			this.GTLB_Main.Wrappable = false;
			this.GTLB_Main.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBarExec);
			// 
			// GTBB_New
			// 
			this.GTBB_New.ImageIndex = 1;
			this.GTBB_New.ToolTipText = "新規作成";
			// 
			// GTBB_Open
			// 
			this.GTBB_Open.ImageIndex = 2;
			this.GTBB_Open.ToolTipText = "開く";
			// 
			// GTBB_UpDate
			// 
			this.GTBB_UpDate.ImageIndex = 5;
			this.GTBB_UpDate.ToolTipText = "上書き保存";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// GTBB_Print
			// 
			this.GTBB_Print.ImageIndex = 4;
			this.GTBB_Print.ToolTipText = "印刷";
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// GTBB_Cut
			// 
			this.GTBB_Cut.Enabled = false;
			this.GTBB_Cut.ImageIndex = 7;
			this.GTBB_Cut.ToolTipText = "切り取り";
			// 
			// GTBB_Copy
			// 
			this.GTBB_Copy.Enabled = false;
			this.GTBB_Copy.ImageIndex = 6;
			this.GTBB_Copy.ToolTipText = "コピー";
			// 
			// GTBB_Paste
			// 
			this.GTBB_Paste.Enabled = false;
			this.GTBB_Paste.ImageIndex = 8;
			this.GTBB_Paste.ToolTipText = "貼り付け";
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// GTBB_UnDo
			// 
			this.GTBB_UnDo.Enabled = false;
			this.GTBB_UnDo.ImageIndex = 9;
			this.GTBB_UnDo.ToolTipText = "元に戻す";
			// 
			// GIML_Icon
			// 
			this.GIML_Icon.ImageSize = new System.Drawing.Size(16, 16);
			this.GIML_Icon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("GIML_Icon.ImageStream")));
			this.GIML_Icon.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// GDLG_OpenFile
			// 
			this.GDLG_OpenFile.DefaultExt = "txt";
			this.GDLG_OpenFile.Filter = "テキスト|*.txt";
			this.GDLG_OpenFile.Title = "ファイルを開く";
			// 
			// GDLG_SaveFile
			// 
			this.GDLG_SaveFile.DefaultExt = "txt";
			this.GDLG_SaveFile.Filter = "テキスト|*.txt";
			// 
			// GTXB_Edit
			// 
			this.GTXB_Edit.AcceptsReturn = true;
			this.GTXB_Edit.AcceptsTab = true;
			this.GTXB_Edit.AllowDrop = true;
			this.GTXB_Edit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GTXB_Edit.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.GTXB_Edit.HideSelection = false;
			this.GTXB_Edit.Location = new System.Drawing.Point(0, 24);
			this.GTXB_Edit.Multiline = true;
			this.GTXB_Edit.Name = "GTXB_Edit";
			this.GTXB_Edit.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.GTXB_Edit.Size = new System.Drawing.Size(544, 336);
			this.GTXB_Edit.TabIndex = 2;
			this.GTXB_Edit.Text = "";
			this.GTXB_Edit.TextChanged += new System.EventHandler(this.Change_TextBox);
			this.GTXB_Edit.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormDragDrop);
			this.GTXB_Edit.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormDragEnter);
			this.GTXB_Edit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Click_KeyUp);
			this.GTXB_Edit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Click_MouseUp);
			// 
			// EdtForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(544, 361);
			this.Controls.Add(this.GTXB_Edit);
			this.Controls.Add(this.GTLB_Main);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = System.Windows.Forms.ImeMode.On;
			this.Menu = this.GMNU_Main;
			this.Name = "EdtForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Valtetra[ ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Closing_Form);
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		// アプリケーションのメイン エントリ ポイントです。
		/// <summary>
		/// PlainMemoのメインエントリ
		/// </summary>
		/// <param name="args">書式：編集モード ファイルパス（フルパスのみ）</param>
		[STAThread]
		static void Main( string[] args )
		{
			// プライマリスクリーン、並びにメインスクリーンの情報取得
			Rectangle imem_WorkingArea;
			// Point(0) selects the working area of the screen that contains the origin. That area
			// is the bound for the cascade check below.
			Point imem_StartPoint;
			Point imem_InitPoint;

			imem_InitPoint = new Point( 0 );
			imem_WorkingArea = Screen.GetWorkingArea( imem_InitPoint );

			#region 初期化ファイルを作成する
			MemoInit imit_Info;

			// Settings are loaded from the folder that holds the executable.
			imit_Info = new MemoInit( Path.GetDirectoryName( Application.ExecutablePath ) );

			// データの更新（初期化失敗時はスルー）
			VerForm ifrm_Data = new VerForm();

			// 形式が異なる場合はコンバートツールによる変換処理を実行する
			if( imit_Info.Initial && ! imit_Info.Version.Equals( ifrm_Data.SoftVersion ) )
			{
				// The converter runs only when Initial is true and the stored Version differs from
				// the running VerForm's SoftVersion. It receives the old version and the tool
				// path.
				new CnvDat.CnvDatMain( imit_Info , new string[] { imit_Info.Version , imit_Info.ToolPath } );
			}
			#endregion

			#region フォーム表示位置の計算
			// 複数起動中であれば位置を20dotずらす。(開くメニュー置き換えの場合は発生しない）
			if( 2 <= Process.GetProcessesByName("PlainMemo").Length )
			{
				// 座標計算
				imem_StartPoint = imit_Info.Position;
				// The count includes this process, so two or more means another instance is open.
				// For example, a saved position of (100,50) becomes (120,70).
				imem_InitPoint = new Point( imem_StartPoint.X + 20 , imit_Info.Position.Y + 20 );

				// 画面外に出るか判定
				if( imem_InitPoint.X + imit_Info.ClientSize.Width > imem_WorkingArea.Right ||
					imem_InitPoint.Y + imit_Info.ClientSize.Height > imem_WorkingArea.Bottom )
				{
					// If the window would run past the right or bottom edge of the work area, it
					// restarts at the top-left corner of the work area.
					imem_InitPoint = new Point( imem_WorkingArea.Left , imem_WorkingArea.Top );
				}
				// The new position is stored back into the settings, so SetIniInfo places the form
				// there and the next instance cascades from it.
				imit_Info.Position = imem_InitPoint;
			}
			#endregion

			// 初期化完了。入力ビュー起動
			// 編集モードはない
			if( 0 >= args.Length )
			{
				// With no arguments, the form starts with no edit mode and no file.
				Application.Run( new EdtForm( string.Empty , string.Empty , imit_Info ) );
			}
			// 編集モードかファイルパスのどちらか入ってくる
			else if( 1 >= args.Length )
			{
				// ファイルパスのみ。
				if( Path.IsPathRooted( args[0] ) )
				{
					// With one argument, a rooted path is taken as the file. Anything else,
					// including the empty "" passed by New, is taken as the edit mode.
					Application.Run( new EdtForm( string.Empty , args[0] , imit_Info ) );
				}
				// 編集モードのみ。
				else
				{
					// An empty argument lands here too, so the form then starts untitled with an
					// empty mode.
					Application.Run( new EdtForm( args[0] , string.Empty , imit_Info ) );
				}
			}
			// 編集モードとファイルパスの両方が入ってくる
			else
			{
				// With two or more arguments, the first is the mode and the second is the path.
				// Any further arguments are ignored.
				Application.Run( new EdtForm( args[0] , args[1] , imit_Info ) );
			}
		}

		#region property
		/// <summary>
		/// ファイルパス情報プロパティ
		/// </summary>
		public string FilePathName
		{
			// The path comes from the open TextFile, so it changes only when GCOM_TextFile is
			// replaced or set to null.
			get
			{
				if( null == GCOM_TextFile )
				{
					return string.Empty;
				}
				else
				{
					return GCOM_TextFile.FilePathName;
				}
			}
			// Assignments to this property are discarded.
			set
			{
				// 決まったところから変更するのは厳禁
			}
		}
		/// <summary>
		/// 背景色プロパティ
		/// </summary>
		private Color BackGroundColor
		{
			get
			{
				return GMIT_Info.BackGroundColor;
			}
			// Each setter below writes to the MemoInit first and then applies that stored value to
			// the control, so the saved settings and the display stay in step.
			set
			{
				GMIT_Info.BackGroundColor = value;
				GTXB_Edit.BackColor = GMIT_Info.BackGroundColor;
			}
		}
		/// <summary>
		/// フォント色プロパティ
		/// </summary>
		private Color FontColor
		{
			get
			{
				return GMIT_Info.FontColor;
			}
			set
			{
				GMIT_Info.FontColor = value;
				GTXB_Edit.ForeColor = GMIT_Info.FontColor;
			}
		}
		/// <summary>
		/// フォント情報プロパティ
		/// </summary>
		private Font FontInfo
		{
			get
			{
				return GMIT_Info.FontInfo;
			}
			set
			{
				GMIT_Info.FontInfo = value;
				GTXB_Edit.Font = GMIT_Info.FontInfo;
			}
		}
		/// <summary>
		/// ワードラップ情報プロパティ
		/// </summary>
		private bool WordWrap
		{
			get
			{
				return GMIT_Info.WordWrap;
			}
			set
			{
				GMIT_Info.WordWrap = value;
				// This one setter keeps three things aligned: the stored flag, the text box
				// wrapping and the menu check mark.
				GTXB_Edit.WordWrap = GMIT_Info.WordWrap;
				GMNI_RTurn.Checked = GMIT_Info.WordWrap;
			}
		}
		#endregion

		#region public
		/// <summary>
		/// ファイル読み込み
		/// </summary>
		/// <param name="istr_FilePathName">フルパスによるファイル名</param>
		public void ReadFile( string istr_FilePathName )
		{
			// An empty path does nothing at all, and the text box keeps its contents.
			if( string.Empty != istr_FilePathName )
			{
				// When the plug-in claims the file, PlugInCheck has already filled
				// GSTR_OriginalText and the title, so the file is not opened here.
				if( ! PlugInCheck( istr_FilePathName ) )
				{
					try
					{
						// A failed open leaves this new TextFile assigned, but the exception is
						// rethrown before the text box is updated.
						GCOM_TextFile = new comFile.TextFile();
						GCOM_TextFile.FileOpen( istr_FilePathName );
						GCOM_TextFile.ReadText();
						GSTR_OriginalText = GCOM_TextFile.Text;
						// The path is appended to the title, which at this point still ends with
						// the "Valtetra[ " prefix set by the designer.
						this.Text += FilePathName;
						if( GCOM_TextFile.IsReadOnly )
						{
							this.Text += "（読み取り専用）";
						}
					}
					catch( PathTooLongException )
					{
						MessageBox.Show( "パスが長すぎます。\r\nパスを短くしてから読み込んでください。" , "ファイルを開く" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
						throw;
					}
					catch( FileNotFoundException )
					{
						MessageBox.Show( "ファイルが見つかりません。\r\n確認の上もう一度操作してください。" , "ファイルを開く" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
						throw;
					}
					catch( DirectoryNotFoundException )
					{
						MessageBox.Show( "ファイルパスが不正です。\r\n確認の上もう一度操作してください。" , "ファイルを開く" , MessageBoxButtons.OK , MessageBoxIcon.Error );
						throw;
					}
					catch( UnauthorizedAccessException err )
					{
						MessageBox.Show( "アクセスできません。読み込み処理を中断します。\r\n詳細：" + err.Message , "ファイルを開く" , MessageBoxButtons.OK , MessageBoxIcon.Error );
						throw;
					}
					catch( IOException )
					{
						MessageBox.Show( "ファイルにアクセスできません。\r\n確認の上もう一度操作してください。" , "ファイルを開く" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
						throw;
					}
					catch( System.Exception )
					{
						// Unexpected exceptions pass through without a message. The caller decides
						// whether to close the window.
						throw;
					}
				}
				// This runs for both the plug-in path and the file path. Setting Text raises
				// TextChanged, but the text equals the baseline, so no '*' is added.
				GTXB_Edit.Text = GSTR_OriginalText;
				// Moves the caret back to the start of the newly loaded text.
				GTXB_Edit.SelectionStart = 0;
				GTXB_Edit.SelectionLength = 0;
			}
		}
		#endregion

		#region private method
		/// <summary>
		/// Form初期表示
		/// </summary>
		private void SetIniInfo()
		{
			// 保存されている位置を復元する（サイズは自動スケーリングの後、Load_Formで復元する）
			this.Location = GMIT_Info.Position;
			// Only the position is set here. The client size is restored in Load_Form, after the
			// form has auto-scaled for its font.
			GMNI_RTurn.Checked = GMIT_Info.WordWrap;
			GTXB_Edit.WordWrap = GMIT_Info.WordWrap;
			GTXB_Edit.BackColor = GMIT_Info.BackGroundColor;
			GTXB_Edit.Font = GMIT_Info.FontInfo;
			GTXB_Edit.ForeColor = GMIT_Info.FontColor;
		}
		/// <summary>
		/// メニュー・ボタンなどの操作で保存を実行した後の特殊操作
		/// </summary>
		private void AfterSave()
		{
			// Clearing Modified tells Closing_Form that nothing remains to save.
			GTXB_Edit.Modified = false;
			// タイトルを保存されたモードに戻す
			int i;
            // Everything from the last '*' onward is cut, so "Valtetra[ a.txt*" becomes "Valtetra[
            // a.txt".
            if (this.Text.LastIndexOf("*") != -1)
            {
                i = this.Text.LastIndexOf("*");
                this.Text = this.Text.Substring(0, i);
            }
			// The saved text becomes the new baseline for Change_TextBox.
			GSTR_OriginalText = GTXB_Edit.Text;
		}

		/// <summary>
		/// 操作メニューの作成
		/// </summary>
		private void MakeOperatMenu()
		{
			// 操作メニューの作製
			GEMN_New = new EditMenu();
			// The Index values below must match each item's position in its AddRange array. For
			// example, Open sits after New and a separator, so its index is 2, and Print is at 8.
			GEMN_Open = new EditMenu();
			GEMN_UpDate = new EditMenu();
			GEMN_Print = new EditMenu();
			GEMN_Cut = new EditMenu();
			GEMN_Copy = new EditMenu();
			GEMN_Paste = new EditMenu();
			GEMN_UnDo = new EditMenu();
			// ファイルメニュー
			this.GMNI_FileMain.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] { 
														this.GEMN_New,
														this.menuItem15,
														this.GEMN_Open,
														this.menuItem16,
														this.GEMN_UpDate,
														this.GMNI_Save,
														this.menuItem17,
														this.GMNI_Page,
														this.GEMN_Print,
														this.GMNI_PrnView,
														this.menuItem18,
														this.GMNI_Exit  
													});
			GEMN_New.Index = 0;
			GEMN_New.Text = "新規作成(N)";
			GEMN_New.Shortcut = Shortcut.CtrlN;
			GEMN_New.Click += new System.EventHandler( Click_NewMenu );
			GEMN_Open.Index = 2;
			GEMN_Open.Text = "開く(O)";
			GEMN_Open.Shortcut = Shortcut.CtrlO;
			GEMN_Open.Click += new System.EventHandler( Click_OpenMenu );
			GEMN_UpDate.Index = 4;
			GEMN_UpDate.Text = "上書き保存(S)";
			GEMN_UpDate.Shortcut = Shortcut.CtrlS;
			GEMN_UpDate.Click += new System.EventHandler( Click_UpDateMenu );
			GEMN_Print.Index = 8;
			GEMN_Print.Text = "印刷(P)";
			GEMN_Print.Shortcut = Shortcut.CtrlP;
			GEMN_Print.Click += new System.EventHandler( Click_PrintMenu );
			// 編集メニュー
			this.GMNI_EditMain.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] { 
														this.GEMN_UnDo,
														this.menuItem26,
														this.GEMN_Cut,
														this.GEMN_Copy,
														this.GEMN_Paste,
														this.GMNI_Delete,
														this.menuItem27,
														this.GMNI_Find,
														this.GMNI_NextFind,
														this.GMNI_Replace,
														this.menuItem28,
														this.GMNI_AllSelect,
														this.menuItem35,
														this.GMNI_DateTime  
													});
			// Undo, Cut, Copy and Paste start disabled. They are enabled by the selection, copy
			// and paste handlers.
			GEMN_UnDo.Enabled = false;
			GEMN_UnDo.Index = 0;
			GEMN_UnDo.Shortcut = Shortcut.CtrlZ;
			GEMN_UnDo.Text = "元に戻す(Z)";
			GEMN_UnDo.Click += new System.EventHandler( Click_UnDoMenu );
			GEMN_Cut.Enabled = false;
			GEMN_Cut.Index = 2;
			GEMN_Cut.Shortcut = Shortcut.CtrlX;
			GEMN_Cut.Text = "切り取り(X)";
			GEMN_Cut.Click += new System.EventHandler( Click_CutMenu );
			GEMN_Copy.Enabled = false;
			GEMN_Copy.Index = 3;
			GEMN_Copy.Shortcut = Shortcut.CtrlC;
			GEMN_Copy.Text = "コピー(C)";
			GEMN_Copy.Click += new System.EventHandler( Click_CopyMenu );
			GEMN_Paste.Enabled = false;
			GEMN_Paste.Index = 4;
			GEMN_Paste.Shortcut = Shortcut.CtrlV;
			GEMN_Paste.Text = "貼り付け(V)";
			GEMN_Paste.Click += new System.EventHandler( Click_PasteMenu );
		}
		/// <summary>
		/// 新規メモ帳を起動する。
		/// </summary>
		/// <param name="istr_Param">起動パラメータ</param>
		private void ExecMemo( string istr_Param )
		{
			// The new process is launched from GMIT_Info.ToolPath with the given argument string.
			// A Win32Exception, for example when the executable cannot be started, only shows a
			// message.
			try
			{
				// 本体を起動
				Process.Start( Path.Combine( GMIT_Info.ToolPath , "PlainMemo.exe" ) , istr_Param );
			}
			catch( System.ComponentModel.Win32Exception  err )
			{
				MessageBox.Show( "PlainMemoのオープンエラーです。起動処理を中止します。\r\n詳細：" + err.Message , "PlainMemo" , MessageBoxButtons.OK , MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// プラグインを追加する
		/// </summary>
		private void AddPlugIn()
		{
			// プラグイン初期化
			GPGI_Fusenshi.MenuMain = GMNU_Main;
			// The plug-in is given the menu, the toolbar, the text box and its stored data path
			// before CheckExec runs.
			GPGI_Fusenshi.ToolBarMain = GTLB_Main;
			GPGI_Fusenshi.EditBox = GTXB_Edit;
			GPGI_Fusenshi.DataPath = GMIT_Info.GetPluginPath( GPGI_Fusenshi.PlugInName );
			// プラグイン存在チェック・追加
			try
			{
				// With no edit mode, the plug-in's first callback is AfterSave. In an edit mode it
				// is Exit instead. In both cases the second callback is overwrite-save.
				if( string.Empty == GSTR_EditMode )
				{
					GPGI_Fusenshi.CheckExec( new EventHandler( Click_AfterSaveMenu ) , new EventHandler( Click_UpDateMenu ) );
				}
				else
				{
					GPGI_Fusenshi.CheckExec( new EventHandler( Click_ExitMenu ) , new EventHandler( Click_UpDateMenu ) );
				}
			}
			// 例外
			catch( System.Exception err )
			{
				MessageBox.Show( "許可されない例外が発生しました。Metick連携機能を使用不可にします。\r\n詳細：" + err.Message , "PlainMemo" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
				// 最低限のメニューを追加しておく（MakeOperatMenuで追加済みなら二重にしない）。
				GEMN_UpDate.Click -= new System.EventHandler( Click_UpDateMenu );
				// Removing the handler before adding it keeps exactly one Click_UpDateMenu
				// subscription. The early return skips the settings update below.
				GEMN_UpDate.Click += new System.EventHandler( Click_UpDateMenu );
				return;
			}
			// パスが変更されていたら、iniファイルを更新（登録済みなら変更、未登録なら追加）
			if( ! GPGI_Fusenshi.DataPath.Equals( GMIT_Info.GetPluginPath( GPGI_Fusenshi.PlugInName ) ) )
			{
				if( string.Empty != GMIT_Info.GetPluginPath( GPGI_Fusenshi.PlugInName ) )
				{
					GMIT_Info.ChangePluginPath( GPGI_Fusenshi.PlugInName , GPGI_Fusenshi.DataPath );
				}
				else
				{
					GMIT_Info.AddPlugin( GPGI_Fusenshi.PlugInName , GPGI_Fusenshi.DataPath );
				}
			}
		}
		/// <summary>
		/// プラグインチェック
		/// </summary>
		/// <param name="istr_FilePathName">ファイルパス情報</param>
		/// <returns>ツール起動した場合：true</returns>
		private bool PlugInCheck( string istr_FilePathName )
		{
			try
			{
				// On a true result, the plug-in's text and title are used in place of the file's,
				// and ReadFile skips its own read.
				if( GPGI_Fusenshi.CheckRead( istr_FilePathName ) )
				{
					GSTR_OriginalText = GPGI_Fusenshi.Text;
					this.Text += GPGI_Fusenshi.Title;
					return true;
				}
			}
			// 例外
			catch( System.Exception err )
			{
				MessageBox.Show( "許可されない例外が発生しました。Metick連携機能を使用不可にします。\r\n詳細：" + err.Message , "PlainMemo" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
				// With the add-in off, ReadFile reads the file itself.
				return false;
			}
			// A false result, from a decline or from an exception, means ReadFile opens the file
			// itself.
			return false;
		}
		#endregion

		#region eventhandler
		/// <summary>
		/// フォームロード時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Load_Form( Object sender , EventArgs e )
		{
			// 保存されているサイズを復元する（フォントによる自動スケーリングの済んだ後）
			this.ClientSize = GMIT_Info.ClientSize;
			// 表示初期化
			GTXB_Edit.Modified = false;
			// フォーカスは編集ボックスに
			GTXB_Edit.Select();
			// 選択位置を先頭にするが、ここに置かないと、テキストボックス取得初回にマウスが
			// テキストボックス内にあると、テキスト先頭になっていない
			GTXB_Edit.SelectionStart = 0;
			// Resetting the selection here is needed so the caret is at the start even when the
			// pointer is over the box on first focus.
			GTXB_Edit.SelectionLength = 0;

			// 印刷クラスをチェック後に生成する（オプションフォーム起動で無用に生成されるのを防ぐ）
			GCOM_SettingDoc = new SettingDoc( new Margins( 200 , 200 , 150 , 150 ) );												//（Document側）
			// Margins are in hundredths of an inch: 2 inches on the left and right, 1.5 inches at
			// the top and bottom. The page, preview and print objects all take the same
			// SettingDoc, so page settings carry over.
			GCOM_PageDlg = new PageDlg( GCOM_SettingDoc , false , false );							// 印刷設定ダイアログビューｸﾗｽ
			GCOM_PreViewDlg = new PreViewDlg( GCOM_SettingDoc , new System.Resources.ResourceManager(typeof(EdtForm) )  );	// 印刷プレビュークラス
			GCOM_PrintDlg = new PrintDlg( GCOM_SettingDoc , false );								// 印刷ダイアログビュクラス
		}
		/// <summary>
		/// フォームクローズ時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Closing_Form( Object sender , System.ComponentModel.CancelEventArgs e )
		{
			DialogResult IDialogResult = DialogResult.None;
			string istr_Message = string.Empty;

			// フォームサイズの取得
			GMIT_Info.Position = this.Location;
			// Position and size are saved before any prompt, so they are recorded even when the
			// close is cancelled.
			GMIT_Info.ClientSize = this.ClientSize;

			// 保存して終了しますか？
			if( GTXB_Edit.Modified )
			{
				// ファイル名なしの場合は付けない
				if( string.Empty != FilePathName )
				{
					// With a file, the prompt begins with its name. An untitled document gets only
					// the generic question.
					istr_Message = System.IO.Path.GetFileName( FilePathName ) + " の";
				}
				istr_Message += "内容は変更されています。\r\n変更を保存しますか？";
				IDialogResult = MessageBox.Show( istr_Message , "PlainMemo" , MessageBoxButtons.YesNoCancel , MessageBoxIcon.Information );
				if( DialogResult.Yes == IDialogResult )
				{
					// Yes runs the same path as overwrite-save. A successful save clears Modified
					// through AfterSave.
					GEMN_UpDate.ClickOn();
					// 保存されなかった（失敗した、名前をつけて保存を取り消した）なら閉じない
					if( GTXB_Edit.Modified )
					{
						// If the save failed or Save As was cancelled, Modified is still true and
						// the window stays open.
						e.Cancel = true;
						return;
					}
				}
				else if( DialogResult.Cancel == IDialogResult )
				{
					// Cancel keeps the window open. No falls through and closes without saving.
					e.Cancel = true;
					return;
				}
			}
			try
			{
				// テキストファイルを開いていたら閉じる
				if( null != GCOM_TextFile )
				{
					// The open file and the find window are closed only when the close is going
					// ahead.
					GCOM_TextFile.Close();
				}
				// 検索窓を閉じる
				if( null != GFRT_FindReplace )
				{
					GFRT_FindReplace.Close();
				}
			}
			catch( NullReferenceException )
			{
				// TextFile Process
			}
		}
		/// <summary>
		/// 新規作成メニューのクリックイベントをハンドリングする。
		/// 初期値を与えて新規起動
		/// 付録プログラムです。新規ツールにデータを送る（上書きなしで開く）
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_NewMenu( Object sender , EventArgs e )
		{
			// 新規編集画面を表示する
			ExecMemo( "\"\"" );
		}
		/// <summary>
		/// 開くメニューのクリックイベントをハンドリングする
		/// 引数を組込んで新規起動。
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_OpenMenu( Object sender , EventArgs e )
		{
			// 開く処理
			if( DialogResult.OK == GDLG_OpenFile.ShowDialog() )
			{
				// The chosen name is compared with the current path as an exact, case-sensitive
				// string.
				string istr_NewName = GDLG_OpenFile.FileName;

				// 重複チェック
				if( FilePathName.Equals( istr_NewName ) )
				{
					// 重複の場合はユーザーに確認をとる
					if( DialogResult.OK == MessageBox.Show( "既に開いています。置き換えますか？" , "ファイルを開く" , MessageBoxButtons.OKCancel , MessageBoxIcon.Information ) )
					{
						// 表示情報を再取得して置き換える
						GTXB_Edit.Text = GSTR_OriginalText;
						// Choosing the same file again restores the last loaded or saved text (it
						// is not reread from disk) and clears the modified state.
						AfterSave();
					}
				}
				else
				{
					// 画面上にテキストデーテがあるなら、上書きしない
					if( 0 < GTXB_Edit.TextLength || ! FilePathName.Equals( string.Empty ) )
					{
						// 上書きしない場合も含め、出力ファイル名は不要
						ExecMemo( "\"\" \"" + istr_NewName + "\"" );
					}
					else
					{
						// 上書きして問題ないなら編集する
						try
						{
							// テキストファイルの読み込み
							ReadFile( istr_NewName );
						}
							// 例外はスルー。
						catch {}
					}
				}
			}
		}
		/// <summary>
		/// 上書き保存メニューのクリックイベントをハンドリングする
		/// 保存モードを指定して次ぎへ飛ばす
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_UpDateMenu( Object sender , EventArgs e )
		{
			// 読み取り専用ならば名前を付けて保存に飛ばす（ファイルが指定されていない時は下の「無題」へ）
			if( null != GCOM_TextFile && GCOM_TextFile.IsReadOnly )
			{
				// A read-only file is redirected to Save As. An untitled document reaches Save As
				// through the last branch instead.
				MessageBox.Show( "このファイルは読み取り専用です。\r\nファイル名を指定して保存します。" , "上書き保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
				Click_SaveMenu( sender , e );
			}
			// 編集次に上書き
			else if( string.Empty != FilePathName )
			{
				// A non-empty FilePathName implies that GCOM_TextFile is not null, because the
				// getter returns empty when it is null.
				try
				{
					// 文字列を書込む
					GCOM_TextFile.Text = GTXB_Edit.Text;
					GCOM_TextFile.WriteText();
				}
				catch( FileNotFoundException )
				{
					MessageBox.Show( "ファイルが見つかりません。\r\n保存処理を中断します。" , "上書き保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					return;
				}
				catch( DirectoryNotFoundException )
				{
					MessageBox.Show( "フォルダーが見つかりません。\r\n保存処理を中断します。" , "上書き保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					return;
				}
				catch( UnauthorizedAccessException err )
				{
					MessageBox.Show( "アクセスできません。保存処理を中断します。\r\n詳細：" + err.Message , "上書き保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					return;
				}
				catch( ObjectDisposedException err )
				{
					MessageBox.Show( "システムエラーが発生しました。アプリケーションを終了します。\r\n詳細：" + err.Message , "上書き保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					// This error closes the window, which runs Closing_Form and its save prompt.
					this.Close();
					return;
				}
				catch( IOException )
				{
					MessageBox.Show( "ファイルにアクセスできません。\r\n保存処理を中断します。" , "上書き保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					return;
				}
				// 保存完了後の処理を呼び出す
				AfterSave();
			}
			// 無題
			else
			{
				// 名前をつけて保存処理と同じになる
				Click_SaveMenu( sender , e );
			}
		}
		/// <summary>
		/// 名前を付けて保存メニューのクリックイベントをハンドリングする
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_SaveMenu( Object sender , EventArgs e )
		{
			// 名前を付けて保存
			if( DialogResult.OK == GDLG_SaveFile.ShowDialog() )
			{
				string istr_NewName = GDLG_SaveFile.FileName;
				// When closing the old file fails, Save As stops there and the old file remains
				// the target.
				if( string.Empty != FilePathName )
				{
					try
					{
						// 出力先ファイルを切り替える前に、元のファイルを閉じること。
						GCOM_TextFile.Close();
					}
					catch( IOException err )
					{
						MessageBox.Show( "元のファイルにアクセスできません。\r\n保存処理を中断します。\r\n詳細：" + err.Message , "名前を付けて保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
						return;
					}
				}
				try
				{
					// 文字列を書込む
					GCOM_TextFile = new comFile.TextFile();
					GCOM_TextFile.FileCreate( istr_NewName );
					GCOM_TextFile.Text = GTXB_Edit.Text;
					GCOM_TextFile.WriteText();
				}
				// 作れなかったファイルは保存先にしない（元のファイルは閉じたので、無題に戻る）。
				catch( FileNotFoundException )
				{
					MessageBox.Show( "ファイルが見つかりません。\r\n保存処理を中断します。" , "名前を付けて保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					// The TextFile is set to null so FilePathName becomes empty and the document
					// counts as untitled. The same applies in the other failure branches except
					// ObjectDisposedException.
					GCOM_TextFile = null;
					return;
				}
				catch( DirectoryNotFoundException )
				{
					MessageBox.Show( "フォルダーが見つかりません。\r\n保存処理を中断します。" , "名前を付けて保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					GCOM_TextFile = null;
					return;
				}
				catch( UnauthorizedAccessException err )
				{
					MessageBox.Show( "アクセスできません。保存処理を中断します。\r\n詳細：" + err.Message , "名前を付けて保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					GCOM_TextFile = null;
					return;
				}
				catch( ObjectDisposedException err )
				{
					MessageBox.Show( "システムエラーが発生しました。アプリケーションを終了します。\r\n詳細：" + err.Message , "名前を付けて保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					this.Close();
					return;
				}
				catch( IOException err )
				{
					MessageBox.Show( "ファイルにアクセスできません。\r\n保存処理を中断します。\r\n詳細：" + err.Message , "名前を付けて保存" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
					GCOM_TextFile = null;
					return;
				}
				// 保存完了後の処理を呼び出す（保存後の処理は関数の外側に実装する）
				AfterSave();
				// The title is rebuilt from its "Valtetra[ " prefix plus the new path. This
				// drops any read-only mark or '*' that followed the old path.
				this.Text = this.Text.Substring( 0 , 10 ) + FilePathName;
			}
		}
		/// <summary>
		/// 保存完了時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_AfterSaveMenu( Object sender , EventArgs e )
		{
			// 保存完了後の処理を呼び出す（保存後の処理は関数の外側に実装する）
			AfterSave();
		}
		/// <summary>
		/// ページ設定のクリック時イベントハンドラ　
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_SetPageMenu( Object sender , EventArgs e )
		{
			// 印刷設定ダイアログ表示要求	
			GCOM_PageDlg.ShowPgDialog( this );
		}
		/// <summary>
		/// MenuClick時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_PrintMenu( Object sender , EventArgs e )
		{
			// The font and lines are copied into the shared SettingDoc just before the dialog
			// opens, so the job reflects the current text.
			GCOM_SettingDoc.FontInfo = GTXB_Edit.Font;			// フォントを先渡しする。
			GCOM_SettingDoc.Text = GTXB_Edit.Lines;				// テキストも先渡しする。
			// フォーム側印刷ダイアログ表示要求
			GCOM_PrintDlg.ShowPrint( this , FilePathName );
		}
		/// <summary>
		/// MenuClick時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_PreViewMenu( Object sender , EventArgs e )
		{
			// The preview is given the form's current bounds along with the same shared document.
			GCOM_SettingDoc.FontInfo = GTXB_Edit.Font;			// フォントを先渡しする。
			GCOM_SettingDoc.Text = GTXB_Edit.Lines;				// テキストも先渡しする。
			// フォーム側印刷ダイアログ表示要求（選択した印刷枚数分のみプレビュー、あとはダイアログで扱わない）
			GCOM_PreViewDlg.ShowPview( this , new Point( this.Bounds.X , this.Bounds.Y ) , new Size( this.Bounds.Width , this.Bounds.Height ) );
		}
		/// <summary>
		/// コピーを実行し切り取り、貼り付け操作を可能にする
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_CopyMenu( Object sender , EventArgs e )
		{
			if( string.Empty != GTXB_Edit.SelectedText )
			{
				// Copying enables Paste, but it does not change Undo.
				GTXB_Edit.Copy();
				// 操作制御
				GEMN_Paste.Enabled = true;
				GTBB_Paste.Enabled = true;
			}
		}
		/// <summary>
		/// 切り取りを実行し貼り付けを可能にする
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_CutMenu( Object sender , EventArgs e )
		{
			if( string.Empty != GTXB_Edit.SelectedText )
			{
				GTXB_Edit.Cut();
				// 操作制御（切り取りができたら張り付け可能）
				GEMN_Paste.Enabled = true;
				GTBB_Paste.Enabled = true;
			}
		}
		/// <summary>
		/// 貼り付け可能ならば、貼り付けを実行し、元に戻すを可能にする
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_PasteMenu( Object sender , EventArgs e )
		{
			// Paste runs only when the clipboard holds text. Each paste enables Undo.
			if( Clipboard.GetDataObject().GetDataPresent( DataFormats.Text ) )
			{
				GTXB_Edit.Paste();
				// 操作制御（貼り付けができたら元に戻す可能）
				GEMN_UnDo.Enabled = true;
				GTBB_UnDo.Enabled = true;
			}
		}
		/// <summary>
		/// 元に戻す
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_UnDoMenu( Object sender , EventArgs e )
		{
			if( Clipboard.GetDataObject().GetDataPresent( DataFormats.Text ) )
			{
				// Clearing the undo buffer right after Undo leaves a single level, so Undo is
				// disabled again until the next paste.
				GTXB_Edit.Undo();
				GTXB_Edit.ClearUndo();
				// 操作制御（元に戻した後は元に戻す不可）
				GEMN_UnDo.Enabled = false;
				GTBB_UnDo.Enabled = false;
			}
		}
		/// <summary>
		/// 削除メニュークリック時ハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_DeleteMenu( Object sender , EventArgs e )
		{
			// 選択領域消去
			if( "" != GTXB_Edit.SelectedText )
			{
				// Replacing Text raises TextChanged, so a deletion marks the title and sets
				// Modified like typing does.
				GTXB_Edit.Text = GTXB_Edit.Text.Remove( GTXB_Edit.SelectionStart , GTXB_Edit.SelectionLength );
			}
		}
		/// <summary>
		/// 検索ボタンクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_FindMenu( Object sender , EventArgs e )
		{
			// 検索フォームを生成後に検索フォーム表示
			if( GFRT_FindReplace == null )
			{
				// The same FindReplaceText is kept for later Find, Replace and Find Next calls. It
				// is closed in Closing_Form.
				GFRT_FindReplace = new FindReplaceText( GTXB_Edit );
			}
			GFRT_FindReplace.ShowFindForm( this.Bounds );
		}
		/// <summary>
		/// 次を検索メニュークリック時ハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_FindNextMenu( Object sender , EventArgs e )
		{
			// 検索文字列のナレば、なにもしない
			if( GFRT_FindReplace != null )
			{
				// Find Next does nothing until Find or Replace has created the searcher.
				GFRT_FindReplace.NextFind();
			}
		}
		/// <summary>
		/// 置き換えて検索ボタンクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_ReplaceMenu( Object sender , EventArgs e )
		{
			// 検索・置換窓を開く前に、検索文字列インスタンス生成
			if( GFRT_FindReplace == null )
			{
				// Replace reuses the searcher created by Find, and the reverse is also true.
				GFRT_FindReplace = new FindReplaceText( GTXB_Edit );
			}
			// 検索置換フォームを表示させる
			GFRT_FindReplace.ShowReplaceForm( this.Bounds );
		}
		/// <summary>
		/// すべてを選択メニュークリック時ハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_SelectAllMenu( Object sender , EventArgs e )
		{
			// テキストボックスの全選択を実行し、各メニュー・ボタンの操作を可能にする
			GTXB_Edit.SelectAll();
			// SelectAll raises no KeyUp, so the key handler is called directly to enable Cut, Copy
			// and Delete. The dummy arguments are ignored.
			Click_KeyUp( new object() , new KeyEventArgs( Keys.A | Keys.Control ) );
		}
		/// <summary>
		/// 日時入力メニュークリック時ハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_DateTimeMenu( Object sender , EventArgs e )
		{
			string istr_DateTime;
			int ii_Select;

			// テキストボックスの現在のカーソル位置に、日時文字列情報を挿入する
			DateTime now = DateTime.Now;
			// Each part below 10 gets a leading zero, so a time of 9:05:03 is written as
			// "09:05:03". The year is written as is.
			istr_DateTime = Convert.ToString( now.Year , CultureInfo.CurrentCulture ) + "/";
			if( 9 >= now.Month )
			{
				istr_DateTime = istr_DateTime + "0";
			}
			istr_DateTime = istr_DateTime + Convert.ToString( now.Month , CultureInfo.CurrentCulture ) + "/";
			if( 9 >= now.Day )
			{
				istr_DateTime = istr_DateTime + "0";
			}
			istr_DateTime = istr_DateTime + Convert.ToString( now.Day , CultureInfo.CurrentCulture ) + " ";
			if( 9 >= now.Hour )
			{
				istr_DateTime = istr_DateTime + "0";
			}
			istr_DateTime = istr_DateTime + Convert.ToString( now.Hour , CultureInfo.CurrentCulture ) + ":";
			if( 9 >= now.Minute )
			{
				istr_DateTime = istr_DateTime + "0";
			}
			istr_DateTime = istr_DateTime + Convert.ToString( now.Minute , CultureInfo.CurrentCulture ) + ":";
			if( 9 >= now.Second )
			{
				istr_DateTime = istr_DateTime + "0";
			}
			istr_DateTime = istr_DateTime + Convert.ToString( now.Second , CultureInfo.CurrentCulture );

			// The string is inserted at the caret. Any selected text stays in place and is not
			// replaced.
			ii_Select = GTXB_Edit.SelectionStart;
			GTXB_Edit.Text = GTXB_Edit.Text.Insert( GTXB_Edit.SelectionStart , istr_DateTime );
			// The caret is placed just after the inserted text, since rewriting Text would
			// otherwise leave it elsewhere.
			GTXB_Edit.SelectionStart = ii_Select + istr_DateTime.Length ;
			GTXB_Edit.Modified = true;
		}
		/// <summary>
		/// 右端折り返し選択のフラグ管理を行う。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		private void Click_RTurnMenu( Object sender , EventArgs e )
		{
			// The menu's check mark is the current state, and the WordWrap property flips it along
			// with the box and the stored setting.
			if( ! GMNI_RTurn.Checked )
			{
				WordWrap = true;
			}
			else
			{
				WordWrap = false;
			}
		}
		/// <summary>
		/// オプションボタンクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_OptionMenu( Object sender , EventArgs e )
		{
			// The dialog starts with the current values. On OK they are written back through the
			// properties, which update both the settings and the text box.
			OptForm appOption = new OptForm();

			// 現在の情報をオプションフォームに指定
			appOption.BackGroundColor = BackGroundColor;
			appOption.FontInfo = FontInfo;
			appOption.FontColor = FontColor;

			if( DialogResult.OK == appOption.ShowDialog( this ) )
			{
				// オプションフォームで変更しました時は、変更点を本体へ渡す
				BackGroundColor = appOption.BackGroundColor;
				FontInfo = appOption.FontInfo;
				FontColor = appOption.FontColor;
			}
			appOption.Close();
			appOption = null;
		}
		/// <summary>
		/// ヘルプボタンクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_HelpMenu( Object sender , EventArgs e )
		{
		}
		/// <summary>
		/// バージョン情報ボタンクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void Click_VersionMenu( Object sender , EventArgs e )
		{
			VerForm appVersion = new VerForm();
			appVersion.ShowDialog( this );
			appVersion = null;
		}
		/// <summary>
		/// ツールバーコントロールのクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void ToolBarExec( object sender , ToolBarButtonClickEventArgs e )
		{
			// The case numbers are positions in the Buttons array set up in InitializeComponent.
			// 3, 5 and 9 are separators, so reordering the buttons means renumbering these cases.
			switch( GTLB_Main.Buttons.IndexOf( e.Button ) )
			{
				case 0:
					// 新規作成モードへ飛ばす
					GEMN_New.ClickOn();
					break;
				case 1:
					// 開くモードへ飛ばす
					GEMN_Open.ClickOn();
					break;
				case 2:
					// 上書き保存モードへ飛ばす
					GEMN_UpDate.ClickOn();
					break;
				case 3:
					// セパレーター
					break;
				case 4:
					// 印刷モードへ飛ばす
					GEMN_Print.ClickOn();
					break;
				case 5:
					// セパレーター
					break;
				case 6:
					// 切り取りモードへ飛ばす
					GEMN_Cut.ClickOn();
					break;
				case 7:
					// コピーモードへ飛ばす
					GEMN_Copy.ClickOn();
					break;
				case 8:
					// 貼り付けーモードへ飛ばす
					GEMN_Paste.ClickOn();
					break;
				case 9:
					// セパレーター
					break;
				case 10:
					// 元に戻すモードへ飛ばす
					GEMN_UnDo.ClickOn();
					break;
			}
		}
		/// <summary>
		/// テキストボックス書き換えイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		private void Change_TextBox( Object sender , EventArgs e )
		{
			// タイトル文字に変更ありフラグを付加する
			if( ! GSTR_OriginalText.Equals( GTXB_Edit.Text ) )
			{
				// The '*' is added at most once, however many edits follow.
				if( -1 == this.Text.LastIndexOf( "*" ) )
				{
				    this.Text += "*";
				}
				GTXB_Edit.Modified = true;
			}
		}
		/// <summary>
		/// テキストボックスでのキー入力
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		private void Click_KeyUp( object sender , KeyEventArgs e )
		{
			// Only Cut, Copy and Delete follow the selection. Paste and Undo keep whatever state
			// the copy and paste handlers gave them.
			if( 0 < GTXB_Edit.SelectionLength )
			{
				GEMN_Cut.Enabled = true;
				GEMN_Copy.Enabled = true;
				GMNI_Delete.Enabled = true;
				GTBB_Cut.Enabled = true;
				GTBB_Copy.Enabled = true;
			}
			else
			{
				GEMN_Cut.Enabled = false;
				GEMN_Copy.Enabled = false;
				GMNI_Delete.Enabled = false;
				GTBB_Cut.Enabled = false;
				GTBB_Copy.Enabled = false;
			}
		}
		/// <summary>
		/// テキストボックスでのイベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		private void Click_MouseUp( object sender , System.Windows.Forms.MouseEventArgs e )
		{
			// This repeats the key handler's rule for selections made with the mouse.
			if( 0 < GTXB_Edit.SelectionLength )
			{
				GEMN_Cut.Enabled = true;
				GEMN_Copy.Enabled = true;
				GMNI_Delete.Enabled = true;
				GTBB_Cut.Enabled = true;
				GTBB_Copy.Enabled = true;
			}
			else
			{
				GEMN_Cut.Enabled = false;
				GEMN_Copy.Enabled = false;
				GMNI_Delete.Enabled = false;
				GTBB_Cut.Enabled = false;
				GTBB_Copy.Enabled = false;
			}
		}
		/// <summary>
		/// フォーム上にドラッグ&ドロップされた時のイベントハンドラ　
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void FormDragEnter( object sender , DragEventArgs e )
		{
			// コントロール内にドロップされたとき実行される
			// ドロップされたデータがファイルか文字列かをチェック
			if( e.Data.GetDataPresent( DataFormats.FileDrop ) ||
				e.Data.GetDataPresent( DataFormats.Serializable ) )
			{
				// ドロップ効果をリンクを開くに変更
				e.Effect = DragDropEffects.Link;
			}
			else
			{
				// ドロップ効果を無効に変更
				e.Effect = DragDropEffects.None;
			}
		}
		/// <summary>
		/// フォーム上にFileがドロップされた時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		private void FormDragDrop( object sender , DragEventArgs e )
		{
			string[] istr_FileName = ( string[] ) e.Data.GetData( DataFormats.FileDrop );

			// The comparison is case-sensitive, so only a lowercase ".txt" extension is read. Only
			// the first dropped file is used, and other drops (also data that is no file) are ignored.
			if( null != istr_FileName && ".txt" == System.IO.Path.GetExtension( istr_FileName[0] ) )
			{
				// 序文もファイルもないなら、この画面で読み込む（開くと同じ）
				if( 0 >= GTXB_Edit.TextLength && FilePathName.Equals( string.Empty ) )
				{					
					// An empty, untitled window reads the dropped file itself, just as Open does.
					ReadFile( istr_FileName[0] );
				}
				// 序文かファイルがあるなら、上書きしない
				else
				{
					// Otherwise a new process is started with "0" as its edit mode and the dropped
					// path as its file.
					Process.Start( Path.Combine( GMIT_Info.ToolPath , "PlainMemo.exe" ) , "0 \"" + istr_FileName[0] + "\"" );
				}
			}
		}
		/// <summary>
		/// DropDown時のイベントハンドラ
		/// メニューの座標計算結果を渡す。
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		private void PopUp_OtherMainMenu( Object sender , EventArgs e )
		{
			// ポップアップさせるフォームの座標を先渡しする
			GPGI_Fusenshi.ParentLocation = this.Location;
		}
		/// <summary>
		/// 終了ボタンクリック時イベントハンドラ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">イベント引数</param>
		public void Click_ExitMenu( Object sender , EventArgs e )
		{
			// フォームをクローズさせるだけ
			Close();
		}
		#endregion
	}
}
