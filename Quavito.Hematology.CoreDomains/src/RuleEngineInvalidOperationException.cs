using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A rule variable has no value, so the rule cannot be decided.
    /// </summary>
    [Serializable]
    internal class RuleEngineInvalidOperationException : InvalidOperationException
    {
        public RuleEngineInvalidOperationException(string message)
            : base(message)
        {
        }
    }
}
