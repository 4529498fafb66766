/*
 * Tracks a cool-down period: CoolDown starts it and clears the ready flag, and CheckReady sets the
 * flag back once more than timeout milliseconds have passed.
 */
using System;
using System.Diagnostics;
using System.Globalization;


namespace Quavito.Hematology.LisServicePlatform
{
    public class CoolDownTimer
    {
        #region Construction
        public CoolDownTimer(int srcTimeout)
        {
            timeout = srcTimeout;
        }
        #endregion

        #region Methods

        public void CoolDown()
        {
            // Restart resets an ongoing cool-down, so calling again during a cool-down extends the
            // wait.
            cdwatch.Restart();
            isReady = false;
        }

        public bool CheckReady()
        {
            if (cdwatch.IsRunning)
            {
                // Strictly greater: with timeout 500, a check at 500 ms still reports not ready,
                // and one at 501 ms reports ready.
                bool timeout = cdwatch.ElapsedMilliseconds > this.timeout;
                if (timeout)
                {
                    cdwatch.Stop();
                    isReady = true;
                }
            }

            return isReady;
        }

        public override String ToString()
        {
            bool coolingDown = cdwatch.IsRunning;
            long coolingTime = cdwatch.ElapsedMilliseconds;

            return String.Format(CultureInfo.CurrentCulture, "CoolDownTimer(isCoolingDown={0}, coolingTime={1}, timeout={2}, isReady={3})",
                coolingDown, coolingTime, timeout, isReady);
        }
        #endregion

        #region Fields
        private int timeout;
        private Stopwatch cdwatch = new Stopwatch();
        /// <summary>
        /// Starts ready, and readiness is only latched by CheckReady; ToString reports the flag
        /// without updating it.
        /// </summary>
        private Boolean isReady = true;
        #endregion
    } // class CoolDownTimer
} // namespace Quavito.Hematology.LisServicePlatform
