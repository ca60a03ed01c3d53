using System.Drawing.Printing;		// for PrintDocument
using System.Windows.Forms;

namespace comPrn
{
	/// <summary>
	///		PrintDialogのクラス
	/// </summary>
	public class PrintDlg
	{
		#region PrintDialogオブジェクト
		/// <summary>
		///		GDLG_Print		：印刷ダイアログのオブジェクト
		///		GSDC_SetDoc		：印刷用ドキュメント
		/// </summary>
		PrintDialog GDLG_Print;
		/// <summary>
		/// This is the same SettingDoc the page setup and preview dialogs use, so the counters and
		/// margins are shared between all three.
		/// </summary>
		SettingDoc GSDC_SetDoc;
		// ______________________________________________________
		#endregion

		#region コンストラクタ
		/// <summary>
		///		印刷ダイアログのコンストラクタ
		/// </summary>
		/// <param name="isdc_SetDoc">印刷用ドキュメント</param>
		public PrintDlg(	SettingDoc	isdc_SetDoc,	// SettingDocオブジェクト
							bool		ibol_Network)	// ネットワークボタン
		{
			// SettingDocオブジェクト
			this.GSDC_SetDoc = isdc_SetDoc;

			// 印刷のアルゴリズム作成
			this.GDLG_Print = new PrintDialog();

			// すべてのページボタンの設定
			this.GDLG_Print.AllowSomePages = true;

			// PrintDocumentオブジェクトの設定
			this.GDLG_Print.Document = this.GSDC_SetDoc.PrintDocumentObj;

			// ネットワークボタンの設定
			this.GDLG_Print.ShowNetwork = ibol_Network;
		}
		// ______________________________________________________
		#endregion

		#region 処理：印刷ダイアログ表示
		/// <summary>
		///		印刷ダイアログの表示
		/// </summary>
		public void ShowPrint(	IWin32Window	iw32_Parent,	// 親ウィンドウ
								string			istr_FilePath)	// テキスト入力のファイルパス
		{
			// カウンター変数の初期化
			this.GSDC_SetDoc.ClearCounter();

			// ドキュメントの存在チェック
			if(0 < GSDC_SetDoc.GetTextLineCnt())
			{
				// ドキュメント名を指定（サブフォルダー名を除く）
				GSDC_SetDoc.DocumentName = istr_FilePath;

				// 印刷ダイアログの表示、OKなら印刷
				if(DialogResult.OK == GDLG_Print.ShowDialog(iw32_Parent))
				{
					// プリンターへ出す（Monoではプレビューの後も文書がプレビュー用の出力先のまま残るため、毎回指定する）
					GSDC_SetDoc.PrintDocumentObj.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
					GSDC_SetDoc.PrintDocumentObj.Print();
				}
			}
			//	印刷メッセージの表示
			else
			{
				// As in the preview, the user only gets a message here; nothing is sent to the
				// printer.
				MessageBox.Show(	"印刷するドキュメントがありません。",	// 印刷メッセージ
									"印刷",									// メッセージボックスのタイトル
									MessageBoxButtons.OK,					// OKボタンのみ
									MessageBoxIcon.Information);			// 情報表示のアイコン
			}
		}
		#endregion
	}
}
