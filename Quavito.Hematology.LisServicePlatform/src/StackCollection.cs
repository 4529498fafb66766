/*
 * Named list types for bytes, byte buffers and strings. They add nothing to List<T> except
 * constructors that pass through a capacity or initial items. ByteCollection reserves room for
 * 4096 bytes by default; that is an initial capacity, not a limit, and the list grows past it as
 * needed.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.LisServicePlatform
{
    public class ByteCollection : List<byte>
    {
        public ByteCollection()
            : base(4096)
        {
        }

        public ByteCollection(int capacity)
            : base(capacity)
        {
        }

        public ByteCollection(IList<byte> collection)
            : base(collection)
        {
        }
    }

    public class BytesList : List<ByteCollection>
    {
        public BytesList()
            : base()
        {
        }

        public BytesList(int capacity)
            : base(capacity)
        {
        }

        public BytesList(IList<ByteCollection> collection)
            : base(collection)
        {
        }
    }

    public class StringList : List<string>
    {
        public StringList()
            : base()
        {
        }

        public StringList(int capacity)
            : base(capacity)
        {
        }

        public StringList(IList<string> collection)
            : base(collection)
        {
        }
    }
}
