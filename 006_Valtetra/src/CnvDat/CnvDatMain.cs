/*
 * Picks and runs the conversion for data left by an earlier install. ConvMain turns the stored
 * version string into a version code, then hands that code and the tool path first to ChangeIni
 * and then to DeletePG, whose constructors do the work.
 */
namespace CnvDat {

	/// <summary>
	/// 変換クラスのメインクラス
	/// </summary>
	public class CnvDatMain {

		/// <summary>
		/// istr_Param needs at least two entries: index 0 is the stored version and index 1 is the
		/// tool path, as ValtetraForm.Main fills them.
		/// </summary>
		public static void ConvMain(string[] istr_Param, object iobj_IniInfo) {

			//----- 処理変数 -----
			int i_Version = 0;

			//----- ﾊﾞｰｼﾞｮﾝﾘｽﾄから呼出ﾊﾞｰｼﾞｮﾝ番号を取得 -----
			i_Version = CnvDatMain.CnvVersion(istr_Param[0]);

			//----- Iniﾌｧｲﾙ修正実行 -----
			ChangeIni myChangeIni = new ChangeIni(i_Version, istr_Param[1], iobj_IniInfo);

			//----- 削除処理クラス実行 -----
			DeletePG myDeletePG = new DeletePG(i_Version, istr_Param[1]);

		}

		/// <summary>
		/// Iniファイルのバージョン名→変換クラスバージョンを特定
		/// </summary>
		/// <param name="istr_Version">Iniフィアルのバージョン</param>
		/// <returns>0:ﾚｷﾞｭﾗｰ 1:初期版</returns>
		public static int CnvVersion(string istr_Version) {

			//----- タグがないものは初期版 -----
			if(istr_Version.Equals(ChangeIni.CST_EMPTY_STRING)) {
				//無印はc_1.a.0
				return ChangeIni.CST_BEFORE_1A2;
			} else {
				// Any non-empty version string takes this code, whatever its value.
				return ChangeIni.CST_AFTER_1A2;
			}

		}
	}

}
