/*
 * Declares an indexed, list-like store of qualifiers. Add returns an int, the indexer reads and
 * replaces entries by position, and GetIterator offers sequential traversal instead.
 */
using System;
using Melmedex.TabularData.ASim;
namespace Melmedex.TabularData.ASim {
    public interface IQualifierCollection {
        bool IsReadOnly { get; }
        int Count { get; }
        void Clear();
        int Add(IQualifier Qualifier);
        void Remove(IQualifier Qualifier);
        void RemoveAt(int Index);
        IQualifier this[int Index] { get; set; }
        IQualifierCollectionIter GetIterator();
    }
}
