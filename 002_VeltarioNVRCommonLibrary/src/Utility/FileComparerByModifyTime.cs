/*
 * Two IComparer implementations order FileInfo and DirectoryInfo objects by last write time,
 * earliest first, for non-generic sorts such as Array.Sort. Each one casts with 'as', so both
 * arguments must be of the matching type or the comparison throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// 自定义比较器
    /// </summary>
    public class FileComparerByModifyTime : IComparer
    {
        //自定义比较器
        int IComparer.Compare(object o1, object o2)
        {
            FileInfo fi1 = o1 as FileInfo;
            FileInfo fi2 = o2 as FileInfo;
            return fi1.LastWriteTime.CompareTo(fi2.LastWriteTime);
        }
    }

    /// <summary>
    /// 自定义比较器
    /// </summary>
    public class DirectoryComparerByModifyTime : IComparer
    {
        //自定义比较器
        int IComparer.Compare(object o1, object o2)
        {
            DirectoryInfo di1 = o1 as DirectoryInfo;
            DirectoryInfo di2 = o2 as DirectoryInfo;
            return di1.LastWriteTime.CompareTo(di2.LastWriteTime);
        }
    }
}
