/*
 * Declares a named column of values addressed by index and handled as plain objects. It offers a
 * per-index undefined check, single and ranged gets and sets, removal, and an iterator for
 * sequential reads; the ranged read hands its list back through an out parameter.
 */
using System;
using System.Collections.Generic;
namespace Melmedex.TabularData.ASim {
    public interface IVariable : IVariableInfo, Melmedex.Core.Expressions.IVariableBase {
        string Name { get; set; }
        bool IsUndefined(int Index);
        bool IsReadOnly { get; }
        void Clear();
        void RemoveAt(int Index);
        int Count { get; }
        int Add(object item);
        object GetItem(int Index);
        void SetItem(int Index, object item);
        void SetItemRange(int startIndex, IList<object> dataList);
        void GetItemRange(int startIndex, int endIndex, out IList<object> dataList);
        IVariableIter GetIterator();
    }
}
