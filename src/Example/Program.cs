/*
 * Builds two PLU records into a pack, saves the pack to a temp file, parses the file back and
 * prints each record. It then starts a loopback listener in its own thread and hands a marshalled
 * download task to the agent, which sends the file there. The task struct is read back afterwards
 * for its state and byte counters.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using GARLETOR;
using GARLETOR.MAKER;
using GARLETOR.PARSER;
using GARLETOR.TcpAgent;

namespace Example
{
    /// <summary>
    /// Builds PLU records, saves them as a file, reads the file back, and downloads it to a scale
    /// played by a listener on 127.0.0.1.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // The same path is written by `SaveFile`, read by the parser and named in the download
            // task.
            string file = Path.Combine(Path.GetTempPath(), "plu.dat");

            using (var pack = new DataPackMaker(En_GARLETOR_DataCode.eSDT_PLU))
            using (var record = new DataMaker(En_GARLETOR_DataCode.eSDT_PLU))
            {
                record.SetItem(0, "1,Elma,");
                record.SetItem(1, "12.50,7,");
                record.SetDiscountToPLU(En_PLU_Privileges.P_UNIT_PRICE, "10", En_PLU_Privileges.P_UNIT_PRICE, "20");
                record.SetActivityRuleToPLU(1, En_PLU_DiscountMode.DM_QUANTITY_RANGE, En_PLU_WeekDay.WD_Mon | En_PLU_WeekDay.WD_Fri, "5", "1", "2.00");
                pack.Add(record);
                // `ResetType` comes only after `Add`, so the same `record` object can be reused
                // for the second PLU.
                record.ResetType(En_GARLETOR_DataCode.eSDT_PLU);
                record.SetItem(0, "2,Armut,9.75,");
                pack.Add(record);
                Console.WriteLine("record: " + record.FormatAsString);
                if (!pack.SaveFile(file))
                    Console.WriteLine("save failed: " + pack.ErrorMessage);
            }

            using (var parser = new DataParser(En_GARLETOR_Parser_DataCode.eSPDT_PLU))
            {
                // The returned count bounds the loop. Each record's sub-items are counted
                // separately, and only fields 0 to 2 are printed.
                int count = parser.Parse(file);
                Console.WriteLine("parsed records: " + count);
                for (int i = 0; i < count; i++)
                {
                    Console.WriteLine($"PLU {parser.GetItemTextFormIndex(i, 0)} {parser.GetItemTextFormIndex(i, 1)} {parser.GetItemTextFormIndex(i, 2)}, sub-items: {parser.GetSubItemCount(i)}");
                    for (int s = 0; s < parser.GetSubItemCount(i); s++)
                        Console.WriteLine($"  sub-item {s}: {parser.GetSubItemTextFormIndex(i, s, 0)} {parser.GetSubItemTextFormIndex(i, s, 1)} {parser.GetSubItemTextFormIndex(i, s, 2)}");
                }
            }

            // The scale: a listener that prints every byte it receives.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the OS pick a free port, which the task reads from `LocalEndpoint`.
            listener.Start();
            var scale = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (var received = new MemoryStream())
                {
                    // `CopyTo` reads until the sender closes the connection, so this thread prints
                    // only after the agent disconnects.
                    client.GetStream().CopyTo(received);
                    Console.WriteLine("scale received:\n" + Encoding.ASCII.GetString(received.ToArray()));
                }
            });
            scale.Start();

            var task = new GARLETORSocketTask
            {
                ControlCode = GARLETOR_Görev_Kontrolü.DWL_PLU,
                address = "127.0.0.1",
                Port = ((IPEndPoint)listener.LocalEndpoint).Port,
                filename = file
            };
            // The agent works on unmanaged memory, so the struct is copied into a block of its
            // exact size. `false` is passed because the block is fresh.
            IntPtr pTask = Marshal.AllocHGlobal(Marshal.SizeOf(task));
            Marshal.StructureToPtr(task, pTask, false);
            using (var agent = new TcpAgent())
            {
                agent.Start("127.0.0.1", false);
                if (!agent.Connect(out IntPtr connId, pTask))
                    Console.WriteLine("connect failed: " + agent.ErrorCode());
                agent.Wait(5000);
                // The agent's updates live in unmanaged memory, so the struct is copied back to
                // see them.
                task = Marshal.PtrToStructure<GARLETORSocketTask>(pTask);
                Console.WriteLine($"task: state {task.eTaskState}, error {task.eTaskError}, {task.DataCur} of {task.DataCounted} bytes, connection {task.ConnID}");
                // `Disconnect` closes the connection, which ends the listener's read, so this must
                // come before `scale.Join`.
                agent.Disconnect(connId, false);
            }
            scale.Join();
            listener.Stop();
            // Frees memory held by the struct's reference fields before the block itself is freed.
            Marshal.DestroyStructure<GARLETORSocketTask>(pTask);
            Marshal.FreeHGlobal(pTask);
        }
    }
}
