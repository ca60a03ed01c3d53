using Valtetra;			// Metick暗黙名前空間には、Valtetra.ValtetraIni、Valtetra.ValtetraFormが所在する。

namespace CnvDat
{
	public class ChangeIni
	{
		// 外部からの参照、及び操作情報。
		public const string CST_EMPTY_STRING="Nothing";
		public const int CST_BEFORE_1A2=1;		// ver.1.2.0.2以前。
		public const int CST_AFTER_1A2 =0;		// ver.1.3～.

		// 内部情報。
		private string    GSTR_FilePathName=string.Empty;
		private ValtetraIni GINI_NewIni;			// 設定情報クラス。具体的なトップがここにある。
		private V1a2InitInfo   GINI_V1a2;		// ver.1.3の設定情報から、ver1.2.0.2に取り込むクラス。

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="iint_Version">0:ver1.3以降。</param>
        /// <param name="istr_ToolPath">MT Kun mtfusenのインストールパス。</param>
        /// <param name="iobj_IniInfo">domain Valtetra ValtetraIni object.</param>
		public ChangeIni(int iint_Version, string istr_ToolPath, object iobj_IniInfo)
		{
			// The cast throws InvalidCastException unless the object passed is a ValtetraIni.
			GINI_NewIni = (ValtetraIni)iobj_IniInfo;
	
			//
			// A. 変換元--「バージョン1.2.0.2以前」
			//
			switch (iint_Version)
			{
				// V1a2InitInfo keeps only the directory of this path, so the file read is
				// mtfusen.ini inside istr_ToolPath.
				case CST_BEFORE_1A2:
					// 該当OS上にあるmtfusen.iniファイルを読込む。
					GSTR_FilePathName = istr_ToolPath + "\\mtfusen.ini";
					GINI_V1a2 = new V1a2InitInfo(GSTR_FilePathName);

					// バージョン1.2.0.2以前の形式、及び記載項目へ変更する。
					Before1a2();
					break;
				// CST_AFTER_1A2 and any other value leave both files untouched.
				default:
					break;
			}
		}

		// バージョン1.2.0.2移行の部分的変更。
		private void Before1a2()
		{
            // Window width and height have no entry in the older layout, so their keys are
            // removed.
            GINI_V1a2.DeleteSectionItem("Info","WindowWidth");
            GINI_V1a2.DeleteSectionItem("Info","WindowHeight");

            // The Version setter writes the empty string into the Soft section at once.
            GINI_NewIni.Version = string.Empty;		// v1.3の「バージョン」Sectionも削除する。
		}

		// v1.3セクション"Item000～"削除用。
		private string MakeKey(int iint_Number)
		{
			int Base;
			string Zeros = "000";		// 初期化。

			// Example results: 5 gives "0005", 42 gives "0042", 123 gives "0123". Numbers of 10000
			// and above come out with no leading zeros.
			for(Base=10; 1000>=Base;Base*=10)
			{
				if(1<=(iint_Number/Base))
				{
					Zeros=Zeros.Substring(0,Zeros.Length-1);	// "000"とすることで、最後の値に応じて所要の値を返却する。
				}
				else if(10==Base)
				{
					break;
				}
			}

			return Zeros+iint_Number.ToString();
		}
	}
}
