/*
 * Extends the native variable description with a Size value. A .NET ComImport interface does not
 * carry its base interface's slots into its own vtable layout, so each IVariableInfo member is
 * redeclared here with new, in the same order, placing Size in the slot after them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData {
    [ComImport]
    [Guid("b2a34fd9-7862-4d86-abf4-80a98a94e358")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariableIndexedInfo : IVariableInfo {
        /// <summary>
        /// These redeclarations must keep the exact order of IVariableInfo. A missing or moved
        /// member shifts every later call, including Size, into the wrong vtable slot.
        /// </summary>
        new String Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        new Dimensions DataDimension {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        new DatamType DataType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        new IQualifierIter QualifierList {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        new String Unit {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        new String QuantityType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        new Boolean Dependent {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.I1)]
            get;
        }
        /// <summary>
        /// The only member new to this interface. It follows the seven redeclared members and takes
        /// the next slot.
        /// </summary>
        Int32 Size {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
