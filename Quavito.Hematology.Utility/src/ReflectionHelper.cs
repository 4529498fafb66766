/*
 * Wraps reflection calls so that each listed exception is logged through
 * ExceptionLogger.RecordInfo and turned into a null result, while exceptions not listed still
 * propagate. The attribute readers start from ReadStaticFieldAttributes, which pairs each static
 * field with each TAttribute applied to it. ReadStaticAttributesList and ReadStaticAttributes then
 * replace each field with its current static value. ReadFields works on the instance fields of a
 * given object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Provides methods to access type by reflection.
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Returns null for a null type or any caught failure, so callers see the same null
        /// whatever the cause. args selects the constructor, and TargetInvocationException wraps an
        /// exception thrown by that constructor.
        /// </summary>
        public static object CreateInstance(Type type, params object[] args)
        {
            if (type == null)
            {
                return null;
            }
            // Derived exception types are caught before their bases (ArgumentNullException before
            // ArgumentException, MissingMethodException and MethodAccessException before
            // MemberAccessException). C# rejects a catch that comes after the catch for its base
            // type.
            try
            {
                return Activator.CreateInstance(type, args);
            }
            catch (ArgumentNullException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (NotSupportedException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (TargetInvocationException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (MissingMethodException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (MethodAccessException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (MemberAccessException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (InvalidComObjectException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (COMException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (TypeLoadException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }

        /// <summary>
        /// Type.GetType already returns null for a name it cannot find. The catches cover a null
        /// name and assembly load failures.
        /// </summary>
        public static Type GetType(string typeName)
        {
            try
            {
                return Type.GetType(typeName);
            }
            catch (ArgumentNullException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (TargetInvocationException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (TypeLoadException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (System.IO.FileLoadException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (BadImageFormatException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }

        /// <summary>
        /// Assembly.LoadFile throws ArgumentException for a relative path, so callers must pass an
        /// absolute one.
        /// </summary>
        public static Assembly LoadFile(string path)
        {
            try
            {
                return Assembly.LoadFile(path);
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (System.IO.FileLoadException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (System.IO.FileNotFoundException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (BadImageFormatException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }

        /// <summary>
        /// On ReflectionTypeLoadException the whole result is null; the partially loaded types
        /// carried by the exception are not returned.
        /// </summary>
        public static Type[] GetTypes(Module module)
        {
            if (module == null)
            {
                return null;
            }
            try
            {
                return module.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
            catch (SecurityException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }

        public static List<KeyValuePair<FieldInfo, TAttribute>> ReadStaticFieldAttributes<TAttribute>(Type type)
            where TAttribute : Attribute
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            List<KeyValuePair<FieldInfo, TAttribute>> list = new List<KeyValuePair<FieldInfo, TAttribute>>();
            // Without FlattenHierarchy this returns only static fields declared on type itself,
            // both public and non-public.
            foreach (FieldInfo fi in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                // GetCustomAttributes with a type filter returns only TAttribute instances,
                // ignoring inherited ones. A field that carries several of them yields one pair
                // per attribute.
                object[] attributes = fi.GetCustomAttributes(typeof(TAttribute), false);
                IEnumerable<TAttribute> selection = attributes.Select(delegate(object o)
                {
                    return o as TAttribute;
                });
                foreach (TAttribute ta in selection)
                {
                    list.Add(new KeyValuePair<FieldInfo, TAttribute>(fi, ta));
                }
            }

            return list;
        }

        /// <summary>
        /// GetValue(null) reads the static field's current value. A value that is not a TKey throws
        /// InvalidCastException, and duplicates are kept in order.
        /// </summary>
        public static List<KeyValuePair<TKey, TAttribute>> ReadStaticAttributesList<TKey, TAttribute>(Type type)
            where TAttribute : Attribute
        {
            List<KeyValuePair<FieldInfo, TAttribute>> allKeyValuePairs = ReadStaticFieldAttributes<TAttribute>(type);
            List<KeyValuePair<TKey, TAttribute>> result = new List<KeyValuePair<TKey, TAttribute>>();
            foreach (KeyValuePair<FieldInfo, TAttribute> pair in allKeyValuePairs)
            {
                TKey info = (TKey)pair.Key.GetValue(null);
                TAttribute attribute = pair.Value;
                result.Add(new KeyValuePair<TKey, TAttribute>(info, attribute));
            }
            return result;
        }

        /// <summary>
        /// Reads the static attributes.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static Dictionary<TKey, TAttribute> ReadStaticAttributes<TKey, TAttribute>(Type type)
            where TAttribute : Attribute
        {
            // Dictionary.Add throws ArgumentException when two fields hold the same value, or when
            // one field carries several TAttribute instances. A null value used as a key throws
            // ArgumentNullException.
            List<KeyValuePair<FieldInfo, TAttribute>> allKeyValuePairs = ReadStaticFieldAttributes<TAttribute>(type);
            Dictionary<TKey, TAttribute> result = new Dictionary<TKey, TAttribute>();
            foreach (KeyValuePair<FieldInfo, TAttribute> kvp in allKeyValuePairs)
            {
                result.Add((TKey)kvp.Key.GetValue(null), kvp.Value);
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null instance. Only fields declared on the runtime type are scanned,
        /// so fields inherited from base classes are skipped.
        /// </summary>
        public static List<TObject> ReadFields<TAttribute, TObject>(object instance)
            where TAttribute : Attribute
        {
            if (instance == null)
            {
                return null;
            }
            Type type = instance.GetType();
            FieldInfo[] fis = type.GetFields(BindingFlags.DeclaredOnly |
                                BindingFlags.Instance |
                                BindingFlags.NonPublic |
                                BindingFlags.Public);
            List<TObject> result = new List<TObject>();
            foreach (FieldInfo fi in fis)
            {
                object[] attributes = fi.GetCustomAttributes(typeof(TAttribute), false);
                IEnumerable<TAttribute> falseResult = attributes.Select(delegate(object o)
                {
                    return o as TAttribute;
                });

                // A field qualifies when it carries at least one TAttribute.
                bool isPropertyInvokeTarget = falseResult.Count() > 0;
                if (isPropertyInvokeTarget)
                {
                    object invokeTarget = fi.GetValue(instance);
                    // A null field value fails the is test, so it is never added.
                    if (invokeTarget is TObject)
                    {
                        result.Add((TObject)invokeTarget);
                    }
                }
            }
            return result;
        }
    }
}
