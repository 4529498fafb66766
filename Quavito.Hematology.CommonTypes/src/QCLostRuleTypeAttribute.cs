/*
 * Attaches a QCLostRuleCode to a QCLostRuleType enum field; QCLostRules reads it by reflection.
 * The constructor is internal, so only this assembly can apply it.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class QCLostRuleTypeAttribute : Attribute
    {
        private QCLostRuleCode code;

        internal QCLostRuleTypeAttribute(QCLostRuleCode srcCode)
        {
            code = srcCode;
        }

        public QCLostRuleCode Code
        {
            get { return code; }
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture,
                "QCLostRuleTypeAttribute(code={0})",
                code);
        }
    }
}
