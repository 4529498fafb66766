#pragma warning disable 1591 // no need in this project
namespace Quavito.Hematology.Utility
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// The ip address detection.
    /// </summary>
    public sealed class IpAddressDetection
    {
        private const int DefaultPort = 3000;

        /// <summary>
        /// Detects the ip address using the default port 3000.
        /// </summary>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <returns>
        /// The detected ip address.
        /// </returns>
        public static string DetectIpAddress(int timeout, out string error)
        {
            return DetectIpAddress(DefaultPort, timeout, out error);            
        }

        /// <summary>
        /// Detects the ip address.
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <returns>
        /// The DetectIpAddress.
        /// </returns>
        /// <exception cref="ObjectDisposedException">
        /// The socket has been closed.
        /// </exception>
        /// <exception cref="SocketException">
        /// The socket could not be bound.
        /// </exception>
        public static string DetectIpAddress(int port, int timeout, out string error)
        {
            error = string.Empty;
            // Port 0 is rejected because binding it would give a random port on which no broadcast
            // arrives.
            if (port <= 0 || port > 65535)
            {
                error = "invalid port";
                return string.Empty;
            }

            // A negative timeout is treated as 0. A ReceiveTimeout of 0 means wait forever, so a
            // timeout of 0 blocks until one datagram arrives and then stops after that single
            // pass.
            var currentTimeout = timeout < 0 ? 0 : timeout;
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            var localIp = new IPEndPoint(IPAddress.Any, port);
            EndPoint serverIp = localIp;            
            // Bind throws SocketException if the port is already in use; that exception goes to
            // the caller.
            socket.Bind(localIp);
            string ipAddress = string.Empty;
            var tickCount = Environment.TickCount;
            byte[] bytes = null;
            IPAddress serverAddress = null;
            do
            {
                try
                {
                    bytes = new byte[1024];
                    socket.ReceiveTimeout = currentTimeout;
                    socket.ReceiveFrom(bytes, ref serverIp);
                    // The whole 1024-byte buffer is decoded, trailing zeros included. Only the
                    // text between the markers is used, so the padding does no harm.
                    var serverIpAddress = Encoding.ASCII.GetString(bytes);
                    if (serverIpAddress.Contains("IP:") && serverIpAddress.Contains(" over"))
                    {
                        var startIndex = serverIpAddress.IndexOf("IP:");
                        var endIndex = serverIpAddress.IndexOf(" over");
                        if (startIndex < endIndex)
                        {
                            // The address is the text between "IP:" and " over". For example, with
                            // "IP:" at 5 and " over" at 20, it is the 12 characters starting at 8.
                            ipAddress = serverIpAddress.Substring(startIndex + 3, endIndex - startIndex - 3);
                            if (!IPAddress.TryParse(ipAddress, out serverAddress))
                            {
                                // continue loop to receive data from port
                                ipAddress = string.Empty;
                                // Continue still runs the finally block, so the remaining time
                                // shrinks before the loop condition is tested again.
                                continue;
                            }

                            error = string.Empty;
                            break;
                        }
                    }
                }
                catch (SocketException e)
                {
                    // the specified timeout expired
                    // 10060
                    if (e.ErrorCode.Equals((int)SocketError.TimedOut))
                    {
                        // Only a timeout ends the loop. Any other SocketException is ignored, and
                        // listening goes on while time remains.
                        error = e.Message;
                        ipAddress = string.Empty;
                        break;
                    }
                }
                catch (System.Security.SecurityException e)
                {
                    // The message is kept as the error, but listening continues. If time then runs
                    // out, this error is what gets returned.
                    error = e.Message;
                    ipAddress = string.Empty;
                    continue;
                }
                finally
                {
                    var now = Environment.TickCount;
                    // The elapsed time is subtracted on every pass. For example, 5000 ms minus a
                    // 1200 ms receive leaves 3800 ms for the next wait. Unchecked int subtraction
                    // stays correct when TickCount wraps.
                    currentTimeout -= now - tickCount;
                    tickCount = now;
                    currentTimeout = currentTimeout < 0 ? 0 : currentTimeout;
                    bytes = null;
                }
            }
            while (currentTimeout > 0);

            socket.Close();
            return ipAddress;
        }
    }
}
#pragma warning restore 1591
