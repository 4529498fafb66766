/*
 * Wraps three native data-transfer command structs in EventArgs classes so they can travel through
 * .NET events. Each class receives its command in an internal constructor and exposes it read-only
 * through Cmd.
 */
using System;


namespace Quavito.Hematology.Libcommport
{
    public class IvdHandleUpdateQCSingleSetEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Starts as Empty, but the only constructor always replaces it with the supplied command.
        /// </summary>
        DataTransNativeMethods.CmdSetQcLjSingleFile    cmd             = DataTransNativeMethods.CmdSetQcLjSingleFile.Empty;

        #endregion

        /// <summary>
        /// Internal, so only this library can create these arguments and raise events with them.
        /// </summary>
        internal IvdHandleUpdateQCSingleSetEventArgs(
            DataTransNativeMethods.CmdSetQcLjSingleFile    srcCmd
        )
        {
            cmd                     = srcCmd;
        }

        #region  Property

        public DataTransNativeMethods.CmdSetQcLjSingleFile Cmd
        {
            get { return cmd; }
        }

        #endregion

        /// <summary>
        /// Formats with the current culture, and what appears for cmd depends on that struct's own
        /// ToString.
        /// </summary>
        public override string           ToString()
        {
            return string.Format( System.Globalization.CultureInfo.CurrentCulture,
                "IvdHandleUpdateQCSingleSetEventArgs(cmd={0})",
                cmd );
        }
    }

    public class IvdHandleUpdateCommonQCSingleSetEventArgs : EventArgs
    {
        #region Fields

        DataTransNativeMethods.CmdSetCommonQcLjSingleFile    cmd             = DataTransNativeMethods.CmdSetCommonQcLjSingleFile.Empty;

        #endregion

        internal IvdHandleUpdateCommonQCSingleSetEventArgs(
            DataTransNativeMethods.CmdSetCommonQcLjSingleFile    srcCmd
        )
        {
            cmd                     = srcCmd;
        }

        #region  Property

        public DataTransNativeMethods.CmdSetCommonQcLjSingleFile Cmd
        {
            get { return cmd; }
        }

        #endregion

        public override string           ToString()
        {
            return string.Format( System.Globalization.CultureInfo.CurrentCulture,
                "IvdHandleUpdateCommonQCSingleSetEventArgs(cmd={0})",
                cmd );
        }
    }

    /// <summary>
    /// Unlike the two classes above, it has no ToString override, so ToString returns only its full
    /// type name.
    /// </summary>
    public class IvdHandleCorrectCrpRequestEventArgs : EventArgs
    {
        #region Fields

        DataTransNativeMethods.CmdCorrectCrp    cmd             = DataTransNativeMethods.CmdCorrectCrp.Empty;

        #endregion

        internal IvdHandleCorrectCrpRequestEventArgs(
            DataTransNativeMethods.CmdCorrectCrp    srcCmd
        )
        {
            cmd                     = srcCmd;
        }

        #region  Property

        public DataTransNativeMethods.CmdCorrectCrp Cmd
        {
            get { return cmd; }
        }

        #endregion
    }
}
