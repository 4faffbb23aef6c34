// Stand-in for Nancy 2.x (Nancy.Bootstrapper): finds the application's types the way Nancy does,
// in the assemblies that reference Nancy, whether already loaded or lying in the application folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Nancy.Bootstrapper
{
    public static class AppDomainAssemblyTypeScanner
    {
        private static readonly object Sync = new object();

        private static readonly string NancyAssemblyName = typeof(INancyModule).Assembly.GetName().Name;

        private static bool _binFolderLoaded;

        /// <summary>
        /// The loaded assemblies that reference Nancy (Nancy itself left out), after loading those
        /// of the application folder that do.
        /// </summary>
        public static IEnumerable<Assembly> Assemblies
        {
            get
            {
                LoadAssembliesReferencingNancy();
                return AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && !a.ReflectionOnly && ReferencesNancy(a))
                    .ToList();
            }
        }

        /// <summary>
        /// Concrete types of the application assemblies assignable to <typeparamref name="T"/>.
        /// </summary>
        public static IEnumerable<Type> TypesOf<T>()
        {
            return Assemblies
                .SelectMany(GetLoadableTypes)
                .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters)
                .Distinct()
                .ToList();
        }

        private static bool ReferencesNancy(Assembly assembly)
        {
            if (assembly.GetName().Name == NancyAssemblyName)
                return false;
            try
            {
                return assembly.GetReferencedAssemblies().Any(r => r.Name == NancyAssemblyName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
            catch (Exception)
            {
                return Enumerable.Empty<Type>();
            }
        }

        private static void LoadAssembliesReferencingNancy()
        {
            lock (Sync)
            {
                if (_binFolderLoaded)
                    return;
                _binFolderLoaded = true;

                var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name), StringComparer.OrdinalIgnoreCase);
                var folder = AppDomain.CurrentDomain.BaseDirectory;
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    return;

                var files = Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe"));
                foreach (var file in files)
                {
                    try
                    {
                        var name = AssemblyName.GetAssemblyName(file);
                        if (loaded.Contains(name.Name) || name.Name == NancyAssemblyName)
                            continue;
                        var inspected = Assembly.ReflectionOnlyLoadFrom(file);
                        if (!inspected.GetReferencedAssemblies().Any(r => r.Name == NancyAssemblyName))
                            continue;
                        Assembly.Load(name);
                        loaded.Add(name.Name);
                    }
                    catch (Exception)
                    {
                        // Not a .NET assembly, or one that cannot be loaded here: not part of the
                        // application Nancy serves.
                    }
                }
            }
        }
    }

    public class BootstrapperException : Exception
    {
        public BootstrapperException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The bootstrapper Nancy uses when none is given: the application's own (the most derived one
    /// when they inherit from each other), else <see cref="DefaultNancyBootstrapper"/>.
    /// </summary>
    public static class NancyBootstrapperLocator
    {
        private static INancyBootstrapper _bootstrapper;

        public static INancyBootstrapper Bootstrapper
        {
            get { return _bootstrapper ?? (_bootstrapper = LocateBootstrapper()); }
            set { _bootstrapper = value; }
        }

        private static INancyBootstrapper LocateBootstrapper()
        {
            var candidates = AppDomainAssemblyTypeScanner.TypesOf<INancyBootstrapper>()
                .Where(t => t.GetConstructor(Type.EmptyTypes) != null)
                .ToList();

            var mostDerived = candidates.Where(c => !candidates.Any(other => other != c && c.IsAssignableFrom(other))).ToList();
            if (mostDerived.Count > 1)
                throw new BootstrapperException("Located multiple bootstrappers: " + string.Join(", ", mostDerived.Select(t => t.FullName)) +
                                                ". Either remove the unused ones or pass one to the host.");

            return mostDerived.Count == 1
                ? (INancyBootstrapper)Activator.CreateInstance(mostDerived[0])
                : new DefaultNancyBootstrapper();
        }
    }
}
