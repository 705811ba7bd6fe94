/*
 * Steps through a variable's values, exposing each one as type T.
 */
namespace Melmedex.TabularData.ASim {
    public interface ITypedVariableIter<T> : IVariableIter, IIteratorBase {
        T Current { get; }
    }
}
