/*
 * Runs the data conversion. istr_Param[0] is a version string: the sentinel CST_EMPTY_STRING means
 * pre-1a2, and anything else means latest. istr_Param[1] is the tool folder. The settings file is
 * converted before the old DLL is deleted.
 */
using System;
using System.Windows.Forms;

namespace CnvDat
{
	public class CnvDatMain
	{
		public const string CST_EMPTY_STRING = "Nothing";
		public const int CST_AFTER_LATEST = 0;
		public const int CST_BEFORE_1A2 = 1;

		public CnvDatMain(object iobj_IniInfo,string[] istr_Param)
		{
			int oint_Version = CnvVersion(istr_Param[0]);

			//初期化ファイルの操作
			new ChangeIni(oint_Version,istr_Param[1],iobj_IniInfo);

			//不要なファイルの削除
			new DeletePG(oint_Version,istr_Param[1]);
		}

		private static int CnvVersion(string istr_Version)
		{
			if(istr_Version.Equals(CST_EMPTY_STRING))
			{
				return CST_BEFORE_1A2;
			}
			else
			{
				return CST_AFTER_LATEST;
			}
		}
	}
}
