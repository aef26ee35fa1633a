/*
 * Keeps up to num T values as marshaled structures in one unmanaged block sized num ×
 * Marshal.SizeOf(T). Add writes at a moving cursor, Get reads by offset from the block start, and
 * Dispose frees that block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Veltario.NVR.Common.Biz
{
    public class CompactHeap<T> :IDisposable
        where T:new()
    {
        private int _count = 0;
        private int _size = 0;
        private IntPtr _ptrTemp;
        private IntPtr _ptrHeap;
        private int _typeSize;
        private Type _type;
        private T _t;

        public CompactHeap(int num)
        {
            _size = num;
            _t = new T();
            _type = _t.GetType();
            // The T instance only supplies the size and the runtime type; e.g. a 12-byte struct
            // with num 100 gets 1200 bytes.
            _typeSize = Marshal.SizeOf(_t);
            _ptrTemp = Marshal.AllocHGlobal(_typeSize * num);
            _ptrHeap = _ptrTemp;
        }

        public int Count
        {
            get { return _count; }
        }

        public bool IsFull
        {
            get { return _count == _size; }
        }

        public void Add(T t)
        {
            // Callers must check IsFull first, since the write goes to the cursor whatever the
            // capacity.
            Marshal.StructureToPtr(t, _ptrTemp, false);
            _ptrTemp = new IntPtr(_ptrTemp.ToInt64() + _typeSize);
            _count++;
        }

        public T Get(int index)
        {
            // Index must be below Count; with 12-byte items, Get(3) reads at base + 36.
            IntPtr ptr = new IntPtr(_ptrHeap.ToInt64() + _typeSize * index);
            object t = Marshal.PtrToStructure(ptr, _type);

            return (T)t;
        }

        public List<T> GetRange(int startIndex, int stopIndex)
        {
            List<T> result = new List<T>();
            for (int i = startIndex; i < stopIndex; i++)
            {
                result.Add(Get(i));
            }
            return result;
        }

        public void Dispose()
        {
            _count = 0;
            // Frees the original base pointer, not the advanced cursor.
            Marshal.FreeHGlobal(_ptrHeap);
        }
    }
}
