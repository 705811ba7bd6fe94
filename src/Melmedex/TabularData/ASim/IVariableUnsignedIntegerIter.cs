/*
 * Steps through a variable's values, exposing each one as a uint.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableUnsignedIntegerIter : IVariableIter, IIteratorBase {
        uint Current { get; }
    }
}
