/*
 * Orders FileInfo objects by creation time, earliest first, for non-generic sorts that take an
 * IComparer; both arguments must be FileInfo.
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
    public class FileComparerByCreationTime : IComparer
    {
        //自定义比较器
        int IComparer.Compare(object o1, object o2)
        {
            FileInfo fi1 = o1 as FileInfo;
            FileInfo fi2 = o2 as FileInfo;
            return fi1.CreationTime.CompareTo(fi2.CreationTime);
        }
    }
}
