// Stand-in for AOT.MonoPInvokeCallbackAttribute (Unity engine): marks a static method that native
// code calls back; the .NET runtime needs no such mark, so it only carries the delegate type.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
