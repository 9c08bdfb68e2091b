using System;

/// <summary>
/// Marks a managed method that native code calls back through a function
/// pointer (e.g. as listeners or callbacks).
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The type argument names the callback's delegate type. The attribute does not store it.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
