/*
 * Exposes only the read-only name of a variable.
 */
namespace Melmedex.TabularData.ASim {
    public interface IVariableInfo {
        string Name { get; }
    }
}
