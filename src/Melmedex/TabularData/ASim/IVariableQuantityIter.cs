/*
 * Steps through a variable's values, exposing each one as a Quantity.
 */
using Melmedex.Core.Units;
namespace Melmedex.TabularData.ASim {
    public interface IVariableQuantityIter : IVariableIter, IIteratorBase {
        Quantity Current { get; }
    }
}
