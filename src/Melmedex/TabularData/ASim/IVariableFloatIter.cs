/*
 * Steps through a variable's values, exposing each one as a float.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableFloatIter : IVariableIter, IIteratorBase {
        float Current { get; }
    }
}
