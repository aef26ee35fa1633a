/*
 * Declares delegate types that fix the signatures of callbacks and events used elsewhere in the
 * library. They cover parameterless actions and combinations of int, bool, string, object,
 * pointer, IntPtr and DateTime arguments, with void, int, long or bool results. Nothing here
 * invokes them.
 */
using System;

namespace Veltario.NVR.CommonLibrary.Biz
{
    public delegate void DelegateNone();
    public delegate void DelegateInt(int arg0);
    public delegate void DelegateOfDoubleInt(int args0, int args1);
    /// <summary>
    /// Returns an int and also passes a second int back through the out parameter, which every
    /// target method must assign.
    /// </summary>
    public delegate int DelegateOfDoubleIntReturnInt(int args0, out int args1);
    public delegate bool DelegateOfDoubleIntReturnBoolean(int args0, int args1, string args2);
    public delegate bool DelegateReturnBoolen();
    public delegate void DelegateOfBoolean(bool arg0);
    public delegate void DelegateOfString(string arg0);
    public delegate void DelegateOfStringBoolean(string arg0, bool arg1);
    public delegate void DelegateOfBooleanInt(bool arg0, int arg1);
    public delegate void DelegateOfObjectBool(object arg0, bool arg1);
    public delegate void DelegateOfObjectInt(object arg0, int arg1);
    public delegate bool DelegateOfBooleanReturnBoolen(bool arg0);
    public delegate bool DelegateOfStringRetrunBoolean(string arg0);
    /// <summary>
    /// A raw uint pointer parameter needs the unsafe modifier, so any project that implements or
    /// invokes this delegate must allow unsafe code.
    /// </summary>
    public unsafe delegate void DelegateOfUintPointer(uint* arg0);
    public delegate void DelegateOfIntPtr(IntPtr arg0);
    public delegate void DelegateOfIntDateTime(int arg0, DateTime arg1);
    public delegate void DelegateOfStringUint(string deviceId, uint dateTime);
    public delegate void DelegateOfTripleIntDateTime(int args0, int args1, int args2, DateTime arg3);

    public delegate void DelegateOfStringString(string arg0, string arg1);
    public delegate void DelegateOfDoubleIntString(int args0, int args1, string args2);

    public delegate int DelegateOfNullReturnInt();
    public delegate long DelegateOfNullReturnLong();
}
