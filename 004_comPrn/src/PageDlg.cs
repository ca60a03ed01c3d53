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
		#region 定数定義
		/// <summary>
		///		CST_CNV_INCH：ドットとMM変換の値
		/// </summary>
		private const double	CST_CNV_INCH	= 2.543;
		#endregion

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
		}
		// ___________________________________________________
		#endregion

		#region 処理：ページ設定ダイアログ表示
		/// <summary>
		///		ページ設定ダイアログの表示
		/// </summary>
		public void ShowPgDialog(	IWin32Window	iw32_Parent)		// 親ウィンドウ
		{
			// Margins is a reference type, so the values changed below are written straight into
			// the dialog's PageSettings, which is the same object the document uses.
			Margins	mgn_Margins;

			// ページ設定ダイアログの表示
			if(DialogResult.OK == GDLG_PageSetup.ShowDialog(iw32_Parent))
			{
				// ページ設定の上下左右の余白をミリからインチに変換
				mgn_Margins			= GDLG_PageSetup.PageSettings.Margins;
				// Each accepted dialog scales all four margins by 2.543 and truncates, so a bottom
				// of 100 becomes 254. Showing the dialog twice scales them twice.
				mgn_Margins.Bottom	= (int)((mgn_Margins.Bottom) * PageDlg.CST_CNV_INCH);
				mgn_Margins.Top		= (int)((mgn_Margins.Top)    * PageDlg.CST_CNV_INCH);
				// SetPrPage divides MarginBounds.Left by 10 to get a millimetre offset, so a left
				// margin of 100 scaled to 254 draws at 25 mm.
				mgn_Margins.Left	= (int)((mgn_Margins.Left)   * PageDlg.CST_CNV_INCH);
				mgn_Margins.Right	= (int)((mgn_Margins.Right)  * PageDlg.CST_CNV_INCH);
			}
		}
		// ___________________________________________________
		#endregion
	}
	// _______________________________________________________
	#endregion
}
