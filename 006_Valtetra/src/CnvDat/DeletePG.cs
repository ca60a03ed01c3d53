/*
 * Removes a leftover library from the tool folder, but only when the version code is
 * ChangeIni.CST_BEFORE_1A2; for any other code the constructor does nothing. A locked file or a
 * permission error is shown to the user and then rethrown to the caller.
 */
#region Using宣言

using System;

//ﾌｧｲﾙ操作
using System.IO;

//ﾒｯｾｰｼﾞﾎﾞｯｸｽ
using System.Windows.Forms;

#endregion

namespace CnvDat {
	/// <summary>
	/// 旧修正対象PGの削除
	/// </summary>
	public class DeletePG {

	#region メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public DeletePG(int iint_Version, string istr_ToolPath) {


			//----- 条件分岐 -----
			switch(iint_Version) {

				//----- 初期版 -----
				case ChangeIni.CST_BEFORE_1A2:
					//----- 旧ツール修正ﾀﾞｲｱﾛｸﾞﾌｧｲﾙ削除 -----
					//処理継続判定のためTryで囲む
					try {
						// File.Delete raises nothing if the file is already gone, so a repeated
						// run passes. A missing tool folder raises DirectoryNotFoundException,
						// which is an IOException and is caught below.
						File.Delete(istr_ToolPath + "\\ValtetraCommon.dll");

					//その他のエラーはあり得ないので上位メソッドへスルー
					} catch(System.IO.IOException excError) {

						//通知して上位にも通知
						MessageBox.Show("使用中のファイルがあるため、処理を中止します。\r\n詳細：" +
							excError.Message, "ConvertData", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Main does not catch this, so the exception leaves Main and the program
						// ends before the form starts.
						throw excError;

					} catch(System.UnauthorizedAccessException excError) {

						//通知して上位にも通知
						MessageBox.Show("アクセス権エラーが発生しました。処理を中止します。\r\n詳細：" +
							excError.Message, "ConvertData", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Handled like the IOException case: the message is shown, then the
						// exception is rethrown to the caller.
						throw excError;
					}

					break;
			}
		}

	#endregion
	}
}
