namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// An MLLP frame ends with an end-block byte and then a carriage return; End1 and EndCR track
    /// those two steps.
    /// </summary>
    public enum MllpParseState
    {
        Idle,
        Ready,
        End1,
        EndCR
    }

    public enum OrderFileState
    {
        Parsing,
        Parsed,
        Handled,
        Error
    }


    public enum LisMsgType
    {
        None,
        /// <summary>
        /// 来自Lis的命令顺序
        /// </summary>
        Cmd,
        /// <summary>
        /// 回复Lis的命令（Order or Result）
        /// </summary>
        Ack,
        /// <summary>
        /// 发送给Lis的关于Order or Result的命令
        /// </summary>
        Evt

    }
}
