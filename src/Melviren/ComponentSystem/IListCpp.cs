using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melviren.ComponentSystem
{
    /// <summary>
    /// List of values handed across the component boundary, read by index.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("200b8da6-db00-47f5-84b9-4d223f85532c")]
    public interface IListCpp
    {
        Int32 Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The item is returned as a VARIANT, marshalled into a managed object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetItem([In] uint index, [MarshalAs(UnmanagedType.Struct)] out object p_item);
    }
}
