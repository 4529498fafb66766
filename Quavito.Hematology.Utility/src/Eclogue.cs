using System;

namespace Eclogue
{
    /// <summary>
    /// Marks a member with a note about its stability.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SystemStabilityAttribute : Attribute
    {
        public SystemStabilityAttribute(string note)
        {
            Note = note;
        }

        public string Note { get; private set; }
    }
}
