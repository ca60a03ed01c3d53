/*
 * Shows an on-screen preview of a SettingDoc's text. The constructor binds a PrintPreviewDialog to
 * the SettingDoc's PrintDocument. ShowPview then resets the line counters and confirms there is
 * text. It sizes and places the dialog, switches the document to a standard print controller, and
 * opens the preview modally. The preview draws its pages through SettingDoc's PrintPage handler.
 */
using System.Drawing;
using System.Drawing.Printing;		// for PrintDocument
using System.Windows.Forms;

namespace comPrn
{
	/// <summary>
	///		PrintPreviewクラス
	/// </summary>
	public class PreViewDlg
	{
		#region PrintPreviewダイアログオブジェクト
		/// <summary>
		///		GDLG_PrintPreView	：印刷イメージ用ダイアログボックス
		///		GSDC_SetDoc			：印刷用ドキュメント
		/// </summary>
		private PrintPreviewDialog GDLG_PrintPreView;
		/// <summary>
		/// Kept so ShowPview can reset counters, check the text and change the controller on the
		/// same document the dialog renders.
		/// </summary>
		private SettingDoc GSDC_SetDoc;
		// ______________________________________________________
		#endregion


		#region コンストラクタ - PreViewDlgクラス
		/// <summary>
		///		印刷イメージダイアログのコンストラクタ
		/// </summary>
		/// <param name="isdc_SetDoc">印刷用ドキュメント</param>
		/// <param name="irmn_Parent">親フォームのResourceManagerオブジェクト</param>
		public PreViewDlg(	SettingDoc	isdc_SetDoc,		// SettingDocオブジェクト
							System.Resources.ResourceManager irmn_Parent)	// 親フォームのResourceManagerオブジェクト
		{
			// SettingDocオブジェクト
			this.GSDC_SetDoc = isdc_SetDoc;

			// 印刷ダイアログボックスのアルゴリズム作成
			this.GDLG_PrintPreView = new PrintPreviewDialog();
			this.GDLG_PrintPreView.AutoScrollMargin = new Size(0, 0);
			this.GDLG_PrintPreView.AutoScrollMinSize = new Size(0, 0);
			this.GDLG_PrintPreView.Document = this.GSDC_SetDoc.PrintDocumentObj;
			this.GDLG_PrintPreView.Enabled = true;
			// The icon is read from the caller's resources, so they must hold an entry under this
			// key.
			this.GDLG_PrintPreView.Icon = ((Icon)(irmn_Parent.GetObject("GDLG_PrintPreView.Icon")));
			this.GDLG_PrintPreView.Name = "印刷イメージ";
			this.GDLG_PrintPreView.TransparencyKey = System.Drawing.Color.Empty;
			this.GDLG_PrintPreView.UseAntiAlias = true;
			this.GDLG_PrintPreView.Visible = false;
		}
		// ___________________________________________________
		#endregion

		#region 処理：印刷イメージダイアログの表示
		/// <summary>
		///		印刷イメージダイアログの表示
		/// </summary>
		/// <param name="iw32_Parent">親ウィンドウオブジェクト</param>
		public void ShowPview(IWin32Window	iw32_Parent,	// 親ウィンドウオブジェクト
							Point			ipnt_Position,	// ダイアログの位置
							Size			isze_Size)		// ダイアログの大きさ
		{
			// カウンター変数の初期化
			this.GSDC_SetDoc.ClearCounter();

			// ドキュメントの存在チェック
			if(0 < GSDC_SetDoc.GetTextLineCnt())
			{
				// 印刷イメージダイアログボックスの表示
				GDLG_PrintPreView.ClientSize = isze_Size;			// サイズ
				// Size and position are applied on every call, so each preview can open at a
				// different place.
				GDLG_PrintPreView.Location = ipnt_Position;		// 位置
				// 出力先をプレビューにまかせる（Monoは印刷後に残った出力先を使い、プリンターへ出してしまう）
				GSDC_SetDoc.PrintDocumentObj.PrintController = new StandardPrintController();
				GDLG_PrintPreView.ShowDialog(iw32_Parent);
			}
			//	印刷メッセージの表示
			else
			{
				// Reached when the text is null, an empty array, or a single empty line.
				MessageBox.Show(	"印刷するドキュメントがありません。",	// 印刷メッセージ
									"印刷",									// メッセージボックスのタイトル
									MessageBoxButtons.OK,					// OKボタンのみ
									MessageBoxIcon.Information);			// 情報表示のアイコン
			}
		}
		#endregion
	}
}
