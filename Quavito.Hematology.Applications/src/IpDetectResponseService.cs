/*
 * Runs a background UDP responder that lets other machines find this one. It listens on port 6464
 * and, when an incoming datagram contains the query marker, sends the acknowledgement marker to
 * the sender's address on port 6565. Init starts one task and does nothing while a task already
 * exists. Uninit cancels the task, waits for it to end, then disposes and clears both the task and
 * its token source so Init can start a fresh one.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    public static class IpDetectResponseService
    {
        private const string QueryStr = "cmd_queryip_{6BF98DFC-FBA8-4831-B0AC-943CF768518A}";

        private const string AckStr = "ack_queryip_{0BCA5372-FEB2-4B3C-8EDE-780D62D9B53F}";

        private const int AcceptPort = 6464;
        private const int SendPort = 6565;
        private static Task innerTask;
        private static CancellationTokenSource tokenSource;

        public static void Init()
        {
            if (innerTask != null)
            {
                return;
            }
            tokenSource = new CancellationTokenSource();
            // The token is also handed to the Task, so if it is cancelled before the task starts,
            // Run never executes.
            innerTask = new Task(Run, tokenSource.Token);
            innerTask.Start();
        }

        public static void Uninit()
        {
            try
            {
                tokenSource.Cancel(true);
                innerTask.Wait();
            }
            catch (AggregateException ex)
            {
                // Cancellation surfaces from Wait as an OperationCanceledException inside the
                // aggregate; only the other inner exceptions are logged.
                foreach (var exception in ex.InnerExceptions)
                {
                    if (!(exception is OperationCanceledException))
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(exception);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            finally
            {
                innerTask.Dispose();
                tokenSource.Dispose();
                innerTask = null;
                tokenSource = null;
            }
        }

        private static void Run()
        {
            var ct = tokenSource.Token;
            ct.ThrowIfCancellationRequested();
            // One receiving socket lives for the whole loop and is closed in the finally block on
            // every exit.
            var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            var local = new IPEndPoint(IPAddress.Any, AcceptPort);
            var remote = (EndPoint)local;
            s.Bind(local);
            s.ReceiveTimeout = 1000;
            try
            {
                while (true)
                {
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }
                    try
                    {
                        var buffer = new byte[1024];
                        // Poll takes microseconds: 500 * 2000 = 1,000,000 µs, so each pass waits
                        // up to one second for data before checking cancellation again, and
                        // stopping can take about that long.
                        if (s.Poll(500 * 2000, SelectMode.SelectRead))
                        {
                            var length = s.ReceiveFrom(buffer, ref remote);
                            // The text is matched with Contains, so the marker only needs to
                            // appear somewhere in the received datagram.
                            var str = System.Text.Encoding.ASCII.GetString(buffer);
                            if (str.Contains(QueryStr))
                            {
                                // A new socket is created for each reply and closed right after
                                // sending. The reply goes to the query's source address but on
                                // SendPort, not on the port the query came from.
                                Socket sendSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                                sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                                var sendBuffer = Encoding.ASCII.GetBytes(AckStr);

                                IPEndPoint sendRemote = new IPEndPoint(((IPEndPoint)remote).Address, SendPort);
                                sendSocket.SendTo(sendBuffer, sendRemote);
                                sendSocket.Close();
                            }
                        }
                    }
                    catch (SocketException ex)
                    {
                        // Socket errors with code 10060 are not logged. Other socket errors are
                        // logged, and the loop continues in every case.
                        if (ex.ErrorCode != 10060)
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(ex);
                        }
                    }
                }
            }
            finally
            {
                s.Close();
            }
        }
    }
}
