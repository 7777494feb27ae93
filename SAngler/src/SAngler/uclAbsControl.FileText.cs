/*
 * Handles edits to the calibration file text boxes of the absorbance control and passes the result
 * to other controls. The category comes from the sending box's name, and the target tab comes from
 * the control's base type. When clsCommonUtil.chkFileExists accepts the trimmed path, the file's
 * data is checked, water or Gc data is stored on m_cAbsData, and without an error the path and
 * data go out through FORM_MAIN before the category grid is refreshed. Otherwise an empty path is
 * sent for that category.
 */
using System;
using clsImgAggrPrj;
using System.Windows.Forms;

namespace SAngler
{
    public partial class uclAbsControl : UserControl
    {
        private void txtFile_TextChanged(object sender, EventArgs e)
        {
            //判断分析类型
            emTabMainIndex emIndex = emTabMainIndex.AbsW;
            // The index defaults to AbsW; only the Gc base type switches it to AbsGc, and every
            // message sent below is tagged with it.
            if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
            {
                emIndex = emTabMainIndex.AbsGc;
            }

            TextBox FILE_TEXT = (TextBox)sender;
            //get category
            emFileCategory emCata = emFileCategory.None;
            string contentStr = FILE_TEXT.Text.Trim();
            // The Air category is shared by the W and Gc air boxes, and any unlisted box name
            // leaves the category as None.
            switch (FILE_TEXT.Name)
            {
                case "txtWCalibCell":
                    emCata = emFileCategory.Cell;
                    break;
                case "txtWCalibWater":
                    emCata = emFileCategory.Water;
                    break;
                case "txtWCalibAir":
                case "txtGcCalibAir":
                    emCata = emFileCategory.Air;
                    break;
                case "txtGcCalibStd":
                    emCata = emFileCategory.Gc;
                    break;
            }

            if (clsCommonUtil.chkFileExists(FILE_TEXT.Text.Trim()))
            {
                string strErr = "";
                clsCategoryDataInfo cataData = null;
                //检验有效性
                CheckCategoryDataEnableRow(contentStr, emCata, ref cataData, ref strErr);

                //水样谱图或气体标样谱图需要参与计算
                if (emCata.Equals(emFileCategory.Water))
                {
                    // The data is stored before the error check, so it replaces the previous value
                    // even when strErr reports a problem.
                    this.m_cAbsData.CategoryWater = cataData;

                }
                else if (emCata.Equals(emFileCategory.Gc))
                {
                    this.m_cAbsData.CategoryGc = cataData;
                }

                //提示错误
                if (strErr.Length > 0)
                {
                    clsImgAggrPrj.clsCommonUtil.showMsg(strErr, 0);
                    // On error nothing is sent to other controls and the grid is not refreshed.
                    return;
                }
                //发送信息
                FORM_MAIN.SendCategoryFileToOtherControl(contentStr, 1, emCata, emIndex);
                FORM_MAIN.SendCategoryDataToOtherControl(cataData, emIndex);
                // The grid shows the file's counter number, which the run reads back from it.
                dgvCategory_SetAll(m_emBaseType, false);
            }
            else
            {
                // Only an empty path is sent here, with no category data.
                FORM_MAIN.SendCategoryFileToOtherControl("", 1, emCata, emIndex);
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components, hence the check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
