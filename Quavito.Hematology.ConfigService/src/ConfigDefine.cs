using System;
using System.Xml;
using System.Diagnostics;

#pragma warning disable 1591

namespace Quavito.Hematology.ConfigService
{
    /// <summary>
    /// Same parameters and return type as IUpgradable.Execute. As with any out parameter, errorMsg
    /// must be assigned on every return.
    /// </summary>
    public delegate bool UpgradeAction(
        FileTypeItem fileItem,
        XmlDocument doc,
        out string errorMsg);

    public interface IUpgradable
    {
        VersionNumber Version { get; }
        Boolean Execute(
          FileTypeItem fileItem,
          XmlDocument doc,
          out String errorMsg);
    }

    public interface IConfigData
    {
        /// <summary>
        /// template file name,only includes file name,not include path info
        /// </summary>
        string TemplateName { get; }

        /// <summary>
        /// convert to entity object to serial object
        /// </summary>
        /// <returns>if success return ConfigObject,else return null</returns>
        ConfigStoreDictionary ToStoreObject();

        /// <summary>
        /// builder object by serial object
        /// </summary>
        bool ToConfigObject(ConfigStoreDictionary storeObject);
    }

    public interface IConfigDataWithFile : IConfigData
    {
        string FileName { get; }
    }

    /// <summary>
    /// ConfigLogger.CanWrite compares these numerically. A message is written only when its level
    /// is greater than the logger's Level, so only the order of the values matters.
    /// </summary>
    public enum ConfigLogLevel
    {
        /// <summary>
        /// ConfigLogger uses this level for a null FileTypeItem. Being 0, it is written only when
        /// Level is below 0.
        /// </summary>
        Trace = 0,
        TraceCstmPath = 1,
        TraceWithFile = 2,
        TraceDefault = 3,
        Warning = 50,
        Error = 100,
    }

    /// <summary>
    /// action style
    /// </summary>
    public enum ActionStyle
    {
        Modify = 0,
        Delete = 1
    }
    /// <summary>
    /// cancel save type
    /// </summary>
    public enum CancelSaveType
    {
        /// <summary>
        /// no cancel save
        /// </summary>
        None = 0,
        /// <summary>
        /// still need save current config
        /// </summary>
        Again = 1,
        /// <summary>
        /// not need save current config
        /// </summary>
        Cancel = 2,
    }

    /// <summary>
    /// node style
    /// </summary>
    public enum ConfigNodeStyle
    {
        /// <summary>
        /// default style,if no select any style
        /// </summary>
        EmptyStyle = 0,
        /// <summary>
        /// has a value and only a value;
        /// </summary>
        ValueStyle = 1,
        /// <summary>
        /// has a sub namespace with a set of value;
        /// </summary>
        EmbedStyle = 2,
        /// <summary>
        /// has a array value,namdspace is array style;
        /// </summary>
        ArrayStyle = 3
    }

    /// <summary>
    /// Class can write log info
    /// </summary>
    public interface IConfigLogger
    {
        /// <summary>
        /// Threshold: ConfigLogger writes only messages whose level is strictly greater than this.
        /// For example, Level = TraceDefault (3) passes Warning and Error and drops every trace
        /// level.
        /// </summary>
        ConfigLogLevel Level { get; set; }
        /// <summary>Record user operating info</summary>
        void RecordInfo(string info);

        /// <summary>Record user operating info</summary>
        void RecordInfo(string format, params object[] args);

        /// <summary>Record user operating info</summary>
        void RecordInfo(Exception exp);
    }

    /// <summary>
    /// the type of config file
    /// </summary>
    public enum ConfigType
    {
        EnvironmentConfig = 0,
        VersionManage = 1,
        UserSetConfig = 2,
        UILayoutConfig = 3,
        DebugConfig = 4,
        /// <summary>
        /// Items of this type trace at TraceWithFile, even when their path is custom.
        /// </summary>
        UserSetWithFileConfig = 5,
    }
}

#pragma warning restore 1591
