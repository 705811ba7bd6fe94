/*
 * Edits one variable of a sheet over COM. Typed setters write a value at a row index, SetUnit and
 * SetQuantityType set metadata per index, and SetDependent sets one flag for the whole variable.
 * Qualifiers are edited by name, and Name and Unit are write-only properties. ISheet.GetVariable
 * and AddVariable return it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("086c8e5a-4ab2-4157-8ab1-11b9a51b05ab")]
    public interface IVariable
    {
        /// <summary>
        /// Which slot is called fixes the native type: a bool goes as one byte through I1, uint and
        /// int as 32-bit values, float and double as they are, and strings as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBooleanData([In] uint index, [MarshalAs(UnmanagedType.I1), In] bool data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetUnsignedIntegerData([In] uint index, [In] UInt32 data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetIntegerData([In] uint index, [In] Int32 data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFloatData([In] uint index, [In] float data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDoubleData([In] uint index, [In] double data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetStringData([In] uint index, [MarshalAs(UnmanagedType.BStr), In] string data);

        /// <summary>
        /// Passes a ComponentSystem.IListCpp interface pointer at the index in place of a scalar
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDataList([In] uint index, [MarshalAs(UnmanagedType.Interface), In] ComponentSystem.IListCpp dataList);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetUnit([In] uint index, [MarshalAs(UnmanagedType.BStr), In] string unit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetQuantityType([In] uint index, [MarshalAs(UnmanagedType.BStr), In] string quantityType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDependent([MarshalAs(UnmanagedType.I1), In] bool dependent);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddQualifier([MarshalAs(UnmanagedType.Interface), In] IQualifier qualifier);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveQualifier([MarshalAs(UnmanagedType.BStr), In] string p_qname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChangeQualifier([MarshalAs(UnmanagedType.BStr), In] string p_qname, [MarshalAs(UnmanagedType.BStr), In] string p_newQualification);

        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// A Unit setter with no index exists alongside SetUnit with an index; they are separate
        /// native slots.
        /// </summary>
        string Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
