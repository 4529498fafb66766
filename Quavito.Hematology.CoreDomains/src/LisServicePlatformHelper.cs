using System;
using System.Text;
using System.IO;
using System.Globalization;

using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LisServicePlatform;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Helpers that creates the LIS service platform.
    /// </summary>
    internal static class LisServicePlatformHelper
    {
        /// <summary>
        /// Creates the logger for LIS service platform.
        /// </summary>
        /// <param name="name">Name of log.</param>
        /// <param name="options">Options of generating log.</param>
        /// <exception cref="ArgumentNullException"><para>name is a null reference or empty.</para>
        /// <para>-or-</para><para>options is a null reference.</para></exception>
        /// <returns>If the name is a invalid path or too long, null will be returned and the exception will be recorded in log.</returns>
        public static LisLoggerAdapter CreateLisLogger(string name, LisLoggerOptions options)
        {
            // Both checks run before any file work, so bad arguments throw instead of returning
            // null like the path failures below.
            if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException("name"); }
            if (options == null) { throw new ArgumentNullException("options"); }

            // These are pre-set so the failure trace in finally has values even when
            // GetDirectoryName throws before assigning them.
            string dir = string.Empty;
            bool setPathRes = false;
            bool isSuccess = false;
            try
            {
                // The LIS log goes in the same directory as the trace log. An invalid path raises
                // ArgumentException and an over-long one raises PathTooLongException; both are
                // caught below and turned into null. Any other exception propagates, and the
                // finally block still traces it.
                dir = Path.GetDirectoryName(TraceLogger.LogFile);
                LisLoggerAdapter ret = new LisLoggerAdapter(options);
                // The file name is the log name plus ".csv", so "Net1" gives "Net1.csv".
                setPathRes = ret.SetPath(dir, string.Format(CultureInfo.CurrentCulture, "{0}.csv", name));
                if(!setPathRes)
                {
                    // The logger is disposed before it is dropped, so one whose path could not be
                    // set does not keep its resources.
                    ret.Dispose();
                    ret = null;
                    return null;
                }
                isSuccess = true;
                return ret;
            }
            catch (ArgumentException ex)
            {
                ExceptionLogger.RecordInfo(ex);
                return null;
            }
            catch (PathTooLongException ex)
            {
                ExceptionLogger.RecordInfo(ex);
                return null;
            }
            finally
            {
                // This covers every exit that is not a success: the SetPath failure, both caught
                // exceptions, and any exception that escapes.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("LisServicePlatformHelper.CreateLisLogger:fail, name is {0}, dir is {1}, setPathRes is {2}, isSuccess is {3}."
                        , name, dir, setPathRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Converts the communication infomation into LIS environment.
        /// </summary>
        /// <param name="info">Communication infomation.</param>
        /// <param name="lisDir">Directory of LIS protocol library.</param>
        /// <returns>Environment.</returns>
        /// <exception cref="ArgumentNullException">info is a null reference.</exception>
        /// <exception cref="InvalidOperationException">unsupported lis channel or encoding type.</exception>
        public static LisEnvironment ConvertCommuncationInfoToLisEnvironment(CommunicationInfo info, string lisDir)
        {
            if (info == null) { throw new ArgumentNullException("info"); }
            // Initializers run in the order written. If ConvertChannel, ConvertEncoding or
            // GetsConvertor throws, no environment is returned. Protocol and Convertor are both
            // derived from ProtocolVersion, so they always name the same protocol.
            return new LisEnvironment()
            {
                Protocol = LisProtocolWords.GetsProtocolType(info.ProtocolVersion),
                ChannelType = ConvertChannel(info.ChannelType),
                CanAck = info.NeeAck,
                Timeout = info.AckTimeout,
                NetIP = info.IPAddress,
                NetPort = info.Port,
                Encoder = ConvertEncoding(info.Encoding),
                Convertor = GetsConvertor(info),
                WorksheetDirectory = info.WorksheetDirectory,
                ResultDirectory = info.ResultDirectory,
                LisIsTwoWay = info.LisIsTwoWay,
                LisCommunicationDir = lisDir
            };
        }

        /// <summary>
        /// Creates a LIS environment of file.
        /// </summary>
        /// <param name="recvdir">Directory received new request from third party SW or Device.</param>
        /// <param name="sendDir">Directory to save results data to third party SW or device.</param>
        /// <returns>LIS environment.</returns>
        public static LisEnvironment CreateFileLisEnvironment(string recvdir, string sendDir)
        {
            // Protocol and convertor are fixed here whatever the configuration says. Both
            // directories are stored as given, without checks.
            return new HemaFileLisEnvironment()
            {
                Protocol = LisProtocol.HL7,
                RecvDir = recvdir,
                SendDir = sendDir,
                Convertor = new HemaLisObjectConvertor("LabXpertHemaV1")
            };
        }

        /// <summary>
        /// Converts the encoding.
        /// </summary>
        /// <param name="encoding">Encoding in our definition.</param>
        /// <returns>Encoding in .Net Framework.</returns>
        private static Encoding ConvertEncoding(CommunicationEncoding encoding)
        {
            switch (encoding)
            {
                case CommunicationEncoding.Utf8:
                    return Encoding.UTF8;
                case CommunicationEncoding.Default:
                    // On .NET Framework, Encoding.Default is the machine's ANSI code page. The
                    // bytes produced therefore depend on this computer's regional settings, and
                    // the LIS side must use the same code page.
                    return Encoding.Default;
                default:
                    throw new InvalidOperationException("Not supported encoding type.");
            }
        }

        /// <summary>
        /// Coverts the channel type.
        /// </summary>
        /// <param name="channel">Channel type in our definition.</param>
        /// <returns>Channel type in LIS service platform.</returns>
        private static LisChannel ConvertChannel(CommunicationChannel channel)
        {
            switch (channel)
            {
                case CommunicationChannel.Files:
                    return LisChannel.Files;
                case CommunicationChannel.TcpServer:
                    return LisChannel.TcpServer;
                case CommunicationChannel.TcpClient:
                    return LisChannel.TcpClient;
                // If a value is added to CommunicationChannel without a case here, every
                // environment conversion using it throws.
                default:
                    throw new InvalidOperationException("Not supproted type.");
            }

        }

        /// <summary>
        /// Gets the convertor.
        /// </summary>
        /// <param name="info">Infomation about communication.</param>
        /// <returns>Lis convertor.</returns>
        private static ILisObjectConvertor GetsConvertor(CommunicationInfo info)
        {
            if (info == null) { throw new ArgumentNullException("info"); }
            string protocolVersion = info.ProtocolVersion;
            LisProtocol type = LisProtocolWords.GetsProtocolType(protocolVersion);
            switch (type)
            {
                case LisProtocol.HL7:
                    return new HL7LisObjectConvertor(protocolVersion, info.WithCrp,
                        info.HistGraph, info.ScatterGraph, info.ChromatoGraph);
                case LisProtocol.Astm:
                    return new AstmLisObjectConvertor(protocolVersion, info.WithCrp,
                        info.HistGraph, info.ScatterGraph, info.ChromatoGraph);
                // The Brief convertor takes no CRP flag, so WithCrp has no effect for this
                // protocol.
                case LisProtocol.Brief:
                    return new BriefLisObjectConvertor(protocolVersion,
                        info.HistGraph, info.ScatterGraph, info.ChromatoGraph);
                default:
                    throw new InvalidOperationException("Not supported type.");
            }
        }
    }
}
