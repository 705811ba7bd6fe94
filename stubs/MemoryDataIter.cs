// Stand-in for the native tabular-data component, which can't be had here: the value iterator
// over a variable's rows and the row iterator over a list value.
namespace Stubs
{
    #region using directives

    using Melmedex.Core.Units;
    using Melviren.TabularData;

    #endregion

    /// <summary>
    /// Iterates the rows of a variable, reading each through the variable's IVariableDataColl.
    /// </summary>
    public class MemoryDataIter : IVariableDataIter
    {
        private readonly MemoryVariable _variable;
        private int _index = -1;

        public MemoryDataIter(MemoryVariable variable)
        {
            _variable = variable;
        }

        public bool GetAsBoolean()
        {
            return _variable.GetAsBoolean((uint)_index);
        }

        public uint GetAsUnsignedInteger()
        {
            return _variable.GetAsUnsignedInteger((uint)_index);
        }

        public int GetAsInteger()
        {
            return _variable.GetAsInteger((uint)_index);
        }

        public float GetAsFloat()
        {
            return _variable.GetAsFloat((uint)_index);
        }

        public double GetAsDouble()
        {
            return _variable.GetAsDouble((uint)_index);
        }

        public string GetAsString()
        {
            return _variable.GetAsString((uint)_index);
        }

        public void GetAsRowIter(out IVariableDataRowIter p_iter)
        {
            _variable.GetAsRowIter((uint)_index, out p_iter);
        }

        public string GetUnit()
        {
            return _variable.GetUnit((uint)_index);
        }

        /// <summary>
        /// The stored value: a row iterator for a non-scalar row, a Quantity for a Quantity
        /// variable, null for an undefined cell.
        /// </summary>
        public object Current
        {
            get
            {
                if (IsUndefinedValue())
                    return null;
                if (_variable.DataDimension != Dimensions.Scalar)
                {
                    IVariableDataRowIter rowIter;
                    GetAsRowIter(out rowIter);
                    return rowIter;
                }
                if (_variable.DataType == DatamType.Quantity)
                    return new Quantity(GetAsDouble(), GetUnit());
                object item;
                _variable.GetItem((uint)_index, out item);
                return item;
            }
        }

        public bool MoveNext()
        {
            if (_index < _variable.Size)
                _index++;
            return _index < _variable.Size;
        }

        public void Reset()
        {
            _index = -1;
        }

        public bool IsUndefinedValue()
        {
            return _variable.IsUndefined(_index);
        }
    }

    /// <summary>
    /// Iterates a list value as one row, whose items a value iterator reads.
    /// </summary>
    public class MemoryRowIter : IVariableDataRowIter
    {
        private readonly MemoryVariable _items;
        private int _index = -1;

        internal MemoryRowIter(MemoryVariable items)
        {
            _items = items;
        }

        public IVariableDataIter Current
        {
            get { return new MemoryDataIter(_items); }
        }

        public bool MoveNext()
        {
            if (_index < 1)
                _index++;
            return _index < 1;
        }

        public void Reset()
        {
            _index = -1;
        }
    }
}
