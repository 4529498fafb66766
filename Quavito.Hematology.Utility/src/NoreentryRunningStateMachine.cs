/*
 * A small flag-based state machine over NoreentryRunningState values that callers keep in their
 * own variable and pass by ref. The running part, selected by RunningStateMask, moves from Idle to
 * Running only through EnterRunningState. UserAbort adds the UserAborting flag only while that
 * part is Running, and LeaveRunningState resets everything to Idle. Entry fails unless the running
 * part is Idle, so a second EnterRunningState before LeaveRunningState returns false, which keeps
 * runs from overlapping. No lock is taken, so concurrent callers must guard the state variable
 * themselves.
 */
namespace Quavito.Hematology.Utility {
    /// <summary>
    /// 非重入运行状态机
    /// 状态机流程(目前的版本是作为简易的用户层状态机实现，先可供TMRScan,TMRUsers3d模块同步用户主动停止状态)
    /// 1、初始状态为Idle
    /// 2、Idle -->Running :通过EnterRunningState接口从闲置转到运行态
    /// 3、Running-->UserAborting： 调用UserAbort接口转到用户主动停止状态，注意只在Running状态可以转
    /// 4、各步骤在处理过程中通过IsUserAborting接口可以检测到这个状态转变，并做出相应处理
    /// 5、通过LeaveRunningState接口可以从当前状态转到Idle
    /// </summary>
    public class NoreentryRunningStateMachine
    {
        /// <summary>
        /// 初始化状态机(不可实例化)
        /// </summary>
        private NoreentryRunningStateMachine()
        {

        }

        /// <summary>
        /// 初始化状态
        /// </summary>
        /// <returns>初始状态</returns>
        public static NoreentryRunningState Init()
        {
            return NoreentryRunningState.Idle;
        }

        /// <summary>
        /// 进入运行状态
        /// </summary>
        /// <param name="state">待转换的状态</param>
        /// <returns>是否成功转换到运行状态，false可能表示非法转换状态</returns>
        public static bool EnterRunningState(ref NoreentryRunningState state)
        {
            NoreentryRunningState tRunningState = GetSubState(state, NoreentryRunningState.RunningStateMask);
            // Any other running value, such as Running, refuses entry and leaves state unchanged.
            if (tRunningState != NoreentryRunningState.Idle)
            {
                return false;
            }

            //由Idle态转到Running态
            state = SetRunningState(state, NoreentryRunningState.Running);
            return true;
        }

        /// <summary>
        /// 用户主动停止
        /// </summary>
        /// <param name="state">当前状态</param>
        /// <returns>是否成功转到清道状态，false可能原因是非法转换状态</returns>
        public static bool UserAbort(ref NoreentryRunningState state)
        {
            NoreentryRunningState tRunningState = GetSubState(state, NoreentryRunningState.RunningStateMask);
            if (tRunningState != NoreentryRunningState.Running)
            {
                return false;
            }

            // The abort is ORed in as an extra flag instead of replacing the running value, and
            // adding it twice changes nothing.
            state = state | NoreentryRunningState.UserAborting;
            return true;
        }

        /// <summary>
        /// 状态是否为Idle
        /// </summary>
        /// <param name="state">状态</param>
        /// <returns>true是，false否</returns>
        public static bool IsIdle(NoreentryRunningState state)
        {
            NoreentryRunningState tRunningState = GetSubState(state, NoreentryRunningState.RunningStateMask);
            return (state == NoreentryRunningState.Idle);
        }

        /// <summary>
        /// 状态是否为UserAborting
        /// </summary>
        /// <param name="state">状态</param>
        /// <returns>true是，false否</returns>
        public static bool IsUserAborting(NoreentryRunningState state)
        {
            // Only the UserAborting bit is tested, so this stays true whatever the running part
            // holds until LeaveRunningState clears it.
            return ((state & NoreentryRunningState.UserAborting) == NoreentryRunningState.UserAborting);
        }

        /// <summary>
        /// 离开运行状态
        /// </summary>
        /// <param name="state">待转换的状态</param>
        public static void LeaveRunningState(ref NoreentryRunningState state)
        {
            // Resets the whole value from any state, UserAborting included; calling it when
            // already Idle is harmless.
            state = NoreentryRunningState.Idle;
        }

        /// <summary>
        /// 获得指定状态集合内的子状态
        /// </summary>
        /// <param name="state">原状态</param>
        /// <param name="mask">状态集合</param>
        /// <returns>状态集合内的子状态</returns>
        internal static NoreentryRunningState GetSubState(NoreentryRunningState state, NoreentryRunningState mask)
        {
            // Keeps only the bits inside mask, so other flags do not disturb a comparison with a
            // single running value.
            return (state & mask);
        }

        /// <summary>
        /// 设置指定状态集合的运行状态
        /// </summary>
        /// <param name="state">原状态</param>
        /// <param name="newState">新运行状态</param>
        /// <returns>新状态</returns>
        internal static NoreentryRunningState SetRunningState(NoreentryRunningState state, NoreentryRunningState newState)
        {
            // Clears the bits under RunningStateMask, then ORs in the new value, keeping every
            // flag outside the mask.
            NoreentryRunningState tState = ExcludeState(state, NoreentryRunningState.RunningStateMask);
            return (tState | newState);
        }

        /// <summary>
        /// 从指定状态集合中排除指定的状态集合
        /// </summary>
        /// <param name="state">原状态集合</param>
        /// <param name="mask">排除的状态集合</param>
        /// <returns>新状态集合</returns>
        internal static NoreentryRunningState ExcludeState(NoreentryRunningState state, NoreentryRunningState mask)
        {
            // Builds the 32-bit complement of mask; a mask of 0x0F gives 0xFFFFFFF0, so ANDing
            // keeps every bit above the low four. unchecked is needed for -1 to convert to uint.
            NoreentryRunningState tMask = (NoreentryRunningState)unchecked((uint)-1 & ~(uint)mask);
            return (state & tMask);
        }
    }
}
