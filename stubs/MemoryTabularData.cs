// Stand-in for the native tabular-data component, which can't be had here: a data set of sheets
// kept in memory. Grouping and filtering hand on to the library's own code.
namespace Stubs
{
    #region using directives

    using System.Collections.Generic;
    using System.Linq;

    using Melviren.TabularData;

    #endregion

    /// <summary>
    /// In-memory data set of sheets.
    /// </summary>
    public class MemoryTabularData : QualifiedItem, IFilterTabularData, ITabularDataWrite
    {
        private readonly List<MemorySheet> _sheets = new List<MemorySheet>();

        public MemoryTabularData(string name)
            : base(null)
        {
            Name = name;
            Indexed = true;
        }

        /// <summary>
        /// Whether sheets are handed out as ISheetIndexedInfo; false hands them out as plain
        /// ISheetInfo, as a data set without index support does.
        /// </summary>
        public bool Indexed { get; set; }

        /// <summary>
        /// The sheet behind a sheet info handed out by this data set.
        /// </summary>
        private MemorySheet Sheet(ISheetInfo p_sheet)
        {
            PlainSheetInfo plainInfo = p_sheet as PlainSheetInfo;
            return (plainInfo != null) ? plainInfo.Sheet : p_sheet as MemorySheet;
        }

        #region IFilterTabularData Members

        public string Name { get; private set; }

        public string Description { get; private set; }

        public ISheetInfoIter GetSheetInfoIter()
        {
            return new SheetInfoIterAdapter(_sheets.Select(s => Indexed ? s : s.PlainInfo));
        }

        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheet)
        {
            return Sheet(p_sheet).PrimaryVariable;
        }

        public IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet)
        {
            return new VariableInfoIterAdapter(Sheet(p_sheet).Variables);
        }

        public IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var)
        {
            MemoryVariable variable = Sheet(p_sheet).GetVariable(p_var) as MemoryVariable;
            return (variable == null) ? null : new MemoryDataIter(variable);
        }

        public ITabularData GetUniqueData(ISheetInfo p_sheet)
        {
            return Utils.GetUniqueData(this, p_sheet);
        }

        public ITabularData FilterSheet(ISheetInfo p_sheet, string filter)
        {
            return FilteredTabularDataWrapper.FilterSheet(this, p_sheet, filter, null);
        }

        #endregion

        #region ITabularDataWrite Members

        public IVariableDataColl GetVariableDataColl(ISheetIndexedInfo p_sheet, IVariableIndexedInfo p_var)
        {
            return Sheet(p_sheet).GetVariable(p_var) as IVariableDataColl;
        }

        public void SetName(string p_name)
        {
            Name = p_name;
        }

        public void SetDescription(string p_desc)
        {
            Description = p_desc;
        }

        public ISheet GetSheet(ISheetInfo p_sheetinfo)
        {
            return Sheet(p_sheetinfo);
        }

        public ISheet AddSheet(string name, IQualifierIter p_qualifiers)
        {
            MemorySheet sheet = new MemorySheet(name, p_qualifiers);
            _sheets.Add(sheet);
            return sheet;
        }

        public void RemoveSheet(ISheetInfo p_sheetinfo)
        {
            _sheets.Remove(Sheet(p_sheetinfo));
        }

        #endregion
    }
}
