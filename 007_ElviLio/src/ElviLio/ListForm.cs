/*
 * Shows a dialog that lists the sticky-note files (*.ift) in a data folder, lets the user preview
 * one note's body and choose an insert position. On Load, MakeList reads each file into an
 * IniFusenText, stores it in a table keyed by its file name without extension, and adds one list
 * row per file. Selecting a row looks the note up again by that key and fills the read-only text
 * box. ReadText and SelectRadio expose the previewed body and the chosen position to the dialog's
 * owner, and the Insert button is enabled only while a row is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Fusen;

namespace ElviLio
{
	/// <summary>
	/// 貼付情報リスト選択画面処理クラス
	/// </summary>
	public class ListForm : System.Windows.Forms.Form
	{
		//--------------------------
		// クラス定数
		//--------------------------
		public const	int		CST_DEFAULT_POINT	= 0;		// デフォルト位置
		/// <summary>
		/// SelectRadio returns CST_DEFAULT_POINT (0) when the cursor-position option is checked and
		/// CST_USER_POINT (1) otherwise.
		/// </summary>
		public const	int		CST_USER_POINT		= 1;		// 指定された位置

		/// <summary>
		/// コンポーネント
		/// </summary>
		private System.Windows.Forms.GroupBox		groupBox1;
		private System.Windows.Forms.TextBox		GTXB_Text;
		private System.Windows.Forms.Button			GBTN_Insert;
		private System.Windows.Forms.Button			GBTN_Cancel;
		private System.Windows.Forms.RadioButton	GRBN_PositionHere;
		private System.Windows.Forms.RadioButton	GRBN_PositionInsert;
		private System.Windows.Forms.ListView		GLVW_Fusenshi;
		private System.Windows.Forms.ColumnHeader	GCLH_Title;
		private System.Windows.Forms.ColumnHeader	GCLH_Text;
		private System.Windows.Forms.ColumnHeader	GCLH_File;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		//--------------------------
		// 変数
		//--------------------------
		private	string		GSTR_DataPath	= String.Empty;			// 付箋Ｉ／Ｆフォルダー
		/// <summary>
		/// Maps a file name without extension to its loaded IniFusenText, and is filled in
		/// MakeList.
		/// </summary>
		private Hashtable	GHAS_FusenMan;							// 付箋情報名管理テーブル
		/// <summary>
		/// Holds the paths in the order Directory.GetFiles returned them; rows are added in the
		/// same order, so a row index is also an index into this array.
		/// </summary>
		private	String[]	GSTR_Files;								// 付箋情報名リスト配列

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="istr_DataPath"> 付箋データフォルダー</param>
		public ListForm(String istr_DataPath)
		{
			GHAS_FusenMan	= new Hashtable();
			GSTR_DataPath	= istr_DataPath;
			// フォーム構築
			InitializeComponent();
		}
		/// <summary>
		/// リソースのクリーンアップ
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent(){
			this.GTXB_Text = new System.Windows.Forms.TextBox();
			this.GBTN_Insert = new System.Windows.Forms.Button();
			this.GBTN_Cancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.GRBN_PositionHere = new System.Windows.Forms.RadioButton();
			this.GRBN_PositionInsert = new System.Windows.Forms.RadioButton();
			this.GLVW_Fusenshi = new System.Windows.Forms.ListView();
			this.GCLH_File = new System.Windows.Forms.ColumnHeader();
			this.GCLH_Title = new System.Windows.Forms.ColumnHeader();
			this.GCLH_Text = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// GTXB_Text
			// 
			this.GTXB_Text.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GTXB_Text.HideSelection = false;
			this.GTXB_Text.Location = new System.Drawing.Point(160, 160);
			this.GTXB_Text.Multiline = true;
			this.GTXB_Text.Name = "GTXB_Text";
			this.GTXB_Text.ReadOnly = true;
			this.GTXB_Text.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.GTXB_Text.Size = new System.Drawing.Size(224, 144);
			this.GTXB_Text.TabIndex = 1;
			this.GTXB_Text.TabStop = false;
			this.GTXB_Text.Text = "";
			// 
			// GBTN_Insert
			// 
			this.GBTN_Insert.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.GBTN_Insert.Enabled = false;
			this.GBTN_Insert.Location = new System.Drawing.Point(160, 312);
			this.GBTN_Insert.Name = "GBTN_Insert";
			this.GBTN_Insert.Size = new System.Drawing.Size(112, 23);
			this.GBTN_Insert.TabIndex = 4;
			this.GBTN_Insert.Text = "挿入";
			// 
			// GBTN_Cancel
			// 
			this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Cancel.Location = new System.Drawing.Point(280, 312);
			this.GBTN_Cancel.Name = "GBTN_Cancel";
			this.GBTN_Cancel.Size = new System.Drawing.Size(104, 23);
			this.GBTN_Cancel.TabIndex = 6;
			this.GBTN_Cancel.Text = "キャンセル";
			this.GBTN_Cancel.Click += new System.EventHandler(this.Click_CancelBtn);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.GRBN_PositionHere);
			this.groupBox1.Controls.Add(this.GRBN_PositionInsert);
			this.groupBox1.Location = new System.Drawing.Point(8, 232);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(144, 72);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "挿入位置の指定";
			// 
			// GRBN_PositionHere
			// 
			this.GRBN_PositionHere.Checked = true;
			this.GRBN_PositionHere.Location = new System.Drawing.Point(8, 16);
			this.GRBN_PositionHere.Name = "GRBN_PositionHere";
			this.GRBN_PositionHere.Size = new System.Drawing.Size(128, 24);
			this.GRBN_PositionHere.TabIndex = 2;
			this.GRBN_PositionHere.TabStop = true;
			this.GRBN_PositionHere.Text = "現在のカーソル位置";
			// 
			// GRBN_PositionInsert
			// 
			this.GRBN_PositionInsert.Location = new System.Drawing.Point(8, 40);
			this.GRBN_PositionInsert.Name = "GRBN_PositionInsert";
			this.GRBN_PositionInsert.Size = new System.Drawing.Size(128, 24);
			this.GRBN_PositionInsert.TabIndex = 3;
			this.GRBN_PositionInsert.Text = "挿入位置を指定";
			// 
			// GLVW_Fusenshi
			// 
			this.GLVW_Fusenshi.AllowColumnReorder = true;
			this.GLVW_Fusenshi.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.GCLH_File,
																							this.GCLH_Title,
																							this.GCLH_Text});
			this.GLVW_Fusenshi.FullRowSelect = true;
			this.GLVW_Fusenshi.LabelWrap = false;
			this.GLVW_Fusenshi.Location = new System.Drawing.Point(8, 8);
			this.GLVW_Fusenshi.MultiSelect = false;
			this.GLVW_Fusenshi.Name = "GLVW_Fusenshi";
			this.GLVW_Fusenshi.Size = new System.Drawing.Size(376, 152);
			this.GLVW_Fusenshi.TabIndex = 0;
			this.GLVW_Fusenshi.View = System.Windows.Forms.View.Details;
			this.GLVW_Fusenshi.SelectedIndexChanged += new System.EventHandler(this.SelectedChange_ListItem);
			// 
			// GCLH_File
			// 
			this.GCLH_File.Text = "";
			this.GCLH_File.Width = 45;
			// 
			// GCLH_Title
			// 
			this.GCLH_Title.Text = "タイトル";
			this.GCLH_Title.Width = 97;
			// 
			// GCLH_Text
			// 
			this.GCLH_Text.Text = "本文";
			this.GCLH_Text.Width = 230;
			// 
			// ListForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(394, 343);
			this.Controls.Add(this.GLVW_Fusenshi);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.GBTN_Cancel);
			this.Controls.Add(this.GBTN_Insert);
			this.Controls.Add(this.GTXB_Text);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "付箋紙読み込み";
			this.Load += new System.EventHandler(this.Load_Form);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// プロパティ：挿入時の挿入位置選択指定
		/// </summary>
		public int SelectRadio
		{
			get
			{
				// For example, with the second option checked, this returns 1.
				if( GRBN_PositionHere.Checked )
				{
					return CST_DEFAULT_POINT;
				}
				else
				{
					return CST_USER_POINT;
				}
			}
			// The setter ignores its value, so the choice comes only from the radio buttons.
			set
			{}
		}
		/// <summary>
		/// プロパティ：読み込みから変換されたテキストデータ
		/// </summary>
		public String ReadText
		{
			get
			{
				// This is empty when no row is selected, because deselecting clears the box.
				return GTXB_Text.Text;
			}
			set
			{}
		}
		/// <summary>
		/// プロパティ：リスト用挿入ボタンの外部アクセス窓口
		/// </summary>
		public Button InsertButton
		{
			get
			{
				// Insert has DialogResult OK, so clicking it closes the dialog with that result.
				return GBTN_Insert;
			}
			set
			{}
		}
		//--------------------------------
		// メソッド
		//--------------------------------
		/// <summary>
		/// リスト作成
		/// </summary>
		private void MakeList()
		{
			// 付箋紙情報のリストのファイル群取得エラーチェック
			try
			{
				// GetFiles throws if the folder is missing or unreadable; each handler shows a
				// message box and rethrows, so the Load handler fails as well.
				GSTR_Files = Directory.GetFiles( GSTR_DataPath, "*.ift" );
			}
			catch( UnauthorizedAccessException Exc )
			{
				MessageBox.Show( "Ｉ／Ｏ、又はセキュリティ・エラーが発生しました。\r\n" + "詳細：" + Exc.Message, "Valtetra Plugin",
					    MessageBoxButtons.OK, MessageBoxIcon.Error );
				throw;
			}
			catch( DirectoryNotFoundException Exc )
			{
				MessageBox.Show( "ディレクトリーエラーが発生しました。\r\n" + "詳細：" + Exc.Message, "Valtetra Plugin",
					    MessageBoxButtons.OK, MessageBoxIcon.Error );
				throw;
			}
			catch( Exception Exc )
			{
				MessageBox.Show( "エラーが発生しました。\r\n" + "詳細：" + Exc.Message, "Valtetra Plugin",
					    MessageBoxButtons.OK, MessageBoxIcon.Error );
				throw;
			}
			// 付箋紙情報読み出し・リスト作成
			if( 0 < GSTR_Files.Length )
			{
				IniFusenText	WIFT_FusenText;
				ListViewItem	WLVI_LVI;
				// 管理ファイル群を回して、付箋紙情報の読み出し
				foreach( string istr_file in GSTR_Files )
				{
					WIFT_FusenText = new IniFusenText( istr_file );
					// Hashtable.Add throws ArgumentException if the key is already present.
					GHAS_FusenMan.Add( Path.GetFileNameWithoutExtension( istr_file ), WIFT_FusenText );
					String[] str_Items = {
											Path.GetFileNameWithoutExtension( istr_file ),
											WIFT_FusenText.Title, WIFT_FusenText.Text
										};
					WLVI_LVI = new ListViewItem( str_Items );
					// リストビューに項目追加
					GLVW_Fusenshi.Items.Add( WLVI_LVI );
				}
			}
		}
		/// <summary>
		/// 画面ロード・リスト作成処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Load_Form(Object sender, System.EventArgs e)
		{
			// The Window colour replaces the grey that a read-only text box gets by default.
			GTXB_Text.BackColor = Color.FromName( "Window" );
			try
			{
				MakeList();
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// リスト選択変更で、内容表示処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectedChange_ListItem(Object sender, System.EventArgs e)
		{
			// Looks up the note by the first selected row's index into GSTR_Files, then by file
			// name in GHAS_FusenMan. A selection change can fire with nothing selected, which
			// clears the preview.
			String			str_Key;
			IniFusenText	WIFT_FusenText;
			// 項目選択が、ゼロならば、テキストクリアして終了
			if( 0 >= GLVW_Fusenshi.SelectedIndices.Count )
			{
				GTXB_Text.Text = String.Empty;
				// Keeping Insert disabled here means the dialog can close with OK only while a
				// note is previewed.
				GBTN_Insert.Enabled = false;
				return;
			}
			// 選択インデックスからファイル名整形
			str_Key = Path.GetFileNameWithoutExtension( GSTR_Files[ GLVW_Fusenshi.SelectedIndices[0] ] );
			// ファイル名から、管理テーブル入力したクラス取得
			WIFT_FusenText = (IniFusenText)GHAS_FusenMan[str_Key];
			// 本文テキスト設定
			GTXB_Text.Text = WIFT_FusenText.Text;
			// 挿入指示有効
			GBTN_Insert.Enabled = true;
		}
		/// <summary>
		/// キャンセル処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Click_CancelBtn(Object sender, System.EventArgs e)
		{
			// 画面破棄処理
			Close();
		}
	}
}
