/*
 * For the pre-1a2 version, deletes an old DLL from the tool folder, and any other version does
 * nothing. A file-in-use or permission failure is reported in an error box and then rethrown to
 * the caller, so the conversion does not carry on silently.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CnvDat
{
	/// <summary>
	/// 不要なPGファイルを削除する
	/// </summary>
	public class DeletePG
	{
		public DeletePG(int iint_Version,string istr_ToolPath)
		{
			switch(iint_Version)
			{
				case CnvDatMain.CST_BEFORE_1A2:
					try
					{
						File.Delete(istr_ToolPath + "\\ValtetraCommon.dll");
					}
					catch(IOException ex)
					{
						MessageBox.Show("使用中のファイルがあるため、処理を中止します。" + 
							"\r\n詳細：" + ex.Message,"ConvertData",MessageBoxButtons.OK,MessageBoxIcon.Error);
						throw ex;
					}
					catch(UnauthorizedAccessException ex)
					{
						MessageBox.Show("アクセス権エラーが発生しました。処理を中止します。" +
							"\r\n詳細：" + ex.Message,"ConvertData",MessageBoxButtons.OK,MessageBoxIcon.Error);
						throw ex;
					}
					break;
				default:
					return;
			}
		}
	}
}
