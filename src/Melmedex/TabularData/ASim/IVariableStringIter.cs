/*
 * Steps through a variable's values, exposing each one as a string.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableStringIter : IVariableIter, IIteratorBase {
        string Current { get; }
    }
}
