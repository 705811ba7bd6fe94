/*
 * Adds typed access for element type T to a variable, alongside the object-based members inherited
 * from IVariable, including ranged reads and writes.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.TabularData.ASim {
    public interface ITypedVariable<T> : IVariable, IVariableInfo, Melmedex.Core.Expressions.IVariableBase {
        int Add(T value);
        T this[int Index] { get; set; }
        ICollection<T> GetRange(int begin, int end);
        void SetRange(int startIndex, ICollection<T> dataList);
    }
}
