namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Quavito.Hematology.Utility;

    /// <summary>
    /// Abnormal alarm holding alert bits and qflag values.
    /// </summary>
    public class AbnormalAlarm : ICloneable, IEquatable<AbnormalAlarm>
    {
        /// <summary>
        /// Define the length in byte that alert bytes.With extersion.
        /// </summary>
        public const int AlertByteSize = 16;

        /// <summary>
        /// Byte array for alert.
        /// </summary>
        private byte[] alarms = new byte[AlertByteSize];

        /// <summary>
        /// Byte array for qflags. 
        /// </summary>
        private byte[] qflags = new byte[0];

        /// <summary>
        /// Default instance.
        /// </summary>
        public AbnormalAlarm()
        {
        }

        /// <summary>
        /// With two byte arrays as alert and qflags.
        /// </summary>
        /// <param name="srcAlarms"> alert byte array.</param>
        /// <param name="srcFlags"> qflags byte array.</param>
        public AbnormalAlarm(byte[] srcAlarms, int[] srcFlags)
        {
            // Both arrays are copied. A null for either leaves that field null instead of its
            // default.
            this.SetAlarms(srcAlarms);
            this.SetQflagsAlarms(srcFlags);
        }

        /// <summary>
        /// Get byte array of alert.
        /// </summary>
        public byte[] InternalAlarms
        {
            // The live array, not a copy: writes through it change this instance. GetAlarms
            // returns a copy.
            get { return this.alarms; }
        }

        /// <summary>
        /// Get byte array of qflags. 
        /// </summary>
        public byte[] InternalQflags
        {
            // The stored qflags array itself, which may be null.
            get { return this.qflags; }
        }

        /// <summary>
        /// Create a instance of <see cref="AbnormalAlarm"/> by alerts.
        /// To get alert values,the whole system should be considered.
        /// Do not use this method in client,there is not sence.
        /// </summary>
        /// <param name="alerts">alerts</param>
        /// <returns>return a instance of <see cref="AbnormalAlarm"/>. If <param name="alerts"></param> is null
        /// , <paramref name="alerts"/> an empty instance is created.</returns>
        public static AbnormalAlarm CreateAlarm(params AbnormalAlert[] alerts)
        {
            AbnormalAlarm aAlarm = new AbnormalAlarm();
            // The guard is needed because SetAbnormalAlerts iterates alerts directly. A null array
            // yields an empty alarm.
            if (alerts != null)
            {
                aAlarm.SetAbnormalAlerts(alerts);
            }
            return aAlarm;
        }

        #region Functions for join.
        /// <summary>
        /// Join two instance of <see cref="AbnormalAlarm"/> to one.
        /// </summary>
        /// <param name="rbAlarm"><see cref="AbnormalAlarm"/> 1.</param>
        /// <param name="crpAlarm"><see cref="AbnormalAlarm"/> 2.</param>
        /// <returns>The new instance of <see cref="AbnormalAlarm"/>.If all param are null,and the joined result also
        /// is null,return null </returns>
        public static AbnormalAlarm Join(AbnormalAlarm rbAlarm, AbnormalAlarm crpAlarm)
        {
            if (null == rbAlarm && null == crpAlarm)
            {
                return null;
            }
            if(null == crpAlarm)
            {
                // When one side is null, the result is a full copy of the other, qflags included.
                return (AbnormalAlarm)rbAlarm.Clone();
            }
            if(null == rbAlarm)
            {
                return (AbnormalAlarm)crpAlarm.Clone();
            }
            // Alert bits are ORed together. The result keeps only rbAlarm's qflags, and crpAlarm's
            // qflags are dropped.
            AbnormalAlarm alarm = (AbnormalAlarm)rbAlarm.Clone();
            alarm.SetAlarms(AbnormalAlarm.Join(alarm.GetAlarms(), crpAlarm.GetAlarms()));
            return alarm;
        }

        public static AbnormalAlarm Join(List<AbnormalAlarm> alarms)
        {
            if (alarms == null)
            {
                // A null list gives an empty alarm, not null as the two-argument overload returns
                // for two nulls.
                return new AbnormalAlarm();
            }

            //Ensure each item is not null
            List<AbnormalAlarm> clonedItems=alarms.Where(a=>null!=a).Select(a=>(AbnormalAlarm) a.Clone()).ToList();
            // Qflags of the inputs are not carried over. The result holds, in AlertByteSize bytes,
            // the union of the set bits that GetAbnormalAlerts reports for each non-null item.
            AbnormalAlert[] allAlerts = clonedItems.SelectMany(a => a.GetAbnormalAlerts()).ToArray();
            AbnormalAlarm alarm = new AbnormalAlarm();
            alarm.SetAbnormalAlerts(allAlerts);
            return alarm;
        }

        /// <summary>
        /// Join two alert bytes.
        /// </summary>
        /// <param name="alerts1">alert 1.</param>
        /// <param name="alerts2">alert 2.</param>
        /// <returns>Byte array.</returns>
        public static byte[] Join(byte[] alerts1, byte[] alerts2)
        {
            if (alerts1 == null)
            {
                throw new ArgumentNullException("alerts1");
            }

            if (alerts2 == null)
            {
                throw new ArgumentNullException("alerts2");
            }

            // The result is at least AlertByteSize long, and a shorter input reads as zero past
            // its end. Example: inputs of 2 and 3 bytes give 16 bytes with only the first 3
            // possibly set, and inputs of 4 and 20 bytes give 20.
            int size = Math.Max(alerts1.Length, alerts2.Length);
            size = Math.Max(AlertByteSize, size);

            byte[] alertJoined = new byte[size];
            for (int i = 0; i < Math.Max(alerts1.Length, alerts2.Length); ++i)
            {
                byte alert1 = i < alerts1.Length ? alerts1[i] : (byte)0;
                byte alert2 = i < alerts2.Length ? alerts2[i] : (byte)0;
                byte alertThis = (byte)(alert1 | alert2);

                alertJoined[i] = alertThis;
            }
            return alertJoined;
        }
        #endregion

        #region Functions for Group.
        /// <summary>
        /// Get abnormal alarms by group
        /// </summary>
        /// <param name="src">Source alarm.</param>
        /// <param name="group">Group.</param>
        /// <returns>Byte array of alert.</returns>
        public static byte[] GetAlarms(byte[] src,Group group)
        {
            if(null == src)
            {
                throw new ArgumentNullException("src");
            }

            IList<AbnormalAlert> alerts=AbnormalAlertHelper.GetAlerts(group);

            BitArray srcBits = new BitArray(src);
            BitArray destBits = new BitArray(AlertByteSize * 8);
            foreach(AbnormalAlert alert in alerts)
            {
                // Alerts whose bit lies past the end of src stay cleared instead of throwing.
                if(srcBits.Length > (int)alert && destBits.Length > (int)alert)
                {
                    destBits.Set((int)alert, srcBits[(int)alert]);
                }
            }

            // Always AlertByteSize bytes, with every bit of src outside the group cleared.
            byte[] dest = new byte[AlertByteSize];
            destBits.CopyTo(dest, 0);
            return dest;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Compare.
        /// </summary>
        /// <param name="obj1">obj1.</param>
        /// <param name="obj2">obj2.</param>
        /// <returns>True or false.</returns>
        public static bool operator ==(AbnormalAlarm obj1, AbnormalAlarm obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Compare.
        /// </summary>
        /// <param name="obj1">obj1.</param>
        /// <param name="obj2">obj2.</param>
        /// <returns>True or false.</returns>
        public static bool operator !=(AbnormalAlarm obj1, AbnormalAlarm obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region Convert from or to byte array.
        /// <summary>
        /// Convert int array to byte array.
        /// </summary>
        /// <param name="data">Int array.</param>
        /// <returns>Byte array.</returns>
        public static byte[] Int32ToByte(int[] data)
        {
            if (data == null)
            {
                return null;
            }

            int size = sizeof(Int32);
            // Four bytes per int, in the machine's byte order. On little-endian hardware {1, 258}
            // becomes 01 00 00 00 02 01 00 00.
            byte[] retData = new byte[data.Length * size];
            int index = 0;
            for (int i = 0; i < data.Length; i++)
            {
                // Convert to bit
                byte[] bitValue = BitConverter.GetBytes(data[i]);
                foreach (byte hex in bitValue)
                {
                    retData[index++] = hex;
                }
            }
            return retData;
        }

        /// <summary>
        /// Byte arrary to int array.
        /// </summary>
        /// <param name="data">Byte array.</param>
        /// <returns>Int32 array.</returns>
        public static int[] ByteToInt32(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            // Trailing bytes that do not fill a whole int are dropped, so 10 bytes give 2 ints.
            int[] array = new int[data.Length / sizeof(Int32)];
            for (int i = 0; i < array.Length; i++)
            {
                int index = i * sizeof(Int32);
                array[i] = BitConverter.ToInt32(data, index);
            }
            return array;
        }
        #endregion

        #region IAbnormalAlarm Members
        /// <summary>
        /// Test if the instance has a alert.
        /// </summary>
        /// <param name="alert">An alert.</param>
        /// <returns>Return true if has.</returns>
        public bool HasAlarm(AbnormalAlert alert)
        {
            BitArray array = new BitArray(this.alarms);
            // Throws ArgumentOutOfRangeException when the alert's bit index is at or past
            // alarms.Length * 8, e.g. 128 for the default 16 bytes.
            return array[(int)alert];
        }

        /// <summary>
        /// Get List of alerts.
        /// </summary>
        /// <returns>List of alerts.</returns>
        public List<AbnormalAlert> GetAbnormalAlerts()
        {
            if (null == this.alarms)
            {
                return null;
            }

            List<AbnormalAlert> alerts = new List<AbnormalAlert>();
            IList<AbnormalAlert> allAlerts = AbnormalAlertHelper.GetAlerts();
            BitArray array = new BitArray(this.alarms);
            foreach(AbnormalAlert alert in allAlerts)
            {
                int abnormal=(int)alert;
                // Bits beyond the array read as not set. Set bits that no listed alert maps to are
                // not reported.
                if(array.Length>abnormal&&array[abnormal])
                {
                    alerts.Add(alert);
                }
            }
            return alerts;
        }

        /// <summary>
        /// Get byte array of alert.
        /// </summary>
        /// <returns>Byte array of alert.</returns>
        public byte[] GetAlarms()
        {
            if(this.alarms == null)
            {
                return null;
            }
            // A copy, so callers cannot change the stored bits.
            byte[] buffer = new byte[this.alarms.Length];
            Array.Copy(this.alarms, buffer, this.alarms.Length);

            return buffer;
        }

        /// <summary>
        /// Set the alert by <see cref="Quavito.Hematology.CommonTypes.AbnormalAlert"/> arrary.
        /// </summary>
        /// <param name="alerts">Alert array.</param>
        public void SetAbnormalAlerts(params AbnormalAlert[] alerts)
        {
            // Replaces all alert bits with a fresh AlertByteSize array and leaves qflags alone. An
            // alert value of 128 or more makes Set throw ArgumentOutOfRangeException.
            BitArray array = new BitArray(new byte[AlertByteSize]);

            foreach (AbnormalAlert alert in alerts)
            {
                // Invalid is skipped, so passing only Invalid clears every bit.
                if (alert != AbnormalAlert.Invalid)
                {
                    array.Set((int)alert, true);
                }
            }
            byte[] aAlarms = new byte[AlertByteSize];
            array.CopyTo(aAlarms, 0);
            this.alarms = aAlarms;
        }

        /// <summary>
        /// Set alert.
        /// </summary>
        /// <param name="srcAlarms">Alert bytes.</param>
        public void SetAlarms(byte[] srcAlarms)
        {
            if(null == srcAlarms)
            {
                this.alarms = null;
                return;
            }
            // Keeps the caller's length, which may differ from AlertByteSize. The array is copied,
            // so later changes to srcAlarms do not reach this instance.
            this.alarms = new byte[srcAlarms.Length];
            Array.Copy(srcAlarms, this.alarms, srcAlarms.Length);
        }

        /// <summary>
        /// Get QflagsAlarms.
        /// </summary>
        /// <returns>QflagsAlarms.</returns>
        public List<QFlagValue> GetQflagsAlarms()
        {
            int[] flags = ByteToInt32(this.qflags);
            if (null == flags)
            {
                return null;
            }

            List<QFlagValue> qflagValues = new List<QFlagValue>();
            // Stored as triples of alert, value and limit, in the order SetQflagsAlarms writes
            // them. A leftover one or two ints are ignored, so 7 ints give 2 entries.
            int count = flags.Length / 3;
            for (int i = 0, j = 0; i < count; i++)
            {
                int key = flags[j++];
                int currentValue = flags[j++];
                int limit = flags[j++];
                AbnormalAlert alert = AbnormalAlert.Invalid;
                if(Enum.TryParse<AbnormalAlert>(key.ToString(),out alert))
                {
                    qflagValues.Add(new QFlagValue(alert, limit, currentValue));
                }
            }

            return qflagValues;
        }

        /// <summary>
        /// Set QflagsAlarms
        /// </summary>
        /// <param name="qflagsValues">Qflags with values.</param>
        public void SetQflagsAlarms(params QFlagValue[] qflagsValues)
        {
            List<int> flags = new List<int>();
            foreach (QFlagValue qvalue in qflagsValues)
            {
                if (qvalue.Alert != AbnormalAlert.Invalid)
                {
                    // Each valid entry adds three ints, or 12 bytes, so two entries make 24 bytes.
                    flags.Add((int)qvalue.Alert);
                    flags.Add(qvalue.Value);
                    flags.Add(qvalue.Limit);
                }
            }
            this.qflags = Int32ToByte(flags.ToArray());
        }

        /// <summary>
        /// Set QflagsAlarms
        /// </summary>
        /// <param name="flags">Qflags.</param>
        public void SetQflagsAlarms(int[] flags)
        {
            if (null == flags)
            {
                // Null leaves qflags null, and GetQflagsAlarms then returns null.
                this.qflags = null;
                return;
            }
            this.qflags = Int32ToByte(flags);
        }
        #endregion

        #region Clone Members

        /// <summary>
        /// Clone instance of self.
        /// </summary>
        /// <returns>The instance of this.</returns>
        public object Clone()
        {
            // Deep copy of both arrays. Qflags pass through ByteToInt32, so if their length is not
            // a multiple of 4, the copy loses the last partial int.
            return new AbnormalAlarm(this.GetAlarms(), AbnormalAlarm.ByteToInt32(this.qflags));
        }

        #endregion

        #region IEquatable<AbnormalAlarm> Members

        public bool Equals(AbnormalAlarm other)
        {
            if(Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares the arrays byte for byte, so a 16-byte alarm and a 20-byte alarm with the
            // same bits set are not equal.
            return CollectionAdditory.OrderEqualsIncludingNull(this.alarms, other.alarms)
                && CollectionAdditory.OrderEqualsIncludingNull(this.qflags, other.qflags);
        }

        #endregion

        #region override Equals and GetHashcode

        public override bool Equals(object obj)
        {
            return Equals(obj as AbnormalAlarm);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            if (this.alarms != null)
            {
                foreach (byte value in this.alarms)
                {
                    hash = unchecked(hash * 31 + value);
                }
            }
            return hash;
        }
        #endregion
    }
}
