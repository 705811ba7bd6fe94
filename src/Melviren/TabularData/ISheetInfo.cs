/*
 * Gives a read-only COM view of a sheet's name, description and qualifier iterator. ISheetInfoIter
 * yields it, and ITabularData takes it back as the key that picks a sheet.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("240a21a5-000d-4fdf-82ee-2b8321863d6c")]
    public interface ISheetInfo
    {
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Each getter is one vtable slot in the order shown, with strings returned as BSTRs and
        /// the list as an interface pointer.
        /// </summary>
        IQualifierIter QualifierList
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
