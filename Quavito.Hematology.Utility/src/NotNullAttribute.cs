using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Marks a parameter, field or return value that must not be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
