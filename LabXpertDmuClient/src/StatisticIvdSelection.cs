/*
 * Item for a selection list that pairs display text with two untyped tags, one for the serial
 * number and one for the instrument type. ToString returns the text, so list controls show it.
 */
using System;

namespace LabXpertDmuClient
{
    public class StatisticIvdSelection
    {
        private Object ivdSerialNoTag;
        private Object instrumentTypeTag;
        /// <summary>
        /// The empty default is always overwritten by the constructor argument, which may be null.
        /// </summary>
        private string text = string.Empty;
        
        public StatisticIvdSelection(string text, Object ivdSerialNoTag, Object instrumentTypeTag)
        {
            this.text = text;
            this.ivdSerialNoTag = ivdSerialNoTag;
            this.instrumentTypeTag = instrumentTypeTag;
        }

        /// <summary>
        /// SerialNumber of instant.
        /// </summary>
        public Object IvdSerialNoTag
        {
            get { return this.ivdSerialNoTag; }
            set { this.ivdSerialNoTag = value; }
        }

        /// <summary>
        /// IvdName of instant.
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        /// <summary>
        /// Type of Instant.(3Diff or 5Diff)
        /// </summary>
        public Object InstrumentTypeTag
        {
            get { return this.instrumentTypeTag; }
            set { this.instrumentTypeTag = value; }
        }

        /// <summary>
        /// List and combo controls call ToString for display, so changing Text changes what the
        /// item shows.
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }
}
