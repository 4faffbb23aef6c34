// Stand-in for Ninject 3.x: the Get/TryGet/GetAll extension methods on IResolutionRoot.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Parameters;

namespace Ninject
{
    /// <summary>
    /// In this stub every overload selects bindings by name only; Ninject also offers overloads
    /// taking a Func&lt;IBindingMetadata, bool&gt; constraint, which are absent here.
    /// </summary>
    public static class ResolutionExtensions
    {
        public static T Get<T>(this IResolutionRoot root, params IParameter[] parameters)
        {
            return (T)root.Resolve(typeof(T), null, parameters, false);
        }

        public static T Get<T>(this IResolutionRoot root, string name, params IParameter[] parameters)
        {
            return (T)root.Resolve(typeof(T), name, parameters, false);
        }

        public static object Get(this IResolutionRoot root, Type service, params IParameter[] parameters)
        {
            return root.Resolve(service, null, parameters, false);
        }

        public static object Get(this IResolutionRoot root, Type service, string name, params IParameter[] parameters)
        {
            return root.Resolve(service, name, parameters, false);
        }

        public static T TryGet<T>(this IResolutionRoot root, params IParameter[] parameters)
        {
            var instance = root.Resolve(typeof(T), null, parameters, true);
            return instance == null ? default(T) : (T)instance;
        }

        public static T TryGet<T>(this IResolutionRoot root, string name, params IParameter[] parameters)
        {
            var instance = root.Resolve(typeof(T), name, parameters, true);
            return instance == null ? default(T) : (T)instance;
        }

        public static object TryGet(this IResolutionRoot root, Type service, params IParameter[] parameters)
        {
            return root.Resolve(service, null, parameters, true);
        }

        public static IEnumerable<T> GetAll<T>(this IResolutionRoot root, params IParameter[] parameters)
        {
            return root.ResolveAll(typeof(T), null, parameters).Cast<T>();
        }

        public static IEnumerable<T> GetAll<T>(this IResolutionRoot root, string name, params IParameter[] parameters)
        {
            return root.ResolveAll(typeof(T), name, parameters).Cast<T>();
        }

        public static IEnumerable<object> GetAll(this IResolutionRoot root, Type service, params IParameter[] parameters)
        {
            return root.ResolveAll(service, null, parameters);
        }

        public static bool CanResolve<T>(this IResolutionRoot root)
        {
            return root.CanResolve(typeof(T), null);
        }
    }
}
