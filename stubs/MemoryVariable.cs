// Stand-in for the native tabular-data component, which can't be had here: a variable (column)
// that keeps its values, units and quantity types row by row in memory.
namespace Stubs
{
    #region using directives

    using System;
    using System.Collections.Generic;

    using Melviren.ComponentSystem;
    using Melviren.TabularData;

    #endregion

    /// <summary>
    /// In-memory variable: written through IVariable, read through IVariableDataColl.
    /// </summary>
    public class MemoryVariable : QualifiedItem, IVariable, IVariableIndexedInfo, IVariableDataColl
    {
        /// <summary>
        /// One row of the variable; a null Value is an undefined cell.
        /// </summary>
        private class Cell
        {
            public object Value;
            public string Unit;
            public string QuantityType;
        }

        private readonly List<Cell> _cells = new List<Cell>();

        /// <summary>
        /// Creates a variable of rowCount undefined rows.
        /// </summary>
        public MemoryVariable(string name, IQualifierIter p_qualifiers, int rowCount)
            : base(p_qualifiers)
        {
            Name = name;
            for (int i = 0; i < rowCount; i++)
                InsertRow(i);
        }

        /// <summary>
        /// Creates a scalar variable holding the given values, as the items of one list value.
        /// </summary>
        internal MemoryVariable(DatamType dataType, string unit, IEnumerable<object> values)
            : this(null, null, 0)
        {
            DataType = dataType;
            Unit = unit;
            foreach (object value in values)
                _cells.Add(new Cell { Value = value });
        }

        #region Setting up data

        public Dimensions DataDimension { get; set; }

        public DatamType DataType { get; set; }

        public string QuantityType { get; set; }

        internal void InsertRow(int index)
        {
            _cells.Insert(index, new Cell());
        }

        internal void RemoveRow(int index)
        {
            _cells.RemoveAt(index);
        }

        internal bool IsUndefined(int index)
        {
            return _cells[index].Value == null;
        }

        #endregion

        #region IVariableIndexedInfo Members

        public string Name { get; set; }

        /// <summary>
        /// The variable's unit, for rows that have none of their own.
        /// </summary>
        public string Unit { get; set; }

        public bool Dependent { get; private set; }

        public int Size
        {
            get { return _cells.Count; }
        }

        #endregion

        #region IVariable Members

        public void SetBooleanData(uint index, bool data)
        {
            _cells[(int)index].Value = data;
        }

        public void SetUnsignedIntegerData(uint index, uint data)
        {
            _cells[(int)index].Value = data;
        }

        public void SetIntegerData(uint index, int data)
        {
            _cells[(int)index].Value = data;
        }

        public void SetFloatData(uint index, float data)
        {
            _cells[(int)index].Value = data;
        }

        public void SetDoubleData(uint index, double data)
        {
            _cells[(int)index].Value = data;
        }

        public void SetStringData(uint index, string data)
        {
            _cells[(int)index].Value = data;
        }

        /// <summary>
        /// Stores the items of the list as the row's value.
        /// </summary>
        public void SetDataList(uint index, IListCpp dataList)
        {
            List<object> items = new List<object>();
            for (int i = 0; i < dataList.Count; i++)
            {
                object item;
                dataList.GetItem((uint)i, out item);
                items.Add(item);
            }
            _cells[(int)index].Value = items;
        }

        public void SetUnit(uint index, string unit)
        {
            _cells[(int)index].Unit = unit;
        }

        public void SetQuantityType(uint index, string quantityType)
        {
            _cells[(int)index].QuantityType = quantityType;
        }

        public void SetDependent(bool dependent)
        {
            Dependent = dependent;
        }

        #endregion

        #region IVariableDataColl Members

        /// <summary>
        /// A value stored as T is returned as it is; any other is converted with the library's
        /// converter for the variable's data type. An undefined cell gives the default value.
        /// </summary>
        private T GetAs<T>(uint index, Func<DatamType, Coerce.Modify<object, T>> converter)
        {
            T result = default(T);
            object value = _cells[(int)index].Value;
            if (value is T)
                result = (T)value;
            else if (value != null)
                converter(DataType)(value, out result);
            return result;
        }

        public bool GetAsBoolean(uint index)
        {
            return GetAs(index, Coerce.BoolConverter);
        }

        public uint GetAsUnsignedInteger(uint index)
        {
            return GetAs(index, Coerce.UIntConverter);
        }

        public int GetAsInteger(uint index)
        {
            return GetAs(index, Coerce.IntConverter);
        }

        public float GetAsFloat(uint index)
        {
            return GetAs(index, Coerce.FloatConverter);
        }

        public double GetAsDouble(uint index)
        {
            return GetAs(index, Coerce.DoubleConverter);
        }

        public string GetAsString(uint index)
        {
            return GetAs(index, Coerce.StringConverter);
        }

        /// <summary>
        /// A row iterator over the row's list value; null when the row holds no list.
        /// </summary>
        public void GetAsRowIter(uint index, out IVariableDataRowIter p_iter)
        {
            List<object> items = _cells[(int)index].Value as List<object>;
            p_iter = (items == null) ? null : new MemoryRowIter(new MemoryVariable(DataType, GetUnit(index), items));
        }

        /// <summary>
        /// The row's unit, or else the variable's.
        /// </summary>
        public string GetUnit(uint index)
        {
            return _cells[(int)index].Unit ?? Unit;
        }

        public void GetItem(uint index, out object p_item)
        {
            p_item = _cells[(int)index].Value;
        }

        #endregion
    }
}
