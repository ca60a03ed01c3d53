/*
 * Connects a host text editor to a folder of note files. The host sets its main menu, toolbar,
 * text box and data path on PlugIn, then calls CheckExec. CheckExec resolves the data folder,
 * builds a MenuForm around the text box and rewires the host's ファイル(F) menu, toolbar and 追加機能(A)
 * menu according to the mode string given to the constructor. In FusenEdit mode, CheckRead then
 * loads a note file into the MenuForm, whose Fusenshi supplies Title and Text. MenuForm holds the
 * Valtetra(M) submenu that is added to the host: its read item shows a ListForm and inserts the
 * chosen text at the caret or at the next mouse-up, and its save paths write the editor text and
 * raise ParentSave, which reaches the host's save callback. If a host control is missing, the
 * property getter undoes the menu changes and throws.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Fusen;

namespace ElviLio
{
    /// <summary>
    /// Metick独自メニュー設定クラス
    /// </summary>
    /// <remarks>
    /// 本クラスはPlugIn View及びPlugIn Editorにて利用されることを想定。
    /// 連携機能の結合テストは挿入・保存が限定的なので『読み込み・上書きのみ可能』の
    /// 読み込み専Editorを用いて実施することを推奨。
    /// </remarks>
    public class PlugIn
    {
        #region 定数宣言
        private const string CST_PLUGIN_NAME = "ValtetraPlugIn";
        /// <summary>
        /// Mode strings are compared with exact, case-sensitive Equals against the constructor
        /// argument; CST_NEW disables the host's file commands, CST_EDIT redirects its
        /// overwrite-save, and any other string gets neither change.
        /// </summary>
        private const string CST_NEW = "FusenNew";
        private const string CST_EDIT = "FusenEdit";
        private const string CST_OUTOFTARGET = "OutOfTarget";
        #endregion

        #region メンバー宣言
        private MainMenu GMNU_Main;
        private ToolBar GTLB_Main;
        private TextBox GTXB_Edit;
		/// <summary>
		/// Set to true by SrchDir only when the data folder exists, and cleared by
		/// CancellationMenuTool; CheckExec and CheckRead do nothing more while it is false.
		/// </summary>
		private bool GBOL_PluginOK;
        private MenuForm GFRM_Menu;
        /// <summary>
        /// The host's own overwrite-save handler, kept so that edit mode can detach it from the
        /// menu item and CancellationMenuTool can attach it again.
        /// </summary>
        private EventHandler GEVH_UpDate;       //menuイベントデリゲート
		#endregion

        #region プロパティ
        /// <summary>
        /// PlugIn名を取得・セットする。
        /// </summary>
        public string PlugInName
        {
            // Assignments are discarded, so PlugInName always reads as CST_PLUGIN_NAME.
            set {}
            get
            {
                return CST_PLUGIN_NAME;
            }
        }
        /// <summary>
        /// アプリケーションメニュー領域を取得・セットする。
        /// </summary>
        public MainMenu MenuMain
        {
            set
            {
                GMNU_Main = value;
            }
            get
            {
                // A missing main menu is treated as fatal: the menu and toolbar changes are rolled
                // back and the plugin is switched off before the exception is thrown.
                if(null == GMNU_Main)
                {
                    CancellationMenuTool();
                    throw new Exception("許可されない例外が発生しました。詳細：MainMenu");
                }
                return GMNU_Main;
            }
        }
        /// <summary>
        /// ツールバー領域を取得・セットする。
        /// </summary>
        public ToolBar ToolBarMain
        {
            set
            {
                GTLB_Main = value;
            }
            get
            {
                // Same rollback-then-throw rule as MenuMain, for a host that set no toolbar.
                if(null == GTLB_Main)
                {
                    CancellationMenuTool();
                    throw new Exception("許可されない例外が発生しました。詳細：ToolBar");
                }
                return GTLB_Main;

            }
        }
        /// <summary>
        /// テキストフィールド領域を取得・セットする。
        /// </summary>
        public TextBox EditBox
        {
            set
            {
                GTXB_Edit = value;
            }
            get
            {
                // Same rollback-then-throw rule as MenuMain; CheckExec reads this when it creates
                // the MenuForm, so a missing text box stops it there.
                if(null == GTXB_Edit)
                {
                    CancellationMenuTool();
                    throw new Exception("許可されない例外が発生しました。詳細：TextBox");
                }
                return GTXB_Edit;
            }            
        }
		/// <summary>
		/// プラグイン保存先を取得・セットする。
		/// </summary>
		public string DataPath
		{
			set
			{
				// Read by CheckExec before SrchDir runs; SrchDir replaces it with the resolved
				// data folder when that folder exists.
				GSTR_DataPath = value;
			}
			get
			{
				return GSTR_DataPath;
			}
		}
		/// <summary>
		/// 読み込んだ付箋のタイトルを取得する。
		/// </summary>
        public string Title
        {
            set {}
            get
            {
                // Valid only after CheckExec has created the menu form and CheckRead has loaded a
                // note; before that, GFRM_Menu or its Fusenshi is null and reading this throws
                // NullReferenceException.
                return GFRM_Menu.Fusenshi.Title;
            }
        }
        /// <summary>
        /// 読み込んだの付箋のデータを取得する。
        /// </summary>
        public string Text
        {
            set {}
            get
            {
                return GFRM_Menu.Fusenshi.Text;
            }
        }
        /// <summary>
        /// フォーム領域把握のため、親フォームの位置情報を取得・セットする
        /// </summary>
		public Point ParentLocation
		{
			set
			{
                // Forwarded to the menu form, which places its list dialog and insertion prompt
                // there; set this only after CheckExec, because GFRM_Menu is null until then. The
                // getter does not read the value back and returns Point.Empty.
                GFRM_Menu.ChildLocation = value;
			}
			get
			{
				return Point.Empty;
			}
        }
		private string GSTR_DataPath = string.Empty;
        private string GSTR_ExecMode = string.Empty;
        /// <summary>
        /// PlugInクラスのインスタンスを生成する。
        /// </summary>
        /// <remarks></remarks>
        /// <param name="istr_ExecMode">クラスの実行モード</param>
        public PlugIn(string istr_ExecMode)
        {
            // Stored unchanged; it decides which host changes CheckMenuTool and
            // CancellationMenuTool make and whether CheckRead may load a note.
            GSTR_ExecMode = istr_ExecMode;
        }
		/// <summary>
		/// 連携機能実現のための、アプリケーションメニュー取得、ツールバー取得、テキストフィールドの取得をする。
		/// </summary>
		/// <remarks>このメソッド単独でMetick連携機能実現はできませんので、連携を行うときは、<see cref="ElviLio.PlugIn.#ctor">PlugIn クラスオブジェクトの初期設定</see>、<see cref="ElviLio.PlugIn.CheckRead"/>アプリケーションの起動ログファイル読み込み処理の章を参考にしてください。
        /// 引数は<see cref="System.EventHandler"/>に準拠しています。</remarks>
        /// <param name="ievh_SaveEvent">保存イベント（コールバック）：外部関数... 引数 ( <see cref="System.Object"/> sender , <see cref="System.EventArgs"/> e ) </param>
		/// <seealso cref="System.EventHandler">デリゲートについて</seealso>
        public void CheckExec(EventHandler ievh_SaveEvent,EventHandler ievh_UpDate)
        {
            // Stored first so that CheckMenuTool can detach this handler from the overwrite-save
            // item in edit mode.
            GEVH_UpDate = ievh_UpDate;
			// Resolves the data folder and sets GBOL_PluginOK; when the folder is missing a
			// warning is shown and the host is left unchanged.
			SrchDir(DataPath);
            if(GBOL_PluginOK)
            {
                // DataPath is now the resolved data folder, which MenuForm uses for its list and
                // its save file.
                GFRM_Menu = new MenuForm(DataPath,EditBox);
				if(GSTR_ExecMode.Equals(CST_NEW) || GSTR_ExecMode.Equals(CST_EDIT))
				{
					// Only these two modes forward MenuForm's save notifications to the host
					// callback; other modes still receive the Valtetra(M) submenu, but their saves
					// are not reported.
					GFRM_Menu.ParentSave += ievh_SaveEvent;
				}
                // Must come after the MenuForm is created, because both the edit-mode handler swap
                // and the added submenu come from GFRM_Menu.
                CheckMenuTool();
            }
        }
        /// <summary>
        /// 付箋ファイルの読み込み、連携機能クラスオブジェクト内にファイル情報を格納します。
        /// </summary>
        /// <remarks>このメソッド単独でMetick連携機能実現はできませんので、連携を行うときは、<see cref="ElviLio.PlugIn.#ctor">PlugIn クラスオブジェクトの初期設定</see>、<see cref="ElviLio.PlugIn.CheckExec"/>アプリケーションの起動ログファイル読み込み処理の章を参考にしてください。</remarks>
        /// <param name="istr_FilePathName">読み込む付箋データのパス（CSTが割り振った付箋IDを付与）</param>
        public bool CheckRead(string istr_FilePathName)
        {
            // Loads the note only in edit mode with a found data folder; a false return tells the
            // host that nothing was read and that Title and Text cannot be used.
            if(GBOL_PluginOK && GSTR_ExecMode.Equals(CST_EDIT))
            {
                GFRM_Menu.ReadFusen(istr_FilePathName);
                return true;
            }
            return false;
        }
		#endregion

        #region 例外処理
        /// <summary> 
        /// Metick実行環境の確認
        /// </summary>
        /// <remarks>
        /// PlugIn導入の際に、付箋データフォルダが存在するか判断する。
        /// 存在しなくても、アプリケーションは終了しない。
        /// </remarks>
        /// <param name="istr_DataPath">実行ファイルパス（マイドキュメントの空欄指定の場合は"")</param>
		private void SrchDir(string istr_DataPath)
		{
            string STR_DataPath;
            DirectoryInfo DEC_Directory;
            // Three cases: an empty path becomes the executable's folder plus \data; a path not
            // ending in "data" gets \data appended (C:\Memo becomes C:\Memo\data); a path already
            // ending in "data" is used as given.
            if(string.Empty == istr_DataPath)
            {
                STR_DataPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\data";
                DEC_Directory = new DirectoryInfo(STR_DataPath);		//dataパス
            }
            else
            {
                if(!istr_DataPath.EndsWith("data"))
                {
                    STR_DataPath = istr_DataPath + @"\data";
                    DEC_Directory = new DirectoryInfo(STR_DataPath);		//dataパス
                }
                else
                {
                    DEC_Directory = new DirectoryInfo(istr_DataPath);		//dataパス
                    STR_DataPath = istr_DataPath;
                }
            }
			// DataPath is replaced only when the folder exists, so a missing folder leaves the
			// caller's value in place.
			if(DEC_Directory.Exists)
			{
				DataPath = STR_DataPath;
                GBOL_PluginOK = true;
			}
            // The plugin stays off but the host keeps running; CheckExec then skips the menu form
            // and all menu changes.
            if(false == GBOL_PluginOK)
            {
                MessageBox.Show("Metickが未使用です。\r\nMetickとの連携機能をoffにします。","Valtetra PlugIn",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
		}
        /// <summary>
        /// アプリケーションにMenuItem(メニュー)と、ToolBarButton(ツールバーボタン)の登録
        /// </summary>
        private void CheckMenuTool()
        {
            // Menus are found by their exact displayed caption, including the accelerator suffix,
            // so a host with other captions is not changed. Reading MenuMain throws and rolls back
            // if no main menu was set.
            foreach(MenuItem FirstMenuItem in MenuMain.MenuItems)
            {
                if(FirstMenuItem.Text.Equals("ファイル(F)"))
                {
                    foreach(MenuItem FileMenuItem in FirstMenuItem.MenuItems)
                    {
                        // In new mode, the host's new, open, overwrite-save and save-as items are
                        // disabled, leaving the plugin's 保存 item as the way to save.
                        if(GSTR_ExecMode.Equals(CST_NEW))
                        {
                            if(FileMenuItem.Text.Equals("新規作成(N)") 
                                || FileMenuItem.Text.Equals("開く(O)")
                                || FileMenuItem.Text.Equals("上書き保存(S)")
                                || FileMenuItem.Text.Equals("名前をつけて保存(A)"))
                            {
                                FileMenuItem.Enabled = false;
                            }
                        }
                        else if(GSTR_ExecMode.Equals(CST_EDIT))
                        {
                            if(FileMenuItem.Text.Equals("上書き保存(S)"))
                            {
                                // Swaps the host's update handler for Click_UpdateMenu, so
                                // overwrite-save copies the editor text into the loaded note;
                                // CancellationMenuTool reverses this swap.
                                FileMenuItem.Click -= GEVH_UpDate;
                                FileMenuItem.Click += new EventHandler(GFRM_Menu.Click_UpdateMenu);
                            }
                        }
                    }
                    // Skips the 追加機能(A) test for a menu already matched as ファイル(F).
                    continue;
                }
                if(FirstMenuItem.Text.Equals("追加機能(A)"))
                {
                    // Adds MenuForm's Valtetra(M) submenu, with its 読み込み and 保存 items, in every
                    // mode.
                    FirstMenuItem.MenuItems.Add(GFRM_Menu.FusenMenu);
                }
            }
            // Toolbar buttons are matched by tooltip text and are changed only in new mode;
            // reading ToolBarMain throws and rolls back if the host set no toolbar.
            if(GSTR_ExecMode.Equals(CST_NEW))
            {
                foreach(ToolBarButton TBButton in ToolBarMain.Buttons)
                {
                    if(TBButton.ToolTipText.Equals("新規作成") 
                        || TBButton.ToolTipText.Equals("開く")
                        || TBButton.ToolTipText.Equals("上書き保存"))
                    {
                        TBButton.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// アプリケーションに登録したMenuItem(メニュー)と、ToolBarButton(ツールバーボタン)の取り消し
        /// </summary>
        private void CancellationMenuTool()
        {
            // Uses the fields instead of the properties, because this method runs from inside
            // those property getters and going through them would throw again. Without a menu form
            // nothing was added to the menus, so that part is skipped.
            if(null != GMNU_Main && null != GFRM_Menu)
            {
                foreach(MenuItem FirstMenuItem in GMNU_Main.MenuItems)
                {
                    if(FirstMenuItem.Text.Equals("ファイル(F)"))
                    {
                        foreach(MenuItem FileMenuItem in FirstMenuItem.MenuItems)
                        {
                            if(GSTR_ExecMode.Equals(CST_NEW))
                            {
                                if(FileMenuItem.Text.Equals("新規作成(N)") 
                                    || FileMenuItem.Text.Equals("開く(O)")
                                    || FileMenuItem.Text.Equals("上書き保存(S)")
                                    || FileMenuItem.Text.Equals("名前をつけて保存(A)"))
                                {
                                    FileMenuItem.Enabled = true;
                                }
                            }
                            else if(GSTR_ExecMode.Equals(CST_EDIT))
                            {
                                if(FileMenuItem.Text.Equals("上書き保存(S)"))
                                {
                                    // A new delegate for the same method on the same instance
                                    // compares equal to the one added in CheckMenuTool, so this
                                    // removes that subscription.
                                    FileMenuItem.Click -= new EventHandler(GFRM_Menu.Click_UpdateMenu);
                                    FileMenuItem.Click += GEVH_UpDate;
                                }
                            }
                        }
                        continue;
                    }
                    if(FirstMenuItem.Text.Equals("追加機能(A)"))
                    {
                        // Takes the Valtetra(M) submenu back out of the host's 追加機能(A) menu.
                        FirstMenuItem.MenuItems.Remove(GFRM_Menu.FusenMenu);
                    }
                }
            }
            if(GSTR_ExecMode.Equals(CST_NEW) && null != GTLB_Main)
            {
                foreach(ToolBarButton TBButton in GTLB_Main.Buttons)
                {
                    if(TBButton.ToolTipText.Equals("新規作成") 
                        || TBButton.ToolTipText.Equals("開く")
                        || TBButton.ToolTipText.Equals("上書き保存"))
                    {
                        TBButton.Enabled = true;
                    }
                }
            }
            // Turns the plugin off, so CheckRead returns false from then on.
            GBOL_PluginOK = false;

        }
        #endregion
    }

    /// <summary>
    /// 自メニューページクラス
    /// </summary>
    /// <remarks>
    /// 本クラスはElviLio.PlugInにて利用されることを想定。
    /// Privateパラメータ設定はElviLio.PlugInにてインスタンスを受け取っているので
    /// 引用に注意。
    /// </remarks>
    public class MenuForm : Form
    {
        #region メンバー宣言
        //
        //フォームデザイナーで使うメンバ
        //
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem GMNI_Fusen;
        private MenuItem GMNI_Reading;
        private MenuItem menuItem4;
        private MenuItem GMNI_Saving;
        private System.ComponentModel.Container components;
        //保存イベントデリゲート
        private EventHandler GEVH_ParentSave;
        //subForm
        private ListForm GFRM_FusenList;        //リスト表示
        /// <summary>
        /// Set by InsertForm and cleared only by MouseUp_TextBox, so it is non-null while a
        /// click-position insertion is waiting; Click_ReadMenu checks it before disposing the list.
        /// </summary>
        private Form GFRM_Message;              //挿入位置指定
        //Variable
        private TextBox GTXB_EditBox;           //テキストフィールド
        /// <summary>
        /// Filled by ReadFusen; Click_UpdateMenu writes the editor text back into it.
        /// </summary>
        private IniFusenText GIFT_Fusenshi;          //読み込んだ付箋の情報
        /// <summary>
        /// Screen position supplied through PlugIn.ParentLocation and used for both the list dialog
        /// and the insertion prompt.
        /// </summary>
        private Point GPNT_SubForm;             //親の位置情報
        private string GSTR_DataPath = string.Empty;
        #endregion

        #region functions
        /// <summary>
        /// MenuFormクラスのオブジェクトを初期化する。
        /// </summary>
        public MenuForm(string istr_DataPath,TextBox itxb_EditBox)
        {
            // Windows フォーム デザイナ サポートに必要です
            InitializeComponent();
            GSTR_DataPath = istr_DataPath;      //付箋データ保存フォルダパスの取得
            GTXB_EditBox = itxb_EditBox;        //テキストフィールドの取得
        }
        /// <summary>
        /// 使用済みのリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{ 
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.GMNI_Fusen = new MenuItem();
            this.GMNI_Reading = new MenuItem();
            this.menuItem4 = new MenuItem();
            this.GMNI_Saving = new MenuItem();
            this.mainMenu1.MenuItems.AddRange(new MenuItem[] {this.menuItem1});
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new MenuItem[] {this.GMNI_Fusen});
            this.menuItem1.Text = "プラグイン";
            this.GMNI_Fusen.Index = 0;
            this.GMNI_Fusen.MenuItems.AddRange(new MenuItem[] {this.GMNI_Reading,this.menuItem4,this.GMNI_Saving});
            this.GMNI_Fusen.Text = "Valtetra(M)";
            this.GMNI_Reading.Index = 0;
            this.GMNI_Reading.Text = "読み込み";
            this.GMNI_Reading.Click += new EventHandler(Click_ReadMenu);
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "-";
            this.GMNI_Saving.Index = 2;
            this.GMNI_Saving.Text = "保存";
            this.GMNI_Saving.Click += new EventHandler(Click_SaveMenu);
            this.AutoScaleBaseSize = new System.Drawing.Size(5,12);
            this.ClientSize = new System.Drawing.Size(292,217);
            this.Menu = this.mainMenu1;
            this.Name = "MenuForm";
            this.Text = "MenuForm";
		}
        /// <summary>
        /// PlugInクラスデリゲート
        /// </summary>
        public event EventHandler ParentSave
        {
            // Synchronized accessors lock on this instance while handlers are added to or removed
            // from the delegate that OnParentSave invokes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                GEVH_ParentSave += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                GEVH_ParentSave -= value;
            }
        }
        /// <summary>
        /// アプリケーションにMetickメニューを登録する。
        /// </summary>
        public MenuItem FusenMenu
        {
            set{}
            get
            {
                // Returns the Valtetra(M) item built in InitializeComponent, which PlugIn adds to
                // and removes from the host menu; assignments are ignored.
                return GMNI_Fusen;
            }
        }
		/// <summary>
		/// プラグインから読み込まれた付箋情報を取得する。
		/// </summary>
        public IniFusenText Fusenshi
        {
            set
            {
                GIFT_Fusenshi = value;
            }
            get
            {
                return GIFT_Fusenshi;
            }
        }
        /// <summary>
        /// フォーム領域把握のため、親フォームの位置情報を取得・セットする
        /// </summary>
        public System.Drawing.Point ChildLocation
        {
            set
            {
                GPNT_SubForm = value;
            }
            get
            {
                return GPNT_SubForm;
            }
        }
		/// <summary>
		/// 付箋ファイル読み込み。
		/// </summary>
		/// <param name="istr_FilePathName">読み込むファイル名フルパス</param>
		public void ReadFusen(string istr_FilePathName)
		{
			// Each call replaces the previously loaded note with a new IniFusenText for the given
			// path.
			Fusenshi = new IniFusenText(istr_FilePathName);
		}
		#endregion

        #region private functions
        /// <summary>
        /// サブフォーム生成
        /// </summary>
        /// <remarks>挿入位置指定のふるまいです</remarks>
        private void InsertForm()
        {
            Label GLB_Message;							//警告ラベル
            //メッセージ
            GLB_Message = new Label();
            GLB_Message.Text = "挿入位置を指定してください。";
            GLB_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            GLB_Message.Size = new Size(200,40);
            //フォームの作成
            GFRM_Message = new Form();
            GFRM_Message.Name = "MsgForm";
            GFRM_Message.Text = "挿入位置指定";
            // A manual start position makes Location take effect, so the prompt appears at
            // ChildLocation.
            GFRM_Message.StartPosition = FormStartPosition.Manual;
            GFRM_Message.FormBorderStyle = FormBorderStyle.FixedDialog;
            GFRM_Message.Location = ChildLocation;
            GFRM_Message.ClientSize = new Size(200,40);
            GFRM_Message.MaximizeBox = false;
            GFRM_Message.MinimizeBox = false;
            // With no control box, the prompt has no close button and is closed by
            // MouseUp_TextBox.
            GFRM_Message.ControlBox = false;
            GFRM_Message.Controls.Add(GLB_Message);
            GFRM_Message.TopMost = true;
            GFRM_Message.ShowInTaskbar = false;
            GFRM_Message.ResumeLayout(false);
            // Shown modeless, so the user can still click into the editor to choose the insertion
            // point.
            GFRM_Message.Show();
         }
        /// <summary>
        /// PlugInクラスイベント呼び出し
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnParentSave(EventArgs e)
        {
            // Raised with this form as sender; if nothing is subscribed, which happens in modes
            // other than new and edit, nothing happens.
            if(GEVH_ParentSave != null)
            {
                GEVH_ParentSave(this,e);
            }
        }

        /// <summary>
        /// 読み込みメニューアイテム　クリックコールバック関数
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントに付加された引数</param>
        private void Click_ReadMenu(object sender,EventArgs e)
        {
            // A new list dialog is created on every read, and the field is overwritten.
            GFRM_FusenList = new ListForm(GSTR_DataPath);
            // A local reference is kept because Click_InsertBtn may set the field to null while
            // the dialog is open, and this method still needs the instance in order to dispose it.
            ListForm FusenList = GFRM_FusenList;
            GFRM_FusenList.InsertButton.Click += new EventHandler(Click_InsertBtn);
            GFRM_FusenList.Location = ChildLocation;
            try
            {
                GFRM_FusenList.ShowDialog(this);                //子フォームを表示する
            }
            catch(Exception Ex)
            {
                // Only a failure to show the dialog is reported, after which the method continues
                // to the dispose check.
                MessageBox.Show("読み込みダイアログの表示に失敗しました。\r\n詳細情報：" + Ex.Message,"Valtetra Plugin",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            // 挿入位置の指定を待っていなければ（閉じた・挿入した）、ダイアログを破棄する
            if(null == GFRM_Message)
            {
                // While a click-position insertion is pending, the list is not disposed, because
                // MouseUp_TextBox still reads its ReadText and then closes it.
                FusenList.Dispose();
            }
        }
        /// <summary>
        /// 保存メニューアイテム　クリックコールバック関数
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントに付加された引数</param>
        private void Click_SaveMenu(object sender,EventArgs e)
        {
            // Every save writes to the same file name, mf0000.txt, inside the data folder given to
            // the constructor.
            comFile.SaveTextFile GFLE_SaveTextFile = new comFile.SaveTextFile(GSTR_DataPath + @"\mf0000.txt");
            GFLE_SaveTextFile.Text = GTXB_EditBox.Text;             //PlugInより引き受けた出力文字列の取得
            GFLE_SaveTextFile.WriteText();                          //データの出力
            GFLE_SaveTextFile.Close();                              //使い終わったら処理を閉じる
            // Cleared only after the write and close calls return, so an exception during the
            // write leaves the text marked as modified and ParentSave is not raised.
            GTXB_EditBox.Modified = false;
            OnParentSave(new EventArgs());
        }
        /// <summary>
        /// 挿入ボタン　クリックコールバック関数
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントに付加された引数</param>
        private void Click_InsertBtn(object sender,EventArgs e)
        {
            // An empty selection does nothing and leaves the list open.
            if(0 < GFRM_FusenList.ReadText.Length)
            {
                // CST_USER_POINT selects click-position insertion: the list is hidden and the
                // insertion waits for the next mouse-up in the editor.
                if(ListForm.CST_USER_POINT == GFRM_FusenList.SelectRadio)                //挿入位置指定
                {
                    GFRM_FusenList.Hide();
                    GTXB_EditBox.MouseUp += new MouseEventHandler(MouseUp_TextBox);
                    InsertForm();        //挿入位置指定フォーム
                }
                else                                                //カーソル位置挿入
                {
                    // Inserts at the caret and assigns the whole text back; for example, "abcd"
                    // with the caret at 2 and ReadText "XY" gives "abXYcd". Any selected text is
                    // kept, with the insert placed before it.
                    GTXB_EditBox.Text = GTXB_EditBox.Text.Insert(GTXB_EditBox.SelectionStart,GFRM_FusenList.ReadText);
                    GFRM_FusenList.Close();
                    // Nulled after closing; Click_ReadMenu still holds its own reference for
                    // disposal.
                    GFRM_FusenList = null;
                }
                // Set in both branches; in the click-position branch this happens before the text
                // has actually changed.
                GTXB_EditBox.Modified = true;
            }            
        }
        /// <summary>
        /// テキストフィールド挿入位置指定　マウスアップ時コールバック関数
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントに付加された引数</param>
        private void MouseUp_TextBox(object sender,  MouseEventArgs e)
        {
            // Unsubscribed first, so only the first mouse-up after the prompt inserts text; a new
            // delegate for the same method compares equal and removes the earlier subscription.
            GTXB_EditBox.MouseUp -= new MouseEventHandler(MouseUp_TextBox);
            GFRM_Message.Close();
            GFRM_Message = null;
            // SelectionStart is wherever the click left the caret, which becomes the insertion
            // point.
            GTXB_EditBox.Text = GTXB_EditBox.Text.Insert(GTXB_EditBox.SelectionStart,GFRM_FusenList.ReadText);
            GTXB_EditBox.Modified = true;
            GFRM_FusenList.Close();
            GFRM_FusenList = null;
        }
        /// <summary>
        /// Takes the place of the host's overwrite-save in edit mode, as wired by
        /// PlugIn.CheckMenuTool: it clears the modified flag, copies the editor text into the
        /// loaded note and notifies the host through ParentSave. It needs a note loaded by
        /// ReadFusen, because Fusenshi is null before that.
        /// </summary>
        public void Click_UpdateMenu(object sender,EventArgs e)
        {
            GTXB_EditBox.Modified = false;
            Fusenshi.Text = GTXB_EditBox.Text;
            OnParentSave(new EventArgs());
        }
        #endregion
    }
}
