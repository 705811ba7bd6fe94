namespace Melmedex.Core.Expressions {
    /// <summary>
    /// Base of the managed table interfaces.
    /// </summary>
    public interface ITableBase {
    }
}
