// Stand-in for Autofac.Extras.DynamicProxy's InterceptAttribute (the package is not served here).
// It only keeps the interceptor type that the attribute names; no proxy is built.
using System;

namespace Autofac.Extras.DynamicProxy
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class InterceptAttribute : Attribute
    {
        public InterceptAttribute(Type interceptorServiceType)
        {
            InterceptorServiceType = interceptorServiceType;
        }

        public Type InterceptorServiceType { get; }
    }
}
