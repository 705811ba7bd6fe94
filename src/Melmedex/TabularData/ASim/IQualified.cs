/*
 * Describes an object that carries a qualifier collection and can create new qualifiers.
 */
using Melmedex.TabularData.ASim;
namespace Melmedex.TabularData.ASim {
    public interface IQualified {
        IQualifierCollection QualifierCollection { get; }
        IQualifier Create();
    }
}
