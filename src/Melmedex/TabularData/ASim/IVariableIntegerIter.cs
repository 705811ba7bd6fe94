/*
 * Steps through a variable's values, exposing each one as an int.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableIntegerIter : IVariableIter, IIteratorBase {
        int Current { get; }
    }
}
