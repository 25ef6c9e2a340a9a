using System;
/// <summary>
/// Sets up the P/Invoke Callback attribute in the cases that IL2CPP may not have set it up
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The Mono P/Invoke Callback
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type) { }
}
