namespace Melviren.TabularData
{
    #region using directives
    
    using System;

    using Melviren.ComponentSystem;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.Contracts;
    
    #endregion


    /// <summary>
    /// Interface to support Filter extension to TabularData
    /// </summary>
    ///     <remarks>
    /// This interfaces is dedicated to the support of multiple use cases for.  Each use case is considered to be a filter on the
    /// data, meaning that some set of constraints exist on the variables to identify the proper data associated with this filter choice.
    /// 
    /// Targeted use cases are:
    /// 
    /// Modal Data
    ///		Set of static independent variables that identify this modal data sheet.  Typical example would be a frequency response data,
    ///		with frequency being the independent variable.  In this case, each sheet represents data for all required frequencies, but
    ///		the task would be to query a sheet for each requested frequency in order to obtain data that constitutes the frequency
    ///		response for that condition.
    ///	
    ///	Stage Data
    ///		A single variable so far defines a stage data on the sheet.  The behavior should be similar to a modal one.  The same single sheet will have
    ///		all the data we queried for, and we'll be asking for the data for the specific stage data.  This is similar to modal data.
    ///	
    ///	Explicit Multibody Solver
    ///		In this future use case, there is no limit to the number of filter variables that can exist on a sheet.
    ///		Also, the filtering itfself is typically not static, such as with above examples.  For explicit parts,
    ///		a filter of "Part XYZ" on a sheet can have as many time steps as the user wants, so a filter value can have tens
    ///		of thousands rows associated with it to fully describe its time history.
    ///		
    ///		This explicit filter mechanism needs to be added after the data has been produced by the solver, it needs to filter
    ///		the data at query, so that the solver doesn't need to own this content on his own.  For this purpose, the TabularData
    ///		will assume a new data tyepe supported that will comprise of "Part name" and ObjectId potentially as a part of the
    ///		general UniqueIdentifier.
    /// </remarks>
    [ComImport]
    [Guid("6bd22c61-e26e-40ec-ba61-48d6aca1c287")]
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFilterTabularData : ITabularData
    {
        /// <summary>
        /// Name of the filter tabular data - can contain valid qualifiers with non-empty values if necessary.  If qualifiers
        /// are present, name will be constructed as Name[qualifier].
        /// </summary>
        string Name
        {
            // Member order in a COM interface fixes its vtable layout; reordering or inserting
            // members breaks calls into the native object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Textual description of the tabular data content.  Refer to sheet descriptions as well, since they could be further described there.
        /// </summary>
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns the list of qualifiers for this tabular data.
        /// </summary>
        IQualifierIter QualifierList
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Construct an iterator for the set of sheet infos.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISheetInfoIter GetSheetInfoIter();

        /// <summary>
        /// Returns primary variable info for the sheet if one exists.
        /// </summary>
        /// <param name="p_sheet">Input, sheet pointer to use for enumeration</param>
        /// <returns>Primary variable info or NULL if it doesn't exist</returns>
        /// <remarks>
        /// Variable info is most likely not going to have data associated with it if it is not the active filter
        /// variable or the primary variable - it is used to identify the sheet content, such as categorizing the
        /// sheet to be one of modal, transient or similar.
        /// </remarks>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableInfo GetPrimaryVariableInfo([In, MarshalAs(UnmanagedType.Interface)] ISheetInfo p_sheet);

        /// <summary>
        /// Returns variable infos for the sheet.
        /// </summary>
        /// <param name="p_sheet">Input, sheet pointer to use for enumeration</param>
        /// <returns>Iterator to iterate variable infos</returns>
        /// <remarks>
        /// Variable info is most likely not going to have data associated with it if it is not the active filter
        /// variable or the primary variable - it is used to identify the sheet content, such as categorizing the
        /// sheet to be one of modal, transient or similar.
        /// 
        /// If the filter is unavailable, the other parameters are ignored, and the returned object contains no elements.
        /// </remarks>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableInfoIter GetVariableInfoIter([In, MarshalAs(UnmanagedType.Interface)] ISheetInfo p_sheet);

        /// <summary>
        /// Returns variable data for a choice of sheet and variable.
        /// </summary>
        /// <param name="p_sheet">Input, valid sheet data pointer</param>
        /// <param name="p_var">Input, valid variable data for the sheet</param>
        /// <returns>Iterator to iterate variable data belonging to variable iterator</returns>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariableDataIter GetVariableDataIter([In, MarshalAs(UnmanagedType.Interface)] ISheetInfo p_sheet, [In, MarshalAs(UnmanagedType.Interface)] IVariableInfo p_var);

        /// <summary>
        /// Queries the data associated with a sheet for the current filter value and returns resulting tabular data.
        /// </summary>
        /// <param name="p_sheet">Input, valid sheet data pointer</param>
        /// <returns>A prefiltered data snapshot</returns>
        /// <remarks>
        /// The source variable column (filter variable) will not be contained within the resulting filtered data snapshot.
        /// Other independent variables will be filtered and have a single value only, because they are constant on the
        /// sheet.
        /// 
        /// If the filter is unavailable, or if the filter value doesn't exist, this function will return NULL.
        /// </remarks>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITabularData GetUniqueData([In, MarshalAs(UnmanagedType.Interface)] ISheetInfo p_sheet);

        /// <summary>
        /// Filters a sheet by a filter string and returns the resulting tabular data.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITabularData FilterSheet([In, MarshalAs(UnmanagedType.Interface)] ISheetInfo p_sheet, [In, MarshalAs(UnmanagedType.BStr)] string filter);
    }
}
