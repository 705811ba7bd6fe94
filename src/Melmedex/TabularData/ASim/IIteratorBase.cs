/*
 * Defines the advance-and-rewind pair that the Melmedex iterator interfaces build on.
 */
namespace Melmedex.TabularData.ASim {
    public interface IIteratorBase {
        bool MoveNext();
        void Reset();
    }
}
