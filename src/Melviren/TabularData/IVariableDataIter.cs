/*
 * Binds a native COM iterator over one variable's values to .NET. The caller advances with
 * MoveNext, reads the current entry through one of the GetAs accessors or Current, checks
 * IsUndefinedValue, and can obtain a nested IVariableDataRowIter through GetAsRowIter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData {
    /// <summary>
    /// An IUnknown-based ComImport interface is called by vtable slot in declaration order, so
    /// reordering or inserting members breaks every later call.
    /// </summary>
    [ComImport]
    [Guid("82639583-aae7-40d0-b850-6b8303428c39")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariableDataIter {
        /// <summary>
        /// PreserveSig makes the native method return the value itself rather than an HRESULT, and
        /// I1 marshals the bool as a single byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetAsBoolean();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        UInt32 GetAsUnsignedInteger();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        Int32 GetAsInteger();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        Single GetAsFloat();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        Double GetAsDouble();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetAsString();
        /// <summary>
        /// Without PreserveSig the native method returns an HRESULT, which the runtime turns into
        /// an exception on failure, and the iterator arrives through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetAsRowIter([MarshalAs(UnmanagedType.Interface)] out IVariableDataRowIter p_iter);
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetUnit();
        /// <summary>
        /// Struct marshals the value as a VARIANT, so the runtime type of the object depends on
        /// what the native side stores.
        /// </summary>
        Object Current {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean MoveNext();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsUndefinedValue();
    }
}
