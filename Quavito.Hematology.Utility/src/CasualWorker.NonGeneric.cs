/*
 * Names a disposable casual worker after its constructor argument, which ToString returns.
 */
using System;

namespace Quavito.Hematology.Utility
{
    public class CasualWorker : DisposableObjectBase, ICasualWorker
    {
        public const int DefaultDuration = 5000;
        string name = string.Empty;     
        int duration = DefaultDuration;

        /// <summary>
        /// Passing null leaves name null, so ToString then returns null.
        /// </summary>
        public CasualWorker(String srcName)
        {
            name = srcName;
        }
                
        public override string ToString()
        {
            return name;
        }
    }
}
