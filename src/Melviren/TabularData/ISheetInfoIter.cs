/*
 * Walks the sheets of a tabular data source as ISheetInfo objects through MoveNext, Current and
 * Reset. ITabularData.GetSheetInfoIter returns it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("db9a087d-3b6f-4282-bb17-1868afc1781f")]
    public interface ISheetInfoIter
    {
        /// <summary>
        /// With PreserveSig, the native return value, read as one byte, is the result; an HRESULT
        /// is not turned into an exception here.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Boolean MoveNext();

        ISheetInfo Current
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [PreserveSig]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Reset();
    }
}
