using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Marks a member as safe to call from several threads.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    internal sealed class ThreadSafetyAttribute : Attribute
    {
    }
}
