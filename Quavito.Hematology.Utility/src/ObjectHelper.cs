/*
 * Shared helpers: equality checks that accept nulls, and disposal that logs every exception and
 * rethrows only critical ones. There are also comparisons of nullable values that place null first
 * or last.
 */
using System;
using System.Collections.Generic;
using LoggerNamespace = Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public static class ObjectHelper
    {
        /// <summary>
        /// 泛型equals
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1"></param>
        /// <param name="obje2"></param>
        /// <returns></returns>
        public static bool Equals<T>(T obj1, T obje2)
        {
            // The same reference, including two nulls, is equal, and exactly one null is not;
            // otherwise obj1.Equals decides. For value types the reference check never matches
            // because each argument is boxed separately, so Equals gives the answer.
            if (object.ReferenceEquals(obj1, obje2))
            {
                return true;
            }
            if (object.ReferenceEquals(obj1, null) || object.ReferenceEquals(obje2, null))
            {
                return false;
            }
            return obj1.Equals(obje2);
        }

        /// <summary>
        /// Follows the same rules as Equals&lt;T&gt; for untyped values; boxed int 2 and boxed
        /// double 2.0 are not equal, because their Equals checks the type.
        /// </summary>
        public static bool IsEqual(object value1, object value2)
        {
            if (object.ReferenceEquals(value1, value2))
            {
                return true;
            }
            if (object.ReferenceEquals(value1, null) || object.ReferenceEquals(value2, null))
            {
                return false;
            }
            return value1.Equals(value2);
        }

        /// <summary>
        /// 在释放和清空list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objects"></param>
        public static void SafeDisposeAndClear<T>(List<T> objects) where T : IDisposable
        {
            if (objects == null)
            {
                return;
            }
            // Every element is disposed before the list is cleared, even if some throw. A critical
            // exception rethrown by SafeDispose stops the loop and leaves the list uncleared.
            objects.ForEach(delegate(T o)
            {
                SafeDispose(o);
            });
            objects.Clear();
        }
        /// <summary>
        /// 安全释放对象
        /// </summary>
        public static void SafeDisposeAndClear<T>(ref T obj) where T : class,IDisposable
        {
            // The caller's variable is set to null only after disposal returns, so a rethrown
            // critical exception leaves it set.
            SafeDispose(obj);
            obj = null;
        }
        /// <summary>
        /// 安全释放对象
        /// </summary>
        public static void SafeDispose(IDisposable obj)
        {
            if (obj == null)
            {
                return;
            }

            try
            {
                obj.Dispose();
            }
            catch (Exception ex)
            {
                // Every exception is logged first. Only those that
                // ExceptionHelper.IsCritialException reports as critical are rethrown, and throw;
                // keeps the original stack trace.
                LoggerNamespace.GenericLogger<LoggerNamespace.ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        #region Compare

        /// <summary>
        /// 可空类型比较
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public static int CompareNullableNullPrior<TValue>(TValue? value1, TValue? value2, Comparison<TValue> compare) where TValue : struct
        {
            if (compare == null)
            {
                throw new ArgumentNullException("compare");
            }
            // A value counts as 1 and null as 0, so value1 null against value2 5 gives 0 - 1 = -1
            // and null sorts first. Two nulls are equal, and compare is called only when both have
            // values, though it must be non-null in every case.
            int temp = (value1.HasValue ? 1 : 0) - (value2.HasValue ? 1 : 0);
            if (temp != 0)
            {
                return temp;
            }
            if (!value1.HasValue)
            {
                return 0;
            }
            return compare(value1.Value, value2.Value);
        }

        /// <summary>
        /// 可空类型比较
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public static int CompareNullableNullNoprior<TValue>(TValue? value1, TValue? value2, Comparison<TValue> compare) where TValue : struct
        {
            if (compare == null)
            {
                throw new ArgumentNullException("compare");
            }
            // Here null counts as 1, so value1 null against value2 5 gives 1 - 0 = 1 and null
            // sorts last.
            int temp = (value1.HasValue ? 0 : 1) - (value2.HasValue ? 0 : 1);
            if (temp != 0)
            {
                return temp;
            }
            if (!value1.HasValue)
            {
                return 0;
            }
            return compare(value1.Value, value2.Value);
        }



        #endregion
    }
}
