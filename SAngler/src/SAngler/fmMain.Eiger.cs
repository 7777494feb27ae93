/*
 * Lets the user convert an HDF image from the mask screen with an external converter tool, and
 * check or clear every target file on the averaging tab. On first use a remote server is created
 * and its URI is shown on the mask and calibration screens. The tool is then started with this
 * server's process name and marshal name, so it can report back to it. Its PID is shown on both
 * screens.
 */
using System;
using System.IO;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// EigerHdfConverter を起動し、_MskCalImageFile (HDF マスターファイル) から作った画像を作業フォルダに出させる。
        /// 画像のパスは IPC (Ehc_OnTrance → ReceiveEhcData) で戻り、描画される。
        /// </summary>
        private void StartEigerHdfConverter()
        {
            // 受け取り用のサーバは一度だけ作る
            if (_EhcServer == null)
            {
                _EhcServer = new RemoteTrance.clsRemoteServer(_EhcProcessName, _EhcProcessMarshal);
                _EhcServer.FileInfo.OnTrance += Ehc_OnTrance;
                lblMskEhcUri.Text = _EhcServer.ProcessUri;
                lblCalEhcUri.Text = _EhcServer.ProcessUri;
            }

            // 作業フォルダは末尾の区切りを除く（末尾の \ が閉じる引用符を打ち消さないように）
            string sWork = WorkPath.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
            // Example: WorkPath "C:\work\" gives sWork "C:\work", so the argument ends
            // Output="C:\work" and not Output="C:\work\".
            string sArgument = string.Format("ParentPID={0} Process={1} Marshal={2} HdfFile=\"{3}\" Output=\"{4}\"",
                m_iPid, _EhcProcessName, _EhcProcessMarshal, _MskCalImageFile, sWork);
            string sOut = "";
            string sErr = "";
            // _EhcToolPid is filled through ref. On failure sErr is shown in a message box and
            // both child PID labels keep their old text.
            if (!clsImgAggrPrj.clsCommonUtil.startProcess(APP_EHC_TOOL, sArgument, false, ref _EhcToolPid, ref sOut, ref sErr))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErr, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
                return;
            }
            lblMskEhcChild.Text = _EhcToolPid.ToString();
            lblCalEhcChild.Text = _EhcToolPid.ToString();
        }

        /// <summary>
        /// 平均化タブ: Eiger の対象ファイルを全てチェック／全て外す。
        /// </summary>
        private void chkPrcEigerTargetAllCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Each row is set to the state of the All box; with no rows nothing changes.
            for (int i = 0; i < dgvPrcEigerTargetFile.Rows.Count; i++)
            {
                dgvPrcEigerTargetFile_SetCheck(i, chkPrcEigerTargetAllCheck.Checked);
            }
        }

        /// <summary>
        /// Tools > EigerHdfConverter: マスク画面の画像 (HDF) を変換させる。
        /// </summary>
        private void eigerHdfConverterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Trimming keeps stray spaces around a typed or pasted path out of the quoted HdfFile
            // argument.
            _MskCalImageFile = txtMskImgFile.Text.Trim();
            _MskCalMaskFile = txtMskMaskFile.Text.Trim();
            StartEigerHdfConverter();
        }
    }
}
