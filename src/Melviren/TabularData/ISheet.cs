/*
 * Declares a COM interface, reached through IUnknown and bound by vtable slot, for editing one
 * sheet. It can look up, add and remove variables, add and remove rows by index, add, remove or
 * change qualifiers, and set a description. ITabularDataWrite.GetSheet and AddSheet return it, and
 * GetVariable and AddVariable hand out IVariable objects for editing single variables.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    /// <summary>
    /// The Guid is the interface identifier the runtime uses to query the native object. The member
    /// order below fixes the vtable layout, so reordering or inserting a member would send every
    /// later call to the wrong native slot.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("a00a34e2-7429-41df-930a-2ffa843a88dc")]
    public interface ISheet
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariable GetVariable([MarshalAs(UnmanagedType.Interface), In] IVariableInfo p_variableinfo);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariable AddVariable([MarshalAs(UnmanagedType.BStr), In] string name, [MarshalAs(UnmanagedType.Interface), In] IQualifierIter p_qualifiers);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveVariable([MarshalAs(UnmanagedType.Interface), In] IVariableInfo p_variableinfo);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddRow([In] int index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveRow([In] uint index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddQualifier([MarshalAs(UnmanagedType.Interface), In] IQualifier qualifier);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveQualifier([MarshalAs(UnmanagedType.BStr), In] string p_qname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChangeQualifier([MarshalAs(UnmanagedType.BStr), In] string p_qname, [MarshalAs(UnmanagedType.BStr), In] string p_newQualification);

        /// <summary>
        /// Only a setter is declared, so the description is write-only through this interface; the
        /// getter is declared on ISheetInfo.
        /// </summary>
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
