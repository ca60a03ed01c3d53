/*
 * Runs the tray-resident note application. Main allows only one instance, loads the settings
 * beside the executable, runs the data conversion when earlier settings exist, and then starts a
 * hidden main form. Load_Form loads the settings again, creates the note manager and watches the
 * data folder for a hand-off file. When that file is there at startup, or is written later,
 * Cooperation reads it, has the manager create a note from its text and deletes it. The tray icon
 * and menu start the editor and open the settings, deleted-list and version dialogs; closing the
 * form hides and closes the notes and removes the icon.
 */
#region Using宣言

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CnvDat;
using comFile;

#endregion

namespace Valtetra {
	/// <summary>
	///  メインフォームクラス
	/// </summary>
	public class ValtetraForm : Form {

		#region フィールド定義

		/// <summary>定数：協調情報格納ファイル名</summary>
		private const string CST_COOPERATION_FILE = "mf0000.txt";

		/// <summary>共通情報クラス</summary>
		private ValtetraIni GINI_Valtetra;

		/// <summary>付箋紙管理クラス</summary>
		private FusenManager GMAN_Fusen;

		/// <summary>通知アイコン（通知領域）</summary>
		private NotifyIcon GNIC_Task;

		/// <summary>タスクトレイ右クリック：コンテクストメニュー</summary>
		private ContextMenu GCMN_Main;
		/// <summary>タスクトレイ右クリック：新規作成メニュー</summary>
		private MenuItem GMNI_New;
		/// <summary>タスクトレイ右クリック：[区切り]</summary>
		private MenuItem menuItem2;
		/// <summary>タスクトレイ右クリック：付箋表示/表示</summary>
		private MenuItem GMNI_Hide;
		/// <summary>タスクトレイ右クリック：共通設定メニュー</summary>
		private MenuItem GMNI_Option;
		/// <summary>タスクトレイ右クリック：[区切り]</summary>
		private MenuItem menuItem1;
		/// <summary>タスクトレイ右クリック：削除一覧メニュー</summary>
		private MenuItem GMNI_DeleteList;
		/// <summary>タスクトレイ右クリック：[区切り]</summary>
		private MenuItem menuItem3;
		/// <summary>タスクトレイ右クリック：バージョン情報メニュー</summary>
		private MenuItem GMNI_Version;
		/// <summary>タスクトレイ右クリック：ファイルエディタメニュー</summary>
		private MenuItem GMNI_ExecEdit;
		/// <summary>タスクトレイ右クリック：[区切り]</summary>
		private MenuItem menuItem4;
		/// <summary>タスクトレイ右クリック：終了メニュー</summary>
		private MenuItem GMNI_Exit;

		/// <summary>ファイルシステムウォッチャ</summary>
		private System.IO.FileSystemWatcher GFSW_Fusenshi;

		/// <summary>混成ｺﾝﾎﾟｰﾈﾝﾄ</summary>
		private System.ComponentModel.IContainer components;

	#endregion

	#region Forｍ初期処理

		/// <summary>
		/// メインフォーム クラスのデフォルト コンストラクタ
		/// </summary>
		public ValtetraForm() {

			//=====================================================
			//	Windows フォーム デザイナ サポートに必要なメソッドです。
			//=====================================================
			InitializeComponent();

		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing) {

			//=====================================================
			//	デザイン上必要なオブジェクトを開放。
			//=====================================================
			if(disposing && components != null) {
				// The NotifyIcon was created with this container, so disposing the container also
				// disposes the tray icon.
				components.Dispose();
			}

			//=====================================================
			//	基本処理
			//=====================================================
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なコード。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {

			//image
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ValtetraForm));


			//====================================================
			//	各種インスタンス生成
			//====================================================
			this.components = new System.ComponentModel.Container();
			this.GNIC_Task = new System.Windows.Forms.NotifyIcon(this.components);
			this.GCMN_Main = new System.Windows.Forms.ContextMenu();
			this.GMNI_New = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.GMNI_Hide = new System.Windows.Forms.MenuItem();
			this.GMNI_Option = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.GMNI_DeleteList = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.GMNI_Version = new System.Windows.Forms.MenuItem();
			this.GMNI_ExecEdit = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.GMNI_Exit = new System.Windows.Forms.MenuItem();
			this.GFSW_Fusenshi = new System.IO.FileSystemWatcher();

			((System.ComponentModel.ISupportInitialize)(this.GFSW_Fusenshi)).BeginInit();

			//====================================================
			//
			//	■ NotifyIcon インスタンス
			//
			//====================================================
			//user
			this.GNIC_Task.ContextMenu = this.GCMN_Main;
			this.GNIC_Task.Icon = ((System.Drawing.Icon)(resources.GetObject("GNIC_Task.Icon")));
			this.GNIC_Task.Text = "Valtetra";
			this.GNIC_Task.Visible = true;
			//イベント
			this.GNIC_Task.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_NotifyIcon);

			//====================================================
			//	■ ContextMenu
			//====================================================
			//user
			//  各ﾒﾆｭｰ項目
			this.GCMN_Main.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {
					this.GMNI_New,
					this.menuItem2,
					this.GMNI_Hide,
					this.GMNI_Option,
					this.menuItem1,
					this.GMNI_DeleteList,
					this.menuItem3,
					this.GMNI_Version,
					this.GMNI_ExecEdit,
					this.menuItem4,
					this.GMNI_Exit});
			// 
			// GMNI_New
			// 
			this.GMNI_New.Index = 0;
			this.GMNI_New.Text = "付箋紙新規作成";
			//イベント
			this.GMNI_New.Click += new System.EventHandler(this.Click_NewMenu);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// GMNI_Hide
			// 
			this.GMNI_Hide.Index = 2;
			this.GMNI_Hide.Text = "付箋紙を隠す";
			// 
			// GMNI_Option
			// 
			this.GMNI_Option.Index = 3;
			this.GMNI_Option.Text = "付箋紙の共通設定";
			//イベント
			this.GMNI_Option.Click += new System.EventHandler(this.Click_OptionMenu);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";
			// 
			// GMNI_DeleteList
			// 
			this.GMNI_DeleteList.Index = 5;
			this.GMNI_DeleteList.Text = "削除一覧";
			//イベント
			this.GMNI_DeleteList.Click += new System.EventHandler(this.Click_DeleteListMenu);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 6;
			this.menuItem3.Text = "-";
			// 
			// GMNI_Version
			// 
			this.GMNI_Version.Index = 7;
			this.GMNI_Version.Text = "バージョン情報";
			//イベント
			this.GMNI_Version.Click += new System.EventHandler(this.Click_VersionMenu);

			// 
			// GMNI_ExecEdit
			// 
			this.GMNI_ExecEdit.Index = 8;
			this.GMNI_ExecEdit.Text = "エディタの起動";
			//イベント
			this.GMNI_ExecEdit.Click += new System.EventHandler(this.Click_ExecEditMenu);

			// 
			// menuItem4
			// 
			this.menuItem4.Index = 9;
			this.menuItem4.Text = "-";
			// 
			// GMNI_Exit
			// 
			this.GMNI_Exit.Index = 10;
			this.GMNI_Exit.Text = "終了";
			//イベント
			this.GMNI_Exit.Click += new System.EventHandler(this.Click_ExitMenu);

			//====================================================
			//
			//	■ FileSystemWatcher
			//
			//====================================================
			//user（共通情報でﾊﾟｽが確定しないと監視対象ﾌｧｲﾙ/ﾊﾟｽが指定出来ない）
			this.GFSW_Fusenshi.EnableRaisingEvents = true;
			this.GFSW_Fusenshi.IncludeSubdirectories = true;
			this.GFSW_Fusenshi.NotifyFilter = (System.IO.NotifyFilters.LastWrite);
			this.GFSW_Fusenshi.SynchronizingObject = this;
			//イベント
			this.GFSW_Fusenshi.Changed += new System.IO.FileSystemEventHandler(this.Create_FileSystemWatcher);
			this.GFSW_Fusenshi.Created += new System.IO.FileSystemEventHandler(this.Create_FileSystemWatcher);

			//====================================================
			//	Windows メモ帳＋付箋紙 フォーム
			//====================================================
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 82);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "ValtetraForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			//イベント
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Closing_Form);
			this.Load += new EventHandler(this.Load_Form);

			((System.ComponentModel.ISupportInitialize)(this.GFSW_Fusenshi)).EndInit();

		}

	#endregion

	#region メイン入り口

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() {

			//----- 処理中使用変数 -----
			ValtetraIni myNewIni;					//共通情報クラス
			// Slot 0 takes the stored version and slot 1 the tool path, the order ConvMain reads
			// them in.
			string[]  arrayExecParam = new string[2];


			//=====================================================
			//	多重起動チェック
			//=====================================================
			//----- 多重起動チェック -----
			if(2 <= Process.GetProcessesByName("Valtetra").Length) {
				// The count includes this process itself. One copy already running gives a count
				// of 2, so the new copy stops here.
				MessageBox.Show("既に起動されています。\r\n起動を中止します。", "Valtetra",
					 MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The exit happens before any settings are read or converted.
				return;
			}


			//=====================================================
			//	共通情報インスタンス生成＆パス設定
			//=====================================================
			try {
				//共通ﾌｧｲﾙから情報を取得
				myNewIni = new ValtetraIni(Path.GetDirectoryName(Application.ExecutablePath));
			} catch(System.UnauthorizedAccessException) {
				// A permission error ends startup silently, with no message, unlike the general
				// case below.
				return;
			} catch(Exception exError) {
				// Any other failure to read the settings is reported before exit, so no conversion
				// or form runs.
				MessageBox.Show("設定情報にアクセスできません。アプリケーションを終了します。\r\n詳細：" + exError.Message,
					"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Main returns here without running the form.
			return;
			}


			//=====================================================
			//	バージョンアップ処理
			//=====================================================
			//----- 前回データ存在チェック -----
			if(myNewIni.FileFound) {

				//----- 変換クラスコールパラメータ指定 -----
				//Iniﾌｧｲﾙの属性ﾊﾞｰｼﾞｮﾝ情報
				arrayExecParam[0] = myNewIni.Version;
				//ﾂｰﾙ実行場所
				arrayExecParam[1] = myNewIni.ToolPath;

				//----- 変換処理 -----
				//変換クラスｺｰﾙ
				CnvDatMain.ConvMain(arrayExecParam, myNewIni);
			}


			//=====================================================
			//	当プログラムｺﾝﾄﾛｰﾙ（GUI起動）
			//=====================================================
			Application.Run(new ValtetraForm());
		}

		/// <summary>
		/// 共通情報プロパティ
		/// </summary>
		public ValtetraIni IniValtetra {
			// Load_Form sets this. Before that it returns null, because the field is not assigned
			// anywhere else.
			get {
				// Returns the backing field that Click_DeleteListMenu also passes directly to
				// DeleteListForm.
				return GINI_Valtetra;
			}
			// The setter only replaces the reference; Load_Form uses it once to install a newly
			// loaded settings object.
			set {
				// No other object is told about the replacement. OptionForm receives the object
				// separately through SetIniInfo.
				GINI_Valtetra = value;
			}
		}

		/// <summary>
		/// 共通情報の設定（フォーム初期表示の為、データを設定）
		/// </summary>
		private void SettingForm() {

		}

	#endregion

	#region PlainMemo起動

		/// <summary>
		/// PlainMemoの起動
		/// </summary>
		/// <param name="istr_ExecMode">起動モード文字列</param>
		private void ExecPlainMemo(string istr_ExecMode) {

			//----- PlainMemo起動 -----
			try {
				//起動
				Process.Start(Path.Combine(IniValtetra.ToolPath, "PlainMemo.exe"), istr_ExecMode);

			} catch(Win32Exception excError) {
				//Windowsで発生したｴﾗｰ
				MessageBox.Show("PlainMemoのオープンエラーです。起動処理を中止します。\r\n詳細：" +
					excError.Message, "Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Only Win32Exception is handled here, which is the case when the executable
				// cannot be found or started; other exceptions pass up to the calling handler.
				// Callers pass "FusenNew" for a new note and an empty string to open the editor.
				return;
			}
		}

	#endregion

	#region 協調モード

		/// <summary>
		/// 協調モード
		/// </summary>
		private void Cooperation() {

			//----- 処理中変数 -----
			ReadTextFile CooperationFile = new ReadTextFile(IniValtetra.DataPath + @"\" + CST_COOPERATION_FILE);


			//----- 協調データ読込み -----
			try {
				// ReadText fills CooperationFile.Text, which becomes the new note's content below.
				CooperationFile.ReadText();

			} catch(System.OutOfMemoryException excProcessError) {
			    //ﾊﾞｯﾌｧｵｰﾊﾞｰﾌﾛｰ（ｽﾀｯｸｵｰﾊﾞｰﾌﾛｰ）は継続不可：処理ｷｬﾝｾﾙ⇒MainForm閉じる
			    MessageBox.Show("アプリ実行が継続できません。アプリケーションを終了します。\r\n詳細:" + 
					excProcessError.Message, "Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
			    // The reader is closed before the form closes, so the file is not left open while
			    // the application shuts down.
			    CooperationFile.Close();
			    // Closing the form raises Closing_Form and ends Application.Run.
			    this.Close();
			    // Return at once so that no note is created after the form has started closing.
			    return;

			} catch(Exception excProcessError) {
				//共通例外処理（起動中断）
				MessageBox.Show("付箋紙の新規作成に失敗しました。新規作成処理を中止します。\r\n詳細:" +
					excProcessError.Message, "Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The hand-off file is not deleted on this path. It is read again on the next
				// change event, or at the next start through the File.Exists check in Load_Form.
				CooperationFile.Close();
				// Returns with the hide menu's state unchanged.
				return;

			}


			//----- 新規付箋紙（協調時は常に呼出方式）を生成し、付箋紙管理ｸﾗｽで管理 -----
			try {
				// The whole file text goes to the manager as one note. The catch blocks below keep
				// the hand-off file in place when this fails.
				GMAN_Fusen.CreateFusen(CooperationFile.Text);

		 	} catch(System.UnauthorizedAccessException) {
				//ファイルアクセス権限エラー：アプリケーション終了
				this.Close();
				// This return runs after the finally block, so the reader is still closed first.
				return;

			} catch(Exception) {
				//共通例外処理（起動中断）
				return;

			} finally {
				// Runs on every path out of the try, including both early returns. The delete
				// below therefore always happens after the reader is closed.
				CooperationFile.Close();
			}
			
			
			//----- 協調データﾌｧｲﾙ削除 -----
			File.Delete(IniValtetra.DataPath + @"\" + CST_COOPERATION_FILE);


			//----- 付箋紙表示/非表示メニューはﾃﾞﾌｫﾙﾄ活性化 -----
			GMNI_Hide.Enabled = true;
		}

	#endregion

	#region Form系メソッド

		/// <summary>
		/// コンストラクタ実行後にフォーム描画の前に必要な処理
		/// </summary>
		/// <param name="sender">固定（システム処理により設定）</param>
		/// <param name="e">固定（システム処理により設定）</param>
 		private void Load_Form(object sender, System.EventArgs e) {

			//----- 処理中使用変数 -----
			Point posFormStart = new Point(0);

			//タスクトレイアイコン化中は表示しない
			System.Windows.Forms.Screen.GetWorkingArea(posFormStart);

			//----- 初期サイズ（タスクトレイアイコン化） -----
			Location = new Point(Bounds.Width * -1, 0);


			//=====================================================
			//	共通情報初期化
			//=====================================================
			try {
				//共通ﾌｧｲﾙから情報を取得
				IniValtetra = new ValtetraIni(Path.GetDirectoryName(Application.ExecutablePath));
			} catch(System.UnauthorizedAccessException) {
				//ファイルアクセス権限エラー：アプリケーション終了
				this.Close();
				// GMAN_Fusen stays null on this path, which is why Closing_Form checks it before
				// use.
				return;
			} catch(Exception excProcessError) {
				// Same handling as in Main, but here the form is open, so it must be closed rather
				// than just returned from.
				MessageBox.Show("設定情報にアクセスできません。アプリケーションを終了します。\r\n詳細：" + excProcessError.Message,
					"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Close raises Closing_Form, which skips the note manager because it is still
				// null.
				this.Close();
				// Stops before OptionForm, the manager and the watcher are set up.
				return;
			}

			//共通情報インスタンス
			OptionForm.SetIniInfo(IniValtetra);


			//----- 付箋紙管理で管理 -----
			try {
				// The manager receives this form. If it fails with a permission error, the field
				// stays null and the form closes.
				GMAN_Fusen = new FusenManager(this);

			} catch(System.UnauthorizedAccessException) {

			//付箋紙起動中断
			this.Close();
			// Startup ends before the watcher gets its path, so no hand-off events are handled.
			return;
			}


			//=====================================================
			//
			//	付箋紙が使用するリソースを開始
			//
			//=====================================================
			//設定済の値により協調ﾌｧｲﾙのｳｫｯﾁ項目をセット
			GFSW_Fusenshi.Filter = CST_COOPERATION_FILE;
			// The folder comes from the settings loaded above, which is why the filter and path
			// are set here and not in InitializeComponent. The hide menu is wired just after this
			// for the same reason: the manager exists only now.
			GFSW_Fusenshi.Path = IniValtetra.DataPath;

		    //付箋紙表示イベント（Open&Close）:Iniﾌｧｲﾙｲﾍﾞﾝﾄに追加
		    GMNI_Hide.Click += new EventHandler(GMAN_Fusen.HideShow);


			//=====================================================
			//	起動時作業
			//=====================================================
			//----- 協調データがあれば、協調モード -----
			if(File.Exists(IniValtetra.DataPath + @"\" + CST_COOPERATION_FILE)) {
				// This picks up a hand-off file written while the program was not running, because
				// the watcher only reports changes made after it starts.
				this.Cooperation();
			}

			//----- 付箋紙ないなら表示/非表示ﾒﾆｭｰは非活性 -----
			if(0 >= GMAN_Fusen.ShowCount) {
				// With no notes the hide menu is disabled. Cooperation enables it again once a
				// hand-off note has been created.
				GMNI_Hide.Enabled = false;
			}
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		/// <param name="sender">固定（システム処理により設定）</param>
		/// <param name="e">固定（システム処理により設定）</param>
		private void Closing_Form(object sender, System.ComponentModel.CancelEventArgs e) {

			//非ヌル保障：管理ｸﾗｽは未設定になる場合がある（Load()参照）
			if(GMAN_Fusen != null) {

				//付箋を非表示にする（終了までW(ﾜｧｧ)ﾀｲﾑを減らすため）
				GMAN_Fusen.HideShow(GMNI_Hide, new System.EventArgs());

				//付箋管理終了処理
				GMAN_Fusen.Close();
			}

			//タスクトレイのアイコンを消す（Monoではアイコンを表示したまま終了すると終了処理が止まることがある）
			GNIC_Task.Visible = false;
		}

	#endregion

	#region コンテキストメニューイベント

	/// <summary>
	/// タスクトレイ右クリック：新規作成メニュー
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_NewMenu(object sender, System.EventArgs e) {

			//----- PlainMemo起動（新規固定） -----
			this.ExecPlainMemo("FusenNew");
		}

	/// <summary>
	/// タスクトレイ右クリック：共通設定メニュー
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_OptionMenu(object sender, System.EventArgs e) {

			//----- 共通設定フォームのｲﾝｽﾀﾝｽ生成 -----
			OptionForm frmOption = new OptionForm();


			//=====================================================
			//	共通情報を設定（前回起動時に保存した共通情報を元にﾌｫｰﾑ初期化）
			//=====================================================
			//----- 背景色 -----
			frmOption.BackGroundColor = IniValtetra.BackColor;

			//----- ﾌｫﾝﾄ情報 -----
			frmOption.FontInfo = IniValtetra.FontInfo;

			//----- ﾌｫﾝﾄｶﾗｰ -----
			frmOption.FontColor = IniValtetra.FontColor;
			
			//----- 固定位置情報 -----
			frmOption.Position = IniValtetra.Position;


			//=====================================================
			//	共通情報初期化
			//=====================================================
			if(DialogResult.OK == frmOption.ShowDialog(this)) {
				//情報更新
				IniValtetra.BackColor = frmOption.BackGroundColor;
				// Together with the line above, this copies the four values back only when the
				// user confirms with OK. On cancel the shared settings keep their previous values.
				IniValtetra.FontInfo  = frmOption.FontInfo;
				IniValtetra.FontColor = frmOption.FontColor;
				IniValtetra.Position  = frmOption.Position;
			}


			//----- 終了処理 -----
			frmOption.Close();
			// The dialog is closed and disposed after ShowDialog (a modal form is not disposed by
			// closing), on the OK path and the cancel path alike.
			frmOption.Dispose();
			// Clears the local reference after disposal.
			frmOption = null;

		}

	/// <summary>
	/// タスクトレイ右クリック：削除一覧メニュー
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_DeleteListMenu(object sender, System.EventArgs e) {

			//----- 削除一覧フォームのｲﾝｽﾀﾝｽ生成 -----
			DeleteListForm frmDeleteList = new DeleteListForm(GMAN_Fusen, GINI_Valtetra);
			// Passes the manager and the backing field, which is the same settings object
			// IniValtetra returns. The call blocks until the dialog is closed.
			frmDeleteList.ShowDialog(this);


			//----- 終了処理 -----
			frmDeleteList.Dispose();
			// Clears the local reference after disposal.
			frmDeleteList = null;
		}

	/// <summary>
	/// タスクトレイ右クリック：バージョン情報メニュー
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_VersionMenu(object sender, System.EventArgs e) {

			//----- ﾊﾞｰｼﾞｮﾝ情報のﾌｫｰﾑのｲﾝｽﾀﾝｽ生成 -----
			VersionForm frmVersion = new VersionForm();

			// The version dialog places itself at the bottom-right of the screen in its own Load
			// handler.
			frmVersion.ShowDialog(this);
			// ShowDialog does not dispose a modal form, so it is disposed here once the dialog
			// returns.
			frmVersion.Dispose();
			// Clears the local reference after disposal.
			frmVersion = null;
		}

	/// <summary>
	/// タスクトレイ右クリック：ファイルエディタの起動
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_ExecEditMenu(object sender, System.EventArgs e) {

			//----- PlainMemo起動 -----
			this.ExecPlainMemo("");
		}


	/// <summary>
	/// タスクトレイ右クリック：終了
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_ExitMenu(object sender, System.EventArgs e) {

			//----- 当プログラム終了 -----
			this.Close();
		}

	#endregion


	#region NotifyIcon

	/// <summary>
	/// マウスボタン左クリックでPlainMemo起動
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void MouseDown_NotifyIcon(object sender, System.Windows.Forms.MouseEventArgs e) {

			//左クリック
			if((1 == e.Clicks) && (MouseButtons.Left == e.Button)) {

				//----- PlainMemo起動 -----
				this.ExecPlainMemo("");
			}
		}
	#endregion

		/// <summary>
		/// Raised when the hand-off file in DataPath or any subfolder is created (Mono's polling
		/// watcher reports a new file only so) or written, on the
		/// UI thread through SynchronizingObject. One save can raise several events; Cooperation runs
		/// for the first one that finds the file there and no longer open for writing.
		/// </summary>
		private void Create_FileSystemWatcher(object sender, System.IO.FileSystemEventArgs e) {
			//----- 書込み中(開けない)か処理済み(削除済み)なら見送る。書込み終了のイベントで処理する -----
			try {
				// Opening with FileShare.None fails while the writer still holds the file.
				// FileNotFoundException, also an IOException, covers the case where Cooperation
				// has already deleted it. The fixed path in DataPath is checked whatever
				// e.FullPath names, so events from subfolders also lead here.
				File.Open(IniValtetra.DataPath + @"\" + CST_COOPERATION_FILE, FileMode.Open, FileAccess.Read, FileShare.None).Close();
			} catch(IOException) {
				// A later event for the same file retries once it can be opened.
				return;
			}

			//----- 協調処理 -----
			this.Cooperation();
		}
	}
}
