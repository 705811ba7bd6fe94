/*
 * Navigates data in three levels: tables, then the variables in one table, then one variable's
 * values.
 */
namespace Melmedex.TabularData.ASim {
    public interface IQueryTableData {
        string Name { get; }
        ITableDataIter GetTableDataIter();
        ITableIter GetTableIter(ITableInfo p_sheet);
        IVariableIter GetVariableIter(ITableInfo p_sheet, IVariableInfo p_var);
    }
}
