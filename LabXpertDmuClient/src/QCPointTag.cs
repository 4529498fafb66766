/*
 * Pairs a string identifier with a current flag, and cloning copies both values into a new tag.
 */
using System;

namespace LabXpertDmuClient
{
    public class QCPointTag : ICloneable
    {
        public QCPointTag(string identifier, bool isCurrent)
        {
            Identifier = identifier;
            IsCurrent = isCurrent;
        }

        public string Identifier { get; set; }
        public bool IsCurrent { get; set; }

        public object Clone()
        {
            // The new tag shares the same immutable identifier string.
            return new QCPointTag(this.Identifier, this.IsCurrent);
        }
    }
}
