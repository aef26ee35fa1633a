/*
 * Wraps .NET reflection: it loads assemblies from file paths, creates instances, invokes instance
 * and static methods, and reads and writes properties by name. The static-method and property
 * helpers catch exceptions, log them through Outputer and return null or do nothing.
 * CreateInstance and the InvokeMethod overloads let exceptions reach the caller. No state is kept
 * between calls, and each overload taking a dll path calls Assembly.LoadFile itself.
 */
using System;
using System.Reflection;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class ReflectionUtil
    {
        /// <summary>
        /// Loads the assembly from a file path (Assembly.LoadFile needs an absolute path) and
        /// creates className with its public parameterless constructor. It returns null when the
        /// assembly has no such type, and load errors propagate.
        /// </summary>
        public static object CreateInstance(string dllName, string className)
        {
            Assembly assembly = Assembly.LoadFile(dllName);
            object instance = assembly.CreateInstance(className);
            return instance;
        }

        /// <summary>
        /// Same as the overload above but picks the constructor that matches args; passing false
        /// makes the type-name lookup case-sensitive.
        /// </summary>
        public static object CreateInstance(string dllName, string className, params object[] args)
        {
            Assembly assembly = Assembly.LoadFile(dllName);
            object instance = assembly.CreateInstance(className, false, BindingFlags.CreateInstance, null, args, null, null);
            return instance;
        }

        public static object CreateGenericInstance(string dllName, string className)
        {
            return null;
        }

        /// <summary>
        /// Calls an instance method by name on target, and the default binder chooses among
        /// overloads from the runtime types of args. Exceptions reach the caller, including a
        /// TargetInvocationException wrapping one thrown by the method itself.
        /// </summary>
        public static object InvokeMethod(Type type, string methodName, object target, params object[] args)
        {
            object ret = type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, target, args);
            return ret;
        }

        /// <summary>
        /// Creates a throwaway instance of className only to get its Type, so the class needs a
        /// public parameterless constructor even when a target is passed. The method then runs on
        /// target when it is not null, otherwise on the new instance.
        /// </summary>
        public static object InvokeMethod(string dllName, string className, string methodName, object target, params object[] args)
        {
            object _target = CreateInstance(dllName, className);
            Type type = _target.GetType();

            object ret = type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, target ?? _target, args);
            return ret;
        }

        /// <summary>
        /// Returns null both when the static method returns null or is void and when any step
        /// fails; failures show only in the log.
        /// </summary>
        public static object InvokeStaticMethod(string dllName, string className, string methodName, params object[] args)
        {
            try
            {
                Assembly assembly = Assembly.LoadFile(dllName);
                Type type = assembly.GetType(className);
                object ret = InvokeStaticMethod(type, methodName, args);
                return ret;
            }
            catch (Exception e)
            {
                Outputer.WriteLine("[Sam.Roe@ReflectionUtil]", "InvokeStaticMethod {0}", e);
                return null;
            }
        }

        public static object InvokeStaticMethod(string dllName, string className, string methodName, Type[] types, params object[] args)
        {
            try
            {
                Assembly assembly = Assembly.LoadFile(dllName);
                Type type = assembly.GetType(className);
                object ret = InvokeStaticMethod(type, methodName, types, args);
                return ret;
            }
            catch (Exception e)
            {
                Outputer.WriteLine("[Sam.Roe@ReflectionUtil]", "InvokeStaticMethod {0}", e);
                return null;
            }
        }

        /// <summary>
        /// GetMethod(name) finds public methods only and throws when the name is overloaded, which
        /// the catch turns into null; the overload taking types handles overloaded names.
        /// </summary>
        public static object InvokeStaticMethod(Type type, string methodName, params object[] args)
        {
            try
            {
                MethodInfo methodInfo = type.GetMethod(methodName);
                object ret = methodInfo.Invoke(null, args);
                return ret;
            }
            catch (Exception e)
            {
                Outputer.WriteLine("[Sam.Roe@ReflectionUtil]", "InvokeStaticMethod {0}", e);
                return null;
            }
        }

        /// <summary>
        /// Selects the public method whose parameter types match types exactly and in order, so an
        /// overloaded name resolves to one method.
        /// </summary>
        public static object InvokeStaticMethod(Type type, string methodName, Type[] types, object[] args)
        {
            try
            {
                MethodInfo methodInfo = type.GetMethod(methodName, types);
                object ret = methodInfo.Invoke(null, args);
                return ret;
            }
            catch (Exception e)
            {
                Outputer.WriteLine("[Sam.Roe@ReflectionUtil]", "InvokeStaticMethod {0}", e);
                return null;
            }
        }

        /// <summary>
        /// A missing property leaves pi null, and the resulting exception is logged and turned into
        /// a null result.
        /// </summary>
        public static object GetProperty(Type type, string propertyName, object target)
        {
            try
            {
                PropertyInfo pi = type.GetProperty(propertyName);
                object ret = pi.GetValue(target, null);
                return ret;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Alex.Doe", ex);
            }
            return null;
        }

        /// <summary>
        /// Type.GetType with a name that is not assembly-qualified searches only the calling
        /// assembly and mscorlib, so other types need the dll overload below or a qualified name.
        /// </summary>
        public static object GetStaticProperty(string className, string propertyName)
        {
            try
            {
                Type type = Type.GetType(className);
                PropertyInfo pi = type.GetProperty(propertyName);
                object ret = pi.GetValue(null, null);
                return ret;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Alex.Doe", ex);
            }
            return null;
        }

        public static object GetStaticProperty(string dllName, string className, string propertyName)
        {
            try
            {
                Assembly assembly = Assembly.LoadFile(dllName);
                Type type = assembly.GetType(className);
                PropertyInfo pi = type.GetProperty(propertyName);
                object ret = pi.GetValue(null, null);
                return ret;
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Alex.Doe", ex);
            }
            return null;
        }

        /// <summary>
        /// A missing property makes pi null, and the resulting exception is only logged, so the
        /// call returns without setting anything.
        /// </summary>
        public static void SetProperty(Type type, string propertyName, object target, object value)
        {
            try
            {
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(target, value, null);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Alex.Doe", ex);
            }
        }

        /// <summary>
        /// Unlike SetProperty, a missing property is checked for and skipped without logging.
        /// </summary>
        public static void SetStaticProperty(string className, string propertyName, object value)
        {
            try
            {
                Type type = Type.GetType(className);
                PropertyInfo pi = type.GetProperty(propertyName);
                if (pi != null)
                {
                    pi.SetValue(null, value, null);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Alex.Doe", ex);
            }
        }

        public static void SetStaticProperty(string dllName, string className, string propertyName, object value)
        {
            try
            {
                Assembly assembly = Assembly.LoadFile(dllName);
                Type type = assembly.GetType(className);
                PropertyInfo pi = type.GetProperty(propertyName);
                if (pi != null)
                {
                    pi.SetValue(null, value, null);
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Alex.Doe", ex);
            }
        }
    }
}
