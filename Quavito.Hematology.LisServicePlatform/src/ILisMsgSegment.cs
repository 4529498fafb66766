/*
 * Declares one segment of a LisMessage whose fields are addressed by index. Values go in as fixed
 * text, dates, integers or string components, and come out through Try, OrDefault or nullable
 * getters, with conversion to and from segment text.
 */
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Lis的segment表。它的角色与Field，Component类似
    /// </summary>
    public interface ILisMsgSegment
    {
        /// <summary>
        /// 获得Segment的所属LisMessage
        /// </summary>
        LisMessage Owner { get; }

        string SegType { get; }

        int SegNo { get; set; }

        bool AddFixedField(int index, string fixedValue);

        bool AddField(int index, DateTime timevalue);
        bool AddField(int index, int value);
        /// <summary>
        /// Each string passed here becomes one component of the field at index, and
        /// GetComponentOrDefault reads one back by field index and then component index.
        /// </summary>
        bool AddField(int index, params string[] components);

        bool TryGetFixedField(int index, out string fixedValue);

        DateTime? GetNullableDateTimeField(int index);

        DateTime GetDateTimeFieldOrDefault(int index, DateTime defaultValue);

        bool TryGetField(int index, out DateTime timevalue);

        int GetIntFieldOrDefault(int index, int defaultValue);

        bool TryGetField(int index, out int value);

        string GetFieldOrDefault(int fieldIndex, string defaultValue);

        string GetComponentOrDefault(int fieldIndex, int componentIndex, string defaultValue);

        bool TryGetField(int index, out string[] components);

        bool TryUpdate(string strSegment);

        string ToStrSegment();

        /// <summary>
        /// The owner argument names the LisMessage that the copy reports as its Owner.
        /// </summary>
        ILisMsgSegment Clone(LisMessage owner);

    }
}
