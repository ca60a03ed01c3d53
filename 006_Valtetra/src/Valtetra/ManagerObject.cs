/*
 * Pairs one note form with the thread it runs on, so both can be stored as a single Hashtable
 * value by Manager. ObjectClose shuts the pair down: it closes the form, optionally deletes the
 * form's file, and aborts the thread if it is running. Manager.Close calls it with false for every
 * entry, keeping the files.
 */
using System.IO;
using Threading = System.Threading;

using Fusen;

namespace Valtetra
{
	/// <summary>
	/// ManagerObject の概要の説明です。
	/// </summary>
	public class ManagerObject
	{
		#region メンバ変数
		/// <summary>付箋紙オブジェクト</summary>
		private FusenForm GFRM_Fusenshi; 
		/// <summary>付箋紙スレッド</summary>
		private System.Threading.Thread GTRD_Fusen;      
		#endregion

		#region プロパティ

		#region 付箋紙プロパティ
		/// <summary>付箋紙の付箋紙オブジェクトプロパティ</summary>
		public FusenForm Fusenshi    
		{
			get { return GFRM_Fusenshi; }
			set { GFRM_Fusenshi = value; }
		}
		#endregion

		#region 付箋スレッドプロパティ
		/// <summary>付箋紙のスレッドオブジェクトプロパティ</summary>
		public System.Threading.Thread FusenTrd    
		{
			get { return GTRD_Fusen; }
			set { GTRD_Fusen = value; }
		}
		#endregion

		#endregion

		#region メソッド

		#region コンストラクタ(インスタンス生成処理)
		/** 
			*************************************************************
			* @brief  
			* インスタンス生成処理
			* @param[in]  引数1 :付箋紙オブジェクト
			*             引数2 :スレッドオブジェクト
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/20
			* @par        制御内容
			*             ・付箋紙オブジェクトとスレッドオブジェクトを保持する
			* @exception  
			*************************************************************
		**/
		public ManagerObject(FusenForm ifrm_Fusenshi, System.Threading.Thread itrd_Fusen)
		{ 
			// Both references are stored unchecked; ObjectClose later dereferences them, so a null
			// in either fails there.
			this.Fusenshi     = ifrm_Fusenshi;
			this.FusenTrd     = itrd_Fusen;
		}
		#endregion

		#region ObjectClose(マネージャオブジェクトクローズ処理)
		/** 
			*************************************************************
			* @brief  
			* マネージャオブジェクトクローズ処理
			* @param[in]  引数1 :ファイル削除有無
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/20
			* @par        制御内容
			*             ・オブジェクトのFusenshiのファイルパスを取得
			*             ・Fusenshiクラスのcloseメソッド実行
			*             ・ibol_Fileの値により
			*             ・削除を行う
			*             ・スレッドが実行中の場合は中断する
			* @exception  
			*************************************************************
		**/
		public void ObjectClose(bool ibol_File)
		{
			// The path is read before the form is closed, so deletion still has the value after
			// Close.
			string  strFilePath  = Fusenshi.FilePathName;
			Fusenshi.Close();
			// Deletes the file only when the argument is true; Manager.Close passes false, which
			// keeps each file on disk.
			if (ibol_File) System.IO.File.Delete(strFilePath);
			// This is an equality test, so the thread is aborted only when its state is exactly
			// Running.
			if (System.Threading.ThreadState.Running == FusenTrd.ThreadState)
			{
				this.FusenTrd.Abort();
			}

		}
		#endregion

		#endregion

	}
}
