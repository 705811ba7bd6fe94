namespace Melviren.TabularData
{
    #region using directives
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Diagnostics.Contracts;
    using Melviren.ComponentSystem;

    
    #endregion

    #region Enums
    
    /// <summary>
    /// Data types - used to define variable types by setting their "DataType" field accordingly.  This enum is used by functions
    ///  taking data type as a parameter, and returned by functions identifying variable data type.
    /// </summary>
    public enum DatamType : int
    {
        /// <summary>
        /// Members have implicit values from 0 up; the native side relies on these numbers, so
        /// order must not change.
        /// </summary>
        Integer,
        UInteger,
        Boolean,
        Float,
        Double,
        String,
        Quantity,
    }

    /// <summary>
    /// Data dimension identifies the data type dimension.  A dimension of zero represents a scalar, whereas other dimensions are arrays.
    /// </summary>
    public enum Dimensions : int
    {
        /// <summary>
        /// Scalar must stay 0; the conversion helpers treat every other value as row-based array
        /// data.
        /// </summary>
        Scalar,
        Vector2D,
        Vector3D,
        Tensor2x3,
        Tensor3x3,
    }

    
    #endregion

    #region Interfaces

    /// <summary>
    /// Variable data qualification - qualifies a variable with extra unique identification data, such as discipline that the variable belongs to.
    /// </summary>
    [ComImport,
    Guid("1bc1e2ed-75e8-433b-ba1a-71dcf432a75d"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IQualifier
    {
        /// <summary>
        /// Get the name - part of the name-value pair that named this qualifier.
        /// </summary>
        /// <value>Name of the qualifier</value>
        string Name
        {
            // The getter is implemented by the native object, and the string returns as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Get the qualification - part of the name-value pair that defines this qualifier.
        /// </summary>
        /// <value>Qualification of the qualifier</value>
        string Qualification
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Get list of possible values for this qualifier.  This iterator has collection of strings each representing one possible value.
        /// </summary>
        /// <value>Value list</value>
        IListCpp QualificationOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Iterate through list of qualifiers for a single variable.
    /// </summary>
    [ComImport,
        Guid("d880e84d-b7e1-4eec-b88e-bcc2c9759494"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IQualifierIter
    {
        /// <summary>
        /// Obtain current qualifier
        /// </summary>
        IQualifier Current
        {
            // The iterator has no current item before the first successful MoveNext.
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Move iterator with one step
        /// </summary>
        /// <returns>
        /// True if move is possible false otherwise
        /// </returns>
        [return: MarshalAs(UnmanagedType.I1)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool MoveNext();

        /// <summary>
        /// Resets iterator to initial state. Call MoveNext() to validate
        /// the state of reset iterator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Reset();
    }
    #endregion
}
