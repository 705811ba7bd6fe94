/*
 * Declares a named table of variables built on ITableBase. Create makes a variable from a name and
 * a quantity type, and the other members edit which variables the table holds.
 */
using System;
namespace Melmedex.TabularData.ASim {
    public interface ITable : Melmedex.Core.Expressions.ITableBase {
        string Name { get; set; }
        IVariable Create(string name, string quantityType);
        bool IsReadOnly { get; }
        void Add(IVariable variable);
        void Clear();
        void Remove(IVariable variable);
        void RemoveAt(int Index);
    }
}
