/*
 * Lists the notes held in FusenManager.HideManager and lets the user move the selected one either
 * into DeleteManager (Erase) or into ShowManager (Restore). On Load the dialog is placed at the
 * bottom-right of the screen's working area, and MakeList adds one row per HideManager key, with
 * the key kept in the first column. Selecting a row enables both action buttons. Each button
 * passes a mode string to ChangeStatus, which moves the note by that key and then removes its row.
 * An ArgumentException from a move is shown in a message box and closes the dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valtetra
{
	/// <summary>
	/// DeleteListForm の概要の説明です。
	/// </summary>
	public class DeleteListForm : System.Windows.Forms.Form
	{

		#region 定数定義
		// ----------------------------
		// 削除付箋紙一覧画面処理モード定数
		// ----------------------------
		private const string CST_MODE_ERASE = "Erase";		                    //抹消モード定数
		/// <summary>
		/// ChangeStatus compares its argument against these two strings with Equals, so callers
		/// must pass one of these constants exactly.
		/// </summary>
		private const string CST_MODE_SHOW = "Show";		                    //復元モード定数
		#endregion


		/// <summary>
		/// Key column, which has an empty header and a 37-pixel width; ChangeStatus reads
		/// SubItems[0] of the selected row from it.
		/// </summary>
		private System.Windows.Forms.ColumnHeader GCLH_Key;
		private System.Windows.Forms.ColumnHeader GCLH_Title;
		private System.Windows.Forms.ColumnHeader GCLH_Text;
		/// <summary>
		/// Starts disabled and is enabled only by Selected_ListView while a row is selected.
		/// </summary>
		private System.Windows.Forms.Button GBTN_Erase;
		private System.Windows.Forms.Button GBTN_Restore;
		private System.Windows.Forms.Button GBTN_Close;
		/// <summary>
		/// Single-selection, full-row details list holding one row per hidden note.
		/// </summary>
		private System.Windows.Forms.ListView GLVW_Delete;
		private System.ComponentModel.Container components = null;

		#region メンバ変数
		/// <summary>
		/// Owner of the show, hide and delete collections; every list and move operation in this
		/// dialog goes through it.
		/// </summary>
		private FusenManager GMAN_Fusenshi;
		private ValtetraIni GINI_Valtetra;			// メティックコントロールファイルオブジェクト格納変数
		#endregion

		#region メソッド
		#region 初期化・破棄処理
		/// <summary>
		/// Both references are stored after InitializeComponent, so they are set before the Load
		/// event runs MakeList.
		/// </summary>
		public DeleteListForm(FusenManager iman_Fusenshi, ValtetraIni iini_Valtetra)
		{
			InitializeComponent();
			this.GMAN_Fusenshi = iman_Fusenshi;
			this.GINI_Valtetra = iini_Valtetra;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#endregion
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// StartPosition is Manual so the Location set in Load_Form takes effect. The Close button
		/// is both AcceptButton and CancelButton, so Enter and Esc both close the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.GLVW_Delete = new System.Windows.Forms.ListView();
			this.GCLH_Key = new System.Windows.Forms.ColumnHeader();
			this.GCLH_Title = new System.Windows.Forms.ColumnHeader();
			this.GCLH_Text = new System.Windows.Forms.ColumnHeader();
			this.GBTN_Erase = new System.Windows.Forms.Button();
			this.GBTN_Restore = new System.Windows.Forms.Button();
			this.GBTN_Close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// GLVW_Delete
			// 
			this.GLVW_Delete.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.GCLH_Key,
																						  this.GCLH_Title,
																						  this.GCLH_Text});
			this.GLVW_Delete.FullRowSelect = true;
			this.GLVW_Delete.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.GLVW_Delete.LabelWrap = false;
			this.GLVW_Delete.Location = new System.Drawing.Point(8, 8);
			this.GLVW_Delete.MultiSelect = false;
			this.GLVW_Delete.Name = "GLVW_Delete";
			this.GLVW_Delete.Size = new System.Drawing.Size(400, 216);
			this.GLVW_Delete.TabIndex = 1;
			this.GLVW_Delete.View = System.Windows.Forms.View.Details;
			this.GLVW_Delete.SelectedIndexChanged += new System.EventHandler(this.Selected_ListView);
			// 
			// GCLH_Key
			// 
			this.GCLH_Key.Text = "";
			this.GCLH_Key.Width = 37;
			// 
			// GCLH_Title
			// 
			this.GCLH_Title.Text = "タイトル";
			this.GCLH_Title.Width = 132;
			// 
			// GCLH_Text
			// 
			this.GCLH_Text.Text = "本文";
			this.GCLH_Text.Width = 227;
			// 
			// GBTN_Erase
			// 
			this.GBTN_Erase.Enabled = false;
			this.GBTN_Erase.Location = new System.Drawing.Point(416, 24);
			this.GBTN_Erase.Name = "GBTN_Erase";
			this.GBTN_Erase.Size = new System.Drawing.Size(72, 32);
			this.GBTN_Erase.TabIndex = 2;
			this.GBTN_Erase.Text = "抹消";
			this.GBTN_Erase.Click += new System.EventHandler(this.Click_EraseBtn);
			// 
			// GBTN_Restore
			// 
			this.GBTN_Restore.Enabled = false;
			this.GBTN_Restore.Location = new System.Drawing.Point(416, 80);
			this.GBTN_Restore.Name = "GBTN_Restore";
			this.GBTN_Restore.Size = new System.Drawing.Size(72, 32);
			this.GBTN_Restore.TabIndex = 3;
			this.GBTN_Restore.Text = "復元";
			this.GBTN_Restore.Click += new System.EventHandler(this.Click_RestoreBtn);
			// 
			// GBTN_Close
			// 
			this.GBTN_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Close.Location = new System.Drawing.Point(416, 200);
			this.GBTN_Close.Name = "GBTN_Close";
			this.GBTN_Close.Size = new System.Drawing.Size(72, 24);
			this.GBTN_Close.TabIndex = 0;
			this.GBTN_Close.Text = "閉じる";
			this.GBTN_Close.Click += new System.EventHandler(this.Click_CloseBtn);
			// 
			// DeleteListForm
			// 
			this.AcceptButton = this.GBTN_Close;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.GBTN_Close;
			this.ClientSize = new System.Drawing.Size(498, 231);
			this.Controls.Add(this.GBTN_Close);
			this.Controls.Add(this.GBTN_Restore);
			this.Controls.Add(this.GBTN_Erase);
			this.Controls.Add(this.GLVW_Delete);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteListForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "削除付箋紙一覧";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);

		}
		#endregion

		#region プロパティ

		#region 表示用ハッシュテーブルプロパティ
		/// <summary>表示付箋用ハッシュテーブルプロパティ</summary>
		private Manager ShowMan   
		{
			// Reads through GMAN_Fusenshi on every access, so it always reflects that manager's
			// current collection; the empty setter discards assigned values.
			get { return GMAN_Fusenshi.ShowManager; }
			set {  }
		}
		#endregion

		#region 隠し付箋用ハッシュテーブルプロパティ
		/// <summary>隠し付箋用ハッシュテーブルプロパティ</summary>
		private Manager HideMan   
		{
			get { return GMAN_Fusenshi.HideManager; }
			set {  }
		}
		#endregion

		#region 破棄用ハッシュテーブルプロパティ
		/// <summary>破棄付箋用ハッシュテーブルプロパティ</summary>
		private Manager Delete   
		{
			get { return GMAN_Fusenshi.DeleteManager; }
			set {  }
		}
		#endregion
		#endregion

		#region メソッド

		#region MakeList(リスト生成)
		/** 
			*************************************************************
			* @brief  
			* リスト生成
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			*             特になし
			* @date       2005/10/10
			* @par        制御内容
			*             ・隠し付箋一覧を元に付箋紙一覧を表示する
			* @exception  
			*             特になし
			*************************************************************
		**/
		private void MakeList()
		{
			// Replaced only when HideMan has entries; with zero entries the list is left empty and
			// this array is never read.
			string[]   sarr_HashKey          = new string[1];                 // キー格納文字列配列宣言

			// ----------------------------------------
			// ハッシュテーブルが０件でない
			// ----------------------------------------
			if (0 < this.HideMan.Count)
			{
				// ----------------------------------------
				// キーコレクションを生成、配列数を取得して
				// 文字列配列のサイズを指定
				// ----------------------------------------
				System.Collections.ICollection icl_Key      = this.HideMan.Keys;
				// The keys are copied into a string array sized to the key count, so each key must
				// be a string for CopyTo to succeed.
				sarr_HashKey                         = new string[icl_Key.Count];
				// ----------------------------------------
				// キーコレクションを文字列配列にコピー
				// ----------------------------------------
				icl_Key.CopyTo(sarr_HashKey, 0);	

				ListViewItem itm;
				// Hashtable key order is unspecified, so rows appear in hash order rather than
				// sorted by key.
				foreach (string key in sarr_HashKey)
				{
					// ----------------------------------------
					// リストビューアイテムにリストビューを設定
					// ----------------------------------------
					string[] sarr_Items = {key, this.HideMan.GetObject(key).Fusenshi.Title, this.HideMan.GetObject(key).Fusenshi.Get100Text()};

					// Builds a row from three columns: the key, the note's Title, and the result
					// of Get100Text, matching the key, title and body headers.
					itm = new ListViewItem(sarr_Items);

					this.GLVW_Delete.Items.Add(itm);
				}
			}

		}
		#endregion

		#region ChangeStatus(ステータス変更)
		/** 
			*************************************************************
			* @brief  
			* ステータス変更
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			*             特になし
			* @date       2005/12/22
			* @par        制御内容
			*             ・引数と、選択されているリスト一件の情報を元に
			*             ・隠し付箋一覧の各付箋紙の動作状態、表示状態を切り換える
			* @exception  
			*             特になし
			*************************************************************
		**/
		private void ChangeStatus(string str_Mode)
		{
			// ----------------------------------------
			// ListViewの表示内容更新を保留
			// ----------------------------------------
			this.GLVW_Delete.BeginUpdate();
			// ----------------------------------------
			// ListViewから選択されたユニーク情報を
			// 抹消または公開一覧に移動を行う
			// ----------------------------------------
			ListViewItem itemSelect = this.GLVW_Delete.Items[this.GLVW_Delete.SelectedIndices[0]];
			// Any other mode string matches neither branch, but the selected row is still removed
			// below.
			if (str_Mode.Equals(CST_MODE_ERASE))
			{
				try
				{
					// The key comes from the first column filled by MakeList, so the row and the
					// hide-collection entry stay matched.
					GMAN_Fusenshi.MoveFusenshiDeleteFromHide(itemSelect.SubItems[0].Text);
				}
				catch (System.ArgumentException expn)
				{
					// Rethrows to the click handler. The row is then not removed, and the handler
					// closes the dialog.
					throw expn;
				}
			}
			else if (str_Mode.Equals(CST_MODE_SHOW))
			{
				try
				{
					// Same key lookup as the erase branch, but the note is moved into the show
					// collection instead.
					GMAN_Fusenshi.MoveFusenshiShowFromHide(itemSelect.SubItems[0].Text);
				}
				catch (System.ArgumentException expn)
				{
					throw expn;
				}
			}
			// ----------------------------------------
			// ListViewの現在選択されている一件目を削除
			// ----------------------------------------
			this.GLVW_Delete.Items.RemoveAt(this.GLVW_Delete.SelectedIndices[0]);
			// Pairs with the BeginUpdate at the start so the list redraws once, after the row is
			// removed.
			this.GLVW_Delete.EndUpdate();

		}
		#endregion

		#region Load_Form(フォーム読込)
		/// <summary>削除付箋紙一覧フォームの読込みイベント制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Load_Form(object sender, System.EventArgs e)
		{
			Point pt = new Point(0);                                    // ディスプレイ画面描画領域取得用変数宣言
			Rectangle rct_Work = Screen.GetWorkingArea(pt);             // ディスプレイ画面描画領域取得

			// Right and bottom edges are aligned, e.g. a 1280×984 work area and a 504×258 form
			// give a location of (776, 726).
			this.Location = new Point(rct_Work.Right - this.Bounds.Width, rct_Work.Bottom - this.Bounds.Height); // ダイアログを右下に表示

			// Filling runs after positioning, so the list is built each time the dialog loads.
			this.MakeList();
		}
		#endregion

		#region Selected_ListView(リスト選択)
		/// <summary>リスト選択変更イベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Selected_ListView(object sender, System.EventArgs e)
		{
			// ----------------------------------------
			// 選択有無により抹消・復元Btnを切り換える
			// ----------------------------------------
			if (0 < this.GLVW_Delete.SelectedIndices.Count)
			{
				// MultiSelect is false, so at most one row is selected; ChangeStatus relies on
				// this row existing when it reads SelectedIndices[0].
				this.GBTN_Erase.Enabled = true;
				this.GBTN_Restore.Enabled = true;
				return;
			}
			// Reached when the selection becomes empty, for example after a row is removed, so
			// neither action can run without a target.
			this.GBTN_Erase.Enabled = false;
			this.GBTN_Restore.Enabled = false;
		}
		#endregion

		#region Click_EraseBtn(抹消Btnクリック)
		/// <summary>抹消Btnクリックイベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Click_EraseBtn(object sender, System.EventArgs e)
		{
			try
			{
				// Only ArgumentException is caught here; any other exception from the move
				// propagates out of the handler.
				this.ChangeStatus(CST_MODE_ERASE);
			}
			catch (System.ArgumentException expn)
			{
				// Reports a duplicate registration with the exception's message and then closes
				// the dialog, discarding the rest of the list.
				MessageBox.Show("重複登録が発生しました。ダイアログを閉じます。\r\n詳細：" + expn.Message, "Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.Close();
			}
		}
		#endregion

		#region Click_RestoreBtn(復元Btnクリック)
		/// <summary>復元Btnクリックイベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Click_RestoreBtn(object sender, System.EventArgs e)
		{
			try
			{
				// Same flow as the Erase handler, but passes the restore mode so the note goes to
				// the show collection.
				this.ChangeStatus(CST_MODE_SHOW);
			}
			catch (System.ArgumentException expn)
			{
				MessageBox.Show("重複登録が発生しました。ダイアログを閉じます。\r\n詳細：" + expn.Message, "Valtetra", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.Close();
			}
		}
		#endregion

		#region Click_CloseBtn(閉じるBtnクリック)
		/// <summary>閉じるBtnクリックイベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Click_CloseBtn(object sender, System.EventArgs e)
		{
			// The button's DialogResult is Cancel, so a modal caller sees Cancel whichever way the
			// dialog is closed.
			this.Close();
		}
		#endregion
		#endregion

	}
}
