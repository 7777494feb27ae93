/*
 * Tests the remoting link that carries commands between SAngler, PointPickViewer and
 * AzimuthalIntensityHistogram. The class also serves as a child program's entry point. The first
 * Fact starts a server under a unique channel name, launches this assembly under mono as a client,
 * and checks what the server's OnTrance event collected after the child exits. The second Fact
 * places server and client helpers in separate AppDomains and sends twice, each through a new
 * client. The last Fact checks that command names in the debug menu map back to enum values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using RemoteTrance;
using RemoteTranceObject;
using Xunit;

namespace SAngler.Tests
{
    public class RemoteTraceTests
    {
        /// <summary>
        /// Client side, run in a second process: `mono SAngler.Tests.exe client process marshal`.
        /// Sends what SAngler/AzimuthalIntensityHistogram send (data, then close) through clsRemoteClient.
        /// </summary>
        public static int Main(string[] args)
        {
            // `mono SAngler.Tests.exe azimuthal Class Method`: a form test of AzimuthalIntensityHistogram (AzHarness)
            if (args[0] == "azimuthal") { return AzHarness.Child(args); }
            // args[1] is the channel name and args[2] the mode, which the server Fact passes as
            // "client <name> marshal".
            clsRemoteClient client = new clsRemoteClient(args[1], args[2]);
            if (!client.StartClient())
            {
                // A failed connection exits with code 1 and the error on stderr; the parent Fact
                // shows that text as its failure message.
                Console.Error.WriteLine(client.ErrMsg);
                return 1;
            }
            // Sent in order: a data command with two files and point 1.5, then a close command
            // with an empty file list.
            client.FileInfo.DataTrance((int)emRemoteTraceCommand.TRACE_DATA, new string[] { "a.dat", "b.dat" }, 1.5);
            client.FileInfo.DataTrance((int)emRemoteTraceCommand.ViewerClose, new string[0], 0);
            return 0;
        }

        [Fact]
        public void ServerReceivesWhatClientInAnotherProcessSends()
        {
            // A fresh GUID per run stops two runs, or an earlier leftover server, from sharing a
            // channel.
            string name = "saxs_test_" + Guid.NewGuid().ToString("N");
            clsRemoteServer server = new clsRemoteServer(name, "marshal");
            // A null FileInfo signals that the server did not start, and ErrMsg explains why.
            Assert.True(server.FileInfo != null, server.ErrMsg);
            List<clsFileInfo.clsFileInfoEventArg> received = new List<clsFileInfo.clsFileInfoEventArg>();
            // The handler can be called on a remoting thread, so additions are locked.
            server.FileInfo.OnTrance += e => { lock (received) { received.Add(e); } };

            // CodeBase is a URI; LocalPath turns it into the file path that mono needs.
            string exe = new Uri(typeof(RemoteTraceTests).Assembly.CodeBase).LocalPath;
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" client " + name + " marshal");
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                // Stderr is read to its end before waiting, so a child that fills the pipe cannot
                // stall and hit the 60 s limit.
                string err = p.StandardError.ReadToEnd();
                Assert.True(p.WaitForExit(60000), "client did not finish");
                Assert.True(p.ExitCode == 0, err);
            }

            Assert.Equal(2, received.Count);
            // PointPickViewer acts on ID_START_SEND_DATA, SAngler on SUBTRACT.
            Assert.Equal((int)emRemoteTraceCommand.ID_START_SEND_DATA, received[0].Command);
            // Both asserts on the same Command hold only because the two names share one number.
            Assert.Equal((int)emRemoteTraceCommand.SUBTRACT, received[0].Command);
            Assert.Equal(new string[] { "a.dat", "b.dat" }, received[0].FileList);
            Assert.Equal(1.5, received[0].Point);
            Assert.Equal((int)emRemoteTraceCommand.ID_CLOSE_FORM, received[1].Command);
        }

        [Fact]
        public void EachSendThroughANewClientReachesTheServer()
        {
            // AzimuthalIntensityHistogram makes a new client for each mask it sends; server and clients each in their own AppDomain
            string name = "saxs_test_" + Guid.NewGuid().ToString("N");
            // Each domain reuses the current setup, so it loads the test assembly and its
            // references from the same base directory.
            AppDomain domServer = AppDomain.CreateDomain("server", null, AppDomain.CurrentDomain.SetupInformation);
            AppDomain domClient = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                AzimuthalJobTests.AzParent parent = (AzimuthalJobTests.AzParent)domServer.CreateInstanceAndUnwrap(
                    typeof(AzimuthalJobTests.AzParent).Assembly.FullName, typeof(AzimuthalJobTests.AzParent).FullName);
                Assert.True(parent.Start(name));
                MainJobTests.AihReply aih = (MainJobTests.AihReply)domClient.CreateInstanceAndUnwrap(
                    typeof(MainJobTests.AihReply).Assembly.FullName, typeof(MainJobTests.AihReply).FullName);
                // An empty string from Send means the client reported no error.
                Assert.Equal("", aih.Send(name, "marshal", 0.5, "a.mask"));
                Assert.Equal("", aih.Send(name, "marshal", 1.5, "b.mask"));
                int iData = (int)emRemoteTraceCommand.TRACE_DATA;
                // The server side reports each arrival as "command point file", in order, so both
                // sends must have arrived.
                Assert.Equal(new[] { iData + " 0.5 a.mask", iData + " 1.5 b.mask" }, parent.Got());
            }
            finally
            {
                // Unloaded in finally so a failed assert does not leave the server channel or the
                // domains alive.
                AppDomain.Unload(domClient);
                AppDomain.Unload(domServer);
            }
        }

        [Fact]
        public void CommandNamesOfTheDebugMenuAreKnown()
        {
            // Only the name-to-command lookup is used, so the name and mode are left empty.
            clsRemoteBase remote = new clsRemoteBase("", "");
            // PointPickViewer fills its debug combo with ToString() of its names and reads them back.
            Assert.Equal(emRemoteTraceCommand.ID_START_SEND_DATA, remote.GetCommandToString(emRemoteTraceCommand.SendPltDat.ToString()));
            Assert.Equal(emRemoteTraceCommand.Reset, remote.GetCommandToString(emRemoteTraceCommand.Reset.ToString()));
            // Text that names no command maps to None.
            Assert.Equal(emRemoteTraceCommand.None, remote.GetCommandToString("Trace Start"));
        }
    }
}
