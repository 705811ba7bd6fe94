/*
 * Extends ISheetInfo with Width and Height. ITabularDataIndexed.GetVariableDataColl requires this
 * indexed form of the sheet key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6d6aa72f-ee0f-4d68-9454-b960ad3d52b7")]
    public interface ISheetIndexedInfo : ISheetInfo
    {
        /// <summary>
        /// The base members are redeclared with new, in the base order, because an imported COM
        /// interface does not get its base's vtable slots from .NET. These three fill the first
        /// slots, and Width and Height follow.
        /// </summary>
        new string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        new string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        new IQualifierIter QualifierList
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
