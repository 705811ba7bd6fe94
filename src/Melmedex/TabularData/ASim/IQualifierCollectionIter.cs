/*
 * Steps through qualifiers, exposing each one through Current.
 */
namespace Melmedex.TabularData.ASim {
    public interface IQualifierCollectionIter : IIteratorBase {
        IQualifier Current { get; }
    }
}
