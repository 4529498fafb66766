/*
 * Maps each QCLostRuleType to the QCLostRuleCode on its QCLostRuleTypeAttribute, read once by
 * reflection. It also splits a combined code into its warning part, the TwoS1 bits, and its
 * lost-control part, every other bit.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CommonTypes
{
    public static class QCLostRules
    {
        //
        // Warning rule
        //
        public const QCLostRuleType WarningRule = QCLostRuleType.TwoS1;

        //
        // Inactive lost control rule
        //
        public const QCLostRuleType InactiveLostControlRule = QCLostRuleType.ThreeS1;

        //
        // Get warning code.
        //
        public static QCLostRuleCode GetWarningCode(this QCLostRuleCode code)
        {
            QCLostRuleCode warningRuleActiveCode = QCLostRules.GetCode(QCLostRuleType.TwoS1);
            // Keeps only the TwoS1 bits. For example, a code combining TwoS1's bits with R4S's
            // bits returns just TwoS1's bits.
            return code & warningRuleActiveCode;

        }

        //
        // Get lost control code.
        //
        public static QCLostRuleCode GetLostControlCode(this QCLostRuleCode code)
        {
            QCLostRuleCode warningRuleActiveCode = QCLostRules.GetCode(QCLostRuleType.TwoS1);
            // Clears the TwoS1 bits and keeps the rest. A code made only of TwoS1's bits gives
            // zero, meaning no lost-control rule fired.
            return code & ~warningRuleActiveCode;
        }

        //
        // Get code value.
        //
        public static QCLostRuleCode GetCode(this QCLostRuleType rule)
        {
            // see if lost rule exist or not
            if (!ruleAttributes.ContainsKey(rule))
            {
                // A rule without the attribute maps to None, so it adds no bits to either split.
                return QCLostRuleCode.None;
            }

            return ruleAttributes[rule].Code;
        }

        //
        // Dictionary: QCLostRule and Attribute
        //
        private static Dictionary<QCLostRuleType, QCLostRuleTypeAttribute> ruleAttributes
            = ReflectionHelper.ReadStaticAttributes<QCLostRuleType, QCLostRuleTypeAttribute>(typeof(QCLostRuleType));
    }
}
