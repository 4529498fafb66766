using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// byte buffer
    /// </summary>
    public class CacheBuffer
    {
        /// <summary>
        /// internal buffer.
        /// </summary>
        private byte[] buffer;

        /// <summary>
        /// array length.
        /// </summary>
        private int count;

        /// <summary>
        /// Offset of the 'buffer' data.
        /// </summary>
        private int offset;

        /// <summary>
        /// '.ctor' of CacheBuffer
        /// </summary>
        /// <param name="capacity">Max capacity length of record.</param>
        public CacheBuffer(int capacity)
        {
            if (capacity <= 0)
            {
                throw new ArgumentOutOfRangeException("capacity");
            }

            // Unread data always lies at buffer[offset .. offset + count).
            this.buffer = new byte[capacity];
        }

        /// <summary>
        /// Size of data buffer.
        /// </summary>
        public int Capacity
        {
            get { return buffer.Length; }
        }

        /// <summary>
        /// Current size of data count.
        /// </summary>
        public int Count
        {
            get { return this.count; }
        }

        /// <summary>
        /// Offset of the 'buffer' data.
        /// </summary>
        public int Offset
        {
            get { return this.offset; }
        }

        /// <summary>
        /// Free capacity of data.
        /// </summary>
        public int FreeCapacity
        {
            // Only space after the data counts as free. For example, capacity 100, offset 30 and
            // count 50 give 20 free, and 50 free after Tidy.
            get { return (this.buffer.Length - this.offset - this.count); }
        }

        /// <summary>
        /// Weather it is end of the data.
        /// </summary>
        public bool IsEof
        {
            // True when no unread bytes remain, not when a stream ended.
            get { return this.count <= 0; }
        }

        /// <summary>
        /// Read data from a buffer.
        /// </summary>
        /// <param name="srcData">Target buffer.</param>
        /// <param name="srcOffset">Where start to read byte data from source buffer.</param>
        /// <param name="srcCount">How many bytes will copy from source buffer.</param>
        /// <returns>How many bytes really copy from source buffer.</returns>
        public int ReadFromBuffer(byte[] srcData, int srcOffset, int srcCount)
        {
            if(srcData == null)
            {
                throw new ArgumentNullException("srcData");
            }

            // Tidy runs when the incoming bytes would fill or exceed the free space at the end.
            if (srcCount > 0 && this.FreeCapacity <= srcCount)
            {
                this.Tidy();
            }

            // Bytes beyond the free space are dropped, so callers must compare the returned count.
            int rcount = Math.Min(srcCount, this.FreeCapacity);//how many bytes really copy
            System.Buffer.BlockCopy(srcData, srcOffset, this.buffer, this.offset + this.count, rcount);
            this.count += rcount;

            return rcount;
        }

        /// <summary>
        /// Read data from a stream.
        /// </summary>
        /// <param name="stream">Source stream.</param>
        /// <param name="timeout">
        /// Number of milliseconds to Wait.
        /// </param>
        /// <returns>
        ///  Number of bytes read.
        /// </returns>
        public int ReadFromStream(ILisStream stream, int timeout)
        {
            if (null == stream)
            {
                throw new ArgumentNullException("stream");
            }

            // Tidy only when the tail is full. Otherwise the read goes into the remaining tail
            // space.
            if (this.FreeCapacity <= 0)
            {
                this.Tidy();
            }
            if (this.FreeCapacity <= 0)
            {
                LisRecorder.RecordInfo(stream.Logger, " CacheBuffer.Capacity is not enough!");
                return -1;
            }

            try
            {
                int readBytes = stream.Read(this.buffer, this.offset + this.count, this.FreeCapacity, timeout);
                // On a failed read the bytes are not counted and -1 is returned.
                if (LisErrorCode.Success != stream.LastErrorCode)
                {
                    return -1;
                }

                LisRecorder.RecordReadData(stream.Logger, this.buffer, this.offset + this.count, readBytes);
                this.count += readBytes;
                return readBytes;
            }
            catch (System.ArgumentNullException exception)
            {
                LisRecorder.RecordInfo(stream.Logger, exception);
                return -1;
            }
            catch (System.ArgumentOutOfRangeException exception)
            {
                LisRecorder.RecordInfo(stream.Logger, exception);
                return -1;
            }
            catch (System.ObjectDisposedException exception)
            {
                LisRecorder.RecordInfo(stream.Logger, exception);
                return -1;
            }
        }

        /// <summary>
        /// Discard of cache.
        /// </summary>
        public void Discard()
        {
            // fast reset
            this.count = 0;
            // Only the indices are reset. Old bytes stay in the array but count as free space.
            this.offset = 0;
        }

        /// <summary>
        /// Read byte after the 'Offset'.
        /// </summary>
        /// <returns>One byte.</returns>
        public byte ReadByte()
        {
            // Callers check IsEof first, since an empty cache throws.
            if (count <= 0)
            {
                throw new InvalidOperationException();
            }

            byte b = buffer[offset];
            offset++;
            count--;
            return b;
        }

        /// <summary>
        /// Tidy up buffer.
        /// </summary>
        /// Detail description:Move remaining data to head, Clear start-read index &
        public void Tidy()
        {
            if (this.count <= 0)
            {
                // init data index
                this.offset = 0;
                return;
            }

            // Moves the unread bytes to the front. Consumed bytes before offset become free space.
            System.Buffer.BlockCopy(this.buffer, this.offset, buffer, 0, this.count);
            this.offset = 0;    // reset start read index
            // do not reset count, it's remaining data size
        }

        /// <summary>
        /// Get last read data
        /// </summary>
        /// <param name="buffer">target buffer.</param>
        /// <returns></returns>
        public bool GetLastReadData(byte[] buffer)
        {
            int length = buffer.Length;
            // Copies the buffer.Length bytes ending at Offset + Count. For example, offset 10,
            // count 40 and length 15 copy positions 35 to 49. Returns false when fewer bytes lie
            // before that end.
            if (Offset + Count >= length)
            {
                System.Buffer.BlockCopy(this.buffer, Offset + Count - length, buffer, 0 , length);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
