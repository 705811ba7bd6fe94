/*
 * Binds a native COM iterator over variable descriptions: MoveNext advances and returns a one-byte
 * bool, Current returns an IVariableInfo, and Reset rewinds. MoveNext and Reset use PreserveSig,
 * so they hand back their native results directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData {
    [ComImport]
    [Guid("e1aef700-75be-446e-a36f-d36ff95823d1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariableInfoIter {
        IVariableInfo Current {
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
