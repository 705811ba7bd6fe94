/*
 * Steps through the variable descriptions inside one table through Current.
 */
namespace Melmedex.TabularData.ASim {
    public interface ITableIter : IIteratorBase {
        IVariableInfo Current { get; }
    }
}
