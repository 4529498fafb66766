/*
 * Finds servers on the local network by UDP broadcast and lists the addresses that reply, letting
 * the user choose one. OnLoad starts a background Task running Run. Run broadcasts QueryStr from
 * every local IPv4 address and collects replies containing AckStr until about two seconds have
 * passed. It updates the list box only through BeginInvoke. The static IsDetecting flag blocks
 * concurrent detection across all instances. StopCheck ends detection on close, and
 * OnDetectFinished clears the flag when the task ends on its own.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    public partial class ServerIpDetectForm : MRFormFoundation
    {
        /// <summary>
        /// QueryStr is the broadcast payload. A reply counts only if its text contains AckStr.
        /// FailedStr is sent only by StopCheck to this machine's own receive port.
        /// </summary>
        private const string QueryStr = "cmd_queryip_{6BF98DFC-FBA8-4831-B0AC-943CF768518A}";
        private const string AckStr = "ack_queryip_{0BCA5372-FEB2-4B3C-8EDE-780D62D9B53F}";
        private const string FailedStr = "fail_queryip_{1C3F6DDA-2F14-4E1E-8C4C-B60390765C3E}";

        /// <summary>
        /// Queries go to port 6464, and replies are expected on port 6565. Each sending socket
        /// binds local port 16464, one per IPv4 address.
        /// </summary>
        private const int SendPort = 6464;
        private const int AcceptPort = 6565;

        private const int BindSendPort = 16464;
        private Task detectTask;

        /// <summary>
        /// Static, so it is shared by every instance of this form. A second form opened during
        /// detection closes itself immediately in StartCheck.
        /// </summary>
        private static bool IsDetecting;

        public ServerIpDetectForm()
        {
            InitializeComponent();
        }

        public string Ip
        {
            get
            {
                // Returns an empty string when nothing was found or nothing is selected.
                if (lbxIps.Items.Count <= 0)
                {
                    return string.Empty;
                }

                var ip = lbxIps.SelectedItem;
                return ip != null ? (string)ip : string.Empty;
            }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_AUTO_DETECT_SERVER_IP");
            this.btnSure.Text = ResManager.GetStrOrId("IDS_OK");
            this.lbIpName.Text = ResManager.GetStrOrId("IDS_SERVER_IP");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.EcsKeyDialogResult = DialogResult.Cancel;
            StartCheck();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsDetecting && detectTask != null)
            {
                StopCheck();
            }

            base.OnFormClosing(e);
        }

        private void StartCheck()
        {
            // Only one detection runs at a time. A form opened while another is detecting closes
            // instead of starting a second task.
            if (IsDetecting)
            {
                Close();
                return;
            }

            IsDetecting = true;
            detectTask = new Task(Run);
            detectTask.Start();
            // IsCompleted is also true for faulted or canceled tasks, so OnDetectFinished is
            // queued on the UI thread however Run ends.
            detectTask.ContinueWith(t =>
            {
                if (t.IsCompleted)
                {
                    BeginInvoke(new MethodHandle(OnDetectFinished));
                }
            });
        }

        private void StopCheck()
        {
            Socket socket = null;

            try
            {
                // Sends FailedStr to the loopback address on AcceptPort, which wakes Run's pending
                // ReceiveFrom. The message lacks AckStr, so Run ignores it and loops until its
                // time limit.
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                var tempBcastIp = new IPEndPoint(IPAddress.Loopback, AcceptPort);

                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                var bytes = System.Text.Encoding.ASCII.GetBytes(FailedStr);
                socket.SendTo(bytes, tempBcastIp);

                // Blocks the closing UI thread until Run returns. Run only posts to the UI with
                // BeginInvoke, so this wait does not stall on it.
                detectTask.Wait();
            }
            catch (AggregateException aex)
            {
                foreach (Exception e in aex.InnerExceptions)
                {
                    if (!(e is OperationCanceledException))
                    {
                        ExceptionLogger.RecordInfo(e);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.RecordInfo(e);
            }
            finally
            {
                // Clears the shared flag and releases the task even if sending or waiting failed.
                IsDetecting = false;
                detectTask.Dispose();
                detectTask = null;

                if (socket != null)
                {
                    socket.Close();
                    socket = null;
                }
            }
        }

        private void Run()
        {
            var snd = System.Text.Encoding.ASCII.GetBytes(QueryStr);

            var acceptSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            var acceptPoint = new IPEndPoint(IPAddress.Any, AcceptPort);
            var remotePoint = (EndPoint)acceptPoint;
            acceptSocket.Bind(acceptPoint);

            var bcastPoint = new IPEndPoint(IPAddress.Broadcast, SendPort);

            // One broadcast socket is created per IPv4 address of this host, so the query goes out
            // on each network interface. Binding throws if port 16464 is already taken on that
            // address.
            var localAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            var localV4Addresses = localAddress.Where(a => a.AddressFamily == AddressFamily.InterNetwork);
            var senSockets = localV4Addresses.Select(a =>
                {
                    var sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    sock.Bind(new IPEndPoint(a, BindSendPort));
                    return sock;
                }).ToList();

            try
            {
                Action d = delegate()
                    {
                        lbxIps.Items.Clear();
                    };
                this.BeginInvoke(d);

                // Elapsed time is checked only after each receive or timeout. With no replies, the
                // first 1500 ms timeout comes in under the 2000 ms limit, so the query is sent
                // again. The loop then breaks after the second timeout, at about 3000 ms.
                var totalDetectTime = Environment.TickCount;
                var totalDetectDuration = 2000;

                while (true)
                {
                    try
                    {
                        foreach (var sendSocket in senSockets)
                        {
                            sendSocket.SendTo(snd, bcastPoint);
                        }

                        var reply = new byte[1024];
                        acceptSocket.ReceiveTimeout = 1500;
                        // Stores the sender's address in remotePoint. The whole 1024-byte buffer
                        // is decoded, so unused trailing bytes follow the text.
                        acceptSocket.ReceiveFrom(reply, ref remotePoint);
                        var s = System.Text.Encoding.ASCII.GetString(reply);

                        if (s.Contains(AckStr))
                        {
                            var remoteAddress = ((IPEndPoint)remotePoint).Address;
                            var ip = remoteAddress.ToString();

                            BeginInvoke(new Action(() =>
                            {
                                // Servers answer every repeated query, so duplicate addresses are
                                // skipped. The first address found is selected automatically.
                                if (!lbxIps.Items.Contains(ip))
                                {
                                    lbxIps.Items.Add(ip);
                                }

                                if (1 == lbxIps.Items.Count)
                                {
                                    lbxIps.SelectedIndex = 0;
                                }
                            }));
                        }

                        if (Environment.TickCount - totalDetectTime > totalDetectDuration)
                        {
                            break;
                        }

                        Thread.Sleep(10);
                    }
                    catch (SocketException exSocket)
                    {
                        if ((exSocket.ErrorCode != 10060))//接受超时
                        {
                            ExceptionLogger.RecordInfo(exSocket);
                        }

                        if (Environment.TickCount - totalDetectTime > totalDetectDuration)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Closes the sockets even when a non-socket exception ends the loop.
                acceptSocket.Close();
                foreach (var sock in senSockets)
                {
                    sock.Close();
                }
            }
        }

        private void OnDetectFinished()
        {
            // Lets a later StartCheck run once this detection has finished.
            IsDetecting = false;
        }

        private void OnSureClick(object sender, EventArgs e)
        {
            // The caller reads Ip after the dialog returns OK.
            DialogResult = DialogResult.OK;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
