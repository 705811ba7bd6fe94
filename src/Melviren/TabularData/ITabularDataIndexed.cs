/*
 * Extends ITabularData with GetVariableDataColl, which returns a variable's data as a collection
 * addressed by index rather than as an iterator. That call requires the indexed forms of the sheet
 * and variable keys.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4afcd0a4-f838-4a8b-bb21-f2d0c0f017f9")]
    public interface ITabularDataIndexed : ITabularData
    {
        /// <summary>
        /// Every ITabularData member is redeclared with new, in the same order, so that they fill
        /// the first vtable slots. .NET COM interop does not carry base members into a derived
        /// imported interface, so leaving one out or reordering them would shift
        /// GetVariableDataColl onto a different native method.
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new ISheetInfoIter GetSheetInfoIter();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IVariableInfo GetPrimaryVariableInfo([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IVariableInfoIter GetVariableInfoIter([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IVariableDataIter GetVariableDataIter([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheet, [MarshalAs(UnmanagedType.Interface), In] IVariableInfo p_var);

        /// <summary>
        /// Unlike the methods above, this one takes ISheetIndexedInfo and IVariableIndexedInfo. A
        /// plain ISheetInfo must therefore be cast first, and that cast is a QueryInterface that
        /// throws InvalidCastException if the native object lacks the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableDataColl GetVariableDataColl([MarshalAs(UnmanagedType.Interface), In] ISheetIndexedInfo p_sheet, [MarshalAs(UnmanagedType.Interface), In] IVariableIndexedInfo p_var);
    }
}
