/*
 * Calls a method of a class in another part of the program by name (ManualDistribute.dll,
 * PrintTemplate.dll). The assembly is looked for in the program's folder; one already loaded in the
 * application domain is reused, and otherwise it is loaded through the normal load context, so that
 * the arguments' types (lists of PrintTemplate models, the navigation form) are the very types the
 * method expects. The class is created with its parameterless constructor (unless the method is
 * static) and the public method whose name matches and whose parameters accept the arguments is
 * called. Its return value comes back in result (null for a void method). A failure to find the
 * assembly, class or method, or an exception thrown by the method, reaches the caller as that
 * exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace PosCommons.Moudule.DLL
{
    public static class DllInvoke
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static void Invoke(string dll, string typeName, string method, object[] args, out object result)
        {
            result = null;
            if (args == null)
            {
                args = new object[0];
            }

            Assembly assembly = LoadAssembly(dll);
            Type type = assembly.GetType(typeName, true);
            MethodInfo mi = FindMethod(type, method, args);
            if (mi == null)
            {
                throw new MissingMethodException(typeName, method);
            }

            object target = mi.IsStatic ? null : Activator.CreateInstance(type);
            try
            {
                result = mi.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                logger.Error(ex.InnerException, "DllInvoke " + dll + " " + typeName + "." + method);
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private static Assembly LoadAssembly(string dll)
        {
            string name = Path.GetFileNameWithoutExtension(dll);
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
            if (loaded != null)
            {
                return loaded;
            }

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll);
            try
            {
                return Assembly.Load(AssemblyName.GetAssemblyName(path));
            }
            catch (FileLoadException)
            {
                return Assembly.LoadFrom(path);
            }
        }

        private static MethodInfo FindMethod(Type type, string method, object[] args)
        {
            foreach (MethodInfo mi in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (mi.Name != method)
                {
                    continue;
                }
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length != args.Length)
                {
                    continue;
                }
                bool match = true;
                for (int i = 0; i < ps.Length && match; i++)
                {
                    if (args[i] == null)
                    {
                        match = !ps[i].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[i].ParameterType) != null;
                    }
                    else
                    {
                        match = ps[i].ParameterType.IsInstanceOfType(args[i]);
                    }
                }
                if (match)
                {
                    return mi;
                }
            }
            return null;
        }
    }
}
