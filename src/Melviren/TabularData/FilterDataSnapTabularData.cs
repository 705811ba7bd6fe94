using System;
using System.Collections.Generic;
using Melmedex.Core.Units;

namespace Melviren.TabularData
{
    /// <summary>
    /// This class performs a unique value filter of the set of data provided,
    /// allowing for quick retrieval of the unique values of the set by a
    /// unique value index or the unique value key.
    /// </summary>
    public class FilterDataSnapTabularData : ITabularData
    {
        #region Protected Members
        protected ITabularData _tabularData;
        protected ISheetInfo _sheetInfo;
        protected List<IVariableInfo> _variables;
        /// <summary>
        /// Maps each group key to the row index where that group was first seen; that row index
        /// also serves as the group's id in _uniqueIndexes.
        /// </summary>
        protected Dictionary<String, int> _uniqueValues = new Dictionary<string, int>();
        /// <summary>
        /// These stay null until CalcUniqueData runs, which lets every accessor compute the groups
        /// lazily on first use.
        /// </summary>
        protected Dictionary<int, List<int>> _uniqueIndexes;
        /// <summary>
        /// Holds the group ids in the order they were first met; a group's position in this list is
        /// the row index that callers see.
        /// </summary>
        protected List<int> _orders; 
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new <see cref="FilterDataSnapTabularData"/> object, representing a unique set
        /// of values (rows) for the given <paramref name="sheetInfo"/> in the <see cref="ITabularData"/>
        /// object provided.
        /// </summary>
        public FilterDataSnapTabularData(ITabularData tabularData, ISheetInfo sheetInfo)
        {
            _tabularData = tabularData;
            _sheetInfo = sheetInfo;

            _variables = new List<IVariableInfo>(GetFilterableVariables(tabularData, sheetInfo));
        }

        protected virtual IEnumerable<IVariableInfo> GetFilterableVariables(ITabularData tabularData, ISheetInfo sheetInfo)
        {
            return Utils.GetFilterVariableInfoIter(tabularData as IFilterTabularData, sheetInfo);
        }

        /// <summary>
        /// Creates a new <see cref="FilterDataSnapTabularData"/> object, which copies the makeup
        /// of the <see cref="FilterDataSnapTabularData"/> provided.
        /// </summary>
        public FilterDataSnapTabularData(FilterDataSnapTabularData anotherSnap)
        {
            _tabularData = anotherSnap._tabularData;
            _sheetInfo = anotherSnap._sheetInfo;
            _variables = new List<IVariableInfo>(anotherSnap._variables);

            // If the source has not grouped its rows yet, the copy leaves its fields null and
            // groups for itself when first used.
            if (anotherSnap._orders != null)
            {
                _uniqueIndexes = new Dictionary<int, List<int>>();
                _orders = new List<int>(anotherSnap._orders);
                foreach (int order in anotherSnap._uniqueIndexes.Keys)
                    _uniqueIndexes[order] = new List<int>(anotherSnap._uniqueIndexes[order]);
                _uniqueValues = new Dictionary<string, int>(anotherSnap._uniqueValues);
            }
        }
        #endregion

        /// <summary>
        /// Returns true if the class has determined that one of its sub <see cref="IVariableInfo"/>
        /// represents a filterable variable.
        /// </summary>
        public bool HasFilterVariable
        {
            get { return _variables.Count > 0; }
        }

        /// <summary>
        /// Returns the number of unique values found in the data provided based
        /// on the filterable variables specified.
        /// </summary>
        public int UniqueValueCount
        {
            get 
            {
                if (_uniqueIndexes == null)
                    CalcUniqueData();
                return _uniqueIndexes.Count;
            }
        }

        /// <summary>
        /// Gets a collection of indexes which represent the rows in the data
        /// provided which match the unique value at <paramref name="rowIndex"/>
        /// </summary>
        public List<int> this[int rowIndex]
        {
            get
            {
                if (_uniqueIndexes == null)
                    CalcUniqueData();
                // rowIndex is a position in _orders, not a raw row number; if _orders is [0, 3],
                // index 1 returns the rows of the group first seen at row 3.
                return _uniqueIndexes[_orders[rowIndex]];
            }
        }

        /// <summary>
        /// Returns the row index of the unique value provided based on an exact string match.
        /// </summary>
        public int GetUniqueRowIndex(string uniqueValue)
        {
            if (_uniqueIndexes == null)
                CalcUniqueData();

            if (!_uniqueValues.ContainsKey(uniqueValue))
                return -1;

            // The result is a position in _orders, which can differ from the stored first-row id.
            return _orders.IndexOf(_uniqueValues[uniqueValue]);
        }

        /// <summary>
        /// Returns the string key which represents a row of unique data.
        /// </summary>
        internal string GetUniqueValue(int rowIndex)
        {
            if (rowIndex < 0)
                return string.Empty;

            if (_uniqueIndexes == null)
                CalcUniqueData();
            // rowIndex is a position in _orders, as for the indexer; the key is found by the
            // group's first-row id at that position.
            foreach (string key in _uniqueValues.Keys)
                if (_uniqueValues[key] == _orders[rowIndex])
                    return key;
            return string.Empty;
        }

        /// <summary>
        /// Calculates the unique value index of the data provided based on the filterable variables
        /// specified.
        /// </summary>
        private void CalcUniqueData()
        {
            // Neither _uniqueValues nor the group data are cleared here, so this must run only
            // once per instance.
            _uniqueIndexes = new Dictionary<int, List<int>>();
            _orders = new List<int>();

            List<IVariableDataIter> iters = new List<IVariableDataIter>();
            foreach (IVariableInfo varInfo in _variables)
                iters.Add(_tabularData.GetVariableDataIter(_sheetInfo, varInfo));

            int index = 0;
            // Every column is read row by row in lockstep, and the loop stops as soon as any
            // column runs out, so the row count is that of the shortest column; with no column
            // there are no groups.
            while (iters.Count > 0)
            {
                bool breakOuter = false;

                String uniqueValue = String.Empty;
                for (int iPos = 0; iPos < iters.Count; iPos++)
                {
                    if (!iters[iPos].MoveNext())
                    {
                        breakOuter = true;
                        break;
                    }

                    if (_variables[iPos].DataType == DatamType.Quantity)
                    {
                        // Each quantity is converted to the column's declared unit before it forms
                        // part of the key, so 1 m and 100 cm fall into the same group.
                        Quantity value = new Quantity(iters[iPos].GetAsDouble(), iters[iPos].GetUnit());
                        if (value.Unit != _variables[iPos].Unit)
                            value = value.ConvertUnit(_variables[iPos].Unit, _variables[iPos].QuantityType);
                        if (!String.IsNullOrEmpty(uniqueValue))
                            uniqueValue += ";";
                        // The key reads like "Width : 2 m;Mat : Steel". A value that itself holds
                        // ";" or " : " could make two different rows produce the same key.
                        uniqueValue += String.Format("{0} : {1}", _variables[iPos].Name, value.ToString());
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(uniqueValue))
                            uniqueValue += ";";
                        uniqueValue += String.Format("{0} : {1}", _variables[iPos].Name, iters[iPos].GetAsString());
                    }
                }
                if (breakOuter)
                    break;

                if (!_uniqueValues.ContainsKey(uniqueValue))
                {
                    _uniqueValues.Add(uniqueValue, index);
                    _uniqueIndexes.Add(index, new List<int>());
                    // A group's first row is also its id.
                    _uniqueIndexes[index].Add(index);
                    _orders.Add(index);
                }
                else
                    _uniqueIndexes[_uniqueValues[uniqueValue]].Add(index);
                index++;
            }
        }

        #region ITabularData Members

        public string Name
        {
            get { return _tabularData.Name; }
        }

        public string Description
        {
            get { return _tabularData.Description; }
        }

        public IQualifierIter QualifierList
        {
            get { return _tabularData.QualifierList; }
        }

        public ISheetInfoIter GetSheetInfoIter()
        {
            return new SheetInfoIterAdapter(_sheetInfo);
        }

        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheet)
        {
            return null;
        }

        public IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet)
        {
            if (p_sheet != _sheetInfo)
                return null;
            return new VariableInfoIterAdapter(_variables);
        }

        public IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var)
        {
            if (p_sheet != _sheetInfo)
                return null;
            if (_uniqueIndexes == null)
                CalcUniqueData();
            // _orders lists only the first row of each group, so this iterator yields one
            // representative row per group.
            return new ScopedVariableDataIter(_tabularData.GetVariableDataIter(p_sheet, p_var), _orders);
        }
        #endregion
    }
}
