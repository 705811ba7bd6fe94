/*
 * Binds a native COM description of a variable: name, dimensions, data type, qualifier iterator,
 * unit, quantity type and a dependent flag, all as getters. Strings arrive as BSTRs converted to
 * .NET strings. The getters lack PreserveSig, so a failing HRESULT surfaces as an exception.
 * IVariableIndexedInfo repeats these members in this order, so any change here needs a matching
 * change there.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.TabularData {
    [ComImport]
    [Guid("d8905747-be55-46cf-9320-af7278c960f0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariableInfo {
        String Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        Dimensions DataDimension {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        DatamType DataType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Marshalled as a COM interface pointer to the native qualifier iterator.
        /// </summary>
        IQualifierIter QualifierList {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        String Unit {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        String QuantityType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// I1 reads the native flag as a single byte rather than a four-byte BOOL.
        /// </summary>
        Boolean Dependent {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.I1)]
            get;
        }
    }
}
