/*
 * Builds the note's right-click menu of eight items, two of which are separators, and routes each
 * choice back to the FusenForm set in ParentForm. Title and option edits open modal dialogs filled
 * from the form's properties, and they write back through those same properties only when the
 * dialog returns OK. Body editing launches an external program. The top-most item toggles
 * FormTopMost, whose setter in turn updates this menu's check mark. ParentForm must be set before
 * any handler runs, because every handler reads it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace Fusen
{
	/// <summary>
	/// FusenMenu の概要の説明
	/// </summary>
	public class FusenMenu : ContextMenu {

		#region フィールド
		/// <summary>
		/// Back reference set through ParentForm; it is null until then.
		/// </summary>
		private FusenForm		GFRM_Fusen;
		private MenuItem GMNI_TextEdit;
		private MenuItem GMNI_TitleEdit;
		private MenuItem GMNI_Option;
		private MenuItem menuItem1;
		/// <summary>
		/// Copy and Delete get no Click handler here; other code attaches one through the Copy and
		/// Delete properties.
		/// </summary>
		private MenuItem GMNI_Copy;
		private MenuItem GMNI_Delete;
		private MenuItem menuItem2;
		private MenuItem GMNI_TopMost;

		#endregion

		#region プロパティ

		/// <summary>
		/// 親フォーム性追加
		/// </summary>
		/// <returns>親フォームプロパティ値</returns>
		public FusenForm ParentForm {
			get{
				return GFRM_Fusen;
			}
			set{
				GFRM_Fusen = value;
			}
		}

		/// <summary>
		/// 常に最前面表示の有無
		/// </summary>
		/// <returns>常に最前面表示の有無プロパティ値</returns>
		public bool TopMost {
			get{
				// The check mark also serves as the top-most state that Click_TopMostMenu reads.
				return GMNI_TopMost.Checked;
			}
			set{
				GMNI_TopMost.Checked = value;
			}
		}

		/// <summary>
		/// 本文コピー：下位オブジェクトからコピー操作アクセス用
		/// </summary>
		/// <returns>本文コピープロパティ値</returns>
		public MenuItem Copy {
			get{
				return GMNI_Copy;
			}
			set{
			}
		}

		/// <summary>
		/// 本文削除：下位オブジェクトから削除操作アクセス用
		/// </summary>
		/// <returns>本文削除プロパティ値</returns>
		public MenuItem Delete {
			get{
				return GMNI_Delete;
			}
			set{
			}
		}
		#endregion

		#region コンストラクタ / デストラクタ

		/// <summary>
		/// インスタンス初期化
		/// </summary>
		public FusenMenu() {
			this.GMNI_TextEdit = new MenuItem();
			this.GMNI_TitleEdit = new MenuItem();
			this.GMNI_Option = new MenuItem();
			this.menuItem1 = new MenuItem();
			this.GMNI_Copy = new MenuItem();
			this.GMNI_Delete = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.GMNI_TopMost = new MenuItem();
			// The array order sets the on-screen order and matches the Index values 0 to 7 below.
			this.MenuItems.AddRange(new MenuItem[] { 
													 this.GMNI_TextEdit,
													 this.GMNI_TitleEdit,
													 this.GMNI_Option,
													 this.menuItem1,
													 this.GMNI_Copy,
													 this.GMNI_Delete,
													 this.menuItem2,
													 this.GMNI_TopMost});
			// 
			// GMNI_TextEdit
			// 
			this.GMNI_TextEdit.Index = 0;
			this.GMNI_TextEdit.Text = "本文編集";
			this.GMNI_TextEdit.Click	+= new EventHandler(this.Click_TextEditMenu);
			// 
			// GMNI_TitleEdit
			// 
			this.GMNI_TitleEdit.Index = 1;
			this.GMNI_TitleEdit.Text = "タイトル編集";
			this.GMNI_TitleEdit.Click	+= new EventHandler(this.Click_TitleEditMenu);
			// 
			// GMNI_Option
			// 
			this.GMNI_Option.Index = 2;
			this.GMNI_Option.Text = "オプション";
			this.GMNI_Option.Click	+= new EventHandler(this.Click_OptionMenu);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			// A text of a single dash turns the item into a separator line.
			this.menuItem1.Text = "-";
			// 
			// GMNI_Copy
			// 
			this.GMNI_Copy.Index = 4;
			this.GMNI_Copy.Text = "コピー";
			// 
			// GMNI_Delete
			// 
			this.GMNI_Delete.Index = 5;
			this.GMNI_Delete.Text = "削除";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// GMNI_TopMost
			// 
			this.GMNI_TopMost.Index = 7;
			this.GMNI_TopMost.Text = "常に手前に表示";
			this.GMNI_TopMost.Click	+= new EventHandler(this.Click_TopMostMenu);
		}
		#endregion

		#region コンテキストメニュー欄操作処理
		/// <summary>
		/// EVENT：本文メニュー選択時処理（本文編集）
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_TextEditMenu(object sender, System.EventArgs e) {

			// ファイル名を含まないパスの作成
			string RimFileName;
			string RimFilePath;

			// Example: a FilePathName of C:\App\data\n1.ift gives \data\n1.ift. Removing that
			// leaves C:\App, where PlainMemo.exe is looked for.
			RimFileName = "\\data\\" + Path.GetFileName(ParentForm.FilePathName);
			RimFilePath = ParentForm.FilePathName.Replace(RimFileName, "");

			// PlainMemo.exeでファイル開く
			try {
				// The whole note path is passed in quotes after FusenEdit so that spaces survive.
				// Only Win32Exception, raised when the program cannot start, is reported.
				Process.Start(Path.Combine(RimFilePath, "PlainMemo.exe"), "FusenEdit \"" + ParentForm.FilePathName + "\"");
			}
			catch ( System.ComponentModel.Win32Exception e1 ) {
				MessageBox.Show("PlainMemoのオープンエラーです。起動処理を中止します。\r\n詳細：" + e1.Message, "Valtetra",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// EVENT：タイトルメニュー選択時処理（タイトル編集）
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_TitleEditMenu(object sender, System.EventArgs e) {

			TitleEditForm TEF_Title = new TitleEditForm();

			// プロパティ連携
			TEF_Title.Title			= ParentForm.Title;

			// タイトル編集ウィンドウ表示
			if ( DialogResult.OK == TEF_Title.ShowDialog(ParentForm) ) {
				// Goes through ParentForm.Title, which saves into the data object and refreshes
				// the title box. Cancel leaves everything as it was.
				ParentForm.Title	= TEF_Title.Title;
			}
			TEF_Title.Close();

		}

		/// <summary>
		/// EVENT：オプション欄選択時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_OptionMenu(object sender, System.EventArgs e) {

			OptionForm OPT_Form = new OptionForm();

			// プロパティ連携
			OPT_Form.BackGroundColor = ParentForm.BackGroundColor;
			OPT_Form.FontColor		= ParentForm.FontColor;
			OPT_Form.FontInfo		= ParentForm.FontInfo;

			// オプションウィンドウ表示
			if ( DialogResult.OK == OPT_Form.ShowDialog(ParentForm) ) {
				// The three values are copied back only on OK, through the form's setters, which
				// store them and update the controls.
				ParentForm.BackGroundColor = OPT_Form.BackGroundColor;
				ParentForm.FontColor = OPT_Form.FontColor;
				ParentForm.FontInfo = OPT_Form.FontInfo;
			}
			OPT_Form.Close();
		}

		/// <summary>
		/// EVENT：常に最前面表示変更時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_TopMostMenu(object sender, System.EventArgs e) {

			// 常に最前面表示ならば、常に最前面表示無しへ変更する
			if ( GMNI_TopMost.Checked ) {
				// The check mark is not changed here. FormTopMost's setter sets this menu's
				// TopMost, and that flips GMNI_TopMost.Checked.
				ParentForm.FormTopMost = false;
			// 常に最前面表示でなければ、常に最前面表示へ変更する
			}
			else {
				ParentForm.FormTopMost = true;
			}
		}

		#endregion
	}
}
