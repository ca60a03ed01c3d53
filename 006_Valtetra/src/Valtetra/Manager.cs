using System;
using Collections = System.Collections;
using Threading = System.Threading;

using Fusen;

namespace Valtetra
{
	/// <summary>
	/// Manager の概要の説明です。
	/// </summary>
	public class Manager : Collections.Hashtable
	{
		#region 関数

		#region 初期化処理
		/** 
			*************************************************************
			* @brief  
			* 初期化処理
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/13
			* @par        制御内容
			*             ・本クラスを継承する
			* @exception  
			*************************************************************
		**/
		public Manager()
		{
			
		}
		#endregion

		#region クローズ処理
		/** 
			*************************************************************
			* @brief  
			* クローズ処理
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/13
			* @par        制御内容
			*             ・システムを終了しようとした際に
			*             ・保持している管理オブジェクトを
			*             ・ファイルを削除せずにクローズし
			*             ・保持しているクラスの削除を行う
			* @exception  
			*************************************************************
		**/
		public void Close()
		{
			// The keys are copied to an array first, because the loop body calls back into the
			// table, which must not change while its key collection is being enumerated.
			string[]   sarr_KeyArr           = null;		              // キー格納文字列配列宣言

			// ハッシュテーブルのキーコレクションインスタンスに配列、配列数を渡す
			Collections.ICollection                 icl_Key = this.Keys;
			sarr_KeyArr                             = new string[icl_Key.Count];
			icl_Key.CopyTo(sarr_KeyArr, 0);	
			foreach (string key in sarr_KeyArr)
			{
				// ハッシュテーブルよりキーに対応した管理オブジェクトを取り出し、管理オブジェクトの終了メソッドを実行
				GetObject(key).ObjectClose(false);
			}		
			// ハッシュテーブルのクリアメソッドを実行
			this.Clear();

		}
		#endregion

		#region AddManager(マネージャ加算)
		/** 
			*************************************************************
			* @brief  
			* マネージャ加算
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/13
			* @par        制御内容
			*             ・引数を元にHashtableに管理オブジェクトを格納
			*             ・キーは 3桁のゼロ埋め文字列
			* @exception  
			*             ・重複時にエラー
			*************************************************************
		**/
		public void AddManager(string istr_Key, FusenForm ifrm_Fusenshi, System.Threading.Thread itrd_Fusen)
		{
			// ----------------------------------------
			// 引数が空文字の場合はブレイク
			// ----------------------------------------
			if (string.Empty == istr_Key) return;
			// ----------------------------------------
			// 新規管理オブジェクト生成
			// ----------------------------------------
			ManagerObject obj = new ManagerObject(ifrm_Fusenshi, itrd_Fusen);
			// A duplicate key throws ArgumentException from Hashtable.Add; it is rethrown so
			// callers can report the duplicate.
			try
			{
				// ----------------------------------------
				// ハッシュテーブルに新規管理オブジェクト追加
				// ----------------------------------------
				this.Add(istr_Key, obj);
			}
			catch (ArgumentException expn)
			{
				throw expn;
			}
		}
		#endregion

		#region RemoveManager(マネージャ減算)
		/**
			*************************************************************
			* @brief 
			* マネージャ減算
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/13
			* @par        制御内容
			*             ・引数を元にHashtableから
			*             ・管理オブジェクを削除
			* @exception  
			*************************************************************
		**/
		public void RemoveManager(string istr_Key)
		{
			// -----------------------------------
			// 引数が空文字の場合はブレイク
			// -----------------------------------
			if (string.Empty == istr_Key) return;

			// -----------------------------------
			// 管理オブジェクトの削除
			// -----------------------------------
			this.Remove(istr_Key);
		}
		#endregion

		#region GetObject(オブジェクト取得)
		/** 
			*************************************************************
			* @brief  
			* ハッシュテーブルからオブジェクト取得
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     
			* @date       2006/03/13
			* @par        制御内容
			*             ・引数を元にHashtableから
			*             ・管理オブジェクトを取り出す
			* @exception  
			*************************************************************
		**/
		public ManagerObject GetObject(string istr_Key)
		{
			// -----------------------------------
			// 引数が空文字の場合は空オブジェクト取得
			// -----------------------------------
			if (string.Empty == istr_Key) return null;

			// -----------------------------------
			// 管理オブジェクトの取得
			// -----------------------------------
			return (ManagerObject) this[istr_Key];
		}
		#endregion

		#region GetMinKey(最少キー取得)
		/** 
			*************************************************************
			* @brief  
			* 最少キー取得
			* @param[in]  引数1 :
			* @param[out] 返却値:
			* @retval     キー文字列
			* @date       2006/03/13
			* @par        制御内容
			*             ・Hashtbaleから
			*             ・最少値のキー文字列を
			*             ・取得して削除後返却する
			* @exception  
			*************************************************************
		**/
		public string GetMinKey()
		{
			string[]   sarr_KeyArr;                                           // キー格納文字列配列宣言
			int[]      iarr_SortArr;                                          // キー格納整数配列宣言
			int        iint_Count           = 0;                               // カウンタ宣言

			/*
			 * ハッシュテーブルのキーコレクションインスタンスを取得
			 * 取得したキーコレクションインスタンスに配列、配列数を渡す
			 * 配列数分走査
			 * キー格納文字列配列数のサイズで、キー格納整数配列を作成する
			 * キー格納文字列をintに変換
			 */
			Collections.ICollection                 icl_Key = this.Keys;
			sarr_KeyArr                             = new string[icl_Key.Count];
			icl_Key.CopyTo(sarr_KeyArr, 0);	
			iarr_SortArr                            = new int[sarr_KeyArr.Length];
			foreach (string key in sarr_KeyArr)
			{
				iarr_SortArr[iint_Count++]          = Convert.ToInt32(key);
			}

			/*
			 * int型を昇順にソート
			 * 最小値のキーで一旦値を取り出す
			 * 取り出した値でオブジェクトを一旦削除
			 * 取り出した最少値のキーを返却する
			 */
			Array.Sort(iarr_SortArr);
			// The smallest key is removed from the table and then returned, so the caller takes
			// over that number.
			this.Remove(Int2Str4ColumnZ(iarr_SortArr[0]));

			return Int2Str4ColumnZ(iarr_SortArr[0]);

		}
		#endregion

		#region Int2Str4ColumnZ(intより4桁ゼロ埋文字列変換処理)
		/** 
			*************************************************************
			* @brief  
			* intより4桁ゼロ埋文字列変換処理
			* @param[in]  引数1 : 整数
			* @param[out] 返却値:4桁ゼロ埋文字列
			* @retval     
			* @date       2006/03/15
			* @par        制御内容
			*             ・付箋紙生成用番号を整数で指定し
			*             ・4桁ゼロ埋文字列を返却する
			* @exception  
			*             ・intが4桁を超えた場合、
			*             　その数値までを返却する
			*************************************************************
		**/
		private string Int2Str4ColumnZ(int iint_Number)
		{
			// Drops one leading zero for each power of ten the number reaches, from 10 up to 1000.
			// For example, 7 gives "0007", 42 gives "0042" and 12345 gives "12345".
			int iint_Base   = 10;
			string sstr_Zero   = "000";

			while (iint_Base <= 1000)
			{
				if (1 <= (iint_Number / iint_Base))
				{
					sstr_Zero   = sstr_Zero.Substring(0, sstr_Zero.Length - 1);
				}
				else if (10 == iint_Base)
				{
					break;
				}
				iint_Base   *= 10;
			}
			return sstr_Zero + iint_Number.ToString();
		}

		#endregion

		#endregion
	}
}
