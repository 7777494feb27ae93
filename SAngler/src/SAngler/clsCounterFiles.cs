/*
 * Keeps an ordered list of counter-file entries in which FileName acts as the key for adding and
 * replacing. Entries can be looked up by number or by file name through one linear search that
 * returns the first match. Adding an entry whose file name is already present replaces it at the
 * same position, while replacing does nothing when the name is absent. Clone copies the list but
 * not the entries, so both collections share the same entry objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// カウンタファイル配列
    /// </summary>
    public class clsCounterFiles : ICloneable
    {
        public int Count { get { return this._arrCounter.Count; } }

        /// <summary>
        /// A fresh array each call; the entries themselves are shared, not copied.
        /// </summary>
        public clsCounterFileInfo[] Counters
        { get { return this._arrCounter.ToArray(); } }

        private List<clsCounterFileInfo> _arrCounter;

        /// <summary>
        /// ErrMessage
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// ErrMessage
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsCounterFiles()
        {
            this._arrCounter = new List<clsCounterFileInfo>();
        }

        /// <summary>
        /// デスコンストラクタ
        /// </summary>
        ~clsCounterFiles()
        {
            this._arrCounter.Clear();
            this._arrCounter = null;

            System.GC.Collect();
        }

#region "ICloneable Members"
        /// <summary>
        /// 自分自身のコピー
        /// </summary>
        /// <returns>コピーされたオブジェクト</returns>
        public clsCounterFiles Clone()
        {
            // New list holding the same entry references; changing an entry through one collection
            // shows in the other.
            var clsCounterFiles = new clsCounterFiles();
            clsCounterFiles._arrCounter = new List<clsCounterFileInfo>( this._arrCounter.ToArray() );
            
            return clsCounterFiles;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
#endregion

        /// <summary>
        /// カウンタ情報の追加処理
        /// </summary>
        /// <param name="cCounter"></param>
        public void AddCounterFileInfo(clsCounterFileInfo cCounter)
        {
            // A duplicate file name keeps its slot: for [A, B, C], adding a new B gives [A, new B,
            // C], not [A, C, new B]. A null entry throws when its FileName is read.
            int iFindIndex = this.indexOfToFileName(cCounter.FileName);
            if (iFindIndex < 0)
            { this._arrCounter.Add(cCounter); }
            else
            {
                // 追加対象がすでに存在していた場合、一旦削除して追加する
                this._arrCounter.RemoveAt(iFindIndex);
                this._arrCounter.Insert(iFindIndex, cCounter);
            }
        }

        /// <summary>
        /// Returns false and leaves the list unchanged when no entry has that file name.
        /// </summary>
        public bool ReplaceCounterFileInfo(clsCounterFileInfo cCounter)
        {
            bool bRet = false;

            int iFindIndex = this.indexOfToFileName( cCounter.FileName );
            if (iFindIndex >= 0 && iFindIndex < this._arrCounter.Count)
            {
                // 追加対象がすでに存在していた場合、一旦削除して追加する
                this._arrCounter.RemoveAt(iFindIndex);
                this._arrCounter.Insert(iFindIndex, cCounter);
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// カウンタ情報を取得
        /// </summary>
        /// <param name="sSearch">検索文字列</param>
        /// <param name="emMode">検索種別</param>
        /// <returns>null or 見つかったオブジェクト</returns>
        public clsCounterFileInfo GetCounterFileInfo(string sSearch, emCounterFileSearch emMode)
        {
            // Returns null when nothing matches or the search text is null.
            clsCounterFileInfo cRetCounterInfo = null;

            int iFindIndex = this.indexOf(sSearch, emMode);
            if (iFindIndex >= 0)
            { cRetCounterInfo = this._arrCounter[iFindIndex]; }

            return cRetCounterInfo;
        }

        /// <summary>
        /// カウンタファイルの名前を指定して、インデックスを取得する
        /// </summary>
        /// <param name="sFileName">カウンタファイル名</param>
        /// <returns>-1 or 見つかったインデックス</returns>
        public int indexOfToFileName(string sFileName)
        { return this.indexOf(sFileName, emCounterFileSearch.FileName); }

        /// <summary>
        /// カウンタファイルのNoを指定して、インデックスを取得する
        /// </summary>
        /// <param name="sNo">カウンタNo</param>
        /// <returns>-1 or 見つかったインデックス</returns>
        public int indexOfToNo(string sNo)
        { return this.indexOf(sNo, emCounterFileSearch.No); }

        /// <summary>
        /// カウンタファイル取得処理
        /// </summary>
        /// <param name="sSearch">検索文字</param>
        /// <param name="emMode">検索種別</param>
        /// <returns>-1 or 見つかったインデックス</returns>
        private int indexOf(string sSearch, emCounterFileSearch emMode)
        {
            // Scans in list order and returns the first index whose chosen field equals the search
            // text, using an ordinal, case-sensitive comparison. A null search text returns -1
            // without scanning, and an entry whose field is null never matches.
            int iRetIndex = -1;

            string sSearchItem = "";

            if (sSearch != null)
            {
                for (int i = 0; i < this._arrCounter.Count; i++)
                {
                    switch (emMode)
                    {
                    case emCounterFileSearch.No:
                        sSearchItem = this._arrCounter[i].No;
                        break;
                    case emCounterFileSearch.FileName:
                        sSearchItem = this._arrCounter[i].FileName;
                        break;
                    }
                    if (sSearch.Equals(sSearchItem))
                    {
                        iRetIndex = i;
                        break;
                    }
                }
            }

            return iRetIndex;
        }

    }
}
