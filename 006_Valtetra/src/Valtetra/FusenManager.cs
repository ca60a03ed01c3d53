/*
 * Keeps the sticky notes of the running Valtetra form in three Manager lists (shown notes, hidden
 * notes and free numbers) and mirrors each move into the Item sections of the form's ValtetraIni.
 * The constructor makes sure the data folder exists, then Classify rebuilds the lists by reading
 * Item0001, Item0002 and so on until a section has no file name. A new note takes the smallest
 * free number or the next counter value; it is marked deleted in the INI first and marked shown
 * once its form exists. Clone and Hide are wired to each note's own menu, and HideShow toggles
 * every shown note at once. Notes are shown on the caller's thread, and their Thread objects are
 * stored but not started.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.IO;

using Fusen;
using Valtetra;


namespace Valtetra
{
	//===================================
	// クラス。
	//===================================
	public class FusenManager
	{
		//=====================
		// クラス変数。
		// ※※内部クラス変数の原則は事業藉 ValtetraMenu (付箋紙制御メニュー)を参照して下さい。
		//=====================
		private Manager    GMAN_Show;				// 現在出力されている付箋紙クラスのマネージャークラス。
		/// <summary>
		/// Holds hidden notes. Every note's form lives on Valtetra's thread; its thread is never started.
		/// </summary>
		private Manager    GMAN_Hide;				// 現在隠されている付箋紙クラスのマネージャークラス。
		/// <summary>
		/// Entries here carry only a key, with null form and thread. NextKey hands out the smallest
		/// of these keys before it grows the counter.
		/// </summary>
		private Manager    GMAN_Delete;				// 欠番の付箋紙クラスのマネージャークラス。
		private ValtetraForm GFRM_Valtetra;				// 外部ユーザーフォーム。

		//
		// プロパティ。
		//
			// 現在出力されている付箋紙クラの取扱。
		public Manager ShowManager
		{
			get
			{
				return GMAN_Show;
			}
			set
			{
				GMAN_Show = value;
			}
		}

		public int ShowCount
		{
			get
			{
				return GMAN_Show.Count;
			}
			set
			{
				// 何もしない。
			}
		}

			// 現在隠されている付箋紙クラの取扱。
		public Manager HideManager
		{
			get
			{
				return GMAN_Hide;
			}
			set
			{
				GMAN_Hide = value;
			}
		}

			// 欠番の付箋紙クラの取扱。
		public Manager DeleteManager
		{
			get
			{
				return GMAN_Delete;
			}
			set
			{
				GMAN_Delete = value;
			}
		}

		private int DeleteCount
		{
			get
			{
				return GMAN_Delete.Count;
			}
			set
			{
				// 何もしない。
			}
		}


		//
		// 外部ユーザーフォーム参照。
		//
		private int FusenCount
		{
			get
			{
				// Writes go through ValtetraIni.FusenCount, which stores the new value in the
				// Counter section at once.
				return IniValtetra.FusenCount;
			}
			set
			{
				IniValtetra.FusenCount=value;
			}
		}

		private ValtetraIni IniValtetra
		{
			get
			{
				// Read through the form on every access, so this always reflects the form's
				// current ValtetraIni.
				return GFRM_Valtetra.IniValtetra;				
			}
			set
			{
				// pass
			}
		}
		

		//===================
		//
		// コンストラクタ。
		//
		//=====================
		public FusenManager(ValtetraForm ifrm_Valtetra)
		{
			// フォームへの取扱。(データ共有等)。
			GFRM_Valtetra = ifrm_Valtetra;

			// 各種マネージャークラスの初期化。
			ShowManager   = new Manager();
			HideManager   = new Manager();
			DeleteManager = new Manager();

			// 付箋紙クラスへの参照(出力するファイルを保管するフォルダの有無を確認する)。
			DirectoryInfo di = new DirectoryInfo(IniValtetra.DataPath);
			// The data folder is created before Classify so that new and restored note files have
			// a place to live.
			if(!di.Exists)
			{
				di.Create();
			}
			else
			{
				// pass.
			}

			// 付箋紙から取り扱われるクラスの再生成(iniファイルの付箋紙情報Sectionに記載された情報をいとに)
			try
			{
				// Classify must run after the three lists are created, since it fills them.
				Classify();
			}
			catch(UnauthorizedAccessException UAE)
			{
				throw UAE;
			}
		}


		//
		// Close
		//
		public void Close()
		{
			// 出力対象の付箋紙クラスの破棄。
			ShowManager.Close();
			// Show and Hide lists are closed because they own note forms; the Delete list only
			// holds keys and is just cleared. The properties are left null, so this instance
			// cannot be used after Close.
			ShowManager = null;

			// 隠されている付箋紙クラスの破棄。
			HideManager.Close();
			HideManager = null;

			// 欠番の付箋紙クラスの破棄。
			DeleteManager.Clear();
			DeleteManager = null;

			// pass.
		}


		//======
		//
		// 外部のメニューから付箋紙(.ift)を新規に作成する命令を受けて実行する処理①。
		//
		//========================
		public void CreateFusen(string istr_Text)
		{
			// 作成をすることが可能な"欠番"を取得する。
			string Key;
			try
			{
				// Gives either a reused free number or a newly counted one. Past the 9999 limit
				// NextKey shows a warning and throws, and that exception is rethrown here before
				// anything is written.
				Key = NextKey();
			}
			catch(Exception Ex)
			{
				throw Ex;
			}


			// 作成に失敗しても起動時の読み込みがこの番号で止まらないよう、先に欠番(2)として記載する。
			InsertFusenKey(Key, "mf" + Key + ".ift", ValtetraIni.CST_STATUS_DELETE);

			// 新規の付箋紙生成開始。
			try
			{
				// INIファイルへ記載のために必要なKey・付箋の情報を付箋の管理情報へ登録する拡張Sectionへ渡す。
				InsertFusenKey(Key, MakeShow(1, Key, string.Empty, istr_Text), ValtetraIni.CST_STATUS_SHOW);
			}
			catch(UnauthorizedAccessException UAE)
			{
				throw UAE;
			}
			catch(Exception Ex)
			{
				// When creation fails, the Item section keeps the placeholder status 2. On the
				// next start Classify files that number under Delete, so it can be handed out
				// again.
				MessageBox.Show("付箋紙の新規作成に失敗しました。新規作成処理を中止します。\r\n詳細："+Ex.Message,
								"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw Ex;
			}
		}


		//====================================
		// 付箋紙トップをINIファイルへKeyを付して記載する。
		//====================================
		public void InsertFusenKey(string istr_Key, string istr_FilePathName, int iint_Status)
		{
			// 付箋紙をDataフォルダへ生成。
			IniValtetra.FusenFile	 = Path.GetFileName(istr_FilePathName);
			IniValtetra.FusenStatus= iint_Status;
			// WriteFusenSection writes exactly FusenFile and FusenStatus, so both must be set just
			// before it; the section is "Item" plus the key.
			IniValtetra.WriteFusenSection(istr_Key);
		}


		//====================================
		//
		// 付箋紙を綱・隠を経て捨てる。このとき、OS上には付箋紙のバイナリが残り、アプリケーション上からは使用不可能となる。
		//
		//====================================
		public void MoveFusenshiDeleteFromHide(string key)
		{
			// The key must be in the Hide list. It is added to Delete first, so a duplicate there
			// throws before the form is closed or the INI changed.
			ManagerObject MO = HideManager.GetObject(key);

			// 付箋紙情報及びクラスをDeleteに移動。
			try
			{
				DeleteManager.AddManager(MO.Fusenshi.Key, null, null);
			}
			catch(System.ArgumentException AE)
			{
				throw AE;
			}

			// I/O/へ開放する。
			MO.ObjectClose(true);

			// 再度生成の際に取扱うことができるようにINIファイルには状態バイナリを捨てるモードとして記載する。
			//
			InsertFusenKey(MO.Fusenshi.Key, MO.Fusenshi.FilePathName, ValtetraIni.CST_STATUS_DELETE);

			// 付箋紙情報及びクラスをDeleteに移動(Hide側からは取扱わず、Manager側もHide端末を非表示とする。)。
			HideManager.RemoveManager(MO.Fusenshi.Key);

			// pass
		}

		//===========================================
		
		//===================================
		//
		// Hideを解除して、アプリケーションから使用可能とする。
		//
		//===================================
		public void MoveFusenshiShowFromHide(string key)
		{
			// Reverse of Hide: the note is added to Show with its existing form and thread, shown,
			// marked status 0 in the INI, and only then dropped from Hide.
			ManagerObject MO = HideManager.GetObject(key);
			try
			{
				ShowManager.AddManager(MO.Fusenshi.Key, MO.Fusenshi, MO.FusenTrd);
			}
			catch(ArgumentException AE)
			{
				// メッセージオーバーロードなし。この例外はやや致命的である。
				throw AE;
			}
			MO.Fusenshi.Show();

			// iniファイルへ再度記載。
			InsertFusenKey(MO.Fusenshi.Key, MO.Fusenshi.FilePathName, ValtetraIni.CST_STATUS_SHOW);
			
			// Manager側には表示のみが記録されるようにする。
			HideManager.RemoveManager(MO.Fusenshi.Key);

			// pass.
		}

		//=====================================================================
		//
		// 付箋紙マネージャーを初期化する。
		//
		// 前提：アプリケーションのオブジェクトはアプリケーション切替用Notify(タスクトレイ)で引渡される参照値からアクセスする。
		//=====================================================================
		private void Classify()
		{
			string Key, Loc;
			int Now_place=1;

			// INIファイルのsectionを読み込む準備。Keyを再起値渡しによって変更する。
			Key = Int2Str4ColumnZ(Now_place);

			// 文字列整形。
			IniValtetra.ReadFusenSection(Key);
			// Numbers start at 1, so the first section read is Item0001. The loop ends at the
			// first number whose FileName reads back as "Nothing", so sections after a gap are
			// never loaded.
			while(!(IniValtetra.FusenFile.Equals(ValtetraIni.CST_STRING_NOTHING)))
			{
				// ファイルが所在するフォルダを指定するための準備。
				Loc = IniValtetra.DataPath + "\\" + IniValtetra.FusenFile;

				// 付箋紙各クラスの初期化処理。
				try
				{
					// Status 0 becomes a shown note and 1 a hidden note. Anything else only
					// records the number as free, including 2 and the -1 that ReadFusenSection
					// sets when Delete is missing.
					switch(IniValtetra.FusenStatus)
					{
						case ValtetraIni.CST_STATUS_SHOW:
							MakeShow(0, Key, Loc, string.Empty);	// 付箋紙表示オブジェクトを作成。
							break;
						case ValtetraIni.CST_STATUS_HIDE:
							MakeHide(   Key, Loc);	// 付箋紙非表示オブジェクトを作成。
							break;
						default:
							MakeDelete( Key      );	// 欠番。現行の付箋紙バイナリを初期状態に戻す。
							break;
					}
				}
				catch(UnauthorizedAccessException UAE)
				{
					throw UAE;
				}
				catch(Exception Ex)
				{
					// 読めなかった付箋紙を知らせる(INIの記載は残るので、次回の起動時にまた読み込む)。
					MessageBox.Show("付箋紙の読み込みに失敗しました。\r\n"+Loc+"\r\n詳細："+Ex.Message,
									"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// 次キーへ。ただし、ひとつ前のキーは欠番として記憶しない。
				Now_place+=1;

				// ループ用計記載開始。Key再度生成。
				Key = Int2Str4ColumnZ(Now_place);
				IniValtetra.ReadFusenSection(Key);
			}

			// pass.
		}

		//=========================================
		//
		// 与えられたint整数(1～999)を、3桁の文字列に整形して返却する。
		//
		//=========================================
		private string Int2Str4ColumnZ(int iint_Number)
		{
			// Pads to four digits: "000" loses one zero for each of 10, 100 and 1000 that the
			// number reaches, and the loop stops early below 10. For example, 5 gives "0005", 12
			// gives "0012", 123 gives "0123" and 1234 gives "1234".
			int Base;
			string Zeros="000";		// 初期化。

			for(Base=10; 1000>=Base;Base*=10)
			{
				if(1<=(iint_Number/Base))
				{
					Zeros=Zeros.Substring(0,Zeros.Length-1);	// "000"とすることで、最後の値に応じて所要の値を返却する。
				}
				else if(10==Base)
				{
					break;
				}
			}

			return Zeros+iint_Number.ToString();
		}

		//===============================================================================
		//
		// 新規ファイル生成用にkeyの値を取得して、番号を値から件名に変更して返却する処理。
		//
		//===============================================================================
		private string NextKey()
		{
			string key = string.Empty;

			// Free numbers come first; the counter only grows when the Delete list is empty. The
			// limit check lets the counter reach 9999, the largest four-digit key.
			if(0>=DeleteCount)
			{
				if(9999<(FusenCount+1))
				{
					MessageBox.Show("付箋紙作成の上限に達しました。これ以上の作成はできません。",
									"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					throw new Exception("付箋紙作成の上限に達しました。これ以上の作成はできません。");
				}

				// カウンター更新
				FusenCount++;
				// Key作成。
				key = Int2Str4ColumnZ(FusenCount);
			}
			else
			{
				key = DeleteManager.GetMinKey();
			}

			return key;
		}

		/// <summary>
		/// 付箋紙の複製・生成・復元処理。
		/// </summary>
		/// <param name="iint_Mode"></param>
		/// <param name="istr_Key"></param>
		/// <param name="istr_FilePathName"></param>
		/// <param name="istr_Text"></param>
		/// <returns></returns>
		private string MakeShow(int iint_Mode, string istr_Key, string istr_FilePathName, string istr_Text)
		{
			FusenForm Form;	// 付箋紙インスタンス変数。
			Thread Trd;				// 付箋紙格納用。

			// 処理別の必要情報(ファイル名・ファイルへの相対パス)を作成しておく。
			string FileName;	// 付箋紙へのフルパス(ファイル名を含む)を生成して渡す。
			// The modes work as follows. Mode 0 opens an existing file at the given path, as
			// Classify does. Mode 1 names a new file mf plus key plus ".ift" in the data folder,
			// as CreateFusen does. Mode 2 does the same but first copies the source note file
			// there, as Clone does; File.Copy throws IOException if that target file already
			// exists.
			switch(iint_Mode)
			{
				case 1:
					// 新規作成時。
					FileName = IniValtetra.DataPath + @"\mf" + istr_Key + ".ift";
					break;
				case 2:
					// 複製時。
					FileName = IniValtetra.DataPath + @"\mf" + istr_Key + ".ift";
					File.Copy(istr_FilePathName, FileName);	// 新規出力するファイル作成時のみ。
					break;
				default:
					// ファイルが存在している状態で付箋紙を作成する場合のみ。
					FileName = istr_FilePathName;
					break;
			}


			// ファイル作成・複製・復元へのフルパス(ファイル名を含む)を引渡し、付箋窓作成オブジェクトを新規生成する。
			try
			{
				Form = GenerateFusen(istr_Key, FileName);
			}
			catch(UnauthorizedAccessException UAE)
			{
				throw UAE;
			}
			catch(IOException IOE)
			{
				throw IOE;
			}

			//
			// ファイル操作を終えて後、強制的にメタデータ参照に切り替わる。
			// そのため、新規作成、復元作成時以外はメタデータのFormに対する設定はおこなわない。
			//
			if(1<=iint_Mode)
			{
				// Modes 1 and 2 get the default position and back color from the INI settings;
				// notes opened in mode 0 keep what their file holds.
				Form.SetDefaultForm(IniValtetra.Position, IniValtetra.BackColor);
			}
			// Only a brand-new note also gets the default font, font color and the starting text
			// passed in.
			if(1==iint_Mode)
			{
				Form.SetTextInfo(IniValtetra.FontInfo, IniValtetra.FontColor, istr_Text);
			}

			// 付箋紙は呼び出し元(Valtetra)のスレッドで表示する。スレッドは開始しない(隠された付箋紙と同じ)。
			Trd = new Thread(new ThreadStart(Form.StartForm));
			// The note is shown before it is registered. If the add then fails, the note window
			// stays open but is not tracked in Show.
			Form.Show();

			// 表示後、付箋紙をリストへ登録。
			try
			{
				ShowManager.AddManager(istr_Key, Form, Trd);
			}
			catch(ArgumentException AE)
			{
				// メッセージオーバーロードなし。この例外はやや致命的である。
				throw AE;
			}


			// The full path is returned so the caller can store its file name in the Item section.
			return FileName;
		}

		//========================================
		//
		// 付箋紙作成処理。
		// あらかじめINIファイルのSectionに付箋紙への参照が記載されていることを前提としている。
		//
		//========================================
		// ファイル作成時用。
		private void MakeHide(string istr_Key, string istr_FilePathName)
		{
			FusenForm Form;	// 付箋紙インスタンス変数。
			Thread Trd;				// 付箋紙格納用。

			// ファイル作成時へのフルパス(ファイル名を含む)を引渡し、付箋窓作成オブジェクトを新規生成する。
			try
			{
				Form = GenerateFusen(istr_Key, istr_FilePathName);
			}
			catch(UnauthorizedAccessException UAE)
			{
				throw UAE;
			}
			catch(IOException IOE)
			{
				throw IOE;
			}

			// スレッドは開始しない。表示は復元時に呼び出し元のスレッドでおこなう。
			Trd = new Thread(new ThreadStart(Form.StartForm));

			// 八つ場付箋紙をリストへ登録。
			try
			{
				// The form is built but neither shown nor started; MoveFusenshiShowFromHide shows
				// it later. A duplicate key is rethrown as a plain Exception, which Classify
				// catches and reports as a failed note load.
				HideManager.AddManager(istr_Key, Form, Trd);
			}
			catch(ArgumentException AE)
			{
				// メッセージオーバーロードなし。この例外はやや致命的である。
				throw new Exception(AE.Message);
			}

			// pass.
		}

		//==================
		// 欠番作成時用。
		//==================
		private void MakeDelete(string istr_Key)
		{
			// 八つ場付箋紙をリストへ登録。
			// (現行のバイナリを初期状態に戻すのは、FileConv.cs のInitialFileメソッドにおこなわせる。
			try
			{
				// A duplicate free number also becomes a plain Exception, so Classify reports it
				// and goes on with the next section.
				DeleteManager.AddManager(istr_Key, null, null);
			}
			catch(ArgumentException AE)
			{
				// メッセージオーバーロードなし。この例外はやや致命的である。
				throw new Exception(AE.Message);
			}

			// pass.
		}

		//====================
		// 付箋紙作成
		//====================
		private FusenForm GenerateFusen(string istr_Key, string istr_FilePathName)
		{
			FusenForm Form;						// 付箋紙インスタンス変数。

			// 付箋紙の作成。
			try
			{
				// Each note's copy and delete menu items are wired to Clone and Hide here, so
				// every note built this way raises them, whether it starts shown or hidden.
				Form = new FusenForm(
					istr_Key, istr_FilePathName);

				// メニューのイベントリンク処理。
				Form.MenuCopy.Click  +=new EventHandler(Clone);
				Form.MenuDelete.Click+=new EventHandler(Hide);
			}
			catch(UnauthorizedAccessException UAE)
			{
				// Access denial is reported here and rethrown; each caller up to the constructor
				// passes it on unchanged.
				MessageBox.Show("アクセスが拒否されました。アプリケーションを終了します。\r\n詳細:"+UAE.Message,
								"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw UAE;
			}
			catch(IOException IOE)
			{
				throw IOE;
			}

			return Form;
		}

//
// 付箋紙操作。
//

		//=========================
		// 付箋紙の生成(クローン)。
		//=========================
		public void Clone(object sender,System.EventArgs e)
		{
			// 付箋紙の複製準備。
			FusenCount++;
			// Unlike CreateFusen, Clone always takes the next counter number and does not reuse
			// free numbers from the Delete list.
			string key = Int2Str4ColumnZ(FusenCount);
			// 複製に失敗しても起動時の読み込みがこの番号で止まらないよう、先に欠番(2)として記載する。
			InsertFusenKey(key, "mf" + key + ".ift", ValtetraIni.CST_STATUS_DELETE);
			
			// 複製開始。
			try
			{
				// The sender is the clicked menu item; its parent menu leads to the note whose
				// file is copied.
				FusenForm Form = ((FusenMenu)((MenuItem)sender).Parent).ParentForm;

				// INIファイルへ記載のために必要なKey・付箋の情報を付箋の管理情報へ登録する拡張Sectionへ渡す。
				InsertFusenKey(key, MakeShow(2, key, Form.FilePathName, string.Empty), ValtetraIni.CST_STATUS_SHOW);
			}
			catch(UnauthorizedAccessException UAE)
			{
				throw UAE;
			}
			catch(Exception Ex)
			{
				// Failures other than access denial stop here with a message, and the placeholder
				// status 2 stays in the INI for that number.
				MessageBox.Show("付箋紙の複製に失敗しました。複製処理を中止します。\r\n詳細："+Ex.Message,
								"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//===========================
		// 付箋紙を隠す。
		//===
		public void Hide(object sender,System.EventArgs e)
		{
	      FusenForm Form = ((FusenMenu)((MenuItem)sender).Parent).ParentForm;
			// The note moves with its form and thread. It is added to Hide before being removed
			// from Show, so a duplicate key leaves it in Show. The form stays alive and only
			// becomes invisible.
			ManagerObject MO = ShowManager.GetObject(Form.Key);

			// 付箋紙をスレッドごとHideへ移動。
			try
			{
				HideManager.AddManager(MO.Fusenshi.Key, MO.Fusenshi, MO.FusenTrd);
			}
			catch(ArgumentException AE)
			{
				MessageBox.Show("重複登録が発生しました。登録処理を中止します。\r\n詳細："+AE.Message,
								"Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw AE;
			}

			InsertFusenKey(MO.Fusenshi.Key, MO.Fusenshi.FilePathName, ValtetraIni.CST_STATUS_HIDE);

			// 付箋紙を不可視にする。Show側は破棄。
			// ==>スレッドの終了を用意する。
			MO.Fusenshi.Hide();
			ShowManager.RemoveManager(MO.Fusenshi.Key);

			// pass.
		}
		//===============================
		// 付箋紙を隠す(非表示)・表示する切替操作。
		//===
		public void HideShow(object sender,System.EventArgs e)
		{
			ICollection c = null;
			IEnumerator enu = null;
			MenuItem HideItem=(MenuItem)sender;

			// Only notes in the Show list are toggled; notes in the Hide list stay hidden. The
			// menu text decides the direction, so it must match the checked literal exactly.
			c = ShowManager.Keys;
			enu = c.GetEnumerator();
			if(HideItem.Text.Equals("付箋紙を隠す"))
			{
				// 「付箋紙を全て隠す」動作を実行。数だけ反復。
				while(enu.MoveNext())
				{
					ShowManager.GetObject((string)enu.Current).Fusenshi.Hide();
				}

			// 文言を「付箋紙を表示」に変更。
			HideItem.Text="付箋紙を表示";
			}
			else
			{
				// 「付箋紙を表示」動作を実行。数だけ反復。
				while(enu.MoveNext())
				{
					ShowManager.GetObject((string)enu.Current).Fusenshi.Show();
				}

			// 文言を「付箋紙を隠す」に変更。
			HideItem.Text="付箋紙を隠す";
			}
			
			// pass.
		}
	}
}
