/*
 * Records one order file: its path, the time given at creation, a processing state and an untyped
 * payload, all settable through properties. New instances start in the Parsing state, and
 * LisFileOrder queues them and looks them up by Path.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    public class FileOrderInfo
    {
        private OrderFileState state;

        /// <summary>
        /// Untyped payload that the constructor leaves unset, so it stays null until assigned
        /// through Data.
        /// </summary>
        private object data;

        private string path;

        private DateTime createTime;

        public OrderFileState State
        {
            get
            {
                return this.state;
            }

            set
            {
                this.state = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                this.path = value;
            }
        }

        public object Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }

        public DateTime CreateTime
        {
            get
            {
                return this.createTime;
            }

            set
            {
                this.createTime = value;
            }
        }

        public FileOrderInfo(string path, DateTime time)
        {
            this.path = path;
            this.createTime = time;
            // Every order begins as Parsing, whatever time is passed in.
            this.state = OrderFileState.Parsing;
        }

        public override string ToString()
        {
            // Formats with the current culture, so the CreateTime text depends on the machine's
            // regional settings.
            return string.Format(CultureInfo.CurrentCulture, "FileOrderInfo(State = {0} Path = {1} Data is{2} CreateTime is{3})", this.state, path, data, createTime);
        }
    }
}
