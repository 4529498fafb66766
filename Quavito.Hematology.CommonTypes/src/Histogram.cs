/*
 * Carries one histogram's raw bytes as a data contract, together with its total count, valid
 * length, height, left and right boundary lines, maximum x coordinate and a bitmap flag. Equality
 * compares the byte arrays element by element and then every scalar field. The hash uses only
 * Total, which equal histograms always share. The byte array is never copied: the constructor,
 * GetData and LightClone all pass the same reference, so a change to those bytes shows in every
 * histogram that holds them.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    [DataContract(Namespace = "http://datacontracts.example/")]
    public class Histogram : IEquatable<Histogram>
    {

        /// <summary>
        /// Private but still serialized, because DataMember works on private fields. Code outside
        /// the class reads it only through GetData.
        /// </summary>
        [DataMember]
        private byte[] data;

        /// <summary>
        /// Stores the arguments as given, without range checks, and keeps srcData by reference.
        /// </summary>
        public Histogram(int num, int validLen, int height, int leftLine, int rightLine, byte[] srcData, int maxXCoord, bool bBmp = false)
        {
            this.Total = num;
            this.HistLen = validLen;
            this.UnitaryHeight = height;
            this.Left = leftLine;
            this.Right = rightLine;
            this.MaxXCoord = maxXCoord;
            this.data = srcData;
            this.IsBmp = bBmp;
        }

        /// <summary>
        /// Shorter form that sets MaxXCoord to 40 and IsBmp to false.
        /// </summary>
        public Histogram(int num, int validLen, int height, int leftLine, int rightLine, byte[] srcData)
            : this(num, validLen, height, leftLine, rightLine, srcData, 40, false)
        {
        }

        [DataMember]
        public int Total { get; private set; }

        [DataMember]
        public int HistLen { get; private set; }

        /// <summary>
        /// UnitaryHeight, MaxXCoord and IsBmp can be changed after construction. The hash reads
        /// only Total, which has a private setter, so these changes leave the hash code of a
        /// histogram stored in a hash set unchanged.
        /// </summary>
        [DataMember]
        public int UnitaryHeight { get; set; }

        [DataMember]
        public int Left { get; private set; }

        [DataMember]
        public int Right { get; private set; }

        [DataMember]
        public int MaxXCoord { get; set; }

        [DataMember]
        public bool IsBmp { get; set; }

        public static bool operator ==(Histogram obj1, Histogram obj2)
        {
            return ObjectHelper.Equals<Histogram>(obj1, obj2);
        }

        public static bool operator !=(Histogram obj1, Histogram obj2)
        {
            return !ObjectHelper.Equals<Histogram>(obj1, obj2);
        }

        public bool Equals(Histogram other)
        {
            // Casting to object makes this a plain reference null check, so the overloaded == is
            // not called from inside Equals.
            if( null == (object)other)
            {
                return false;
            }

            bool dataArraryEqual = true;
            byte[] otherData = other.data;
            // Two null arrays count as equal, and a single null array makes the result false.
            // Otherwise the lengths must match, and the first differing byte ends the check, so
            // comparing {1, 2} with {1, 3} returns false at index 1.
            if( data == null && otherData == null )
            {
                dataArraryEqual = true;
            }else if(data != null && otherData != null)
            {
                if( data.Length != otherData.Length)
                {
                    return false;
                }
                else
                {
                    for(int i = 0; i < data.Length; i++)
                    {
                        if( data[i] != otherData[i])
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            return dataArraryEqual &&
                this.Total == other.Total &&
                this.HistLen == other.HistLen &&
                this.UnitaryHeight == other.UnitaryHeight &&
                this.MaxXCoord == other.MaxXCoord &&
                this.Left == other.Left &&
                this.Right == other.Right &&
                this.IsBmp == other.IsBmp;
        }

        public override bool Equals(object otherObject)
        {
            // The as cast yields null for anything that is not a Histogram, and the typed Equals
            // turns that null into false.
            return Equals(otherObject as Histogram);
        }

        public byte[] GetData()
        {
            return data;
        }

        /// <summary>
        /// Copies the scalar fields into a new object but passes this.data itself, so both
        /// histograms share one byte array.
        /// </summary>
        public Histogram LightClone()
        {
            return new Histogram(this.Total,
                                                this.HistLen,
                                                this.UnitaryHeight,
                                                this.Left,
                                                this.Right,
                                                this.data,
                                                this.MaxXCoord,
                                                this.IsBmp);
        }

        public override int GetHashCode()
        {
            return this.Total.GetHashCode();
        }

        /// <summary>
        /// Leaves out the byte data and formats with the invariant culture, so the text does not
        /// depend on the current locale.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "Histgram(Total={0}, HistLen={1}, UnitaryHeight={2}, Left={3}, Right={4}, MaxXCoord={5}, IsBmp={6})",
                this.Total,
                this.HistLen,
                this.UnitaryHeight,
                this.Left,
                this.Right,
                this.MaxXCoord,
                this.IsBmp);
        }
    }
}
