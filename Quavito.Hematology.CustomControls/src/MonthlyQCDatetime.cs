/*
 * Pairs a time with a used flag. A new instance starts with Time at DateTime.MaxValue and Used
 * false.
 */
namespace Quavito.Hematology.CustomControls
{
    internal class MonthlyQCDatetime
    {
        private System.DateTime time = System.DateTime.MaxValue;

        public System.DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        private bool used;

        public bool Used
        {
            get
            {
                return used;
            }
            set
            {
                used = value;
            }
        }

        public MonthlyQCDatetime()
        {
            used = false;
            // Assigns the same value the field initializer already gave.
            time = System.DateTime.MaxValue;
        }
    }
}
