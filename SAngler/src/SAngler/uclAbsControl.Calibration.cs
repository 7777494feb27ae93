/*
 * Runs the ABS water calibration, gas-cell calibration and averaging jobs on a BackgroundWorker
 * behind a modal fmProgress dialog, and provides helpers that apply UI changes on the main form's
 * thread. Each job looks up the facility and the two counter files from configuration, then calls
 * funcCategoryAverageData to fill per-category averages in m_cAbsData. funcCategoryAverageData
 * reads AirFile, CellFile, WaterFile and StdFile from m_cAbsData as they stand when it is called.
 * The calibration jobs then load dat files into m_cAbsData, subtract, and write results through
 * clsOutputAbs. Failures set ErrMsg and e.Cancel, and the prc methods read ErrMsg after the dialog
 * closes.
 */
namespace SAngler
{
    using clsImgAggrPrj;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public partial class uclAbsControl : UserControl
    {
        /// <summary>
        /// Worker-thread body of the water calibration. It returns true only when every step
        /// succeeds. Lookup, load, subtract and output failures set ErrMsg and e.Cancel. When
        /// clsGuiUtil.checkRunProcCancel returns false, it returns false without setting ErrMsg.
        /// </summary>
        private bool funcWaterCalibration( object sender, DoWorkEventArgs e )
        {
            var bResult = false;
            // Cleared first so a message left from an earlier run is not logged by the caller
            // after this one.
            ErrMsg = "";
            ErrTrace = "";
            // The method must be invoked from a DoWork handler whose sender is the worker; any
            // other sender throws InvalidCastException here.
            var bw = (BackgroundWorker)sender;
            var sProgMessage = "";

            var sTime = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss.fff" );
            var sMsg = sTime + " -->> ABS Water calibration start.";

            var sProcMsg = new List<string>();

            clsFacility capFacility = null;
            clsCounterFile capCntFileName0 = null;
            clsCounterFile capCntFileName1 = null;
            // Facility is found by id and each counter file by FSRFilter search. Any failed lookup
            // stops the run before any file is loaded.
            if ( !CLS_SETUP.CLS_CONF_PRC.getFacilityInfo( m_stAbsAverage.sFacilityId, clsImgAggrPrj.emFacilitySearch.iId, ref capFacility ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the facility information." );
                e.Cancel = true;
                return bResult;
            }
            if ( !CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo( m_stAbsAverage.sCol0Id, clsImgAggrPrj.emCounterFileSearch.FSRFilter, ref capCntFileName0 ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the counter file[{0}] information.", m_stAbsAverage.sCol0Id );
                e.Cancel = true;
                return bResult;
            }
            if ( !CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo( m_stAbsAverage.sCol1Id, clsImgAggrPrj.emCounterFileSearch.FSRFilter, ref capCntFileName1 ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the counter file[{0}] information.", m_stAbsAverage.sCol1Id );
                e.Cancel = true;
                return bResult;
            }
            // Column positions of the col0 (dark) and col1 (air) counter files in the category
            // data, found by counter-file name. They are passed to every later average,
            // transmittance and result call.
            var iDarkCntIndex = m_cAbsData.CategoryData.GetIndexToFacilityColName( capCntFileName0.Name );
            var iAirCntIndex = m_cAbsData.CategoryData.GetIndexToFacilityColName( capCntFileName1.Name );
            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bResult; }

            // Fills the per-category averages that SubtractAbs and the output step read below. It
            // reports progress with m_iCategoryCount as the bar maximum.
            var bIsOk = funcCategoryAverageData( sender, e, CounterFiles.ToArray(), capFacility,
                                                 capCntFileName0, capCntFileName1 );
            if ( !bIsOk )
            {
                ErrMsg = string.Format( "Failed to retrieve the category average data." );
                e.Cancel = true;
                return bResult;
            }

            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bResult; }

            var clsDat = new clsDatFile();
            // The air file is optional here: an empty sAirFile skips loading and leaves
            // m_cAbsData.AirFile as it was. The gas-cell path always loads it.
            if ( m_stCalibration.sAirFile.Length > 0 )
            {
                sProgMessage = "<cap>Air file Loading...";
                bw.ReportProgress( 0, sProgMessage );
                clsDat.Clear();
                if ( !clsDat.LoadDatFile( m_stCalibration.sAirFile ) )
                {
                    ErrMsg = string.Format("Failed to load the file.[{0}]", m_stCalibration.sAirFile );
                    e.Cancel = true;
                    return bResult;
                }
                m_cAbsData.AirFile = clsDat;
            }

            // A fresh instance, so CellFile is a different object from the one stored in
            // AirFile. The cell file is required.
            clsDat = new clsDatFile();
            // Unlike the air file, the cell file is always loaded, so an empty or unreadable
            // sCellFile ends the run with a load error.
            sProgMessage = "<cap>Cell file Loading...";
            bw.ReportProgress( 0, sProgMessage );
            clsDat.Clear();
            if ( !clsDat.LoadDatFile( m_stCalibration.sCellFile ) )
            {
                ErrMsg = string.Format("Failed to load the file.[{0}]", m_stCalibration.sCellFile );
                e.Cancel = true;
                return bResult;
            }
            m_cAbsData.CellFile = clsDat;

            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bResult; }

            clsDat = new clsDatFile();
            sProgMessage = "<cap>Water file Loading...";
            bw.ReportProgress( 0, sProgMessage );
            clsDat.Clear();
            if ( !clsDat.LoadDatFile( m_stCalibration.sWaterFile ) )
            {
                ErrMsg = string.Format("Failed to load the file.[{0}]", m_stCalibration.sWaterFile );
                e.Cancel = true;
                return bResult;
            }
            m_cAbsData.WaterFile = clsDat;
            // The water file's output type becomes the type of the whole result, and the output
            // dat created below copies it.
            m_cAbsData.OutputType = clsDat.OutputType;

            clsDat = new clsDatFile();
            // Progress text is a set of tagged fields separated by tabs, for example "<cap>" for
            // the caption and "<vis>" and "<percent>" as further fields.
            sProgMessage = "<cap>Processing...\t<vis>";
            bw.ReportProgress( 0, sProgMessage );
            // The output dat starts with an empty name. It receives the written file's name from
            // cAbsOutput.OutputFileName after OutputData runs.
            clsDat.FileName = "";
            clsDat.OutputType = m_cAbsData.WaterFile.OutputType;
            m_cAbsData.OutputFile = clsDat;

            var sDateTime = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss" );
            m_cAbsData.Date = sDateTime;
            // The same helper reads either value from the water file: true selects the distance
            // and false the wavelength.
            var dDistance = clsDatUtil.GetDistanceWavelengthToAverageData( m_stCalibration.sWaterFile, true );
            var dWavelength = clsDatUtil.GetDistanceWavelengthToAverageData( m_stCalibration.sWaterFile, false );
            var iOutputType = clsDatUtil.GetOutputTypeToAverageData( m_stCalibration.sWaterFile );
            var bExec = true;

            // The cell and water data must hold the same number of points. On a mismatch, ErrMsg
            // is set and the else branch below cancels. The air data length is not compared in
            // this path.
            if ( m_cAbsData.CellFile.Data.Length != m_cAbsData.WaterFile.Data.Length )
            {
                ErrMsg = string.Format( "The number of data is different." );
                bExec = false;
            }
            if ( bExec )
            {
                // Average air channel value taken relative to the dark data at the two counter
                // columns. It is handed to SubtractAbs with no normalisation column.
                var dTransmittance = m_cAbsData.CategoryData.AirData.GetAverageCh( m_cAbsData.CategoryData.DarkData, iDarkCntIndex, iAirCntIndex );
                if (!m_cAbsData.SubtractAbs( emAbsNormColumn.None, iDarkCntIndex, iAirCntIndex, dTransmittance ) )
                {
                    ErrMsg = string.Format("Failed to subtract process.");
                    e.Cancel = true;
                    return bResult;
                }

                // The writer is configured entirely through setters before OutputData. The base
                // type and the main form's app name and version go into its constructor.
                var cAbsOutput = new clsOutputAbs( this.m_emBaseType, this.FORM_MAIN.AppName, this.FORM_MAIN.AppVersion );
                cAbsOutput.CellFile = m_cAbsData.CellFile.FileName;
                cAbsOutput.WaterFile = m_cAbsData.WaterFile.FileName;
                cAbsOutput.SetOutputFile( m_stCalibration.sOutputDir, m_stCalibration.sOutputBaseFile );
                cAbsOutput.SetData( m_cAbsData.OutputFile );
                cAbsOutput.SetFacilityInfo( m_stAbsAverage.sFacilityId, capFacility.Name );
                cAbsOutput.SetColInfo( true, m_stAbsAverage.sCol0Id, capCntFileName0.Name );
                cAbsOutput.SetColInfo( false, m_stAbsAverage.sCol1Id, capCntFileName1.Name );
                cAbsOutput.OutputType = m_cAbsData.OutputType;
                cAbsOutput.Distance = dDistance;
                cAbsOutput.Wavelength = dWavelength;

                // Dark and Air results always come from CategoryData and are stored at slot 0.
                var oCat = m_cAbsData.CategoryData.GetOutputCategoryResult( emFileCategory.Dark, iDarkCntIndex, iAirCntIndex );
                cAbsOutput.SetOutputCategoryResult( emFileCategory.Dark, oCat, 0 );
                oCat = m_cAbsData.CategoryData.GetOutputCategoryResult( emFileCategory.Air, iDarkCntIndex, iAirCntIndex );
                cAbsOutput.SetOutputCategoryResult( emFileCategory.Air, oCat, 0 );
                cAbsOutput.TransmittanceAir = m_cAbsData.CategoryData.GetTransmittance( emFileCategory.Air, iDarkCntIndex, iAirCntIndex );

                // The Cell section and TransmittanceCell are written only when the cell category
                // holds at least one file; with zero files, both stay unset on the writer.
                if ( m_cAbsData.CategoryData.CellData.FileCount > 0 )
                {
                    oCat = m_cAbsData.CategoryData.GetOutputCategoryResult( emFileCategory.Cell, iDarkCntIndex, iAirCntIndex );
                    cAbsOutput.SetOutputCategoryResult( emFileCategory.Cell, oCat, 0 );
                    cAbsOutput.TransmittanceCell = m_cAbsData.CategoryData.GetTransmittance( emFileCategory.Cell, iDarkCntIndex, iAirCntIndex );
                }
                // The Water result is taken from m_cAbsData rather than CategoryData, and its
                // transmittance is computed from the CategoryWater object.
                oCat = m_cAbsData.GetOutputCategoryResult( emFileCategory.Water, iDarkCntIndex, iAirCntIndex );
                cAbsOutput.SetOutputCategoryResult( emFileCategory.Water, oCat, 0 );
                cAbsOutput.TransmittanceWater = m_cAbsData.CategoryData.GetTransmittance( m_cAbsData.CategoryWater, iDarkCntIndex, iAirCntIndex );

                var bOk = cAbsOutput.OutputData();
                // The name is recorded before bOk is checked, so OutputFile carries the writer's
                // name even when writing fails.
                m_cAbsData.OutputFile.FileName = cAbsOutput.OutputFileName;
                cAbsOutput = null;
                if ( !bOk )
                {
                    ErrMsg = string.Format("Failed to output.");
                    e.Cancel = true;
                    return bResult;
                }

                // All result rows become visible only after a successful write; every early return
                // leaves the flags as they were.
                for ( var iCnt=0; iCnt<m_arrDgvRowResultVisible.Length; iCnt++ )
                {
                    m_arrDgvRowResultVisible[iCnt] = true;
                }
            }
            else
            {
                e.Cancel = true;
                return bResult;
            }

            sProgMessage = "<cap>All Complete!";
            bw.ReportProgress( 0, sProgMessage );
            // Delays the worker's completion by 250 ms after the final message is reported.
            Thread.Sleep( 250 );

            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Runs the gas-cell calibration in a modal progress dialog. A Cancel result maps to a
        /// fixed interrupted message, and an Abort result uses the dialog's own ErrMsg. Any other
        /// dialog result counts as success. On failure, it shows sErrMsg to the user but logs this
        /// control's ErrMsg, which funcGcCalibration set on the worker thread.
        /// </summary>
        private bool prcGcCalibration()
        {
            var bRet = true;
            var sErrMsg = "";

            CLS_LOG.WriteOneLine( "-->> ABS GC calibration Start.", true );

            var fProgress = new fmProgress( "", this.bwGcCalibration_DoWork );
            fProgress.Text = "ABS GC";
            var eDialog = fProgress.ShowDialog( this );

            if ( eDialog == DialogResult.Cancel )
            {
                sErrMsg = "Processing was interrupted.";
                bRet = false;
            }
            else if ( eDialog == DialogResult.Abort )
            {
                sErrMsg = fProgress.ErrMsg;
                bRet = false;
            }
            // ShowDialog does not dispose the form on close, so it is disposed here after its
            // ErrMsg has been read.
            fProgress.Dispose();

            if ( !bRet )
            {
                clsCommonUtil.showMsg( sErrMsg );
                CLS_LOG.WriteOneLine( "Err prcGcCalibration.", true );
                CLS_LOG.WriteOneLine( string.Format( "-- {0}", ErrMsg ), true );
            }

            CLS_LOG.WriteOneLine( "<<-- ABS GC calibration End.", true );

            return bRet;
        }

        /// <summary>
        /// Worker-thread body of the gas-cell calibration, built like funcWaterCalibration with
        /// these differences: the air file is required, and the GC file is loaded into StdFile. Air
        /// and Std data lengths are compared, and SubtractAbsGc is used. After output, OutputType,
        /// Distance and Wavelength are also written back to m_cAbsData.
        /// </summary>
        private bool funcGcCalibration( object sender, DoWorkEventArgs e )
        {
            var bRet = false;
            ErrMsg = "";
            ErrTrace = "";
            var bw = (BackgroundWorker)sender;
            var sProgMessage = "";

            var sTime = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss.fff" );
            var sMsg = sTime + " -->> ABS GC calibration start.";

            var sProcMsg = new List<string>();


            clsFacility capFacility = null;
            clsCounterFile capCntFileName0 = null;
            clsCounterFile capCntFileName1 = null;
            if ( !CLS_SETUP.CLS_CONF_PRC.getFacilityInfo( m_stAbsAverage.sFacilityId, clsImgAggrPrj.emFacilitySearch.iId, ref capFacility ) )
            {
                ErrMsg = "Failed to retrieve the facility information.";
                e.Cancel = true;
                return bRet;
            }

            if ( !CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo( m_stAbsAverage.sCol0Id, clsImgAggrPrj.emCounterFileSearch.FSRFilter, ref capCntFileName0 ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the counter file[{0}] information.", m_stAbsAverage.sCol0Id );
                e.Cancel = true;
                return bRet;
            }
            if ( !CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo( m_stAbsAverage.sCol1Id, clsImgAggrPrj.emCounterFileSearch.FSRFilter, ref capCntFileName1 ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the counter file[{0}] information.", m_stAbsAverage.sCol1Id );
                e.Cancel = true;
                return bRet;
            }
            // Here the cancellation check comes before the column-index lookup; in the water path
            // it comes after.
            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bRet; }

            var iDarkCntIndex = m_cAbsData.CategoryData.GetIndexToFacilityColName( capCntFileName0.Name );
            var iAirCntIndex = m_cAbsData.CategoryData.GetIndexToFacilityColName( capCntFileName1.Name );

            var bIsOk = funcCategoryAverageData( sender, e, CounterFiles.ToArray(), capFacility,
                                                 capCntFileName0, capCntFileName1 );
            if ( !bIsOk )
            {
                ErrMsg = string.Format( "Failed to retrieve the category average data." );
                e.Cancel = true;
                return bRet;
            }

            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bRet; }

            var clsDat = new clsDatFile();
            sProgMessage = "<cap>Air file Loading...";
            bw.ReportProgress( 0, sProgMessage );
            clsDat.Clear();
            if ( !clsDat.LoadDatFile( m_stCalibration.sAirFile ) )
            {
                ErrMsg = string.Format("Failed to load the file.[{0}]", m_stCalibration.sAirFile );
                e.Cancel = true;
                return bRet;
            }
            // AirFile is replaced on every run here, so category averaging in later runs sees this
            // file.
            m_cAbsData.AirFile = clsDat;

            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bRet; }

            clsDat = new clsDatFile();
            sProgMessage = "<cap>GC file Loading...";
            bw.ReportProgress( 0, sProgMessage );
            clsDat.Clear();
            if ( !clsDat.LoadDatFile( m_stCalibration.sGcFile ) )
            {
                ErrMsg = string.Format("Failed to load the file.[{0}]", m_stCalibration.sGcFile );
                e.Cancel = true;
                return bRet;
            }
            m_cAbsData.StdFile = clsDat;
            // The GC file's type is used for the output dat and for the writer. It is replaced at
            // the end by the type read from the averaged data.
            m_cAbsData.OutputType = clsDat.OutputType;

            // Distance, wavelength and output type come from the GC file. All three are copied
            // into m_cAbsData after writing, not before.
            var dDistance = clsDatUtil.GetDistanceWavelengthToAverageData( m_stCalibration.sGcFile, true );
            var dWavelength = clsDatUtil.GetDistanceWavelengthToAverageData( m_stCalibration.sGcFile, false );
            var oOutputType = clsDatUtil.GetOutputTypeToAverageData( m_stCalibration.sGcFile );

            clsDat = new clsDatFile();
            sProgMessage = "<cap>Processing...\t<vis>";
            bw.ReportProgress( 0, sProgMessage );
            clsDat.FileName = "";
            clsDat.OutputType = m_cAbsData.StdFile.OutputType;
            m_cAbsData.OutputFile = clsDat;

            var sDateTime = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss" );
            m_cAbsData.Date = sDateTime;
            var bExec = true;

            // The air and GC data must have the same number of points; otherwise the else branch
            // below cancels with ErrMsg set.
            if ( m_cAbsData.AirFile.Data.Length != m_cAbsData.StdFile.Data.Length )
            {
                ErrMsg = string.Format( "The number of data is different." );
                bExec = false;
            }
            if ( bExec )
            {
                var dTransmittance = m_cAbsData.CategoryData.AirData.GetAverageCh( m_cAbsData.CategoryData.DarkData, iDarkCntIndex, iAirCntIndex );
                if (!m_cAbsData.SubtractAbsGc( emAbsNormColumn.None, iDarkCntIndex, iAirCntIndex, dTransmittance ) )
                {
                    ErrMsg = string.Format("Failed to subtract process.");
                    e.Cancel = true;
                    return bRet;
                }

                var cAbsOutput = new clsOutputAbs( this.m_emBaseType, this.FORM_MAIN.AppName, this.FORM_MAIN.AppVersion );
                cAbsOutput.AirFile = m_cAbsData.AirFile.FileName;
                cAbsOutput.StdFile = m_cAbsData.StdFile.FileName;
                cAbsOutput.SetOutputFile( m_stCalibration.sOutputDir, m_stCalibration.sOutputBaseFile );
                cAbsOutput.SetData( m_cAbsData.OutputFile );
                cAbsOutput.SetFacilityInfo( m_stAbsAverage.sFacilityId, capFacility.Name );
                cAbsOutput.SetColInfo( true, m_stAbsAverage.sCol0Id, capCntFileName0.Name );
                cAbsOutput.SetColInfo( false, m_stAbsAverage.sCol1Id, capCntFileName1.Name );
                cAbsOutput.OutputType = m_cAbsData.OutputType;
                cAbsOutput.Distance = dDistance;
                cAbsOutput.Wavelength = dWavelength;

                var oCat = m_cAbsData.CategoryData.GetOutputCategoryResult( emFileCategory.Dark, iDarkCntIndex, iAirCntIndex );
                cAbsOutput.SetOutputCategoryResult( emFileCategory.Dark, oCat, 0 );
                oCat = m_cAbsData.CategoryData.GetOutputCategoryResult( emFileCategory.Air, iDarkCntIndex, iAirCntIndex );
                cAbsOutput.SetOutputCategoryResult( emFileCategory.Air, oCat, 0 );
                cAbsOutput.TransmittanceAir = m_cAbsData.CategoryData.GetTransmittance( emFileCategory.Air, iDarkCntIndex, iAirCntIndex );

                if ( m_cAbsData.CategoryData.CellData.FileCount > 0 )
                {
                    oCat = m_cAbsData.CategoryData.GetOutputCategoryResult( emFileCategory.Cell, iDarkCntIndex, iAirCntIndex );
                    cAbsOutput.SetOutputCategoryResult( emFileCategory.Cell, oCat, 0 );
                    cAbsOutput.TransmittanceCell = m_cAbsData.CategoryData.GetTransmittance( emFileCategory.Cell, iDarkCntIndex, iAirCntIndex );
                }
                // The GC result comes from m_cAbsData and its transmittance from the CategoryGc
                // object, mirroring the Water handling in the water calibration.
                oCat = m_cAbsData.GetOutputCategoryResult( emFileCategory.Gc, iDarkCntIndex, iAirCntIndex );
                cAbsOutput.SetOutputCategoryResult( emFileCategory.Gc, oCat, 0 );
                cAbsOutput.TransmittanceGc = m_cAbsData.CategoryData.GetTransmittance( m_cAbsData.CategoryGc, iDarkCntIndex, iAirCntIndex );

                var bOk = cAbsOutput.OutputData();
                // These assignments run before bOk is checked, so m_cAbsData holds the new name,
                // type, distance and wavelength even when writing fails.
                m_cAbsData.OutputFile.FileName = cAbsOutput.OutputFileName;
                // Replaces the StdFile type set earlier. The writer has already received that
                // earlier type through cAbsOutput.OutputType.
                m_cAbsData.OutputType = oOutputType;
                m_cAbsData.Distance = dDistance;
                m_cAbsData.Wavelength = dWavelength;
                cAbsOutput = null;
                if ( !bOk )
                {
                    ErrMsg = string.Format("Failed to output.");
                    e.Cancel = true;
                    return bRet;
                }

                for ( var iCnt=0; iCnt<m_arrDgvRowResultVisible.Length; iCnt++ )
                {
                    m_arrDgvRowResultVisible[iCnt] = true;
                }
            }
            else
            {
                e.Cancel = true;
                return bRet;
            }

            sProgMessage = "<cap>All Complete!";
            bw.ReportProgress( 0, sProgMessage );
            Thread.Sleep( 250 );

            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Runs averaging alone in a modal progress dialog with the same result mapping as
        /// prcGcCalibration. Cancel gives a fixed message, and Abort gives the dialog's ErrMsg.
        /// Failures are shown, and this control's ErrMsg is logged.
        /// </summary>
        private bool prcAverage()
        {
            var bRes = true;
            var sErrMsg = "";

            CLS_LOG.WriteOneLine( "-->> ABS averaging Start.", true );

            var fProgress = new fmProgress( "", this.bwAbsAverage_DoWork );
            fProgress.Text = "ABS";
            var eDialog = fProgress.ShowDialog( this );
            if ( eDialog == DialogResult.Cancel )
            {
                sErrMsg = "Processing was interrupted.";
                bRes = false;
            }
            else if ( eDialog == DialogResult.Abort )
            {
                sErrMsg = fProgress.ErrMsg;
                bRes = false;
            }
            fProgress.Dispose();

            if ( !bRes )
            {
                clsCommonUtil.showMsg( sErrMsg );
                CLS_LOG.WriteOneLine( "Err fAbsAveragingPrc.", true );
                CLS_LOG.WriteOneLine( string.Format( "-- {0}", ErrMsg ), true );
            }

            CLS_LOG.WriteOneLine( "<<-- ABS averaging End.", true );

            return bRes;
        }

        /// <summary>
        /// Prepares CategoryData and returns true unless the cancellation check fails. It sets the
        /// facility if none is present and loads the counter-file list. Dark, Air and Cell
        /// categories are written back through SetCategoryDataInfo at slot 0. Water is handled only
        /// for the WATER base type and GC only for GAS_CELL, through their own properties. A
        /// category with counter files gets its unit name and, when the matching dat file yields
        /// channels, its average channel info. A category with no counter files is re-stored only
        /// if it already has an average.
        /// </summary>
        private bool funcCategoryAverageData( object sender, DoWorkEventArgs e, string[] arrCounterFile, clsFacility cFacility,
                                               clsCounterFile cCount0, clsCounterFile cCount1 )
        {
            var bRes = false;
            var sProgMessage = "";
            var bw = (BackgroundWorker)sender;

            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bRes; }

            // Sets the bar maximum to m_iCategoryCount. The only other report, at the end, passes
            // m_iCategoryCount, so the bar jumps straight from 0 to full.
            sProgMessage = "<max>" + m_iCategoryCount + "\t<cap>Category Processing...\t<vis>\t<percent>";
            bw.ReportProgress( 0, sProgMessage );

            // An already configured facility is kept, and cFacility is then not applied.
            if ( !m_cAbsData.CategoryData.CheckFacility() )
            {
                m_cAbsData.CategoryData.SetFacility( cFacility );
            }
            // The counter-file list is reloaded on every call, together with the main form's
            // IsHdfData flag.
            m_cAbsData.CategoryData.SetCounterFileInfo( arrCounterFile, FORM_MAIN.IsHdfData );

            var cnt0Id = "";
            var cnt0Name = "";
            var cnt1Id = "";
            var cnt1Name = "";

            // A null counter file leaves its id and name empty, so the index lookups below are
            // made with "".
            if ( cCount0 != null )
            {
                cnt0Id = cCount0.Id;
                cnt0Name = cCount0.Name;
            }
            if ( cCount1 != null )
            {
                cnt1Id = cCount1.Id;
                cnt1Name = cCount1.Name;
            }

            var iDarkCntIndex = m_cAbsData.CategoryData.GetIndexToFacilityColName( cnt0Name );
            var iAirCntIndex = m_cAbsData.CategoryData.GetIndexToFacilityColName( cnt1Name );

            // Dark receives only its unit name; no channel data is read from a dat file for it.
            var cDark = m_cAbsData.CategoryData.GetCategoryDataInfo( emFileCategory.Dark );
            if ( cDark.CounterFile.Length > 0 )
            {
                cDark.UnitName = "DarkAve";
                m_cAbsData.CategoryData.SetCategoryDataInfo( emFileCategory.Dark, cDark, 0 );
            }

            var cAir = m_cAbsData.CategoryData.GetCategoryDataInfo( emFileCategory.Air );
            if ( cAir.CounterFile.Length > 0 )
            {
                cAir.UnitName = "AirAve";
                // Needs m_cAbsData.AirFile to be set whenever the Air category has counter files,
                // because its FileName is dereferenced here.
                var cAirCh = clsDatUtil.GetChInfoToDatFile( m_cAbsData.AirFile.FileName, 1 );
                // Channel info is applied only when the dat file yields at least one channel;
                // otherwise the category keeps whatever average it had.
                if ( cAirCh != null && cAirCh.ChCount > 0 )
                {
                    var chAve = cAirCh.GetChAll();
                    cAir.SetAverageChInfo( chAve );
                }
                m_cAbsData.CategoryData.SetCategoryDataInfo( emFileCategory.Air, cAir, 0 );
            }
            else if ( cAir.ChAve != null )
            {
                // No counter files but an existing average: the category is relabelled and stored
                // again. With neither, it is left unstored.
                cAir.UnitName = "AirAve";
                m_cAbsData.CategoryData.SetCategoryDataInfo( emFileCategory.Air, cAir, 0 );
            }

            // Cell is processed only when a cell dat with a non-empty name is present in
            // m_cAbsData. The gas-cell path loads none itself, so it depends on an earlier load.
            if ( m_cAbsData.CellFile != null && m_cAbsData.CellFile.FileName.Length > 0 )
            {
                var cCell = m_cAbsData.CategoryData.GetCategoryDataInfo( emFileCategory.Cell );
                if ( cCell.CounterFile.Length > 0 )
                {
                    cCell.UnitName = "CellAve";
                    var cCellCh = clsDatUtil.GetChInfoToDatFile( m_cAbsData.CellFile.FileName, 1 );
                    if ( cCellCh != null && cCellCh.ChCount > 0 )
                    {
                        var chAve = cCellCh.GetChAll();
                        cCell.SetAverageChInfo( chAve );
                    }
                    m_cAbsData.CategoryData.SetCategoryDataInfo( emFileCategory.Cell, cCell, 0 );
                }
                else if ( cCell.ChAve != null )
                {
                    cCell.UnitName = "CellAve";
                    m_cAbsData.CategoryData.SetCategoryDataInfo( emFileCategory.Cell, cCell, 0 );
                }
            }

            if ( m_emBaseType.Equals( emAbsBaseType.WATER ) )
            {
                // Water lives in its own CategoryWater property, so it is assigned back through
                // that property rather than with SetCategoryDataInfo.
                var cWater = m_cAbsData.CategoryWater;
                if ( cWater.CounterFile.Length > 0 )
                {
                    cWater.UnitName = "WaterAve";
                    // Requires m_cAbsData.WaterFile to be set whenever the water category has
                    // counter files.
                    var cWaterCh = clsDatUtil.GetChInfoToDatFile( m_cAbsData.WaterFile.FileName, 1 );
                    if ( cWaterCh != null && cWaterCh.ChCount > 0 )
                    {
                        var chAve = cWaterCh.GetChAll();
                        cWater.SetAverageChInfo( chAve );
                    }
                    m_cAbsData.CategoryWater = cWater;
                }
                else if ( cWater.ChAve != null )
                {
                    cWater.UnitName = "WaterAve";
                    m_cAbsData.CategoryWater = cWater;
                }
            }

            if ( m_emBaseType.Equals( emAbsBaseType.GAS_CELL ) )
            {
                // GC lives in its own CategoryGc property and is assigned back through it. Its
                // channels come from StdFile, which must then be set.
                var cGc = m_cAbsData.CategoryGc;
                if ( cGc.CounterFile.Length > 0 )
                {
                    cGc.UnitName = "GcAve";
                    var cGcCh = clsDatUtil.GetChInfoToDatFile( m_cAbsData.StdFile.FileName, 1 );
                    if ( cGcCh != null && cGcCh.ChCount > 0 )
                    {
                        var chAve = cGcCh.GetChAll();
                        cGc.SetAverageChInfo( chAve );
                    }
                    m_cAbsData.CategoryGc = cGc;
                }
                else if ( cGc.ChAve != null )
                {
                    cGc.UnitName = "GcAve";
                    m_cAbsData.CategoryGc = cGc;
                }
            }

            // Fills the bar to m_iCategoryCount, the maximum set at the start.
            sProgMessage = "<cap>Category Process Done !\t<vis>\t<percent>";
            bw.ReportProgress( m_iCategoryCount, sProgMessage );

            bRes = true;
            return bRes;
        }

        /// <summary>
        /// Worker-thread body of plain averaging: it performs the facility and counter-file
        /// lookups, then funcCategoryAverageData. No dat files are loaded, no subtraction is done,
        /// and no output is written. The result is only the updated category data in m_cAbsData.
        /// </summary>
        private bool funcAverage( object sender, DoWorkEventArgs e )
        {
            var bRet = false;
            var bw = (BackgroundWorker)sender;
            var sProgMessage = "";
            ErrMsg = "";
            ErrTrace = "";

            //-----------------------------------------------------
            //前準備
            //Prepare in advance.
            //-----------------------------------------------------
            var LstPlotInfo = new List<clsPlotParam>();
            var sTime = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss.fff" );
            var sMsg = sTime + " -->> ABS Averaging start.";

            var sProcMsg = new List<string>();

            //-----------------------------------------------------
            //前準備
            //Prepare in advance.
            //-----------------------------------------------------
            if ( !clsGuiUtil.checkRunProcCancel( bw, e ) ) { return bRet; }

            //---------------------------------
            //CounterFile load.
            //Prepare in advance.
            //---------------------------------
            sProgMessage = "<cap>CounterFile load...";
            bw.ReportProgress( 0, sProgMessage );

            clsFacility capFacility = null;
            // Each lookup failure sets ErrMsg, cancels, and returns false before any category
            // work.
            if ( !CLS_SETUP.CLS_CONF_PRC.getFacilityInfo( m_stAbsAverage.sFacilityId, clsImgAggrPrj.emFacilitySearch.iId, ref capFacility ) )
            {
                ErrMsg = "Failed to retrieve the facility information.";
                e.Cancel = true;
                return bRet;
            }

            clsCounterFile capCntFileName0 = null;
            clsCounterFile capCntFileName1 = null;
            if ( !CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo( m_stAbsAverage.sCol0Id, clsImgAggrPrj.emCounterFileSearch.FSRFilter, ref capCntFileName0 ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the counter file[{0}] information.", m_stAbsAverage.sCol0Id );
                e.Cancel = true;
                return bRet;
            }
            if ( !CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo( m_stAbsAverage.sCol1Id, clsImgAggrPrj.emCounterFileSearch.FSRFilter, ref capCntFileName1 ) )
            {
                ErrMsg = string.Format( "Failed to retrieve the counter file[{0}] information.", m_stAbsAverage.sCol1Id );
                e.Cancel = true;
                return bRet;
            }

            //---------------------------------
            //Category
            //---------------------------------
            bRet = funcCategoryAverageData( sender, e, CounterFiles.ToArray(), capFacility, capCntFileName0,
                                            capCntFileName1 );
            // bRet already holds the helper's result, so returning it here returns false.
            if ( !bRet )
            {
                ErrMsg = string.Format( "Failed to retrieve the category average data." );
                e.Cancel = true;
                return bRet;
            }

            sTime = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss.fff" );
            sMsg = sTime + " <<-- ABS Averaging End.";
            sProcMsg.Add( sMsg );

            sProgMessage = "<cap>All Complete !\t<vis>";
            bw.ReportProgress( 0, sProgMessage );
            // Delays the worker's completion by 250 ms after the completion message is reported.
            Thread.Sleep( 250 );

            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Highlights a control's background when it gains focus. The change is run through
        /// FORM_MAIN.Invoke when called off the main form's thread, and ControlLeave restores the
        /// window colour.
        /// </summary>
        private void ControlEnter( object sender, EventArgs e )
        {
            var ctr = (Control)sender;
            if ( this.FORM_MAIN.InvokeRequired )
            {
                this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                {
                    ctr.BackColor = Color.LemonChiffon;
                } );
            }
            else
            {
                ctr.BackColor = Color.LemonChiffon;
            }
        }

        /// <summary>
        /// Restores the standard window background. It is also called at the end of NudLeave.
        /// </summary>
        private void ControlLeave( object sender, EventArgs e )
        {
            var ctr = (Control)sender;
            if ( this.FORM_MAIN.InvokeRequired )
            {
                this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                {
                    ctr.BackColor = SystemColors.Window;
                } );
            }
            else
            {
                ctr.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// The check is on the exact runtime type name, so a class derived from NumericUpDown
        /// returns early and keeps the highlight colour.
        /// </summary>
        private void NudLeave( object sender, EventArgs e )
        {
            if ( !sender.GetType().Name.Equals( "NumericUpDown" ) )
            {
                return;
            }
            var obj = (NumericUpDown)sender;
            // A blank entry is refilled with the control's current Value, so the box never stays
            // empty after focus leaves.
            if ( obj.Text.Trim().Length == 0 )
            {
                var str = string.Format( "{0}", obj.Value );
                if ( this.FORM_MAIN.InvokeRequired )
                {
                    this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                    {
                        obj.Text = str;
                    } );
                }
                else
                {
                    obj.Text = str;
                }
                obj.Text = obj.Value.ToString();
            }
            ControlLeave( sender, e );
        }

        /// <summary>
        /// Does nothing for a null grid or one that already has no rows.
        /// </summary>
        private void DgvClear( DataGridView dgv )
        {
            if ( dgv != null )
            {
                if ( dgv.Rows.Count > 0 )
                {
                    if ( this.FORM_MAIN.InvokeRequired )
                    {
                        this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                        {
                            dgv.Rows.Clear();
                        } );
                    }
                    else
                    {
                        dgv.Rows.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing runs as two separate Invoke calls in the same order as the direct branch: first
        /// the selection is cleared, then the current cell is dropped.
        /// </summary>
        private void DgvClearSelection( DataGridView dgv )
        {
            if ( dgv != null )
            {
                if ( this.FORM_MAIN.InvokeRequired )
                {
                    this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                    {
                        dgv.ClearSelection();
                    } );
                    this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                    {
                        dgv.CurrentCell = null;
                    } );
                }
                else
                {
                    dgv.ClearSelection();
                    dgv.CurrentCell = null;
                }
            }
        }

        //データグリッドのフォーカス死亡
        private void DgvLeave( object sender, EventArgs e )
        {
            // The sender must be a DataGridView. Leaving it removes both the selection and the
            // current cell.
            var dgv = (DataGridView)sender;
            DgvClearSelection( dgv );
        }

        /// <summary>
        /// Applies the index on the main form's thread. ComboBox throws ArgumentOutOfRangeException
        /// for an index outside the items other than -1.
        /// </summary>
        private void cmbSelectIndex( ComboBox cmb, int iIndex )
        {
            if ( this.FORM_MAIN.InvokeRequired )
            {
                this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                {
                    cmb.SelectedIndex = iIndex;
                } );
            }
            else
            {
                cmb.SelectedIndex = iIndex;
            }
        }

        /// <summary>
        /// A null array leaves the list untouched. Otherwise the list is cleared and refilled in
        /// array order. When bPath is false, only clsCommonUtil.getFileName of each entry is shown.
        /// </summary>
        private void lstFile_SetItem( ListBox lst, string[] arrFile, bool bPath )
        {
            if ( arrFile != null )
            {
                if ( this.FORM_MAIN.InvokeRequired )
                {
                    this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                    {
                        lst.Items.Clear();
                    } );
                }
                else
                {
                    lst.Items.Clear();
                }
                var sFile = "";
                for ( var iCnt = 0; iCnt < arrFile.Length; iCnt++ )
                {
                    sFile = arrFile[iCnt];
                    if ( !bPath )
                    {
                        sFile = clsCommonUtil.getFileName( sFile );
                    }
                    // Invoke waits for the delegate to finish, so each call adds the value sFile
                    // holds at that iteration even though the variable is declared outside the
                    // loop.
                    if ( this.FORM_MAIN.InvokeRequired )
                    {
                        this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                        {
                            lst.Items.Add( sFile );
                        } );
                    }
                    else
                    {
                        lst.Items.Add( sFile );
                    }

                }
            }
        }

        /// <summary>
        /// Sets a control's text on the main form's thread; sender must be a Control.
        /// </summary>
        private void ControlSetText( object sender, string str )
        {
            var ctr = (Control)sender;
            if ( this.FORM_MAIN.InvokeRequired )
            {
                this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                {
                    ctr.Text = str;
                } );
            }
            else
            {
                ctr.Text = str;
            }
        }


        /// <summary>
        /// Moves a control horizontally on the main form's thread; sender must be a Control.
        /// </summary>
        private void ControlSetLeft( object sender, int left )
        {
            var ctr = (Control)sender;
            if ( this.FORM_MAIN.InvokeRequired )
            {
                this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                {
                    ctr.Left = left;
                } );
            }
            else
            {
                ctr.Left = left;
            }
        }

        /// <summary>
        /// With bDef true, the label shows DEF_STR and iFileNum is ignored. Otherwise the text
        /// comes from clsCommonUtil.getFileNumStr.
        /// </summary>
        private void lblFileNum_SetText( Label lbl, int iFileNum, bool bDef = false )
        {
            var sText = DEF_STR;
            if ( !bDef )
            {
                sText = clsCommonUtil.getFileNumStr( iFileNum );
            }
            if ( this.FORM_MAIN.InvokeRequired )
            {
                this.FORM_MAIN.Invoke( (MethodInvoker)delegate ()
                {
                    lbl.Text = sText;
                } );
            }
            else
            {
                lbl.Text = sText;
            }
        }

        /// <summary>
        /// DoWork handler passed to fmProgress by prcGcCalibration. The bool result is discarded,
        /// and the outcome reaches the caller only through e.Cancel and ErrMsg.
        /// </summary>
        private void bwGcCalibration_DoWork( object sender, DoWorkEventArgs e )
        {
            var bw = (BackgroundWorker)sender;

            funcGcCalibration( sender, e );
        }

        /// <summary>
        /// DoWork handler for the water calibration. Failure is reported only through e.Cancel and
        /// ErrMsg.
        /// </summary>
        private void bwWaterCalibration_DoWork( object sender, DoWorkEventArgs e )
        {
            var bw = (BackgroundWorker)sender;

            funcWaterCalibration( sender, e );
        }

        /// <summary>
        /// DoWork handler passed to fmProgress by prcAverage. Failure is reported only through
        /// e.Cancel and ErrMsg.
        /// </summary>
        private void bwAbsAverage_DoWork( object sender, DoWorkEventArgs e )
        {
            var bw = (BackgroundWorker)sender;

            funcAverage( sender, e );
        }

    }

}
