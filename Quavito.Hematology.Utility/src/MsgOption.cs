/*
 * Holds the argument sets that callers pass when asking for a question dialog, a progress display
 * or a timed progress run. Each class has one constructor that takes every value, and all the
 * shorter overloads chain into it with fixed defaults, so a new default must be changed there.
 * MsgAskArgs keeps Caption, Content and GroupType writable after construction. Every other
 * property here is set only by a constructor. Two of the classes carry a Func<IMsgReportModel,
 * string> that is stored as given.
 */
using System;

namespace Quavito.Hematology.Utility
{
    # region 对话中显示的询问消息参数

    /// <summary>
    /// Arguments for a question dialog. When an overload leaves them out, the caption is
    /// string.Empty, the buttons are AskButtons.Ok, the default is AskDefaut.Button1, and TimeOut
    /// and GroupType are -1 with no formatter.
    /// </summary>
    public class MsgAskArgs
    {
        #region 构造函数

        /// <summary>
        /// A single string is taken as the content, not the caption. For example, new
        /// MsgAskArgs("Saved", 3) gives Caption "", Content "Saved", Ok, Button1, TimeOut -1,
        /// FmtMsgFunc null and GroupType 3.
        /// </summary>
        public MsgAskArgs(string content)
            : this(string.Empty, content, AskButtons.Ok, AskDefaut.Button1, -1, null, -1)
        {
        }
        /// <summary>
        /// With two strings the first is the caption and the second is the content, so arguments
        /// swapped by a caller appear in the wrong place without any error.
        /// </summary>
        public MsgAskArgs(string caption, string content)
            : this(caption, content, AskButtons.Ok, AskDefaut.Button1, -1, null, -1)
        {
        }
        public MsgAskArgs(string content, int groupType)
            : this(string.Empty, content, AskButtons.Ok, AskDefaut.Button1, -1, null, groupType)
        {
        }
        public MsgAskArgs(string caption, string content, int groupType)
            : this(caption, content, AskButtons.Ok, AskDefaut.Button1, -1, null, groupType)
        {
        }
        public MsgAskArgs(string content, AskButtons optionals)
            : this(string.Empty, content, optionals, AskDefaut.Button1, -1, null, -1)
        {
        }
        public MsgAskArgs(string caption, string content, AskButtons optionals)
            : this(caption, content, optionals, AskDefaut.Button1, -1, null, -1)
        {
        }
        public MsgAskArgs(string content, AskButtons optionals, int groupType)
            : this(string.Empty, content, optionals, AskDefaut.Button1, -1, null, groupType)
        {
        }
        public MsgAskArgs(string caption, string content, AskButtons optionals, int groupType)
            : this(caption, content, optionals, AskDefaut.Button1, -1, null, groupType)
        {
        }
        /// <summary>
        /// These overloads fill in the timeout and the formatter but keep the default button at
        /// Button1 and GroupType at -1 unless they take a groupType argument.
        /// </summary>
        public MsgAskArgs(string content, AskButtons optionals, int timeout, Func<IMsgReportModel, string> fmtFunc)
            : this(string.Empty, content, optionals, AskDefaut.Button1, timeout, fmtFunc, -1)
        {
        }
        public MsgAskArgs(string caption, string content, AskButtons optionals, int timeout, Func<IMsgReportModel, string> fmtFunc)
            : this(caption, content, optionals, AskDefaut.Button1, timeout, fmtFunc, -1)
        {
        }
        public MsgAskArgs(string content, AskButtons optionals, int timeout, Func<IMsgReportModel, string> fmtFunc, int groupType)
            : this(string.Empty, content, optionals, AskDefaut.Button1, timeout, fmtFunc, groupType)
        {
        }
        public MsgAskArgs(string content, AskButtons optionals, AskDefaut defopt, int timeout)
            : this(string.Empty, content, optionals, defopt, timeout, null, -1)
        {
        }
        public MsgAskArgs(string content, AskButtons optionals, AskDefaut defopt, int timeout, Func<IMsgReportModel, string> fmtFunc)
            : this(string.Empty, content, optionals, defopt, timeout, fmtFunc, -1)
        {
        }
        public MsgAskArgs(string caption, string content, AskButtons optionals, AskDefaut defopt, int timeout, Func<IMsgReportModel, string> fmtFunc)
            : this(caption, content, optionals, defopt, timeout, fmtFunc, -1)
        {
        }
        /// <summary>
        /// The one constructor that assigns the properties. It stores each argument unchanged,
        /// including a null formatter and negative numbers, without any check.
        /// </summary>
        public MsgAskArgs(string caption, string content, AskButtons optionals, AskDefaut defopt, int timeout, Func<IMsgReportModel, string> fmtFunc, int groupType)
        {
            Caption = caption;
            Content = content;
            Optionals = optionals;
            DefaultOption = defopt;
            TimeOut = timeout;
            FmtMsgFunc = fmtFunc;
            GroupType = groupType;
        }

        #endregion

        #region property

        /// <summary>
        /// Caption, Content and GroupType have public setters, so one instance can be changed after
        /// construction. The button set, default, timeout and formatter cannot.
        /// </summary>
        public string Caption { get; set; }
        public string Content { get; set; }
        public AskButtons Optionals { get; private set; }
        public AskDefaut DefaultOption { get; private set; }
        public int TimeOut { get; private set; }
        public Func<IMsgReportModel, string> FmtMsgFunc { get; private set; }
        public int GroupType { get; set; }

        #endregion
    }

    #endregion

    #region 对话中显示的进度参数
    
    /// <summary>
    /// Arguments for a progress display. The shorter overloads default CanCancel to false and
    /// GroupType to -1, and every property is read-only once built.
    /// </summary>
    public class MsgPgrsArgs
    {
        #region 构造函数

        public MsgPgrsArgs(string content, ProgressType style)
            : this(string.Empty, content, style, false, -1)
        {
        }
        public MsgPgrsArgs(string caption, string content, ProgressType style)
            : this(caption, content, style, false, -1)
        {
        }
        public MsgPgrsArgs(string caption, string content, ProgressType style, bool cancancel)
            : this(caption, content, style, cancancel, -1)
        {
        }
        public MsgPgrsArgs(string caption, string content, ProgressType style, int groupType)
            : this(caption, content, style, false, groupType)
        {
        }
        public MsgPgrsArgs(string caption, string content, ProgressType style, bool cancancel, int groupType)
        {
            Caption = caption;
            Content = content;
            Style = style;
            CanCancel = cancancel;
            GroupType = groupType;
        }

        #endregion

        #region property

        public string Caption { get; private set; }
        public string Content { get; private set; }
        public int GroupType { get; private set; }
        public bool CanCancel { get; private set; }
        public ProgressType Style { get; private set; }

        #endregion
    }

    #endregion

    #region 开始时间进度计时类

    /// <summary>
    /// Arguments for a counting progress run with two overload families that differ in
    /// AutoPerSecAdd. The single timeMaxValue forms set MinValue 0, Step 1 and AutoPerSecAdd true.
    /// The (minValue, maxValue) forms set AutoPerSecAdd false. So new MsgStartArgs(100) gives
    /// 0..100 with AutoPerSecAdd true, while new MsgStartArgs(0, 100) gives 0..100 with it false.
    /// </summary>
    public class MsgStartArgs
    {
        #region 构造函数

        public MsgStartArgs(int timeMaxValue)
            : this(0, timeMaxValue, 1, 0, true, null)
        {
        }
        public MsgStartArgs(int timeMaxValue, Func<IMsgReportModel, string> fmtFunc)
            : this(0, timeMaxValue, 1, 0, true, fmtFunc)
        { 
        }

        public MsgStartArgs(int timeMaxValue, int delayTime, bool autoPerSecAdd)
            : this(0, timeMaxValue, 1, delayTime, autoPerSecAdd, null)
        {
        }
        public MsgStartArgs(int timeMaxValue, int delayTime, bool autoPerSecAdd, Func<IMsgReportModel, string> fmtFunc)
            : this(0, timeMaxValue, 1, delayTime, autoPerSecAdd, fmtFunc)
        {
        }
        

        /// <summary>
        /// Two ints are read as minValue and maxValue, not as timeMaxValue and delayTime. That
        /// delay form needs its bool argument to be chosen.
        /// </summary>
        public MsgStartArgs(int minValue, int maxValue)
            : this(minValue, maxValue, 1, 0, false, null)
        {
        }
        public MsgStartArgs(int minValue, int maxValue, Func<IMsgReportModel, string> fmtFunc)
            : this(minValue, maxValue, 1, 0, false, fmtFunc)
        {
        }

        /// <summary>
        /// Three ints are read as minValue, maxValue and delayTime, with Step 1 and AutoPerSecAdd
        /// false.
        /// </summary>
        public MsgStartArgs(int minValue, int maxValue, int delayTime)
            : this(minValue, maxValue, 1, delayTime, false, null)
        {
        }
        public MsgStartArgs(int minValue, int maxValue, int delayTime, Func<IMsgReportModel, string> fmtFunc)
            : this(minValue, maxValue, 1, delayTime, false, fmtFunc)
        {
        }

        public MsgStartArgs(int minValue, int maxValue, int step, int delayTime, bool autoPerSecAdd)
            : this(minValue, maxValue, step, delayTime, autoPerSecAdd, null)
        {
        }
        /// <summary>
        /// Only this overload lets Step differ from 1. The values are stored without checking that
        /// MinValue is no greater than MaxValue.
        /// </summary>
        public MsgStartArgs(int minValue, int maxValue, int step, int delayTime, bool autoPerSecAdd, Func<IMsgReportModel, string> fmtFunc)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            Step = step;
            DelayTime = delayTime;
            AutoPerSecAdd = autoPerSecAdd;
            FmtMsgFunc = fmtFunc;
        }

        #endregion

        #region property

        public int MinValue { get; private set; }
        public int MaxValue { get; private set; }
        public int Step { get; private set; }
        public int DelayTime { get; private set; }
        public bool AutoPerSecAdd { get; private set; }
        public Func<IMsgReportModel, string> FmtMsgFunc { get; private set; }

        #endregion
    }

    #endregion
}
