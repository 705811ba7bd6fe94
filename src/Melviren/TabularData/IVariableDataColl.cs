/*
 * Reads one variable's values by index and is returned by ITabularDataIndexed.GetVariableDataColl.
 * It has one getter per requested type, plus a unit getter, a row iterator and a VARIANT item for
 * each index.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7fa80a96-ad79-4104-b027-924571469f97")]
    public interface IVariableDataColl
    {
        /// <summary>
        /// The typed getters use PreserveSig, so the value comes back as the native return value
        /// and no HRESULT is checked or raised as an exception at this layer.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Boolean GetAsBoolean([In] uint index);

        [PreserveSig]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        UInt32 GetAsUnsignedInteger([In] uint index);

        [PreserveSig]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Int32 GetAsInteger([In] uint index);

        [PreserveSig]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float GetAsFloat([In] uint index);

        [PreserveSig]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        double GetAsDouble([In] uint index);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        string GetAsString([In] uint index);

        /// <summary>
        /// GetAsRowIter and GetItem lack PreserveSig, so a failing HRESULT throws a COMException,
        /// and their results arrive through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetAsRowIter([In] uint index, [MarshalAs(UnmanagedType.Interface)] out IVariableDataRowIter p_iter);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        string GetUnit([In] uint index);

        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT, which the runtime maps to a
        /// boxed .NET value by its variant type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetItem([In] uint index, [MarshalAs(UnmanagedType.Struct)] out object p_item);
    }
}
