/*
 * Declares parameterless, single-argument and value-returning delegate types.
 */
namespace Quavito.Hematology.Utility
{
    public delegate void MethodHandle();

    public delegate void MethodHandle<T>(T args);

    public delegate T MethodInvokeHandle<T>();
}
