/*
 * Binds a native COM iterator whose Current hands out an IVariableDataIter at each step. MoveNext
 * and Reset use PreserveSig, so they return their native results directly, and MoveNext's bool is
 * marshalled as one byte.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData {
    [ComImport]
    [Guid("dced936f-3235-4fe4-8ecc-87b8036825e9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariableDataRowIter {
        IVariableDataIter Current {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean MoveNext();
        [MethodImpl(MethodImplOptions.InternalCall),
        PreserveSig]
        void Reset();
    }
}
