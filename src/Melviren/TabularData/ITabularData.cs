/*
 * Provides the read side of a tabular data source over COM: a top-level name, description and
 * qualifiers, the sheets through GetSheetInfoIter, and for each sheet the primary variable, the
 * variable list and the data iterator for one variable. An ISheetInfo from the sheet iterator, and
 * an IVariableInfo for that sheet, are the keys passed back into the later calls. Lookups
 * therefore go from the data source to a sheet to a variable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("515b40e3-dcb2-4180-a5b8-8fe55cbbb13a")]
    public interface ITabularData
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

        IQualifierIter QualifierList
        {
            [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISheetInfoIter GetSheetInfoIter();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableInfo GetPrimaryVariableInfo([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableInfoIter GetVariableInfoIter([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheet);

        /// <summary>
        /// Needs both keys together: a sheet from GetSheetInfoIter and a variable info for that
        /// sheet, such as one from GetVariableInfoIter or GetPrimaryVariableInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableDataIter GetVariableDataIter([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheet, [MarshalAs(UnmanagedType.Interface), In] IVariableInfo p_var);
    }
}
