/*
 * Steps through a variable's values, exposing each one as an IVariable.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableVariableIter : IVariableIter, IIteratorBase {
        IVariable Current { get; }
    }
}
