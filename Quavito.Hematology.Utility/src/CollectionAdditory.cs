using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Static helpers for joining, splitting, comparing and diffing collections and for converting
    /// between bit masks and index lists. The private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    public sealed class CollectionAdditory : Object
    {
        private CollectionAdditory()
        {
        }

        /// <summary>
        /// Joins the multiple collections.
        /// </summary>
        /// <typeparam name="T">The type of the elements of the input sequences.</typeparam>
        /// <param name="sources">The sources.</param>
        /// <returns></returns>
        public static List<T[]> MultipleJoin<T>(IList<IEnumerable<T>> sources)
        {
            // Builds the cross product of the sources, one array per combination, taking one item
            // from each non-empty source in order. A null list of sources returns null rather than
            // an empty list.
            if (sources == null)
            {
                return null;
            }
            // Empty sources are dropped. Without this filter a single empty source would make the
            // whole product empty.
            var actualSources = sources.Where(i => i.Count() > 0);
            if (actualSources.Count() <= 0)
            {
                // If every source is empty, the result is an empty list rather than a list holding
                // one empty array.
                return new List<T[]>();
            }
            // Seeds the product with a single empty tuple, so the first join yields one
            // single-element array per item of the first source.
            IEnumerable<T[]> results = new List<T[]> { new T[0] };

            foreach (var source in actualSources)
            {
                // Joining on a constant key pairs every accumulated tuple with every item, which
                // gives a cross product. For example, {1,2} then {3,4,5} gives six arrays:
                // [1,3],[1,4],[1,5],[2,3],[2,4],[2,5].
                results = results.Join(
                                    source, a => true, a => true,
                                    (a1, a2) => a1.Concat(new[] { a2 }).ToArray());
            }
            return results.ToList();
        }

        #region Split

        /// <summary>
        /// Splits the items by the seperator items.
        /// </summary>
        /// <typeparam name="TItem">The type of the item.</typeparam>
        /// <param name="items">The items.</param>
        /// <param name="isSperator">The is sperator.</param>
        /// <returns></returns>
        public static List<List<TItem>> Split<TItem>(IList<TItem> items, Predicate<TItem> isSperator)
        {
            // A run of consecutive separators counts as one break, and leading or trailing
            // separators produce no empty chunk. For example, with 0 as the separator,
            // [0,1,2,0,0,3,0] gives [[1,2],[3]], and an empty list gives no chunks.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (isSperator == null)
            {
                throw new ArgumentNullException("isSeperator");
            }
            List<List<TItem>> results = new List<List<TItem>>();
            int index = 0;
            // While items remain, each ReadChunk call advances index by at least one, so this loop
            // always ends.
            while (index < items.Count)
            {
                ReadChunk(items, results, isSperator, ref index);
            }
            return results;
        }

        /// <summary>
        /// Splits the array.
        /// </summary>
        /// <typeparam name="TItem">The type of the item.</typeparam>
        /// <param name="items">The items.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        /// <returns></returns>
        public static List<TItem[]> SplitArray<TItem>(TItem[] items, int chunkSize)
        {
            // Cuts the array into consecutive chunks of chunkSize items, where only the last chunk
            // may be shorter. For example, 10 items with chunkSize 4 give lengths 4, 4 and 2.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (chunkSize <= 0)
            {
                throw new ArgumentOutOfRangeException("chunkSize");
            }
            // When everything fits in one chunk, the input array itself is the single element, not
            // a copy. An empty input therefore gives one empty chunk, not an empty list.
            if (items.Length <= chunkSize)
            {
                return new List<TItem[]> { items };
            }
            int sizeOfItems = items.Length;
            // This is ceiling division: (10 + 4 - 1) / 4 = 3 chunks.
            int sectionCount = (sizeOfItems + chunkSize - 1) / chunkSize;
            List<TItem[]> results = new List<TItem[]>();
            for (int i = 0; i < sectionCount; ++i)
            {
                // For the last chunk only 10 - 2*4 = 2 items remain, so it is sized 2 rather than
                // 4.
                int itemsRemain = sizeOfItems - i * chunkSize;
                int currentSizeOfItems = Math.Min(chunkSize, itemsRemain);
                TItem[] temp = new TItem[currentSizeOfItems];
                int sourceStartIndex = i * chunkSize;
                for (int j = 0; j < currentSizeOfItems; ++j)
                {
                    temp[j] = items[sourceStartIndex + j];
                }
                results.Add(temp);
            }
            return results;
        }

        /// <summary>
        /// Splits the specified items.
        /// </summary>
        /// <typeparam name="TItem">The type of the item.</typeparam>
        /// <param name="items">The items.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        /// <returns></returns>
        public static List<IList<TItem>> Split<TItem>(IList<TItem> items, int chunkSize)
        {
            // Chunks the same way as SplitArray, but each chunk is a new array typed as IList. In
            // the single-chunk case the input list itself is returned.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (chunkSize <= 0)
            {
                throw new ArgumentOutOfRangeException("chunkSize");
            }
            if (items.Count <= chunkSize)
            {
                return new List<System.Collections.Generic.IList<TItem>> { items };
            }
            int sizeOfItems = items.Count;
            int sectionCount = (sizeOfItems + chunkSize - 1) / chunkSize;
            List<IList<TItem>> results = new List<IList<TItem>>();
            for (int i = 0; i < sectionCount; ++i)
            {
                int itemsRemain = sizeOfItems - i * chunkSize;
                int currentSizeOfItems = Math.Min(chunkSize, itemsRemain);
                TItem[] temp = new TItem[currentSizeOfItems];
                int sourceStartIndex = i * chunkSize;
                for (int j = 0; j < currentSizeOfItems; ++j)
                {
                    temp[j] = items[sourceStartIndex + j];
                }
                results.Add(temp);
            }
            return results;
        }
        #endregion

        /// <summary>
        /// Mask array will transform the true bit as the index,and form a list with the index, and the index will begin with 0, the false bit is not added to the list
        /// ex,10010 will transform to 0,3 and not include 4
        /// </summary>
        /// <param name="maskBytes">The mask bytes.</param>
        /// <returns></returns>
        public static List<int> ToMaskIndice(byte[] maskBytes)
        {
            if (maskBytes == null)
            {
                throw new ArgumentNullException("maskBytes");
            }
            // Covers every bit of every byte, so two bytes give candidate indices 0 to 15.
            return ToMaskIndice(maskBytes, 0, maskBytes.Length * 8);
        }

        /// <summary>
        /// Mask array will transform the true bit as the index,and form a list with the index, and the index will begin with 0, the false bit is not added to the list
        /// ex,10010 will transform to 0,3 and not include 4
        /// </summary>
        /// <param name="maskBytes">The mask bytes.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public static List<int> ToMaskIndice(byte[] maskBytes, int startIndex, int count)
        {
            // Indices follow BitArray byte order: bit 0 of byte 0 is index 0, and bit 0 of byte 1
            // is index 8. For example, {0x09, 0x01} gives 0, 3, 8.
            if (maskBytes == null)
            {
                throw new ArgumentNullException("maskBytes");
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            List<int> result = new List<int>();
            BitArray bitArray = new BitArray(maskBytes);
            int length = bitArray.Count;
            // Indices past the last bit are skipped rather than rejected, so startIndex + count
            // may run beyond the mask.
            for (int i = startIndex; i < startIndex + count; ++i)
            {
                if (i < length && bitArray.Get(i))
                {
                    result.Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Mask indice will transform the indice in the given list to a bit true in the mask array, and the index will begin with 0
        /// ex get 0,3 will transform to 10010
        /// </summary>
        /// <param name="maskedIndice">The masked indice.</param>
        /// <returns></returns>
        public static byte[] ToMaskBytes(IList<int> maskedIndice)
        {
            // This is the inverse of ToMaskIndice. Duplicate indices are harmless, because setting
            // a bit twice is the same as setting it once.
            if (maskedIndice == null)
            {
                throw new ArgumentNullException("maskedIndice");
            }
            if (maskedIndice.Any(i => i < 0))
            {
                throw new ArgumentException("All masked index must positive.");
            }
            int maskedIndiceNum = maskedIndice.Count;
            // An empty list gives an empty array, which ToMaskIndice turns back into an empty
            // list.
            if (maskedIndiceNum <= 0)
            {
                return new byte[0];
            }
            // The length is rounded up to whole bytes. A highest index of 9 needs 10 bits, so (10
            // + 7) / 8 = 2 bytes, and the unused high bits stay clear.
            int bitArrayLength = maskedIndice.Max() + 1;
            int byteArrayLength = (bitArrayLength + 7) / 8;
            BitArray bitArray = new BitArray(byteArrayLength * 8);
            foreach (int index in maskedIndice)
            {
                bitArray.Set(index, true);
            }
            byte[] result = new byte[byteArrayLength];
            // CopyTo packs bits least significant first, the same order BitArray(byte[]) reads in
            // ToMaskIndice, so {0, 3} becomes {0x09} and converts back to {0, 3}.
            bitArray.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Reads one chunk: first the separator run, then the non-separator run up to the next
        /// separator or the end. It leaves index at the first item not consumed.
        /// </summary>
        private static void ReadChunk<TItem>(IList<TItem> items, List<List<TItem>> chunks, Predicate<TItem> isSperator, ref int index)
        {
            SkipSeperators(items, isSperator, ref index);
            ReadEffectiveChunk(items, chunks, isSperator, ref index);
        }

        private static void SkipSeperators<TItem>(IList<TItem> items, Predicate<TItem> isSperator, ref int index)
        {
            while (index < items.Count && isSperator(items[index]))
            {
                ++index;
            }
        }

        private static void ReadEffectiveChunk<TItem>(IList<TItem> items, List<List<TItem>> chunks, Predicate<TItem> isSperator, ref int index)
        {
            List<TItem> chunk = new List<TItem>();
            while (index < items.Count && !isSperator(items[index]))
            {
                chunk.Add(items[index]);
                ++index;
            }
            // The chunk is empty only when separators ran to the end of the list, and in that case
            // nothing is added.
            if (chunk.Count > 0)
            {
                chunks.Add(chunk);
            }
        }

        #region Dictionary

        /// <summary>
        /// Creates the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="keys">The keys.</param>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public static Dictionary<TKey, TValue> CreateDictionary<TKey, TValue>(IList<TKey> keys, IList<TValue> values)
        {
            // Pairs keys and values by position. Dictionary.Add throws on a duplicate or null key,
            // so the keys must be distinct and non-null.
            if (keys == null)
            {
                throw new ArgumentNullException("keys");
            }
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            int keysLength = keys.Count;
            int valuesLength = values.Count;
            if (keysLength != valuesLength)
            {
                throw new ArgumentException("Keys and values must match.");
            }
            Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
            for (int i = 0; i < keysLength; ++i)
            {
                dictionary.Add(keys[i], values[i]);
            }
            return dictionary;
        }
        #endregion Dictionary

        #region Comparer

        /// <summary>
        /// Compares the specified srcarray.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="srcarray">The srcarray.</param>
        /// <param name="desarray">The desarray.</param>
        /// <returns></returns>
        public static int Compare<T>(IList<T> srcarray, IList<T> desarray) where T : IComparable<T>
        {
            // Null orders before any list, and a shorter list orders before a longer one
            // regardless of contents. Lists of equal length compare element by element, and the
            // first difference decides. For example, [5] against [1,2] is negative, and [1,3]
            // against [1,2] is positive.
            if (ReferenceEquals(srcarray, desarray))
            {
                return 0;
            }

            if (srcarray == null || desarray == null)
            {
                if (null != srcarray)
                {
                    return 1;
                }
                return -1;
            }

            if (srcarray.Count != desarray.Count)
            {
                // Returns the length difference itself, not just its sign.
                return srcarray.Count - desarray.Count;
            }

            int result = 0;
            int size = srcarray.Count;
            for (int i = 0; i < size; ++i)
            {
                result = srcarray[i].CompareTo(desarray[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Compares the specified srcarray.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="srcarray">The srcarray.</param>
        /// <param name="desarray">The desarray.</param>
        /// <returns></returns>
        public static int Compare<T>(T[] srcarray, T[] desarray) where T : IComparable<T>
        {
            // Uses the same ordering rules as the IList overload.
            if (ReferenceEquals(srcarray, desarray))
            {
                return 0;
            }

            if (srcarray == null || desarray == null)
            {
                if (null != srcarray)
                {
                    return 1;
                }
                return -1;
            }

            if (srcarray.Length != desarray.Length)
            {
                return srcarray.Length - desarray.Length;
            }

            int result = 0;
            int size = srcarray.Length;
            for (int i = 0; i < size; ++i)
            {
                result = srcarray[i].CompareTo(desarray[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return result;
        }
        #endregion Comparer

        #region Clear

        /// <summary>
        /// Clears the specified srcarray.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="srcarray">The srcarray.</param>
        /// <param name="defaultvalue">The defaultvalue.</param>
        public static void Clear<T>(IList<T> srcarray, T defaultvalue)
        {
            // Overwrites every element in place. The count never changes, and a null list is
            // ignored.
            if (srcarray == null)
            {
                return;
            }

            for (int i = 0, size = srcarray.Count; i < size; ++i)
            {
                srcarray[i] = defaultvalue;
            }
        }

        /// <summary>
        /// Clears the specified srcarray.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="srcarray">The srcarray.</param>
        /// <param name="defaultvalue">The defaultvalue.</param>
        public static void Clear<T>(T[] srcarray, T defaultvalue)
        {
            if (srcarray == null)
            {
                return;
            }

            for (int i = 0, size = srcarray.Length; i < size; ++i)
            {
                srcarray[i] = defaultvalue;
            }
        }
        #endregion Clear

        #region Null Process

        /// <summary>
        /// Concats the including null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arrs">The arrs.</param>
        /// <returns></returns>
        public static List<T> ConcatIncludingNull<T>(params IEnumerable<T>[] arrs)
        {
            // Null sequences are skipped instead of throwing. ToList materializes the result, so
            // later changes to the inputs do not show in it.
            IEnumerable<T> result = new T[] { };
            foreach (IEnumerable<T> arr in arrs)
            {
                if (arr != null)
                {
                    result = result.Concat(arr);
                }
            }
            return result.ToList();
        }


        /// <summary>
        /// Orders the equals including null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool OrderEqualsIncludingNull<T>(IEnumerable<T> obj1, IEnumerable<T> obj2)
        {
            // Two nulls are equal and one null is unequal. Otherwise the sequences are compared
            // element by element with the default equality comparer.
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.SequenceEqual(obj2);
        }

        /// <summary>
        /// Ordereds the equals.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool OrderedEquals<T>(IEnumerable<T> obj1, IEnumerable<T> obj2)
        {
            // Each sequence is enumerated more than once (Count and then the walk), so a lazy
            // sequence must yield the same items on every pass.
            if (obj1 == null)
            {
                throw new ArgumentNullException("obj1");
            }
            if (obj2 == null)
            {
                throw new ArgumentNullException("obj2");
            }
            // Counts are checked first, so the loop below never has to tell a shorter sequence
            // from a mismatch.
            if (obj1.Count() != obj2.Count())
            {
                return false;
            }
            IEnumerator<T> iter1 = obj1.GetEnumerator();
            IEnumerator<T> iter2 = obj2.GetEnumerator();
            while (iter1.MoveNext() && iter2.MoveNext())
            {
                if (!object.Equals(iter1.Current, iter2.Current))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ordereds the equals.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool OrderedEquals<TKey, TValue>(IDictionary<TKey, IList<TValue>> obj1, IDictionary<TKey, IList<TValue>> obj2)
        {
            // Key sets must match in both directions, and then the lists under each key must be
            // equal according to CollectionEqualityComparer.
            if (obj1 == null)
            {
                throw new ArgumentNullException("obj1");
            }
            if (obj2 == null)
            {
                throw new ArgumentNullException("obj2");
            }
            if (obj1.Count != obj2.Count)
            {
                return false;
            }
            ICollection<TKey> keys1 = obj1.Keys;
            var keys2 = obj2.Keys;
            CollectionEqualityComparer<TValue> comparer = CollectionEqualityComparer<TValue>.Instance;
            foreach (TKey key1 in keys1)
            {
                if (!obj2.ContainsKey(key1))
                {
                    return false;
                }
            }
            foreach (TKey key2 in keys2)
            {
                if (!obj1.ContainsKey(key2))
                {
                    return false;
                }
            }
            foreach (TKey key1 in keys1)
            {
                if (!comparer.Equals(obj1[key1], obj2[key1]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uniques the collection equals including null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool UniqueCollectionEqualsIncludingNull<T>(IEnumerable<T> obj1, IEnumerable<T> obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return UniqueCollectionEquals(obj1, obj2);
        }

        /// <summary>
        /// Uniques the collection equals.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool UniqueCollectionEquals<T>(IEnumerable<T> obj1, IEnumerable<T> obj2)
        {
            // Set comparison intended for sequences without repeats. Intersect drops duplicates,
            // so any repeat makes the intersected count smaller than the original and the result
            // false. For example, {1,2,3} against {3,1,2} is true, but {1,1} against {1,1} is
            // false.
            if (obj1 == null)
            {
                throw new ArgumentNullException("obj1");
            }
            if (obj2 == null)
            {
                throw new ArgumentNullException("obj2");
            }
            if (obj1.Count() != obj2.Count())
            {
                return false;
            }
            IEnumerable<T> intersectedResults = obj1.Intersect(obj2);
            if (intersectedResults.Count() != obj1.Count())
            {
                return false;
            }
            return true;
        }
        #endregion Null Processes

        #region Dictionary
        /// <summary>
        /// Removes the specified predicate.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dict">The dict.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns></returns>
        public static int Remove<TKey, TValue>(Dictionary<TKey, TValue> dict, Func<TKey, bool> predicate)
        {
            // The matching keys are copied into a list first because a Dictionary cannot be
            // modified while its Keys are being enumerated. Returns the number of entries removed.
            if (dict == null)
            {
                throw new ArgumentNullException("dict");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            List<TKey> removeKeys = new List<TKey>(dict.Keys.Where(predicate));
            foreach (TKey key in removeKeys)
            {
                dict.Remove(key);
            }
            return removeKeys.Count;
        }

        /// <summary>
        /// Clones the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="src">The SRC.</param>
        /// <returns></returns>
        public static List<T> CloneList<T>(IList<T> src) where T : ICloneable
        {
            // Each element's Clone result is cast back to T, so how deep the copy goes depends on
            // T's Clone.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            List<T> result = new List<T>();
            foreach (T s in src)
            {
                result.Add((T)s.Clone());
            }
            return result;
        }

        /// <summary>
        /// Clones the specified SRC.
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <returns></returns>
        public static Collection<string> Clone(IEnumerable<string> src)
        {
            // Copies the string references into a new collection, so adding or removing items
            // later does not affect src.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            Collection<string> result = new Collection<string>();
            foreach (var s in src)
            {
                result.Add(s);
            }
            return result;
        }

        /// <summary>
        /// Creates the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="keyvalues">The keyvalues.</param>
        /// <returns></returns>
        public static Dictionary<TKey, TValue> CreateDictionary<TKey, TValue>(params object[] keyvalues)
        {
            // Arguments alternate key, value, key, value, and an odd count throws. Each item is
            // cast to TKey or TValue, so an argument of the wrong type throws
            // InvalidCastException.
            if (keyvalues.Length % 2 != 0)
            {
                throw new ArgumentException("No complete input.");
            }
            Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
            for (int i = 0; i < keyvalues.Length; i += 2)
            {
                dict.Add((TKey)keyvalues[i], (TValue)keyvalues[i + 1]);
            }
            return dict;
        }

        /// <summary>
        /// Dictionaries the equals including null.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool DictionaryEqualsIncludingNull<TKey, TValue>(IDictionary<TKey, TValue> obj1, IDictionary<TKey, TValue> obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }
            return DictionaryEquals(obj1, obj2);
        }

        /// <summary>
        /// Dictionaries the equals.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns></returns>
        public static bool DictionaryEquals<TKey, TValue>(IDictionary<TKey, TValue> obj1, IDictionary<TKey, TValue> obj2)
        {
            // Keys are compared as sets first, and then the value under each key is compared with
            // ObjectHelper.Equals.
            if (obj1 == null)
            {
                throw new ArgumentNullException("obj1");
            }
            if (obj2 == null)
            {
                throw new ArgumentNullException("obj2");
            }
            if (!UniqueCollectionEquals<TKey>(obj1.Keys, obj2.Keys))
            {
                return false;
            }
            foreach (TKey key in obj1.Keys)
            {
                if (!ObjectHelper.Equals<TValue>(obj1[key], obj2[key]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the variable value.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dict">The dict.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static TValue GetVariableValue<TKey, TValue>(Dictionary<TKey, object> dict, TKey key, TValue defaultValue)
        {
            // A null dictionary or a missing key gives defaultValue. A stored value that is not a
            // TValue throws from the cast instead of falling back.
            if (dict == null)
            {
                return defaultValue;
            }
            return dict.ContainsKey(key) ? (TValue)(dict[key]) : defaultValue;
        }

        /// <summary>
        /// 查找两个集合的差异
        /// </summary>
        /// <typeparam name="T">The type of the T.</typeparam>
        /// <param name="oldCollection">The old collection.</param>
        /// <param name="newCollection">The new collection.</param>
        /// <param name="founder">The founder.</param>
        /// <param name="compare">The compare.</param>
        /// <returns></returns>
        public static CollectionDiff<T> DiffCollection<T>(IList<T> oldCollection, IList<T> newCollection, Func<IList<T>, T, T> founder, Func<T, T, bool> compare) where T : class
        {
            // founder returns the counterpart of an item from the given list, or null if there is
            // none. compare returns true when two matched items are equal. Null inputs return
            // null, not an empty diff.
            if (null == oldCollection || null == newCollection)
            {
                return null;
            }

            CollectionDiff<T> result = new CollectionDiff<T>();
            foreach (T newObject in newCollection)
            {
                T found = founder(oldCollection, newObject);
                if (null == found)
                {
                    result.IncreaseObjects.Add(newObject);
                }
                else if (!compare(found, newObject))
                {
                    result.UpdateObjects.Add(new CollectionUpdateDiffObject<T> { OldObject = found, NewObject = newObject });
                }
            }

            // The second pass looks up each old item in the new list and only collects deletions,
            // because changed pairs were already recorded in the first pass.
            foreach (T oldObject in oldCollection)
            {
                T found = founder(newCollection, oldObject);
                if (null == found)
                {
                    result.DeleteObjects.Add(oldObject);
                }
            }
            return result;
        }
        #endregion Dictionary
    }
}
