/*
 * Keeps the data gathered for one measurement category and turns it into display strings and a
 * dark-corrected channel ratio. That data is the files assigned to the category, a de-duplicated
 * list of excluded file names, per-file channel counts and one average set of channel counts.
 * clsCounterCh holds an ordered list of named stChCount values for one file or for the average,
 * and clsCategoryDataInfo keeps one clsCounterCh per file, matched by file name. SetFile empties
 * the per-file counts and replaces the average, so counts must be stored after the file list is
 * set. GetAverageCh reads the stored average, or averages per-file ratios when no average object
 * is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using clsImgAggrPrj;

namespace SAngler
{
    public class clsCategoryDataInfo : ICloneable
    {
        /// <summary>
        /// Average channel counts. The field is created at construction and is only ever replaced,
        /// never set to null, by SetFile, SetChAveInfo, SetAverageChInfo, Inheritance and Clone.
        /// </summary>
        private clsCounterCh _cChAve = new clsCounterCh();
        string _sErrMsg = "";
        /// <summary>
        /// Returned by GetCategoryStr and GetIdAlphabetStr when no name can be made.
        /// </summary>
        private const string DEF_STR = "---";

        string[] _arrFiles = null;
        /// <summary>
        /// Excluded file names, kept free of duplicates by SetNoFile.
        /// </summary>
        List<string> _arrNoFiles = new List<string>();
        /// <summary>
        /// Per-file channel counts with one entry per file name. It is null after construction
        /// because Init ends with ClearFile, and InitChInfo and SetChInfo create it on demand.
        /// </summary>
        List<clsCounterCh> _arrChInfo = null;
        public emFileCategory Category { get; set; } = emFileCategory.None;
        public string Id { get; set; } = "";
        public string CounterNo { get; set; } = "";
        public string CounterFile { get; set; }= "";
        public bool FileLoad { get; set; }
        public string UnitName { get; set; } ="";
        //----------------------------------------------------------------------------
        //　プロパティ
        //----------------------------------------------------------------------------
        public string[] Files
        {
            get
            {
                // Returns the held array itself, not a copy, so changes made by the caller reach
                // this object. It is null until SetFile is called.
                return (_arrFiles);
            }
        }
        public string[] NoFiles
        {
            get
            {
                // Builds a new array on each call, so the caller cannot change the held list
                // through it.
                return ( _arrNoFiles.ToArray());
            }
        }
        public int FileCount
        { 
            get
            {
                int iRet = 0;
                if( this._arrFiles != null)
                {
                    iRet =  _arrFiles.Length;
                }
                return (iRet);
            }
        }
        public int CountCh
        {
            get
            {
                int iRet = 0;
                if( this._arrChInfo != null)
                {
                    iRet = _arrChInfo.Count();
                }
                return( iRet);
            }
        }
        public clsCounterCh ChAve
        {
            get
            {
                return (this._cChAve);
            }
        }
        public string ErrMsg
        {
            get
            {
                return (this._sErrMsg);
            }
        }
        //----------------------------------------------------------------------------
        //　Clone
        //----------------------------------------------------------------------------
        public clsCategoryDataInfo Clone()
        {
            // The parameterless constructor starts the clone with no files, no channel list and no
            // excluded names before the values below are copied in.
            clsCategoryDataInfo cRet = new clsCategoryDataInfo();
            cRet.Id = this.Id;
            cRet.Category = this.Category;
            cRet.CounterNo = this.CounterNo;
            cRet.CounterFile = this.CounterFile;
            cRet.UnitName = this.UnitName;
            cRet.FileLoad = this.FileLoad;
            if (this._arrFiles != null)
            {
                // SetFile must run before the channel list and the average are copied, because it
                // clears the channel list and replaces the average with an empty one.
                cRet.SetFile(this._arrFiles);
            }
            if (this._arrChInfo != null)
            {
                // The new list holds the same clsCounterCh objects as the source, so its entries
                // are shared between the two copies.
                cRet._arrChInfo = new List<clsCounterCh>(this._arrChInfo);
            }
            if (this._cChAve != null)
            {
                // Copy gives the clone its own list of stChCount values, filled from the source
                // average.
                cRet._cChAve.Copy(this._cChAve);
            }
            cRet._arrNoFiles.Clear();
            if (this._arrNoFiles.Count > 0)
            {
                cRet._arrNoFiles = new List<string>(this._arrNoFiles);
            }
            return (cRet);
        }
        object ICloneable.Clone()
        {
            return (this.Clone());
        }
        //----------------------------------------------------------------------------
        //　コンストラクタ、デストラクタ
        //----------------------------------------------------------------------------
        public clsCategoryDataInfo(clsCategoryDataInfo cCat=null)
        {
            // Init runs first so every field starts from its reset state; when a source is given,
            // Inheritance then overwrites those fields.
            Init();
            this._arrNoFiles.Clear();
            if (cCat != null)
            {
                Inheritance(cCat);
            }
            return;
        }
        public clsCategoryDataInfo (emFileCategory emCat)
        {
            Init();
            this._arrNoFiles.Clear();

            this.Category = emCat; 
            int i = (int) emCat;

            // Id is built from the enum's integer value, passed as text together with "0" and 2 to
            // clsCommonUtil.getDisitNumPadding.
            this.Id = clsCommonUtil.getDisitNumPadding( i.ToString(), "0", 2);
            return;

        }
        ~clsCategoryDataInfo()
        {
            this._arrFiles = null;
            this._arrChInfo = null;
            this._arrNoFiles.Clear();
        }
        //----------------------------------------------------------------------------
        //　Init
        //----------------------------------------------------------------------------
        private void Init()
        {
            Id = "";
            Category = emFileCategory.None;
            this.CounterNo = "";
            this.CounterFile = "";
            this.FileLoad = false;
            _arrChInfo = new List<clsCounterCh>();

            UnitName ="";
            // ClearFile runs last and sets _arrChInfo back to null, so the list created above does
            // not survive Init.
            ClearFile();
            return;
        }
        //----------------------------------------------------------------------------
        //　Inheritance
        //----------------------------------------------------------------------------
        private void Inheritance(clsCategoryDataInfo cSource)
        {
            // The file array is copied into a new array. The excluded-name and channel lists are
            // copied only when they are non-empty; otherwise they keep the empty or null state
            // Init left.
            if (cSource._arrFiles != null)
            {
                this._arrFiles = new string[cSource._arrFiles.Length];
                Array.Copy( cSource._arrFiles, this._arrFiles, cSource._arrFiles.Length);
            }
            if( cSource._arrNoFiles != null)
            {
                if( cSource._arrNoFiles.Count > 0)
                {
                    this._arrNoFiles = new List<string>( cSource._arrNoFiles);
                }
            }
            if( cSource._arrChInfo != null)
            {
                if (cSource._arrChInfo.Count > 0)
                {
                    // The list is new, but its clsCounterCh entries are the source's own objects.
                    this._arrChInfo = new List<clsCounterCh>(cSource._arrChInfo);
                }
            }
            if( cSource._cChAve != null)
            {
                // The copy constructor gives the average its own value list.
                this._cChAve = new clsCounterCh(cSource._cChAve);
            }
            this.Category = cSource.Category;
            this.Id = cSource.Id;
            this.FileLoad = cSource.FileLoad;
            this.CounterNo = cSource.CounterNo;
            this.CounterFile = cSource.CounterFile;
            this.UnitName = cSource.UnitName;
            return;

        }
        //----------------------------------------------------------------------------
        //　CountChクリア
        //----------------------------------------------------------------------------
        public void InitChInfo()
        {

            // Leaves an empty, non-null channel list, so CountCh becomes 0 and later SetChInfo
            // calls append to an empty list.
            if (this._arrChInfo == null)
            {
                this._arrChInfo = new List<clsCounterCh>();
            }
            this._arrChInfo.Clear();
            return;
        }
        //----------------------------------------------------------------------------
        //　SetFile
        //----------------------------------------------------------------------------
        public void SetFile(string[] arrFile)
        { 
            // arrFile must not be null, since its Length is read. The array is copied, so later
            // changes to the caller's array do not reach this object.
            this._arrFiles = new string[arrFile.Length];
            Array.Copy(arrFile, this._arrFiles, arrFile.Length);
            // Counts stored for the old file set no longer apply, so the channel list is emptied
            // and the average is replaced by an empty one.
            if( this._arrChInfo != null)
            {
                this._arrChInfo.Clear();
            }
            this._cChAve = new clsCounterCh();
            return;
        }
        //---------------------------------------------
        //　ClearNoFile
        //---------------------------------------------
        public void ClearNoFile()
        {
            this._arrNoFiles.Clear();
            return;
        }
        //---------------------------------------------
        //　SetNoFile
        //---------------------------------------------
        public void SetNoFile(string sNoFile)
        {
            //--　設定ファイル数チェック
            if (this._arrNoFiles == null)
            {
                this._arrNoFiles = new List<string>();
            }
            // Array.IndexOf compares with string equality, so matching is exact and
            // case-sensitive; adding the same name twice keeps a single entry.
            string[] arrTgt = this._arrNoFiles.ToArray();
            int i = Array.IndexOf( arrTgt, sNoFile);
            if( i < 0)
            {
                this._arrNoFiles.Add(sNoFile);
            }
            return;
        }
        //---------------------------------------------
        //　SetNoFileList
        //---------------------------------------------
        public void SetNoFileList(string[] arrNoFile)
        {
            // A null array clears the list. Otherwise the names are appended to the entries
            // already held, not put in their place, and SetNoFile drops duplicates.
            if (arrNoFile == null)
            {
                this._arrNoFiles.Clear();
                return;
            }
            foreach( string sFile in arrNoFile)
            {
                this.SetNoFile(sFile);
            }
            return;
        }
        //---------------------------------------------
        //　ClearFile
        //---------------------------------------------
        public void ClearFile()
        {
            // Drops the file array, the excluded names and the per-file counts, but leaves the
            // average in _cChAve unchanged.
            this._arrFiles = null;
            this._arrNoFiles.Clear();
            this._arrChInfo = null;
            return;
        }
        //---------------------------------------------
        //　GetCategoryStr
        //---------------------------------------------
        public string GetCategoryStr(bool bLower, bool bOmit)
        {
            // Categories missing from the case list below return "---". A listed category starts
            // from its enum member name; for example, Background with bOmit and bLower both true
            // gives "back".
            string sRet = DEF_STR;
            switch( this.Category)
            {
                case emFileCategory.None:
                case emFileCategory.Dark:
                case emFileCategory.Air:
                case emFileCategory.Cell:
                case emFileCategory.Background:
                case emFileCategory.Sample:
                case emFileCategory.Gc:
                case emFileCategory.Water:
                    sRet = this.Category.ToString();
                    // With bOmit set, Background becomes "Back", Sample "Samp" and Gc "GC"; the
                    // other listed names stay as they are.
                    if( bOmit)
                    {
                        switch( Category)
                        {
                            case emFileCategory.Background:
                                sRet = "Back";
                                break;
                            case emFileCategory.Sample:
                                sRet = "Samp";
                                break;
                            case emFileCategory.Gc:
                                sRet = "GC";
                                break;
                        }
                    }
                    if( bLower)
                    {
                        sRet = sRet.ToLower();
                    }
                    break;
            }
            return( sRet);
        }
        //---------------------------------------------
        //　GetIdAlphabetStr
        //---------------------------------------------
        public string GetIdAlphabetStr(bool bLower=false)
        { 
            string sRet = DEF_STR;
            // An empty or non-numeric Id returns "---". Otherwise Id "03", for example, parses to
            // 3, and that number goes to clsCommonUtil.getIdAlphabetStr along with bLower.
            if( this.Id.Length <= 0)
            {
                return( sRet);
            }
            int iId = 0;
            if (!Int32.TryParse(Id, out iId))
            {
                return( sRet);
            }
            sRet = clsCommonUtil.getIdAlphabetStr(iId, bLower);
            return( sRet);
        }
        //--------------------------------------------
        //　SetChAveInfo
        //--------------------------------------------
        public void SetChAveInfo( clsCounterCh cCh)
        {
            // Stores a copy, so later changes to cCh do not reach the stored average. A null cCh
            // leaves an empty average, because the copy constructor treats null as having no
            // source.
            this._cChAve = new clsCounterCh( cCh);
            return;
        }
        //--------------------------------------------
        //　SetChInfo
        //--------------------------------------------
        public void SetChInfo(string sFile, stChCount[] arrCh)
        {
            // Entries are matched by exact File string, and a match is replaced at its own
            // position, so the list keeps the order in which files were first stored. For example,
            // with entries for a and b, storing a again replaces index 0 and b stays at index 1.
            int iFilePos = -1;
            if (this._arrChInfo == null)
            {
                //--　初期化
                this._arrChInfo = new List<clsCounterCh>();
            }
            else
            {
                // sFile must be non-null whenever the list has entries, since its Equals is
                // called.
                for (int ixFile=0; ixFile < this._arrChInfo.Count; ixFile++)
                {
                    if (sFile.Equals(this._arrChInfo[ixFile].File))
                    {
                        iFilePos = ixFile;
                        break;
                    }
                }
            }

            //--　ファイルの追加
            clsCounterCh cCh = new clsCounterCh(sFile, arrCh);
            if (iFilePos < 0)
            {
                //--　追加
                this._arrChInfo.Add(cCh);
            }
            else
            {
                //--　置換え
                this._arrChInfo.RemoveAt(iFilePos);
                this._arrChInfo.Insert(iFilePos, cCh);
            }
            return;
        }
        //--------------------------------------------
        //　SetAverageChInfo
        //--------------------------------------------
        public void SetAverageChInfo(stChCount[] arrCh)
        {
             // The new average is named "Average" and replaces any earlier one.
             this._cChAve = new clsCounterCh("Average", arrCh);
            return;
        }
        //--------------------------------------------
        //　GetChInfo
        //--------------------------------------------
        public clsCounterCh GetChInfo(string sFile)
        {
            // Returns a copy of the first entry whose File equals sFile, or null when nothing
            // matches or no list exists.
            clsCounterCh cRet = null;

            if( this._arrChInfo != null)
            {
                for( int ixChInfo=0; ixChInfo< this._arrChInfo.Count; ixChInfo++)
                {
                    if( sFile.Equals(this._arrChInfo[ixChInfo].File))
                    {
                        cRet = new clsCounterCh(this._arrChInfo[ixChInfo]);
                        break;
                    }
                }
            }
            return (cRet);
        }
        //--------------------------------------------
        //　GetChInfo
        //--------------------------------------------
        public clsCounterCh GetChInfo(int iIndex)
        {
            // With no list, an empty clsCounterCh is returned. With a list, iIndex must lie
            // between 0 and CountCh-1, because the List indexer throws otherwise.
            clsCounterCh cRet = new clsCounterCh();

            if (this._arrChInfo != null)
            {
                cRet = new clsCounterCh( this._arrChInfo[iIndex]);
            }
            return (cRet);
        }

        /// <summary>
        /// Returns (ch1 − dark ch1) / (ch0 − dark ch0), where ch0 and ch1 are the values at
        /// iCol0Index and iCol1Index. A null cDark means no dark correction is applied. GetCh(int)
        /// returns a zero count for an index out of range, so a missing channel counts as 0.
        /// </summary>
        public double GetAverageCh( clsCategoryDataInfo cDark, int iCol0Index, int iCol1Index)
        {
            double dRet = 0.0;
            double dDarkCh0 = 0.0;
            double dDarkCh1 = 0.0;
            if ( cDark != null)
            {
                dDarkCh0 = cDark.ChAve.GetCh(iCol0Index).dCh;
                dDarkCh1 = cDark.ChAve.GetCh(iCol1Index).dCh;
            }
            //----　暗補正後のCh1/0を計算
            double r = 0.0;
            r = 0.0;

            //----　平均算出

            double dChRate = 0;
            clsCounterCh cChInfo = null;
            if (this._cChAve != null)
            {
                //----　ファイルの平均登録がある
                double dDiff0 = this._cChAve.GetCh(iCol0Index).dCh - dDarkCh0;
                // Example: average ch0 110 and ch1 60 with dark 10 and 10 gives 50 / 100 = 0.5. A
                // zero denominator gives Infinity or NaN under double arithmetic rather than an
                // exception.
                dChRate = (this._cChAve.GetCh(iCol1Index).dCh - dDarkCh1) / dDiff0;
                dRet = dChRate;
            }
            else
            {
                // Each file's own dark-corrected ratio is summed, and the sum is divided by the
                // length of _arrFiles, which counts files with no stored entry too. For example,
                // ratios 0.4 and 0.6 over two files give 0.5, but over three files with one
                // missing they give 0.333.
                if( this.CountCh > 0)
                {
                    //----　平均はファイル数で算出
                    for (int ixFile = 0; ixFile < _arrFiles.Length; ixFile++)
                    {
                        cChInfo = this.GetChInfo(_arrFiles[ixFile]);
                        if (cChInfo != null)
                        {
                            double dDiff0 = cChInfo.GetCh(iCol0Index).dCh - dDarkCh0;
                            double dDiff1 = cChInfo.GetCh(iCol1Index).dCh - dDarkCh1;
                            dChRate = (dDiff1) / (dDiff0);
                            r += dChRate;
                        }
                    }
                    // A zero sum returns 0.0 without dividing.
                    if( r != 0.0)
                    {
                        dRet = r / this._arrFiles.Length;
                    }
                }
            }
            return( dRet);
        }
    }
    //-------------------------------------------
    // 構造体
    //-------------------------------------------
    public struct stCategoryOutputResult
    {
        public emFileCategory emCat;
        public string sCounterFile;
        public string[] arrFiles;
        public double dAverage;
        public double dI0Average;
        public double dI1Average;

        /// <summary>
        /// Copies arrEntFiles into a new array so the struct does not share the caller's array; a
        /// null argument leaves arrFiles null.
        /// </summary>
        public stCategoryOutputResult(emFileCategory emEntCat = emFileCategory.None, string sEntCounterFile ="",
                                      string[] arrEntFiles=null, double dEntAve =0.0, double dEntI0 = 0.0, double dEntI1 = 0.0)
        {
            this.emCat = emEntCat;
            this.sCounterFile = sEntCounterFile;
            arrFiles = null;
            if (arrEntFiles != null)
            {
                this.arrFiles = new string[arrEntFiles.Length];
                Array.Copy(arrEntFiles, this.arrFiles, arrEntFiles.Length);
            }
            this.dAverage = dEntAve;
            this.dI0Average = dEntI0;
            this.dI1Average = dEntI1;
        }
    }
    /// <summary>
    /// Ordered list of named channel values for one file name. SetCh keeps one entry per name by
    /// replacing an existing name in place.
    /// </summary>
    public class clsCounterCh
    {
        private List<stChCount> _arrCh = null;
        private string _sFile= "";
        public string File
        {
            get
            {
                return (this._sFile);
            }
        }
        public int ChCount
        {
            get
            {
                int iRet = 0;

                if( this._arrCh != null)
                {
                    iRet = this._arrCh.Count;
                }
                return (iRet);
            }
        }
        //----------------------------------------------------------------------------
        //　コンストラクタ、デストラクタ
        //----------------------------------------------------------------------------
        public clsCounterCh(clsCounterCh cSorce=null)
        {
            // With a source, the state is copied through Copy; otherwise the object starts with an
            // empty list and an empty file name.
            if (cSorce != null)
            {
                this.Copy(cSorce);
                return;
            }
            this._arrCh = new List<stChCount>();
            return ;
        }

        //----------------------------------------------------------------------------
        //　コンストラクタ、デストラクタ
        //----------------------------------------------------------------------------
        public clsCounterCh( string sFile, stChCount[] arrCh)
        {
            this._sFile = sFile;
            if( arrCh != null)
            {
                // A null array gives an empty list; otherwise the values are copied into a new
                // list.
                this._arrCh = new List<stChCount>( arrCh);
                return;
            }
            this._arrCh = new List<stChCount>();
            return;
        }
        //----------------------------------------------------------------------------
        //　Get全件
        //----------------------------------------------------------------------------
        public stChCount[] GetChAll()
        {
            // stChCount is a struct, so the returned array holds copies of the values.
            return( this._arrCh.ToArray());
        }
        //----------------------------------------------------------------------------
        //　コピー
        //----------------------------------------------------------------------------
        public void Copy( clsCounterCh cSorce)
        {
            // cSorce must be non-null. The list is rebuilt so the two objects never share it.
            this._sFile = cSorce._sFile;
            this._arrCh = new List<stChCount>( cSorce._arrCh);
            return;
        }
        //---------------------------------------------------
        //　インデックス取得
        //---------------------------------------------------
        public int indexOfCh( string sColName)
        {
            // Returns the index of the first exact, case-sensitive match on sColName, or -1 when
            // there is none.
            int iRet = -1;

            for (int ixCh = 0; ixCh < this._arrCh.Count; ixCh++)
            {
                if (sColName.Equals(this._arrCh[ixCh].sColName))
                {
                    iRet = ixCh;
                    break;
                }
            }

            return (iRet);
        }
        //---------------------------------------------------
        //　GetValue
        //---------------------------------------------------
        public  stChCount GetCh( string sColName)
        {
            // An unknown name returns a zero-initialised value whose dCh is 0.
            stChCount stRet = new stChCount();
            int iPos = this.indexOfCh(sColName);

            if( iPos >= 0)
            {
                stRet = new stChCount(this._arrCh[iPos]);
            }
            return (stRet);
        }
        //---------------------------------------------------
        //　GetValue
        //---------------------------------------------------
        public stChCount GetCh(int iIndex)
        {
            stChCount stRet = new stChCount();

            // Out-of-range indexes, including negative ones, return a zero-initialised value
            // instead of throwing, so GetAverageCh reads 0 for a missing channel.
            if( iIndex >= 0 && iIndex < this._arrCh.Count)
            {
                stRet = new stChCount(this._arrCh[iIndex]);
            }
            return (stRet);
        }
        //---------------------------------------------------
        //　SetValue
        //---------------------------------------------------
        public void SetCh(string sColName, double dCh, double dChSubDark = 0.0)
        {
            stChCount stCur = new stChCount( sColName, dCh, dChSubDark);
            int iPos = this.indexOfCh( sColName);

            // A new name is appended; an existing name is replaced at its position, which keeps
            // the channel order.
            if (iPos < 0)
            {
                //--　Not Exist
                this._arrCh.Add( stCur);
            }
            else
            {
                //--　Exist
                //--　設定の削除
                this._arrCh.RemoveAt(iPos);
                //--　設定の再設定
                this._arrCh.Insert(iPos, stCur);
            }
            return;
        }
    }
    //-------------------------------------------
    // 構造体
    //-------------------------------------------
    public struct stChCount
    {
        public string sColName;
        public double dCh;
        public double dChSubDark;
        public stChCount(string sEntColName = "", double dEntCh = 0.0, double dEntChSubDark = 0.0)
        {
            this.sColName = sEntColName;
            this.dCh = dEntCh;
            this.dChSubDark = dEntChSubDark;
        }
        public stChCount(stChCount stEnt)
        {
            this.sColName = stEnt.sColName;
            this.dCh = stEnt.dCh;
            this.dChSubDark = stEnt.dChSubDark;
        }
    }
}
