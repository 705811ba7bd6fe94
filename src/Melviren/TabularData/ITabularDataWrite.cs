/*
 * Provides the writable form of the tabular data. It keeps every read member of
 * ITabularDataIndexed and adds renaming, setting the description and editing qualifiers at the top
 * level, plus getting, adding and removing sheets as ISheet objects. Sheets are picked by an
 * ISheetInfo from the sheet iterator. ISheet then carries edits down to variables and rows, and
 * IVariable carries them to single values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    /// <summary>
    /// Both base interfaces are listed, but the vtable follows only the order declared here: the
    /// redeclared read members come first, in the ITabularDataIndexed order, and the write members
    /// come after them.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("75d7eae7-38ff-48fb-abfe-30df63c0936c")]
    public interface ITabularDataWrite : ITabularDataIndexed, ITabularData
    {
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IVariableDataColl GetVariableDataColl([MarshalAs(UnmanagedType.Interface), In] ISheetIndexedInfo p_sheet, [MarshalAs(UnmanagedType.Interface), In] IVariableIndexedInfo p_var);

        /// <summary>
        /// Name and Description are set through methods here, whereas ISheet.Description and
        /// IVariable.Name use property setters. Either form takes one native slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetName([MarshalAs(UnmanagedType.BStr), In] string p_name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDescription([MarshalAs(UnmanagedType.BStr), In] string p_desc);

        /// <summary>
        /// Qualifiers are added as IQualifier objects but removed and changed by the name string
        /// passed as p_qname. The same three-method pattern appears on ISheet and IVariable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddQualifier([MarshalAs(UnmanagedType.Interface), In] IQualifier qualifier);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveQualifier([MarshalAs(UnmanagedType.BStr), In] string p_qname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChangeQualifier([MarshalAs(UnmanagedType.BStr), In] string p_qname, [MarshalAs(UnmanagedType.BStr), In] string p_newQualification);

        /// <summary>
        /// GetSheet needs an ISheetInfo key, and RemoveSheet takes the same kind of key. AddSheet
        /// returns the new sheet's ISheet directly, given a name and a qualifier iterator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISheet GetSheet([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheetinfo);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISheet AddSheet([MarshalAs(UnmanagedType.BStr), In] string name, [MarshalAs(UnmanagedType.Interface), In] IQualifierIter p_qualifiers);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveSheet([MarshalAs(UnmanagedType.Interface), In] ISheetInfo p_sheetinfo);
    }
}
