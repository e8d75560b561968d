/*
 * Exercises the GARLETOR library directly: DataMaker builds records, DataPackMaker packs and saves
 * them, and DataParser reads them back. Refusals report their reason in ErrorMessage. The TcpAgent
 * tests use a local TcpListener as the scale. NewTask allocates a task block in unmanaged memory,
 * which is passed to Connect, read back after the agent has worked on it, and freed by the test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

using GARLETOR;
using GARLETOR.MAKER;
using GARLETOR.PARSER;
using GARLETOR.TcpAgent;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void RecordsArePackedSavedAndParsedBack()
        {
            string file = Path.GetTempFileName();
            using (var pack = new DataPackMaker(En_GARLETOR_DataCode.eSDT_PLU))
            using (var record = new DataMaker(En_GARLETOR_DataCode.eSDT_PLU))
            {
                // Items can be set out of order: FormatAsString joins them by index, each ending
                // with its comma, so "1,Elma," and "12.50," give "1,Elma,12.50,".
                Assert.True(record.SetItem(1, "12.50,"));
                Assert.True(record.SetItem(0, "1,Elma,"));
                // Adds the record's one sub-item, which the parser later counts for the first
                // record.
                Assert.True(record.SetActivityRuleToPLU(3, En_PLU_DiscountMode.DM_SLOT_TIME, En_PLU_WeekDay.WD_Mon | En_PLU_WeekDay.WD_Fri, "5", "1", "2.00"));
                Assert.StartsWith("1,Elma,12.50,", record.FormatAsString);
                Assert.True(pack.Add(record));
                // ResetType drops both the items and the sub-item, as the second record's exact
                // text and zero sub-item count show. The first record went into the pack as it
                // stood, since it parses back unchanged.
                Assert.True(record.ResetType(En_GARLETOR_DataCode.eSDT_PLU));
                Assert.True(record.SetItem(0, "2,Armut,9.75,"));
                Assert.Equal("2,Armut,9.75,", record.FormatAsString);
                Assert.True(pack.Add(record));
                Assert.True(pack.SaveFile(file));
            }
            using (var parser = new DataParser(En_GARLETOR_Parser_DataCode.eSPDT_PLU))
            {
                Assert.Equal(2, parser.Parse(file));
                // Lookups take a record index and then a field index, both from 0: field 1 is the
                // name and field 2 the price.
                Assert.Equal("Elma", parser.GetItemTextFormIndex(0, 1));
                Assert.Equal("12.50", parser.GetItemTextFormIndex(0, 2));
                Assert.Equal(1, parser.GetSubItemCount(0));
                Assert.Equal("34", parser.GetSubItemTextFormIndex(0, 0, 3));
                Assert.Equal("Armut", parser.GetItemTextFormIndex(1, 1));
                Assert.Equal(0, parser.GetSubItemCount(1));
            }
        }

        [Fact]
        public void RecordsAreRefusedWithAReason()
        {
            using (var pack = new DataPackMaker(En_GARLETOR_DataCode.eSDT_PLU))
            using (var record = new DataMaker(En_GARLETOR_DataCode.eSDT_BAR))
            {
                // An item without its trailing comma is refused, a discount is refused on a record
                // whose code is not PLU, and the pack refuses a record of another data code.
                Assert.False(record.SetItem(0, "1,Elma"));
                Assert.Contains("comma", record.ErrorMessage);
                Assert.False(record.SetDiscountToPLU(En_PLU_Privileges.P_SYS, "1", En_PLU_Privileges.P_SYS, "2"));
                Assert.Contains("not PLU", record.ErrorMessage);
                Assert.True(record.SetItem(0, "1,"));
                Assert.False(pack.Add(record));
                Assert.Contains("data code 9", pack.ErrorMessage);
            }
        }

        [Fact]
        public void ParserRefusesMissingFileAndFileOfAnotherCode()
        {
            string file = Path.GetTempFileName();
            // An empty pack of the BAR code gives a file that a PLU parser must refuse; after that
            // failed parse, item lookups return null.
            using (var pack = new DataPackMaker(En_GARLETOR_DataCode.eSDT_BAR))
                Assert.True(pack.SaveFile(file));
            using (var parser = new DataParser(En_GARLETOR_Parser_DataCode.eSPDT_PLU))
            {
                Assert.True(parser.Parse(Path.Combine(Path.GetTempPath(), "no-such-file.dat")) < 0);
                Assert.True(parser.Parse(file) < 0);
                Assert.Null(parser.GetItemTextFormIndex(0, 0));
            }
        }

        [Fact]
        public async Task DownloadTaskIsCarriedOutToTheScale()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "SDLSYNC,2,0,\n");
            // Port 0 lets the system choose a free port. The reading task ends only when the agent
            // closes the connection, so it is awaited after the agent is disposed.
            var scale = new TcpListener(IPAddress.Loopback, 0);
            scale.Start();
            Task<string> received = Task.Run(() =>
            {
                using (TcpClient client = scale.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    return reader.ReadToEnd();
            });
            IntPtr pTask = NewTask(GARLETOR_Görev_Kontrolü.DWL_PLU, ((IPEndPoint)scale.LocalEndpoint).Port, file);
            try
            {
                using (var agent = new TcpAgent())
                {
                    Assert.True(agent.Start("127.0.0.1", false));
                    Assert.True(agent.HasStarted);
                    Assert.True(agent.Connect(out IntPtr connId, pTask));
                    // The agent updates the task inside its unmanaged block, so the state is read
                    // from there. 13 is the byte count of the 13-character file.
                    Assert.True(agent.Wait(5000));
                    var task = Marshal.PtrToStructure<GARLETORSocketTask>(pTask);
                    Assert.Equal(En_GARLETOR_LinkTaskState.TS_OK, task.eTaskState);
                    Assert.Equal(13u, task.DataCur);
                    Assert.Equal(connId, task.ConnID);

                    Assert.True(agent.IsConnected(connId));
                    Assert.Equal(1u, agent.ConnectionCount);
                    Assert.Equal(new[] { connId }, agent.GetAllConnectionIds());
                    // The connection keeps the same task pointer that was given to Connect.
                    Assert.True(agent.GetConnectionGARLETORTask(connId, out IntPtr extra));
                    Assert.Equal(pTask, extra);

                    Assert.True(agent.Disconnect(connId, false));
                    Assert.False(agent.IsConnected(connId));
                    Assert.Equal(0u, agent.ConnectionCount);
                    Assert.True(agent.Stop());
                }
                // The scale receives one header line ending in the file's length, followed by the
                // file itself.
                Assert.Equal("DWL 2 13\nSDLSYNC,2,0,\n", await received);
            }
            finally
            {
                scale.Stop();
                // DestroyStructure frees what StructureToPtr allocated for the block's fields;
                // only then does FreeHGlobal free the block itself.
                Marshal.DestroyStructure<GARLETORSocketTask>(pTask);
                Marshal.FreeHGlobal(pTask);
            }
        }

        [Fact]
        public void RefusedConnectionIsReported()
        {
            // A listener started and stopped at once leaves a port on which nothing listens, so
            // the connection is refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            IntPtr pTask = NewTask(GARLETOR_Görev_Kontrolü.CLR_PLU, port, null);
            using (var agent = new TcpAgent())
            {
                agent.Start("127.0.0.1", false);
                Assert.False(agent.Connect(out _, pTask));
                Assert.Equal(SocketError.ConnectionRefused, agent.ErrorCode());
                Assert.Equal(0u, agent.ConnectionCount);
            }
            Marshal.DestroyStructure<GARLETORSocketTask>(pTask);
            Marshal.FreeHGlobal(pTask);
        }

        static IntPtr NewTask(GARLETOR_Görev_Kontrolü code, int port, string file)
        {
            var task = new GARLETORSocketTask { ControlCode = code, address = "127.0.0.1", Port = port, filename = file };
            IntPtr pTask = Marshal.AllocHGlobal(Marshal.SizeOf(task));
            // false, because the block is new and holds no earlier field allocations to free.
            Marshal.StructureToPtr(task, pTask, false);
            return pTask;
        }
    }
}
