/*
 * Reads and writes section/entry values in one INI file through the kernel32 profile functions,
 * using the path given to the constructor. The constructor creates an empty file when none exists
 * at that path, and records whether the file was already there. GetIniData and SetIniData both
 * pass the stored path and save the raw API result in one shared field. Close clears the path and
 * the flag, so later calls pass a null file name.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace comINI
{
    public class OpeIni
    {
        #region [@@@ 宣言部 @@@]

        /// <summary>
        /// Passed as the default to GetPrivateProfileString, so GetIniData returns this text when
        /// the section or entry is absent; a stored value with the same text looks identical.
        /// </summary>
        public const String CST_NOT_FOUND = "Nothing";

        #region [--- プライベート変数 ---]

        private String GSTR_IniFilePath;
        private bool GBOL_FileFound;
        /// <summary>
        /// Holds the raw result of the last API call: for a read, the count of characters copied;
        /// for a write, nonzero on success.
        /// </summary>
        private UInt32 GUINT_EntryLength = 0;

        #endregion

        #region [--- Win32API ---]

        /// <summary>
        /// Copies at most nSize minus one characters into lpReturnedString and returns how many
        /// were copied.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UInt32 GetPrivateProfileString(
                                        String lpApplicationName,
                                        String lpEntryName,
                                        String lpDefault,
                                        System.Text.StringBuilder lpReturnedString,
                                        UInt32 nSize,
                                        String lpFileName);

        [DllImport("kernel32.dll")]
        private static extern UInt32 WritePrivateProfileString(
                                        String lpApplicationName,
                                        String lpEntryName,
                                        String lpEntryString,
                                        String lpFileName);

        #endregion



        #endregion

        #region [@@@ プロパティ @@@]

        /// <summary>
        /// ファイルの存在有無
        /// </summary>
        public bool FileFound
        {
            set { this.GBOL_FileFound = value; }
            get { return this.GBOL_FileFound; }
        }

        public String FilePathName
        {
            set { this.GSTR_IniFilePath = value; }
            get { return this.GSTR_IniFilePath; }
        }
        #endregion

        #region [@@@ メソッド @@@]
        #region [--- Publicメソッド ---]

        /// <summary>
        /// Iniデータの読み出し
        /// </summary>
        /// <param name="istr_Section">読み出し位置セクション指定</param>
        /// <param name="istr_Entry">読み出し位置エントリ指定</param>
        /// <returns>Iniデータ</returns>
        public String GetIniData(String istr_Section, String istr_Entry)
        {
            // A capacity of 256 limits a read to 255 characters, and longer values come back cut
            // off.
            System.Text.StringBuilder lstr_Value = new System.Text.StringBuilder(256);
            // Example: for a missing entry the buffer gets "Nothing" and the count is 7.
            this.GUINT_EntryLength = OpeIni.GetPrivateProfileString(istr_Section, istr_Entry, OpeIni.CST_NOT_FOUND, lstr_Value, (UInt32)lstr_Value.Capacity, this.FilePathName);
            // 戻りデータを格納
            return lstr_Value.ToString();
        }

        /// <summary>
        /// Iniデータの書き込み
        /// </summary>
        /// <param name="istr_Section">読み出し位置セクション指定</param>
        /// <param name="istr_Entry">読み出し位置エントリ指定</param>
        /// <param name="istr_Data">書き込みデータ</param>
        public void SetIniData(String istr_Section, String istr_Entry, String istr_Data)
        {
            // Under Win32 rules, a null entry removes the whole section and null data removes just
            // the entry.
            this.GUINT_EntryLength = OpeIni.WritePrivateProfileString(istr_Section, istr_Entry, istr_Data, this.FilePathName);
        }

        /// <summary>
        /// Iniファイル操作クローズ
        /// </summary>
        public void Close()
        {
            // Clearing the path here means any later read or write no longer names this file.
            this.FilePathName = null;
            this.FileFound = false;
        }

        #endregion

        #region [--- Privateメソッド ---]

        #endregion
        #endregion

        #region [@@@ イベント @@@]

        #region [--- Publicイベント ---]

        #endregion

        #region [--- Privateイベント ---]

        #endregion

        #endregion

        /// <summary>
        /// コンストラクタ（オーバーロード）
        /// </summary>
        /// <param name="istr_fileName">コントロールファイル示すフルパス</param>
        public OpeIni(String istr_fileName)
        {
            this.FilePathName = istr_fileName;
            // FileFound is set true first, and the finally block below resets it only when the
            // file had to be created, so true means the file existed before construction.
            this.FileFound = true;
            if (!System.IO.File.Exists(this.FilePathName))
            {
                try
                {
                    // Closing the returned stream at once releases the handle before the profile
                    // API opens the file.
                    System.IO.File.Create(this.FilePathName).Close();
                }
                catch (System.UnauthorizedAccessException lex)
                {
                    // Each catch passes the exception to the caller, after the finally block has
                    // cleared FileFound.
                    throw lex;
                }
                catch (ArgumentNullException lex)
                {
                    throw lex;
                }
                catch (ArgumentException lex)
                {
                    throw lex;
                }
                catch (System.IO.PathTooLongException lex)
                {
                    throw lex;
                }
                catch (System.IO.DirectoryNotFoundException lex)
                {
                    throw lex;
                }
                catch (System.IO.IOException lex)
                {
                    throw lex;
                }
                catch (NotSupportedException lex)
                {
                    throw lex;
                }
                finally
                {
                    this.FileFound = false;
                }
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~OpeIni() {}
    }
}
