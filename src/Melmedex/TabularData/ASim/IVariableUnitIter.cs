/*
 * Steps through a variable's entries, exposing each one as a string.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableUnitIter : IVariableIter, IIteratorBase {
        string Current { get; }
    }
}
