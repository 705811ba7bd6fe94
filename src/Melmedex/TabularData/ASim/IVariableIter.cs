/*
 * Base value iterator that exposes the current item as an object and reports whether it is
 * undefined.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableIter : IIteratorBase {
        object CurrentItem { get; }
        bool IsUndefined();
    }
}
