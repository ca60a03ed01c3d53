using System;
using System.Drawing;
using System.Drawing.Printing;		// for PrintDocument
using System.Windows.Forms;
using System.IO;

namespace comPrn
{
	/// <summary>
	///		SettingDocクラス
	/// </summary>
	public class SettingDoc
	{
		#region PrintDocumentオブジェクト
		/// <summary>
		///		GPRD_Document	：PrintDocumentのオブジェクト
		///		GPST_PageSet	：PageSettingのオブジェクト
		///		GFNT_Print		：印刷のフォント
		///		GINT_LineCount	：印刷のカウンター変数
		///		GINT_LineIndex	：ページ毎の印刷カウンター変数
		///		GSTR_TextLines	：印刷のテキスト
		/// </summary>
		private PrintDocument	GPRD_Document;
		private PageSettings	GPST_PageSet;
		private Font			GFNT_Print;
		/// <summary>
		/// Counts whole source lines already printed. It carries over from one page to the next and
		/// is reset only by ClearCounter.
		/// </summary>
		private int				GINT_LineCount;
		/// <summary>
		/// Character position inside the current source line. It is nonzero only when a wrapped
		/// line continues on the next output line or the next page.
		/// </summary>
		private int				GINT_LineIndex;
		/// <summary>
		/// A null array or a single blank line is treated as no text at all; a blank first line
		/// followed by more lines is text.
		/// </summary>
		private string[]		GSTR_TextLines;
		// ________________________________________________________
		#endregion

		#region プロパティ
		// PageSettingsオブジェクト
		public PageSettings PageSettingObj
		{
			get
			{
				return GPST_PageSet;
			}
			set
			{
				GPST_PageSet = value;
			}
		}
		// PrintDocumentオブジェクト
		public PrintDocument PrintDocumentObj
		{
			get
			{
				return GPRD_Document;
			}
			set
			{
				GPRD_Document = value;
			}
		}

		// フォント名
		public Font FontInfo
		{
			get
			{
				return this.GFNT_Print;
			}
			set
			{
				this.GFNT_Print = value;
			}
		}

		// 印刷のテキスト
		public string[] Text
		{
			get
			{
				return this.GSTR_TextLines;
			}
			set
			{
				this.GSTR_TextLines = value;
			}
		}

		// ドキュメント名
		public string DocumentName
		{
			get
			{
				// ドキュメントが存在しない場合
				if(GPRD_Document == null)
				{
					// ブランクの戻り値
					return "";
				}
				else
				{
					// ドキュメント名を返す
					return GPRD_Document.DocumentName;
				}
			}
			// Null or empty values are ignored, so the previous name (initially "無題") is kept.
			// Only the file-name part of a path is stored.
			set
			{
				// ファイルパスが指定された場合
				if( (value != "") && (value != null))
				{
					// ドキュメント名を指定（サブフォルダー名を除く）
					GPRD_Document.DocumentName = Path.GetFileName(value);
				}
			}
		}

		#endregion

		#region コンストラクタ - SettingDocクラス
		/// <summary>
		///		印刷コンテキストクラスのコンストラクタ
		/// </summary>
		public SettingDoc(	Margins		imgn_PageSetting)	// ページ設定構造体の上下左右の余白
		{
			// PrintDocumentオブジェクト
			GPRD_Document = new PrintDocument();

			// PrintSettingsオブジェクト
			GPST_PageSet = new PageSettings();

			// ページ設定の上下左右の余白
			GPST_PageSet.Margins = imgn_PageSetting;

			// ドキュメント名
			GPRD_Document.DocumentName = @"無題";

			// ページ設定の構造体デフォルト値
			GPRD_Document.DefaultPageSettings = GPST_PageSet;

			// 印刷ドキュメントの指定
			GPRD_Document.PrintPage += new PrintPageEventHandler(this.SetPrPage);

			// 印刷の開始ごとにカウンターを初期化（プレビュー画面の印刷ボタンはダイアログを通らない）
			GPRD_Document.BeginPrint += new PrintEventHandler(delegate(Object sender, PrintEventArgs pe) { this.ClearCounter(); });
		}
		// ________________________________________________________
		#endregion

		#region 処理：カウンター変数の初期化
		/// <summary>
		///		カウンター変数の初期化
		/// </summary>
		public void ClearCounter()
		{
			// Runs at the start of every print or preview (BeginPrint). PrintPage never resets
			// these counters itself.
			GINT_LineCount	= 0;
			GINT_LineIndex	= 0;
		}

		/// <summary>
		///		印刷テキストの行数取得
		/// </summary>
		/// <returns>テキストの行数</returns>
		public int GetTextLineCnt()
		{
			// ドキュメントが無い場合
			if(GSTR_TextLines == null)
			{
				return 0;
			}
			// ドキュメントの行数が０以下の場合
			else if(GSTR_TextLines.Length <= 0)
			{
				return 0;
			}
			// テキストが無い場合（空行ひとつだけ）
			else if(1 == GSTR_TextLines.Length && (GSTR_TextLines[0] == "" || GSTR_TextLines[0] == null))
			{
				return 0;
			}
			// 当てはまらない場合のデータ数を返す
			else
			{
				return GSTR_TextLines.Length;
			}
		}

		/// <summary>
		///		印刷テキストの文字数取得
		/// </summary>
		/// <returns>テキストの文字数</returns>
		public int GetTextCount()
		{
			int intCount = 0;

			// ドキュメントが無い場合
			if(GSTR_TextLines == null)
			{
				return 0;
			}
			// ドキュメントの行数が０以下の場合
			else if(GSTR_TextLines.Length <= 0)
			{
				return 0;
			}
			// テキストが無い場合（空行ひとつだけ）
			else if(1 == GSTR_TextLines.Length && (GSTR_TextLines[0] == "" || GSTR_TextLines[0] == null))
			{
				return 0;
			}
			// 全テキスト文字列カウント
			else
			{
				// Null entries after the first line are skipped, so they add nothing to the count.
				foreach(string strText in GSTR_TextLines)
				{
					if(strText != null)
					{
						intCount = intCount + strText.Length;
					}
				}

				return intCount;
			}
		}
		// ________________________________________________________
		#endregion

		#region 処理：印刷
		/// <summary>
		///		印刷処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ppe">印刷イベント引数</param>
		private void SetPrPage(Object sender, PrintPageEventArgs ppe)
		{
			string	strLine;
			float	fltLeft, fltTop;
			int		intLinesPerPage = 0;		// ページ設定に印刷する最大行数(例：60行)
			int		intLineNum = 0;				// ページ単位に印刷する行数（１行に連続して印刷する場合を考慮して便宜的に使用する）
			float	fltPosY = 0;				// ページ単位に印刷する垂直方向の位置

			// 印刷用ページの単位は既定（1/100インチ）のまま。余白（MarginBounds）も同じ単位で渡される
			fltLeft	= ppe.MarginBounds.Left;
			fltTop	= ppe.MarginBounds.Top;

			// Monoのプリンター（PostScript）は文字だけを1/100インチを1ポイントとして描くので、
			// 72/100に縮めて用紙に合わせる（プレビューとWindowsでは不要。Monoは全ページで同じGraphicsを使う）
			if(null != Type.GetType("Mono.Runtime") && !GPRD_Document.PrintController.IsPreview)
			{
				ppe.Graphics.ResetTransform();
				ppe.Graphics.ScaleTransform(0.72f, 0.72f);
			}

			// ページ単位に印刷する最大行数の初期化とエラー処理
			if(0 < GetTextLineCnt())
			{
			// Lines per page is margin height divided by line height. With no text this stays 0
			// and nothing is drawn.
			intLinesPerPage = (int) (ppe.MarginBounds.Height	/ FontInfo.GetHeight(ppe.Graphics));
			}
			try
			{
				// １ページの印刷ループ
				while(intLineNum < intLinesPerPage && GINT_LineCount < GetTextLineCnt())
				{
					strLine = "";

					// 1行の印刷ループ（strLine）
					if(GSTR_TextLines[GINT_LineCount].Length > 0)
					{
						do
						{
							// Characters are added one at a time until the measured width passes
							// the width between the left and right margins.
							strLine = strLine + GSTR_TextLines[GINT_LineCount][GINT_LineIndex++];

							// ページの右端で次行 へ折り返す処理
							if( ppe.Graphics.MeasureString(strLine, FontInfo).Width > ppe.MarginBounds.Width )
							{
								// 次行に処理を移動（はみ出した文字は次行で印刷）
								if(strLine.Length > 1)
								{
									// The character that overflowed is removed and the index moved
									// back, so it starts the next output line. A single character
									// is printed even if it is too wide, which keeps the loop
									// moving.
									strLine = strLine.Substring(0, strLine.Length - 1);
									GINT_LineIndex--;
								}
								break;
							}
						}
						while(GSTR_TextLines[GINT_LineCount].Length > GINT_LineIndex);

						// 行末まで印刷した場合は次の行へ移行し、counterをインクリメント
						if(GINT_LineIndex >= GSTR_TextLines[GINT_LineCount].Length)
						{
							// The next source line starts only once this one is fully consumed.
							// Otherwise the same line continues on the next output line.
							GINT_LineIndex = 0;
							GINT_LineCount++;
						}
					}
					// 空行の場合の処理
					else
					{
						// An empty source line still takes up one output row, printed as a blank
						// line.
						GINT_LineCount++;
					}

					// 印刷時の垂直位置の算出
					fltPosY = fltTop + intLineNum * FontInfo.GetHeight(ppe.Graphics);

					// テキスト印刷（strLine, 使用するフォント, 文字色 , 水平位置, 垂直位置）
					ppe.Graphics.DrawString(strLine, FontInfo, Brushes.Black, fltLeft, fltPosY);

					// 印刷行数のインクリメント
					intLineNum++;
				}
			}
			catch(OutOfMemoryException ofDEx)				// メモリ不足のエラーのキャッチ
			{
				// Each handler shows a message and then rethrows, which ends the print job.
				// Rethrowing with throw ex resets the stack trace.
				MessageBox.Show(	"メモリーが不足しています。処理を中断します。\r\n　詳細：" +ofDEx.Message,	// 表示するメッセージ
									"印刷",														// タイトル
									MessageBoxButtons.OK,										// OKボタンのみ
									MessageBoxIcon.Error);										// エラーマーク

				// 処理を中断
				throw ofDEx;
			}
			catch(IOException ioEx)				// データ読込み時のエラーのキャッチ
			{
				MessageBox.Show(	"印刷中にI/Oエラーが発生しました。処理を中断します。\r\n　詳細：" +ioEx.Message,	// 表示するメッセージ
									"印刷",																				// タイトル
									MessageBoxButtons.OK,																// OKボタンのみ
									MessageBoxIcon.Error);																// エラーマーク

				// 処理を中断
				throw ioEx;
			}
			catch(Exception ex)				// すべてのエラーのキャッチ
			{
				MessageBox.Show(	"印刷中にエラーが発生しました。処理を中断します。\r\n　詳細：" +ex.Message,	// 表示するメッセージ
									"印刷",																				// タイトル
									MessageBoxButtons.OK,																// OKボタンのみ
									MessageBoxIcon.Error);																// エラーマーク

				// 処理を中断
				throw ex;
			}

			// 印刷が終了したかどうかをチェック
			if(GINT_LineCount < GetTextLineCnt())
			{
				// 続けて印刷イベントを継続
				ppe.HasMorePages = true;
			}
			else
			{
				// 印刷イベントを終了
				ppe.HasMorePages = false;
			}
		}
		// ________________________________________________________
		#endregion
	}
}
