/*
 * Specializes a variable for Quantity values. It pairs a typed Add, an indexer and list-based
 * range access with the object-based members inherited from IVariable.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;

namespace Melmedex.TabularData.ASim {
    public interface IVariableQuantity : IVariable, IVariableInfo, Melmedex.Core.Expressions.IVariableBase {
        int Add(Quantity value);
        Quantity this[int Index] { get; set; }
        IList<Quantity> GetRange(int begin, int end);
        void SetRange(int begin, IList<Quantity> dataList);
    }
}
