/*
 * Steps through a variable's values, exposing each one as a bool.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableBooleanIter : IVariableIter, IIteratorBase {
        bool Current { get; }
    }
}
