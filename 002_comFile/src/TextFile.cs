/*
 * Moves text between a file and memory using the system default encoding. ReadTextFile and
 * SaveTextFile extend StreamReader and StreamWriter: the reader's ReadText turns the file into
 * lines that each end in CRLF, and the writer's WriteText writes whatever string was put into Text
 * or joined through Lines. TextFile keeps one FileStream open across calls. FileOpen or FileCreate
 * must run first; ReadText and WriteText then work on that same stream until Close releases it.
 */
using System;
using System.Collections.Generic;
using System.Text;

// ファイルアクセスの名前空間
using System.Windows.Forms;
using System.IO;

namespace comFile
{
    // テキストファイル読み込みクラス
    public class ReadTextFile : StreamReader
    {
        // プロパティ
        string[] GSTR_TextLine;
        /// <summary>
        /// Before ReadText runs, the array holds one null entry, so this reports 1; after reading
        /// an empty file it reports 0.
        /// </summary>
        public int LineCount
        {
            get
            {
                if (GSTR_TextLine == null)
                    return 0;
                else
                    return GSTR_TextLine.Length;
            }
            // Assignments are accepted and discarded; the lines change only through ReadText.
            set { }
        }
        public string[] Lines
        {
            get { return GSTR_TextLine; }
            set { }
        }
        public string Text
        {
            get
            {
                string str = "";
                // Each stored line already carries CRLF, so lines "a\r\n" and "b\r\n" give
                // "a\r\nb\r\n"; the initial null entry concatenates as an empty string.
                foreach (var line in GSTR_TextLine)
                    str += line;
                return str;
            }
            set { }
        }

        // コンストラクタ
        public ReadTextFile(string istr_filePath)
            :
            // テキストファイルを開く
            base(istr_filePath, System.Text.Encoding.Default)
        {
            // １行サイズでプロパティ初期化
            GSTR_TextLine = new string[1];
        }
        // テキスト読み込み
        public void ReadText()
        {
            string str;
            System.Collections.ArrayList ar = new System.Collections.ArrayList();

            try
            {
                // ReadLine strips whichever terminator the line had, and CRLF is appended
                // uniformly. A last line without a newline still gains CRLF, and a trailing
                // newline adds no empty line.
                while ((str = this.ReadLine()) != null)    // 全行Readする
                {
                    str += "\r\n";
                    ar.Add(str);
                }

                GSTR_TextLine = new string[ar.Count];
                ar.CopyTo(GSTR_TextLine);
            }
            catch (OutOfMemoryException memory)
            {
                throw memory;
            }
            catch (IOException io)
            {
                throw io;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
    }

    // テキストファイル書き込みクラス
    public class SaveTextFile : StreamWriter
    {
        // プロパティ
        string GSTR_Text;
        public string Text
        {
            get { return GSTR_Text; }
            set { GSTR_Text = value; }
        }
        public string[] Lines
        {
            get { return null; }
            // Values are joined with no separator, so callers must include their own line breaks;
            // a null array throws when enumerated.
            set
            {
                GSTR_Text = "";
                foreach (var line in value)
                    Text += line;
            }
        }

        // コンストラクタ
        public SaveTextFile(string istr_FilePathName)
            :
            // テキストファイルを開く
            base(istr_FilePathName, false, System.Text.Encoding.Default)
        { }

        // テキスト書き込み
        public void WriteText()
        {
            try
            {
                // Output may stay buffered until the writer is flushed or closed. Any existing
                // content was already discarded when the constructor opened the file with append
                // set to false.
                this.Write(Text);
            }
            catch (ObjectDisposedException)
            {
                throw;
            }
            catch (NotSupportedException)
            {
                throw;
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }

    public class TextFile
    {
        // メンバ変数
        string GSTR_FilePathName;   // ファイルパス＋ファイル名
        /// <summary>
        /// The one stream that every later call shares; it stays null until FileOpen or FileCreate
        /// succeeds.
        /// </summary>
        FileStream GFST_Text;       // ファイルストリーム
        string GSTR_Text;           // テキスト格納バッファ
        Encoding GECD_Text;         // エンコード情報
        bool GBOL_ReadOnly;         // 読み取り専用

        // プロパティ
        public string FilePathName
        {
            get { return GSTR_FilePathName; }
            set { GSTR_FilePathName = value; }
        }
        public string Text
        {
            get { return GSTR_Text; }
            set { GSTR_Text = value; }
        }
        public bool IsReadOnly
        {
            get { return GBOL_ReadOnly; }
            set { }
        }

        public TextFile()
        {
            GECD_Text = System.Text.Encoding.Default;
            Text = "";
        }
        // ファイルオープン
        public void FileOpen(string istr_FilePathName)
        {
            FilePathName = istr_FilePathName;
            try
            {
                // FileShare.None makes the open exclusive, so a second open of the same file fails
                // with IOException and reaches the in-use branch.
                GFST_Text = File.Open(FilePathName,
                    FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            // 書き込みアクセスが拒否された場合、読み取り専用でオープン
            catch (UnauthorizedAccessException)
            {
                GFST_Text = File.Open(FilePathName,
                    FileMode.Open, FileAccess.Read);

                // The stream is not writable now, so WriteText fails when it tries to truncate.
                GBOL_ReadOnly = true;
            }
            // ファイル使用中の場合
            catch (IOException e)
            {
                // A file that does not exist is not in use: its exception goes on to the caller.
                if (File.Exists(FilePathName))
                {
                    System.Windows.Forms.MessageBox.Show(
                    "ファイルは既に開かれています。\r\n" +
                    "ファイルを開く処理を中断します。",
                    "ファイルを開く",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);

                    // The message box is shown before the throw, and the new exception keeps only
                    // the original message.
                    throw new Exception(e.Message);
                }
                throw;
            }
        }
        // ファイル作成
        public void FileCreate(string istr_FilePathName)
        {
            FilePathName = istr_FilePathName;
            if (!File.Exists(FilePathName))
            {
                // A new file is opened read-write; an existing file goes through FileOpen instead,
                // so its contents are kept.
                GFST_Text = File.Create(FilePathName);
                File.SetAttributes(FilePathName, FileAttributes.Archive);
            }
            else
                FileOpen(FilePathName);
        }
        // ファイル読み込み（ファイルストリームは開いたまま）
        public void ReadText()
        {
            // The reader is not disposed, because that would close the shared stream. Reading
            // starts at the current position, so a second ReadText with no write in between
            // returns an empty string.
            StreamReader objStrmRdr =
                new StreamReader(GFST_Text, GECD_Text);
            Text = objStrmRdr.ReadToEnd();
        }
        // ファイル書き込み（ファイルストリームは開いたまま）
        public void WriteText()
        {
            // Truncating also pulls the position back to 0, so the new text replaces the whole
            // file even after a read left the position at the end.
            GFST_Text.SetLength(0);
            StreamWriter objStrmWri =
                new StreamWriter(GFST_Text, GECD_Text);
            objStrmWri.Write(Text);
            // The writer is not disposed, to keep the stream open, so this Flush is what pushes
            // its buffered text into the file.
            objStrmWri.Flush();
        }
        // ファイルＣｌｏｓｅ
        public void Close()
        {
            GFST_Text.Close();
        }
    }
}
