/*
 * Tests the static helpers of clsCommonUtil: file listing and natural sorting in a throwaway temp
 * folder, numeric checks, rounding and formatting, path and file-entry checks, and starting,
 * finding and closing processes. Each test builds its own inputs and cleans up in a finally block,
 * so the tests share no state. Each failing call is also checked for a filled-in ref error string.
 */
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class CommonUtilTests
    {
        [Fact]
        public void FileListsAreInNaturalOrder()
        {
            // A random folder name keeps repeated or parallel runs apart. The finally block
            // deletes the folder recursively even when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // Mixed case plus a non-.tif file. The expected list shows three things: digits
                // compare as numbers (2 before 10), case is ignored (S1 comes first), and the
                // extension filter drops s2.dat.
                foreach (string name in new[] { "s10.tif", "s2.tif", "S1.tif", "s2.dat" })
                {
                    File.WriteAllText(Path.Combine(dir, name), "");
                }
                List<string> list = new List<string>();
                string err = "";
                Assert.True(clsCommonUtil.getFileList(dir, new[] { ".tif" }, false, ref list, ref err), err);
                Assert.Equal(new[] { "S1.tif", "s2.tif", "s10.tif" }, list);
                // With the flag true the same entries come back as full paths in the same order,
                // so index 2 is the s10 file.
                Assert.True(clsCommonUtil.getFileList(dir, new[] { ".tif" }, true, ref list, ref err), err);
                Assert.Equal(Path.Combine(dir, "s10.tif"), list[2]);
                // A missing folder makes the call return false and write a message into err, which
                // the next line checks.
                Assert.False(clsCommonUtil.getFileList(Path.Combine(dir, "none"), new[] { ".tif" }, false, ref list, ref err));
                Assert.NotEqual("", err);

                // In the expected order "a_09b" falls between "a_9" and "a_10": 09 is read as the
                // number 9, and the trailing letter puts it after the plain 9.
                Assert.True(clsCommonUtil.sortList(new[] { "a_10", "a_9", "a_09b", "a_1" }, ref list, ref err));
                Assert.Equal(new[] { "a_1", "a_9", "a_09b", "a_10" }, list);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void NumberChecksAndFormats()
        {
            Assert.False(clsCommonUtil.checkDoubleValueEnable(double.NaN));
            Assert.False(clsCommonUtil.checkDoubleValueEnable(double.NegativeInfinity));
            Assert.True(clsCommonUtil.checkDoubleValueMaxMin(double.MaxValue, true));
            Assert.False(clsCommonUtil.checkDoubleValueMaxMin(5, false));
            Assert.Equal("0.000", clsCommonUtil.getFormatToString(3));
            // With the third argument 1, 1.2345 rounded to two places gives 1.24. Without it the
            // next line expects 1.23.
            Assert.Equal(1.24, clsCommonUtil.getRoundNumeric(1.2345, 2, 1));
            Assert.Equal(1.23, clsCommonUtil.getRoundNumeric(1.2345, 2));
            // 0.1 * 3 is 0.30000000000000004 in binary floating point. correctErrorValue is
            // expected to return exactly 0.3.
            Assert.Equal(0.3, clsCommonUtil.correctErrorValue(0.1 * 3));
            // Expected intervals: the range 37..0 gives 5, 0.1..0 gives 0.01, and 0.3..0.1 gives
            // 0.02.
            Assert.Equal(5, clsCommonUtil.getIntervalMaxMin(37, 0));
            Assert.Equal(0.01, clsCommonUtil.getIntervalMaxMin(0.1, 0.0));
            Assert.Equal(0.02, clsCommonUtil.getIntervalMaxMin(0.3, 0.1));
            Assert.Equal(0.3, clsCommonUtil.getOffsetValue(1, 2.3));
            Assert.Equal(0, clsCommonUtil.getOffsetValue(0.1, 0.3));
            // getBuffMaxMin is expected to round outward: a maximum of 3.7 goes up to 4 and a
            // minimum of -3.7 goes down to -4.
            Assert.Equal(4, clsCommonUtil.getBuffMaxMin(true, 3.7));
            Assert.Equal(-4, clsCommonUtil.getBuffMaxMin(false, -3.7));
            Assert.Equal("007", clsCommonUtil.getDisitNumPadding("7", "0", 3));
            Assert.Equal("1 file", clsCommonUtil.getFileNumStr(1));
            Assert.Equal("1z", clsCommonUtil.getIdAlphabetStr(52, true));
        }

        [Fact]
        public void PathHelpers()
        {
            string err = "";
            // A non-empty path gets a trailing backslash; an empty string stays empty.
            Assert.Equal("d\\", clsCommonUtil.chkPathEnd("d"));
            Assert.Equal("", clsCommonUtil.chkPathEnd(""));
            // The extension match ignores case and accepts the extension with or without its
            // leading dot.
            Assert.True(clsCommonUtil.checkFileExtension("a.MASK", "mask"));
            Assert.False(clsCommonUtil.checkFileExtension("a.dat", ".tif"));
            // A space in the name fails the save check, and err is expected to say so.
            Assert.False(clsCommonUtil.chkSaveFile("a b", ref err));
            Assert.Contains("space", err);

            string file = Path.GetTempFileName();
            try
            {
                // An existing file with the flag true gives 0. With the flag false the same file
                // reports NotFileOrPath.
                Assert.Equal(0, clsCommonUtil.CheckFileDirEntry(file, true));
                int code = clsCommonUtil.CheckFileDirEntry(file, false);
                Assert.True(clsCommonUtil.GetFileDirError(code, emFileDirErrCode.NotFileOrPath));
                // The returned code is queried one emFileDirErrCode value at a time. A blank name
                // sets FileEmpty but not Invalid, while a path that does not exist sets Invalid.
                code = clsCommonUtil.CheckFileDirEntry(" ", true);
                Assert.True(clsCommonUtil.GetFileDirError(code, emFileDirErrCode.FileEmpty));
                Assert.False(clsCommonUtil.GetFileDirError(code, emFileDirErrCode.Invalid));
                Assert.True(clsCommonUtil.GetFileDirError(clsCommonUtil.CheckFileDirEntry(file + "x", true), emFileDirErrCode.Invalid));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ProcessesAreStartedFoundAndClosed()
        {
            int pid = -1;
            string stdOut = "", err = "";
            // The third argument true waits and captures output, so stdOut gets the echoed line.
            // These program paths need a Unix-like host.
            Assert.True(clsCommonUtil.startProcess("/bin/sh", "-c \"echo hello\"", true, ref pid, ref stdOut, ref err), err);
            Assert.Equal("hello", stdOut.Trim());

            // With false the call does not wait for sleep, so pid can be probed while sleep is
            // still running; 30 seconds outlasts the checks.
            Assert.True(clsCommonUtil.startProcess("/bin/sleep", "30", false, ref pid, ref stdOut, ref err), err);
            Assert.True(clsCommonUtil.checkProcessByPid(pid));
            // The lookup is given "sleep.exe" and is still expected to find the running sleep
            // process.
            Assert.True(clsCommonUtil.chkProcess("sleep.exe"));
            clsCommonUtil.closeProcess(pid);
            Assert.False(clsCommonUtil.checkProcessByPid(pid));

            // An unknown program makes startProcess return false and fill err.
            Assert.False(clsCommonUtil.startProcess("no_such_program.exe", "", false, ref pid, ref stdOut, ref err));
            Assert.NotEqual("", err);
        }
    }
}
