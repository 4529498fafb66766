/*
 * Declares reading and writing objects of a reference type by file path or stream.
 */
using System.IO;

namespace Quavito.Hematology.Utility
{
    public interface IObjectSerializer<T> where T : class
    {
        bool Write(T obj, string fullPath);
        T Read(string fullPath);

        bool Write(T obj, Stream s);
        T Read(Stream s);
    }
}
