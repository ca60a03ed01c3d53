/*
 * Converts old settings into the new MemoInit object. Only for the pre-1a2 version does it act: it
 * loads mtedit.ini from the tool folder, clears the version, moves the stored file path into a
 * plugin entry and removes the old Info keys.
 */
using System;
using PlainMemo;

namespace CnvDat
{
	/// <summary>
	/// Ini ファイルを変換する
	/// </summary>
	public class ChangeIni
	{
		private MemoInit GINI_NewIni;
		private V1a2MemoInit GINI_V1a2;
		public ChangeIni(int iint_Version, string istr_ToolPath,object iobj_IniInfo)
		{
			GINI_NewIni = (MemoInit)iobj_IniInfo;

			switch(iint_Version)
			{
				case CnvDatMain.CST_BEFORE_1A2:
					GINI_V1a2 = new V1a2MemoInit(istr_ToolPath + "\\mtedit.ini");
					this.Before1a2();
					break;
				default:
					return;
			}
		}

		private void Before1a2()
		{
			GINI_NewIni.Version = String.Empty;

			// The sentinel string marks an unset path, so only a real path becomes a plugin entry.
			if(false == GINI_V1a2.FilePath.Equals(CnvDatMain.CST_EMPTY_STRING))
			{
				GINI_NewIni.AddPlugin("ValtetraPlugIn",GINI_V1a2.FilePath);
			}
			GINI_V1a2.DeleteSectionKey("Info","FilePath");
			GINI_V1a2.DeleteSectionKey("Info","LastPath");
		}
	}
}
