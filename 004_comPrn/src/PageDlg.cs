using System.Drawing.Printing;		// for PrintDocument
using System.Windows.Forms;

namespace comPrn
{
	#region PageDlg
	/// <summary>
	///		PageSetupDialogのクラス
	/// </summary>
	public class PageDlg
	{
		#region PageSetupDialogオブジェクト
		/// <summary>
		///		GDLG_PageSetup ：ページ設定ダイアログのオブジェクト
		/// </summary>
		private PageSetupDialog	GDLG_PageSetup;
		#endregion

		#region コンストラクタ - PageDialogクラス
		/// <summary>
		///		ページ設定ダイアログのコンストラクタ
		/// </summary>
		public PageDlg( SettingDoc	isdc_SetDoc,	// SettingDocオブジェクト
						bool		ibol_Network,	// ネットワークボタン
						bool		ibol_PrintBtn)	// プリンターボタン
		{
			// ページ設定ダイアログのアルゴリズム作成
			this.GDLG_PageSetup = new PageSetupDialog();

			// PrintDocumentオブジェクトの設定
			this.GDLG_PageSetup.Document = isdc_SetDoc.PrintDocumentObj;

			// PageSettingsオブジェクトの設定
			this.GDLG_PageSetup.PageSettings = isdc_SetDoc.PageSettingObj;

			// ネットワークボタンの設定
			this.GDLG_PageSetup.ShowNetwork = ibol_Network;

			// プリンターボタンの設定
			this.GDLG_PageSetup.AllowPrinter = ibol_PrintBtn;

			// ミリ表示の変換はダイアログにまかせる（余白は常に1/100インチで受け渡す）
			this.GDLG_PageSetup.EnableMetric = true;
		}
		// ___________________________________________________
		#endregion

		#region 処理：ページ設定ダイアログ表示
		/// <summary>
		///		ページ設定ダイアログの表示
		/// </summary>
		public void ShowPgDialog(	IWin32Window	iw32_Parent)		// 親ウィンドウ
		{
			// ページ設定ダイアログの表示。OKの余白（1/100インチ）はダイアログがそのまま
			// PageSettings（文書と同じオブジェクト）へ書き込む
			GDLG_PageSetup.ShowDialog(iw32_Parent);
		}
		// ___________________________________________________
		#endregion
	}
	// _______________________________________________________
	#endregion
}
