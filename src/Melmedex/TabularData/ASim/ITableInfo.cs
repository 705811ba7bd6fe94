/*
 * Exposes only the read-only name of a table.
 */
namespace Melmedex.TabularData.ASim {
    public interface ITableInfo {
        string Name { get; }
    }
}
