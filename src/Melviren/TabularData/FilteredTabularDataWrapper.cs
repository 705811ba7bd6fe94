/*
 * Wraps another tabular data source so that it shows a single sheet and only the rows of one
 * unique-value group from a FilterDataSnapTabularData, the group being chosen by Filter. Reads go
 * through ScopedVariableDataIter, which steps the inner iterator forward to each chosen row index
 * in turn. Writes go through ScopedSheetWrapper, which maps a scoped row number to the inner row
 * and keeps its index list in step after removals. Write calls are forwarded only when the inner
 * data implements ITabularDataWrite; otherwise they do nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melviren.TabularData
{
	/// <summary>
	/// Tabular data object which wraps an existing <see cref="ITabularData"/> object with
	/// special provisions for filtering.
	/// </summary>
	public class FilteredTabularDataWrapper : ITabularData, ITabularDataWrite, ITabularDataIndexed
	{
		/// <summary>
		/// The constructor runs before the object initializer sets Filter, so the wrapper is built
		/// with a copy of uniqueSet and is then pointed at one group.
		/// </summary>
		public static ITabularData FilterSheet(ITabularData tabularData, ISheetInfo p_sheet, String filter, FilterDataSnapTabularData uniqueSet)
        {
            return new FilteredTabularDataWrapper(tabularData, p_sheet, uniqueSet) { Filter = filter };
        }
		#region Members
		/// <summary>
		/// The underlying data owner, wrapped by this class.
		/// </summary>
		protected ITabularData _innerData;
		/// <summary>
		/// Null when the wrapped data is not writable; every ITabularDataWrite member checks this
		/// before forwarding.
		/// </summary>
		protected ITabularDataWrite _innerWriter;

		/// <summary>
		/// The <see cref="ISheetInfo"/> object which this class was created for scoped column filtering.
		/// </summary>
		protected ISheetInfo _sheetInfo;

		/// <summary>
		/// A unique set of data which the filtered data should be part of.
		/// </summary>
		protected FilterDataSnapTabularData _filterSet;

		/// <summary>
		/// The search value which this scoped tabular data should currently look for
		/// to make the rows unique.
		/// </summary>
		protected String _filter;

		/// <summary>
		/// The filterIndex used to get the unique value
		/// </summary>
		protected int _filterIndex = -1;
		#endregion

		#region Constructor

		internal FilteredTabularDataWrapper(ITabularData owner, ISheetInfo sheetInfo)
        {
            _innerData = owner;
            if (_innerData is ITabularDataWrite)
                _innerWriter = _innerData as ITabularDataWrite;
            _sheetInfo = sheetInfo;
            _filterSet = new FilterDataSnapTabularData(owner, sheetInfo);
        }

		/// <summary>
		/// A given uniqueSet is copied through its copy constructor. If its groups were already
		/// computed they are copied; otherwise the copy computes its own groups on first use.
		/// </summary>
		internal FilteredTabularDataWrapper(ITabularData owner, ISheetInfo sheetInfo, FilterDataSnapTabularData uniqueSet)
        {
            _innerData = owner;
            if (_innerData is ITabularDataWrite)
                _innerWriter = _innerData as ITabularDataWrite;
            _sheetInfo = sheetInfo;
            if (uniqueSet != null)
                _filterSet = new FilterDataSnapTabularData(uniqueSet);
            else
                _filterSet = new FilterDataSnapTabularData(owner, sheetInfo);
        } 
		#endregion

		#region Properties
		/// <summary>
		/// Returns the owning <see cref="ITabularData"/> object.
		/// </summary>
		internal ITabularData Owner
		{
			get { return _innerData; }
		}

		/// <summary>
		/// Returns the scoped <see cref="ISheetInfo"/> object.
		/// </summary>
		internal ISheetInfo SheetInfo
		{
			get { return _sheetInfo; }
		}

		/// <summary>
		/// Returns true if the unique set of data holds any filterable variable.
		/// </summary>
		internal bool IsFilterable
		{
			get { return _filterSet.HasFilterVariable; }
		}

		/// <summary>
		/// Get/set the search value which this scoped tabular data should currently look for
		/// to make the rows unique.
		/// </summary>
		internal String Filter
		{
			get { return _filter; }
			// Clearing the cached index makes the next FilterIndex read resolve the new filter
			// again.
			set
			{
				_filter = value;
                _filterIndex = -1;
			}
		}

        /// <summary>
        /// A filter that parses as an integer is used directly as a group position, so "2" picks
        /// the third group in first-seen row order. Any other text is looked up as an exact unique
        /// key, and an unknown key gives -1. A result of -1 is not treated as cached, so it is
        /// worked out again on every read.
        /// </summary>
        internal int FilterIndex
        {
            get 
            {
                if (_filterIndex == -1 && 
                    !int.TryParse(Filter, out _filterIndex))
                {
                    _filterIndex = _filterSet.GetUniqueRowIndex(Filter);
                }
                return _filterIndex;
            }
        }

		/// <summary>
		/// A unique set of data which the filtered data should be part of.
		/// </summary>
		internal FilterDataSnapTabularData FilterSet
		{
			get { return _filterSet; }
		} 
		#endregion

		#region ITabularData Members

		public string Name
		{
			get { return _innerData.Name; }
		}

		public string Description
		{
			get { return _innerData.Description; }
		}

		public IQualifierIter QualifierList
		{
			get { return _innerData.QualifierList; }
		}

		public ISheetInfoIter GetSheetInfoIter()
		{
			return new SheetInfoIterAdapter(_sheetInfo);
		}

		/// <summary>
		/// Gives a primary variable only for the sheet this wrapper was built for, and takes it
		/// from the inner data.
		/// </summary>
		public IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheet)
		{
			if (p_sheet != _sheetInfo)
				return null;
			return _innerData.GetPrimaryVariableInfo(_sheetInfo);
		}

		/// <summary>
		/// Any sheet other than the scoped one gives null. The variables come from the inner data
		/// cast to IFilterTabularData.
		/// </summary>
		public IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet)
		{
			if (p_sheet != _sheetInfo)
				return null;
			return new VariableInfoIterAdapter(
				Utils.GetContentsVariableInfoIter(
				_innerData as IFilterTabularData, _sheetInfo));
		}

		/// <summary>
		/// A negative FilterIndex gives an empty index list, so the returned iterator yields no
		/// rows rather than every row.
		/// </summary>
		public IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var)
		{
            if (p_sheet != _sheetInfo)
                return null;

            List<int> filteredIndexes = 
                (FilterIndex >= 0) ? 
                    _filterSet[FilterIndex] : 
                    new List<int>();
            return new ScopedVariableDataIter(_innerData.GetVariableDataIter(p_sheet, p_var), filteredIndexes);
		}
		#endregion

		#region ITabularDataIndexed members
		/// <summary>
		/// Needs the inner data to support indexed access; the scoped wrapper is given no
		/// IVariable, only the inner data collection and the group's row indexes.
		/// </summary>
		public IVariableDataColl GetVariableDataColl(ISheetIndexedInfo p_sheet, IVariableIndexedInfo p_var)
		{
			ITabularDataIndexed innerIndexed = _innerData as ITabularDataIndexed;
			if (p_sheet != _sheetInfo || innerIndexed == null)
				return null;

			List<int> filteredIndexes =
				(FilterIndex >= 0) ?
					_filterSet[FilterIndex] :
					new List<int>();
			return new ScopedVariableWrapper(p_var, null, innerIndexed.GetVariableDataColl(p_sheet, p_var), filteredIndexes);
		}
		#endregion

		#region ITabularDataWrite Members
		public void SetName(String p_name)
		{
			if (this._innerWriter != null)
				_innerWriter.SetName(p_name);
		}

		public void SetDescription(String p_desc)
		{
			if (this._innerWriter != null)
				_innerWriter.SetDescription(p_desc);
		}

		public void AddQualifier(IQualifier qualifier)
		{
			if (this._innerWriter != null)
				_innerWriter.AddQualifier(qualifier);
		}

		public void RemoveQualifier(String p_qname)
		{
			if (this._innerWriter != null)
				_innerWriter.RemoveQualifier(p_qname);
		}

		public void ChangeQualifier(String p_qname, String p_newQualification)
		{
			if (this._innerWriter != null)
				_innerWriter.ChangeQualifier(p_qname, p_newQualification);
		}

		/// <summary>
		/// Returns null for another sheet or for read-only inner data. The group's key is taken
		/// from GetUniqueValue, which gives an empty string when FilterIndex is negative.
		/// </summary>
		public ISheet GetSheet(ISheetInfo p_sheetinfo)
		{
			if (p_sheetinfo != _sheetInfo)
				return null;

			if (_innerWriter != null)
			{
				ISheet innerSheet = _innerWriter.GetSheet(_sheetInfo);
                List<int> filteredIndexes =
                    (FilterIndex >= 0) ?
                        _filterSet[FilterIndex] : 
                        new List<int>();
				return new ScopedSheetWrapper(_innerWriter,
						innerSheet, filteredIndexes,
						_filterSet.GetUniqueValue(FilterIndex));
			}
			return null;

		}

		public ISheet AddSheet(String name, IQualifierIter p_qualifiers)
		{
			if (_innerWriter != null)
				return _innerWriter.AddSheet(name, p_qualifiers);
			return null;
		}

		/// <summary>
		/// When the scoped sheet itself is removed, _sheetInfo is cleared, so later lookups with
		/// that sheet no longer match. Nothing happens for read-only inner data.
		/// </summary>
		public void RemoveSheet(ISheetInfo p_sheetinfo)
		{
            if (_innerWriter != null)
            {
                if (p_sheetinfo == _sheetInfo)
                    _sheetInfo = null;
                _innerWriter.RemoveSheet(p_sheetinfo);
            }
		}
		#endregion
	}

	/// <summary>
	/// Sheet wrapper class which returns only the indexes specified.
	/// </summary>
	public class ScopedSheetWrapper : ISheet
	{
		/// <summary>
		/// The index list is copied into an array, so later changes to the caller's list don't
		/// affect this wrapper. A null list means no mapping: scoped row numbers equal inner row
		/// numbers.
		/// </summary>
		public ScopedSheetWrapper(ITabularDataWrite tabularDataWriter, ISheet sheet, List<int> indexes, string filter)
		{
			_innerTabularDataWriter = tabularDataWriter;
			_innerSheet = sheet;
			_innerSheetIndexedInfo = sheet as ISheetIndexedInfo;

			if (indexes == null)
				_availableIndexes = null;
			else
				_availableIndexes = indexes.ToArray();
		}
		private ITabularDataWrite _innerTabularDataWriter;
		private ISheet _innerSheet;
		private ISheetIndexedInfo _innerSheetIndexedInfo;
		private int[] _availableIndexes;

		/// <summary>
		/// Turns a scoped row number into an inner row number, so with indexes [1,4,7] scoped row 2
		/// is inner row 7.
		/// </summary>
		private UInt32 MapIndex(UInt32 scopedIndex)
		{
			if (_availableIndexes == null)
				return scopedIndex;
			return (UInt32)_availableIndexes[scopedIndex];
		}

		public string Description
		{
			set { _innerSheet.Description = value; }
		}

		/// <summary>
		/// Without an index list the inner variable is returned unwrapped. Otherwise it is wrapped
		/// with a fresh copy of the indexes, and with an indexed data collection only when both the
		/// variable info and the sheet support indexing.
		/// </summary>
		public IVariable GetVariable(IVariableInfo p_variableinfo)
		{
			IVariable innerVar = _innerSheet.GetVariable(p_variableinfo);
			if (innerVar == null)
				return null;
			if (_availableIndexes == null)
				return innerVar;

			IVariableDataColl varDataColl = null;
			if (p_variableinfo is IVariableIndexedInfo && _innerSheetIndexedInfo != null)
			{
				varDataColl = _innerTabularDataWriter.GetVariableDataColl(_innerSheetIndexedInfo, p_variableinfo as IVariableIndexedInfo);
			}

			return new ScopedVariableWrapper(p_variableinfo, innerVar, varDataColl,
				new List<int>(_availableIndexes));
		}

		public IVariable AddVariable(string name, IQualifierIter p_qualifiers)
		{
			return _innerSheet.AddVariable(name, p_qualifiers);
		}

		public void RemoveVariable(IVariableInfo p_variableinfo)
		{
			_innerSheet.RemoveVariable(p_variableinfo);
		}

		/// <summary>
		/// The index argument is ignored and -1 is passed to the inner sheet; _availableIndexes is
		/// left unchanged.
		/// </summary>
		public virtual void AddRow(int index)
		{
			_innerSheet.AddRow(-1);
		}

		/// <summary>
		/// With indexes [1,4,7], removing scoped row 1 removes inner row 4. The later index 7
		/// becomes 6, and position 1 is dropped, leaving [1,6].
		/// </summary>
		public virtual void RemoveRow(UInt32 index)
		{
			UInt32 mappedIndex = MapIndex(index);
			// Removing an inner row shifts the later inner rows down by one, so the stored indexes
			// above the removed row are decremented to match, and the removed row's own is dropped.
			_innerSheet.RemoveRow(mappedIndex);
			//Update the indexes
			if (_availableIndexes != null)
			{
				for (int i = _availableIndexes.Length - 1; i >= 0; i--)
				{
					// The loop relies on _availableIndexes being in ascending order, so it can
					// stop at the first index that does not exceed mappedIndex.
					if (_availableIndexes[i] <= mappedIndex)
						break;
					_availableIndexes[i]--;
				}
				// This filters by position in the array, using the scoped index, not by the stored
				// inner row value.
				_availableIndexes = _availableIndexes.Where((available, i) => i != index).ToArray();
			}
		}

		public void AddQualifier(IQualifier qualifier)
		{
			_innerSheet.AddQualifier(qualifier);
		}

		public void RemoveQualifier(string p_qname)
		{
			_innerSheet.RemoveQualifier(p_qname);
		}

		public void ChangeQualifier(string p_qname, string p_newQualification)
		{
			_innerSheet.ChangeQualifier(p_qname, p_newQualification);
		}
	}

	/// <summary>
	/// Data iterator class which only iterators over the specified indicies
	/// </summary>
	public class ScopedVariableDataIter : IVariableDataIter
	{
		/// <summary>
		/// A null list leaves _count at zero, so the iterator yields nothing. Indexes must be
		/// ascending and distinct for MoveNext's step counts to be positive.
		/// </summary>
		public ScopedVariableDataIter(IVariableDataIter varDataItr, List<int> indexes)
		{
			_varDataIter = varDataItr;


			if (indexes == null)
				_availableIndexes = null;
			else
			{
				_count = indexes.Count;
				_availableIndexes = indexes.ToArray();
			}
		}
        private int[] _availableIndexes;
        private IVariableDataIter _varDataIter;
        private int _count;
        private int index = -1;

        /// <summary>
        /// Guards every getter so that reading before the first MoveNext, or after it returned
        /// false, throws instead of reading the inner iterator at a row outside the group.
        /// </summary>
        private void AssertIndex()
        {
            if (index >= 0 && index < _count)
                return;
            throw new ArgumentOutOfRangeException();
        }

        #region IVariableDataIter Members

        public bool GetAsBoolean()
        {
            AssertIndex();
            return _varDataIter.GetAsBoolean();
        }

        public uint GetAsUnsignedInteger()
        {
            AssertIndex();
            return _varDataIter.GetAsUnsignedInteger();
        }

        public int GetAsInteger()
        {
            AssertIndex();
            return _varDataIter.GetAsInteger();
        }

        public float GetAsFloat()
        {
            AssertIndex();
            return _varDataIter.GetAsFloat();
        }

        public double GetAsDouble()
        {
            AssertIndex();
            return _varDataIter.GetAsDouble();
        }

        public string GetAsString()
        {
            AssertIndex();
            return _varDataIter.GetAsString();
        }

        public void GetAsRowIter(out IVariableDataRowIter p_iter)
        {
            AssertIndex();
            _varDataIter.GetAsRowIter(out p_iter);
        }

        public string GetUnit()
        {
            AssertIndex();
            return _varDataIter.GetUnit();
        }

        #endregion

        #region IEnumerator Members

        public object Current
        {
            get
            {
                AssertIndex();
                return _varDataIter.Current;
            }
        }

        /// <summary>
        /// Each call moves the inner iterator by the gap to the next wanted row. With indexes
        /// [2,5], the first call moves it 3 times to reach row 2, and the second moves it 3 more to
        /// reach row 5. If the inner data ends early, the result is false.
        /// </summary>
        public bool MoveNext()
        {
            index++;
            if (index == _count)
                return false;

            int totalMove = (index == 0) ?
                _availableIndexes[index] + 1 :
                _availableIndexes[index] - _availableIndexes[index - 1];
            for (int i = 0; i < totalMove; i++)
            {
                if (!_varDataIter.MoveNext())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Both positions must be reset together, because MoveNext's step counts assume the inner
        /// iterator sits on the previous wanted row.
        /// </summary>
        public void Reset()
        {
            index = -1;
            _varDataIter.Reset();
        }

        public bool IsUndefinedValue()
        {
            AssertIndex();
            return _varDataIter.IsUndefinedValue();
        }
        #endregion

    }
}
