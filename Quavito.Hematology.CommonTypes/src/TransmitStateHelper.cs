using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Transmit state of a new test, and of a report or sample made of several tests.
    /// </summary>
    public static class TransmitStateHelper
    {
        /// <summary>
        /// The worst state first: a report shows the worst state among its tests.
        /// </summary>
        private static readonly TransmitState[] precedence = new TransmitState[]
        {
            TransmitState.Failed,
            TransmitState.AlternativeFailed,
            TransmitState.NoCommunication,
            TransmitState.None,
            TransmitState.Alternative,
            TransmitState.AlternativeOK,
            TransmitState.OK
        };

        /// <summary>
        /// A new test of any type has not been transmitted yet.
        /// </summary>
        public static TransmitState InitTransmitState(TestType testType)
        {
            return TransmitState.None;
        }

        /// <summary>
        /// The state after one transmission: an alternative result stays alternative and records
        /// the outcome as AlternativeOK/AlternativeFailed; any other state becomes OK/Failed.
        /// </summary>
        public static TransmitState Transmit(this TransmitState state, bool isSuccess)
        {
            bool isAlternative = state == TransmitState.Alternative || state == TransmitState.AlternativeOK || state == TransmitState.AlternativeFailed;
            if (isAlternative)
            {
                return isSuccess ? TransmitState.AlternativeOK : TransmitState.AlternativeFailed;
            }

            return isSuccess ? TransmitState.OK : TransmitState.Failed;
        }

        /// <summary>
        /// Without tests the state is None. Otherwise the worst test state wins; while modes are
        /// still to be analyzed, a fully transmitted state becomes None, because the results still
        /// to come have not been sent.
        /// </summary>
        public static TransmitState GetTransmitState(IEnumerable<TransmitState> testStates, IEnumerable<AnalyzeModeGroup> remainingGroups)
        {
            List<TransmitState> states = testStates == null ? new List<TransmitState>() : testStates.ToList();
            if (states.Count == 0)
            {
                return TransmitState.None;
            }

            TransmitState state = precedence.First(p => states.Contains(p) || p == TransmitState.OK);
            bool hasRemaining = remainingGroups != null && remainingGroups.Any();
            if (hasRemaining && (state == TransmitState.OK || state == TransmitState.AlternativeOK))
            {
                return TransmitState.None;
            }

            return state;
        }
    }
}
