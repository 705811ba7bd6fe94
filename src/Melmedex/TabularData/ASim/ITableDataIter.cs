/*
 * Steps through table descriptions, each exposed as an ITableInfo through Current.
 */
namespace Melmedex.TabularData.ASim {
    public interface ITableDataIter : IIteratorBase {
        ITableInfo Current { get; }
    }
}
