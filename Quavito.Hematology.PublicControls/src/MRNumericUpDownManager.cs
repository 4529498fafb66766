/*
 * Holds a static list of MRNumericUpDown instances shared by all threads, guarded by a lock on the
 * list itself. Add ignores null and instances already present, and Remove ignores instances that
 * are not there.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Keeps the MRNumericUpDown controls whose handles currently exist.
    /// </summary>
    internal static class MRNumericUpDownManager
    {
        private static readonly List<MRNumericUpDown> upDowns = new List<MRNumericUpDown>();

        public static void Add(MRNumericUpDown upDown)
        {
            lock (upDowns)
            {
                if (upDown != null && !upDowns.Contains(upDown))
                {
                    upDowns.Add(upDown);
                }
            }
        }

        public static void Remove(MRNumericUpDown upDown)
        {
            lock (upDowns)
            {
                upDowns.Remove(upDown);
            }
        }
    }
}
