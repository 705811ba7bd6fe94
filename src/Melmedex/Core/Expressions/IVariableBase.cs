namespace Melmedex.Core.Expressions {
    /// <summary>
    /// Base of the managed variable interfaces.
    /// </summary>
    public interface IVariableBase {
    }
}
