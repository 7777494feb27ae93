/*
 * Shared helper class for the UI and the file system: it shows message boxes, checks that files
 * and folders exist, splits paths, reads Shift_JIS text files line by line, lists a folder's files
 * by pattern, and formats the date and memory use. Methods that can fail return a bool and keep
 * the reason in the ERR_MSG field, which each of them clears first. A caller should read getErrMsg
 * right after a false result, because the next checking call resets the message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;      // DialogResult, MessageBoxButtons, MessageBoxIcon
using System.IO;

namespace ImgAggrPrj_2
{
  class clsCommon
  {
    /// <summary>
    /// Holds only the last failure's text and is emptied at the start of each checking method, so
    /// it never builds up across calls.
    /// </summary>
    public string ERR_MSG = "";           //エラーメッセージ

    /// <summary>
    /// エラーメッセージを返す。
    /// </summary>
    /// <returns></returns>
    public string getErrMsg()
    {
      return ERR_MSG;
    }


    /// <summary>
    /// 左からパディングして固定桁数で返す。
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public string getDisitNumPadding(string target, string padding, int disit)
    {
      // A run of disit padding strings goes in front of target, and then the rightmost disit
      // characters are kept. For example, "42" with "0" and 5 gives "0000042", then "00042". A
      // longer target is cut from the left: "1234567" with disit 3 gives "567".
      string work = "";
      //パディング作成
      for (int i = 0; i < disit; i++)
      {
        work += padding;
      }
      work += target;
      // Needs work to be at least disit long, which holds when padding is a non-empty string.
      work = work.Substring(work.Length - disit, disit);
      return work;
    }


    /// <summary>
    /// メッセージボックスを表示し、押されたボタンを返す。
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="kind"> > 0 : OK
    ///                     > 1 : OK / Cancel
    ///                     > 2 : Retry / Cancel
    ///                     > 3 : Yes / No
    ///                     > 4 : Yes / No / Cancel
    /// <returns></returns>
    public DialogResult showMsg(string msg, int kind = 0)
    {
      string sCaption = "";         //キャプション
      MessageBoxButtons button = MessageBoxButtons.OK;
      // Any kind outside 0 to 4 matches no branch, so it keeps these defaults of OK with an
      // exclamation icon.
      MessageBoxIcon icon = MessageBoxIcon.Exclamation;

      //メッセージボックス表示
      if (kind == 0)
      {
        button = MessageBoxButtons.OK;
      }
      else if (kind == 1)
      {
        button = MessageBoxButtons.OKCancel;
      }
      else if (kind == 2)
      {
        button = MessageBoxButtons.RetryCancel;
      }
      else if (kind == 3)
      {
        button = MessageBoxButtons.YesNo;
        icon = MessageBoxIcon.Question;
      }
      else if (kind == 4)
      {
        button = MessageBoxButtons.YesNoCancel;
        icon = MessageBoxIcon.Question;
      }

      // The caption is empty, so the box shows no title text.
      return System.Windows.Forms.MessageBox.Show(msg, sCaption, button, icon);
    }



    /// <summary>
    /// ファイルの存在をチェックする。
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public bool chkFileExists(string file)
    {
      ERR_MSG = "";
      if (!File.Exists(file))
      {
        ERR_MSG = "Error: File does not exist.\r\n" +
                  "[" + file + "]";
        return false;
      }
      return true;
    }

    /// <summary>
    /// ディレクトリの存在をチェックする。
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public bool chkDirExists(string path)
    {
      ERR_MSG = "";
      if (!Directory.Exists(path))
      {
        ERR_MSG = "Error: Directory does not exist.\r\n" +
                  "[" + path + "]";
        return false;
      }
      return true;
    }

    /// <summary>
    /// 渡されたファイルのディレクトリ部分を返す。
    /// </summary>
    /// <param name="path"></param>
    public string getDirectoryName(string path)
    {

      return System.IO.Path.GetDirectoryName(path);

    }

    /// <summary>
    /// フルパスからファイル名のみを返す。
    /// ディレクトリのフルパスを渡されたときは動作しない。
    /// </summary>
    /// <param name="path"></param>
    public string getFileName(string path)
    {

      return System.IO.Path.GetFileName(path);

    }

    /// <summary>
    /// 渡されたファイルの拡張子を返す。
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public string getFileExtension(string file)
    {
      FileInfo fi = new FileInfo(file);
      return fi.Extension;
    }


    /// <summary>
    /// 渡されたファイルの名前部分を返す。(拡張子無し)
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public string getFileNameWithoutExtension(string file)
    {
      string work = Path.GetFileNameWithoutExtension(file);
      return work;
    }

    /// <summary>
    /// 渡されたファイルの内容を返す。
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public bool getFileContents(string file, ref List<string> retArr)
    {
      bool ret = false;
      ERR_MSG = "";
      // The list is cleared first, but lines read before an exception stay in it even when false
      // is returned.
      retArr.Clear();
      StreamReader sr = null;
      try
      {
        // The file is decoded as Shift_JIS, and ReadLine drops the line ends.
        sr = new StreamReader(file, System.Text.Encoding.GetEncoding("Shift_JIS"));
        while (!sr.EndOfStream)
        {
          string work = sr.ReadLine();
          retArr.Add(work);
        }
        ret = true;
      }
      catch (Exception e)
      {
        ERR_MSG = e.Message;
      }
      finally
      {
        if (sr != null)
        {
          // Runs on success and on failure, so the file handle is always released.
          sr.Close();
          sr.Dispose();
          sr = null;
        }
      }
      return ret;
    }

    /// <summary>
    /// 渡されたパスの末尾が"\\"で終わっているか確認し、
    /// 終わっていなければ"\\"を追加して戻す。
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public string chkPathEnd(string path)
    {
      // The path must not be empty, because the last character is read at index Length - 1.
      if (path.Substring(path.Length - 1, 1) != "\\")
      {
        path = path + "\\";
      }
      return path;
    }

    /// <summary>
    /// 渡されたフォルダ内の目的の拡張子のファイル一覧を返す。
    /// </summary>
    /// <param name="path"></param>
    /// <param name="extension"></param>
    /// <returns></returns>
    public bool getFileList(string path, string extension, ref List<string> retList)
    {
      // On failure, the list is left empty rather than holding older entries.
      retList.Clear();
      string[] work = null;
      bool ret = getFileList(path, extension, ref work);
      if (!ret)
      {
        return ret;
      }
      for (int i = 0; i < work.Length; i++)
      {
        retList.Add(work[i]);
      }
      return ret;
    }

    /// <summary>
    /// 渡されたフォルダ内の目的の拡張子のファイル一覧を返す。
    /// </summary>
    /// <param name="path"></param>
    /// <param name="extension"></param>
    public bool getFileList(string path, string extension, ref string[] retList)
    {
      retList = null;
      ERR_MSG = "";
      bool ret = false;
      try
      {
        // The extension argument is used as a search pattern, for example "*.png", and only the
        // top folder is searched.
        retList = System.IO.Directory.GetFiles(path, extension);
        for (int i = 0; i < retList.Length; i++)
        {
          // The folder part is removed before sorting, so the order depends only on the file
          // names.
          retList[i] = System.IO.Path.GetFileName(retList[i]);
        }
        Array.Sort(retList, new LogicalStringComparer());
        ret = true;
      }
      catch (Exception e)
      {
        ERR_MSG = e.Message;
      }
      return ret;
    }

    /// <summary>
    /// 日付の取得
    /// </summary>
    public string getDate(string day, string time)
    {
      // Today has a time of midnight, so the day format should hold only date parts. The time
      // comes from a separate reading of Now.
      DateTime dt = DateTime.Today;
      string dayStr = dt.ToString(day);
      DateTime dtn = DateTime.Now;
      string timeStr = dtn.ToString(time);
      return dayStr + " " + timeStr;
    }

    /// <summary>
    /// 使用メモリー量を取得
    /// </summary>
    public string getMemoryInfo()
    {
      // This is the managed heap size in bytes, taken without forcing a collection. It is grouped
      // with the current culture's separator, for example 1234567 becomes "1,234,567".
      return string.Format("{0:#,0}", GC.GetTotalMemory(false));
    }
  }
}
