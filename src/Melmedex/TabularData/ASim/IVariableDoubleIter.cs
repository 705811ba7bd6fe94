/*
 * Steps through a variable's values, exposing each one as a double.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableDoubleIter : IVariableIter, IIteratorBase {
        double Current { get; }
    }
}
