/*
 * Declares an indexed collection of tables, with a factory method, an int-returning Add and
 * removal by reference or by position.
 */
using System;
namespace Melmedex.TabularData.ASim {
    public interface ITableCollection {
        int Name { get; set; }
        ITable Create();
        int Count { get; }
        bool IsReadOnly { get; }
        ITable this[int Index] { get; set; }
        int Add(ITable Table);
        void Clear();
        void Remove(ITable Table);
        void RemoveAt(int Index);
    }
}
