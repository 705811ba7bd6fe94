namespace Melviren.TabularData
{
    #region using directives
    
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using System.Diagnostics;
    using Melmedex.Core.Units;
    using Melmedex.Core.DataModel.DataObjects;
    using Melviren.ComponentSystem;
    using Melviren.ComponentSystem.Interop;
    
    #endregion

    /// <summary>
    /// Wrapper for IVariable/IVariableInfo/IVariableDataColl/IVariableDataRowIter.
    /// Provides indexer mapping for a scoped on indexed variable data.
    /// </summary>
    public class ScopedVariableWrapper : IVariableInfo, IVariable, IVariableDataColl
    {
        #region Private members
        /// <summary>
        /// _innerVarInfo holds the Inner variable info that this wrapper was constructed with.
        /// </summary>
        private IVariableInfo _innerVarInfo = null;

        /// <summary>
        /// _innerWriter holds the Inner variable that this wrapper was constructed with.
        /// </summary>
        private IVariable _innerWriter = null;

        /// <summary>
        /// _innerDataColl holds the Inner datacoll that this wrapper was constructed with.
        /// </summary>
        private IVariableDataColl _innerDataColl = null;
        
        /// <summary>
        /// _availableIndexes holds collection of allowed indexes, from 0 to _availableIndexes.Count-1.
        /// </summary>
        private int[] _availableIndexes = null;

        #endregion

        /// <summary>
        /// Constructor, initializes the wrapper.
        /// </summary>
        /// <param name="varInfo"></param>
        /// <param name="varWriter"></param>
        /// <param name="varDataColl"></param>
        /// <param name="availableIndexes"></param>
        public ScopedVariableWrapper(IVariableInfo varInfo, IVariable varWriter, IVariableDataColl varDataColl, List<int> availableIndexes)
        {
            // The wrapper keeps the three inner interfaces as given; any of them may be null, and
            // only the writer is checked before use, so reads through a null data collection or
            // info throw.
            _innerVarInfo = varInfo;
            _innerWriter = varWriter;
            _innerDataColl = varDataColl;
            // A null list means no scoping: every index passes through unchanged. The list is
            // copied, so later changes to the caller's list do not alter the mapping.
            if (availableIndexes != null)
                _availableIndexes = availableIndexes.ToArray();
        }

        /// <summary>
        /// Using the internal mapping, returns the original index corresponding to the scoped
        /// index passed in.
        /// </summary>
        /// <param name="scopedIndex">index of the data item corresponding to the scoped data index</param>
        /// <returns></returns>
        protected int MapIndex(int scopedIndex)
        {
            // With no scope, scoped and original indexes are the same.
            if (_availableIndexes == null)
                return scopedIndex;
            // Scoped index i reads slot i of the allowed list; with allowed indexes {4, 9, 12},
            // index 1 maps to 9. An index at or past the list length throws
            // IndexOutOfRangeException.
            return _availableIndexes[scopedIndex];
        }


        #region IVariableInfo Members
        public string Name
        {
            get { return _innerVarInfo.Name; }
        }

        public Dimensions DataDimension
        {
            get { return _innerVarInfo.DataDimension; }
        }
        public DatamType DataType
        {
            get { return _innerVarInfo.DataType; }
        }

        public IQualifierIter QualifierList
        {
            get { return _innerVarInfo.QualifierList; }
        }

        public string Unit
        {
            get { return _innerVarInfo.Unit; }
        }

        public string QuantityType
        {
            get { return _innerVarInfo.QuantityType; }
        }

        public bool Dependent
        {
            get { return _innerVarInfo.Dependent; }
        }
        #endregion

        #region IVariable Members

        /// <summary>
        /// Set the name of the variable.
        /// </summary>
        string IVariable.Name
        {
            // Writes are silently dropped when the wrapper was built without a writer, so a
            // read-only wrapper accepts setter calls without error.
            set { if (_innerWriter != null) _innerWriter.Name = value; }
        }

        /// <summary>
        /// Set the unit of the variable.
        /// </summary>
        string IVariable.Unit
        {
            set { if (_innerWriter != null) _innerWriter.Unit = value; }
        }

        /// <summary>
        /// Used to set a boolean value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the boolean value is assigned to</param>
        /// <param name="data">Boolean value for this location in the datacoll</param>
        public virtual void SetBooleanData(uint index, bool data)
        {
            if (_innerWriter != null)
            {
                // The uint index is cast to int for mapping and the result back to uint; the
                // mapped value is an original row index in the inner collection.
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetBooleanData((uint)mappedIndex, data);
            }
        }

        /// <summary>
        /// Used to set a unsigned integer value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the unsigned integer value is assigned to</param>
        /// <param name="data">Uinteger value for this location in the datacoll</param>
        public virtual void SetUnsignedIntegerData(uint index, uint data)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetUnsignedIntegerData((uint)mappedIndex, data);
            }
        }

        /// <summary>
        /// Used to set an integer value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the integer value is assigned to</param>
        /// <param name="data">Integer value for this location in the datacoll</param>
        public virtual void SetIntegerData(uint index, int data)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetIntegerData((uint)mappedIndex, data);
            }
        }

        /// <summary>
        /// Used to set a float value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the float value is assigned to</param>
        /// <param name="data">Single floating value for this location in the datacoll</param>
        public virtual void SetFloatData(uint index, float data)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetFloatData((uint)mappedIndex, data);
            }
        }

        /// <summary>
        /// Used to set a double value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the double value is assigned to</param>
        /// <param name="data">Double floating value for this location in the datacoll</param>
        public virtual void SetDoubleData(uint index, double data)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetDoubleData((uint)mappedIndex, data);
            }
        }

        /// <summary>
        /// Used to set a string value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the string value is assigned to</param>
        /// <param name="data">String value for this location in the datacoll</param>
        public virtual void SetStringData(uint index, string data)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetStringData((uint)mappedIndex, data);
            }
        }

        /// <summary>
        /// Used to set a tabular array value variable.
        /// </summary>
        /// <param name="index">Index position in datacoll that the tabular array value is assigned to</param>
        /// <param name="dataList">Tabular array value for this location in the datacoll</param>
        public virtual void SetDataList(uint index, IListCpp dataList)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetDataList((uint)mappedIndex, dataList);
            }
        }

        /// <summary>
        /// Sets the unit for this index.
        /// </summary>
        /// <param name="index">Index position in datacoll that the unit is set for</param>
        /// <param name="unit">unit for the data at this position</param>
        public virtual void SetUnit(uint index, string unit)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetUnit((uint)mappedIndex, unit);
            }
        }
        /// <summary>
        /// Set the type of quantity contained in this datacoll.
        /// </summary>
        /// <param name="index">Index position in datacoll that the quantity type is set for</param>
        /// <param name="quantityType">The type of quantity</param>
        public virtual void SetQuantityType(uint index, string quantityType)
        {
            if (_innerWriter != null)
            {
                int mappedIndex = MapIndex((int)index);
                _innerWriter.SetQuantityType((uint)mappedIndex, quantityType);
            }
        }

        /// <summary>
        /// Set if the variable is a dependent variable or not.
        /// </summary>
        /// <param name="dependent">bool value whether this value is a dependent variable</param>
        public void SetDependent(bool dependent)
        {
            if (_innerWriter != null)
            {
                // Dependency applies to the whole variable, not a row, so no index mapping is
                // needed here.
                _innerWriter.SetDependent(dependent);
            }
        }

        /// <summary>
        /// Add a qualifier to this variable. If the qualifier exists (via name comparison) the
        /// call will replace that qualifier with the supplied one.
        /// </summary>
        /// <param name="qualifier">Interface defining the qualifier to add or change the existing one</param>
        public void AddQualifier(IQualifier qualifier)
        {
            if (_innerWriter != null)
            {
                // Qualifiers belong to the variable as a whole and are passed through unmapped.
                _innerWriter.AddQualifier(qualifier);
            }

        }

        /// <summary>
        /// Remove a qualifier from this variable. Argument supplied is name of the qualifier to be
        /// removed. Match occurs via string comparison. If the qualifier doesn't exist, the call has
        /// no effect.
        /// </summary>
        /// <param name="p_qname">Name of the qualifier to be removed</param>
        public void RemoveQualifier(string p_qname)
        {
            if (_innerWriter != null)
            {
                _innerWriter.RemoveQualifier(p_qname);
            }
        }

        /// <summary>
        /// Change the qualifier value. Changes the qualifier value by changing the qualification, but (name) attribute remains unchanged.
        /// If the qualifier doesn't exist, no change takes place.
        /// </summary>
        /// <param name="p_qname">Name of the qualifier to locate</param>
        /// <param name="p_newQualification">New qualification for the qualifier</param>
        public void ChangeQualifier(string p_qname, string p_newQualification)
        {
            if (_innerWriter != null)
            {
                _innerWriter.ChangeQualifier(p_qname, p_newQualification);
            }
        }

        #endregion


        #region IVariableDataColl Members

        public bool GetAsBoolean(uint index)
        {
            // Reads map the scoped index the same way as writes, so the same scoped index
            // addresses the same original row on both paths.
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetAsBoolean((uint)mappedIndex);
        }

        public uint GetAsUnsignedInteger(uint index)
        {
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetAsUnsignedInteger((uint)mappedIndex);
        }

        public int GetAsInteger(uint index)
        {
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetAsInteger((uint)mappedIndex);
        }

        public float GetAsFloat(uint index)
        {
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetAsFloat((uint)mappedIndex);
        }

        public double GetAsDouble(uint index)
        {
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetAsDouble((uint)mappedIndex);
        }

        public string GetAsString(uint index)
        {
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetAsString((uint)mappedIndex);
        }

        public void GetAsRowIter(uint index, out IVariableDataRowIter p_iter)
        {
            int mappedIndex = MapIndex((int)index);
            _innerDataColl.GetAsRowIter((uint)mappedIndex, out p_iter);
        }

        public string GetUnit(uint index)
        {
            int mappedIndex = MapIndex((int)index);
            return _innerDataColl.GetUnit((uint)mappedIndex);
        }

        public void GetItem(uint index, out object p_item)
        {
            int mappedIndex = MapIndex((int)index);
            _innerDataColl.GetItem((uint)mappedIndex, out p_item);
        }

        #endregion
    };


    /// <summary>
    /// Typed data object that adapts an ITabularData instance.
    /// </summary>
    public abstract class TabularDataTypedEntity : TypedAdapterDataObject<ITabularData>
    {
        /// <summary>
        /// Entity type name used to identify filtered tabular data objects.
        /// </summary>
        public const string FilteredTabularDataEntity = "FilteredTabularData";
         
        /// <summary>
        /// Constructor that initializes the TabularDataTypedEntity object
        /// </summary>
        /// <param name="tabularData"> Adapted tabular data</param>
        /// <param name="name"> Name of the data object</param>
        /// <param name="owningContainer"> Container owning the data object</param>
        public TabularDataTypedEntity(ITabularData tabularData, string name, DataObjectContainer owningContainer)
            :base(tabularData, name, owningContainer)
        {
        }
    }

    /// <summary>
    /// Utility methods to easy usage of ITabularData instances.
    /// </summary>
    /// 
    public static class Utils
    {
        #region Get/Set data related methods
        /// <summary>
        /// Convert value in ITabularData to .Net primitive type.
        /// </summary>
        /// <param name="varInfo"> Variable info (data type)</param>
        /// <param name="obj"> Data value.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">
        /// if obj is not in valid type
        /// </exception>
        public static object CvtToStdType(IVariableInfo varInfo, object obj)
        {
            // Scalar values convert directly; any other dimension must arrive as a row iterator.
            if (varInfo.DataDimension == Dimensions.Scalar)
            {
                return CvtToStdTypeScalar(varInfo.DataType, obj);
            }

            IVariableDataRowIter rowIter = obj as IVariableDataRowIter;
            if (rowIter == null)
                throw new ArgumentException("\"obj\" must be IVariableDataRowIter for non-scalar data.");
            else
            {
                List<object> colObjects = new List<object>();
                // Every element of every row is flattened into one list in row order, so a vector
                // with two rows of three values yields six objects and the row boundaries are
                // lost.
                while (rowIter.MoveNext())
                {
                    IVariableDataIter dataIter = rowIter.Current;
                    while (dataIter.MoveNext())
                    {
                        colObjects.Add(CvtToStdTypeScalar(varInfo.DataType, dataIter.Current));
                    }
                }
                return colObjects;
            }
        }

        static object CvtToStdTypeScalar(DatamType dtype, object obj)
        {
            switch (dtype)
            {
                case DatamType.Integer:
                    // Casts are unboxing conversions: a boxed value of a different numeric type,
                    // such as a long for Integer, throws InvalidCastException.
                    return (int)obj;

                case DatamType.UInteger:
                    return (uint)obj;
                    
                case DatamType.Boolean:
                    return (bool)obj;
                    
                case DatamType.Float:
                    return (float)obj;

                case DatamType.Double:
                    return (double)obj;

                case DatamType.String:
                    return (string)obj;

                case DatamType.Quantity:
                    // A quantity may come as text, which is parsed, or as a Quantity object;
                    // anything else yields null rather than throwing.
                    string quanStr = obj as string;
                    if (quanStr != null)
                        return Quantity.Parse(quanStr);
                    return obj as Quantity;

                default:
                    // Unknown types are returned unchanged.
                    return obj;
            }
        }

        /// <summary>
        /// Compares value in ITabularData with an object using .Net primitive type compare rule. 
        /// </summary>
        /// <param name="varInfo"> Variable info (data type)</param>
        /// <param name="obj1"> 1st data value.</param>
        /// <param name="obj2"> 2nd data value.</param>
        /// <returns>
        /// true if equal; otherwise, false
        /// </returns>
        /// <exception cref="ArgumentException">
        /// if obj1 or obj2 is not a valid type
        /// </exception>
        public static bool IsStdTypeEqual(IVariableInfo varInfo, object obj1, object obj2)
        {
            if (varInfo.DataDimension == Dimensions.Scalar)
            {
                return IsStdTypeEqualScalar(varInfo.DataType, obj1, obj2);
            }

            // Non-scalar values are compared as element lists, matching the flat list produced by
            // CvtToStdType.
            IList<object> objList1 = obj1 as IList<object>;
            IList<object> objList2 = obj2 as IList<object>;

            if (objList1 == null || objList2 == null)
                throw new ArgumentException("\"obj\" to be compared must be IList for non-scalar data.");
            else
            {
                // Lists of different length are unequal without comparing elements.
                if (objList1.Count != objList2.Count)
                    return false;

                for (int i = 0; i < objList1.Count; i++)
                {
                    if (!IsStdTypeEqualScalar(varInfo.DataType, objList1[i], objList2[i]))
                        return false;
                }
                return true;
            }
        }
    
        static bool IsStdTypeEqualScalar(DatamType dtype, object obj1, object obj2)
        {
            switch (dtype)
            {
                case DatamType.Integer:
                    // Both values must be boxed as the exact type of the data type, or the cast
                    // throws.
                    return ((int)obj1 == (int)obj2);

                case DatamType.UInteger:
                    return ((uint)obj1 == (uint)obj2);

                case DatamType.Boolean:
                    return ((bool)obj1 == (bool)obj2);

                case DatamType.Float:
                    // Float and double use exact equality, so values differing only by rounding
                    // compare unequal.
                    return ((float)obj1 == (float)obj2);

                case DatamType.Double:
                    return ((double)obj1 == (double)obj2);

                case DatamType.String:
                    // A null first string throws NullReferenceException.
                    return ((string)obj1).Equals((string)obj2);

                case DatamType.Quantity:
                    // A first operand that is not a Quantity becomes null and throws on CompareTo.
                    return (obj1 as Quantity).CompareTo(obj2 as Quantity) == 0;

                default:
                    // Unlike conversion, equality rejects unknown types.
                    throw new NotImplementedException(
                        string.Format("Equality evaluation for {0} type of data is not implemented.",
                        dtype.ToString()));
            }
        }

        /// <summary>
        /// Set data to ITabularData using .Net primitive type.
        /// </summary>
        /// <param name="varInfo"> Variable info (data type)</param>
        /// <param name="var"> Variable object.</param>
        /// <param name="index">Index of data</param>
        /// <param name="obj"> Data value.</param>
        /// <exception cref="ArgumentException">
        /// if obj is not a valid type
        /// </exception>
        public static void SetDataFromStdType(IVariableInfo varInfo, ref IVariable var, uint index, object obj)
        {
            if (varInfo.DataDimension == Dimensions.Scalar)
            {
                SetDataFromStdTypeScalar(varInfo.DataType, ref var, index, obj);
                return;
            }

            // Non-scalar data is written as one list at the given index; a lone non-enumerable
            // value becomes a one-element list.
            VariantColl objColl = new VariantColl();
            System.Collections.IEnumerable objEnum = obj as System.Collections.IEnumerable;
            if (objEnum != null)
            {
                // A string is enumerable, so a string passed as non-scalar data is added one
                // character at a time.
                foreach (object theObj in objEnum)
                    objColl.Add(theObj);
            }
            else
                objColl.Add(obj);

            var.SetDataList(index, objColl);
        }

        static void SetDataFromStdTypeScalar(DatamType dtype, ref IVariable var, uint index, object obj)
        {
            switch (dtype)
            {
                case DatamType.Integer:
                    var.SetIntegerData(index, (int)obj);
                    return;

                case DatamType.UInteger:
                    var.SetUnsignedIntegerData(index, (uint)obj);
                    break;
                case DatamType.Boolean:
                    var.SetBooleanData(index, (bool)obj);
                    break;
                case DatamType.Float:
                    var.SetFloatData(index, (float)obj);
                    break;

                case DatamType.Double:
                    var.SetDoubleData(index, (double)obj);
                    break;
                case DatamType.String:
                    var.SetStringData(index, (string)obj);
                    break;

                case DatamType.Quantity:
                    // Anything other than a Quantity gives null here and throws when its value is
                    // read.
                    Quantity quan = (obj as Quantity);
                    double dval = quan.Value;
                    string unit = quan.Unit;
                    // A quantity without its own unit falls back to the variable's unit when the
                    // writer also exposes variable info.
                    if (string.IsNullOrEmpty(unit) && var is IVariableInfo)
                    {
                        unit = (var as IVariableInfo).Unit;
                    }
                    // The unit is set before the value, so the value is stored under the
                    // quantity's unit.
                    var.SetUnit(index, unit);
                    var.SetDoubleData(index, dval);
                    break;

                default:
                    throw new NotImplementedException(
                        string.Format("SetData for {0} type is not implemented.", dtype.ToString()));
            }
        }

        #endregion

        /// <summary>
        /// Gets data sheet with specified name.
        /// </summary>
        /// <param name="td"></param>
        /// <param name="name">Name of the data sheet. If the data sheet is qualified,
        /// qulifier can be specified by lob format like "sheet[qname1:value$qname2:value]"</param>
        /// <returns></returns>
        public static ISheetInfo GetSheetByName(ITabularData td, string name)
        {
            // An empty name means "the only sheet"; with more than one sheet this returns null.
            if (string.IsNullOrEmpty(name))
                return GetDefaultSheet(td);

            Dictionary<string, string> qualifiers = new Dictionary<string, string>();
            int bracketIndex = name.IndexOf('[');
            // The bracket must follow at least one name character and close the string;
            // "sheet[a:1$b:2]" gives name "sheet" with qualifiers a=1 and b=2.
            if (bracketIndex > 0 && name.EndsWith("]"))
            {
                // The length skips both brackets: for "s[a:1]" the bracket is at 1 and the
                // substring is "a:1".
                string[] qualSets = name.Substring(bracketIndex + 1, name.Length - 1 - (bracketIndex + 1)).Split('$');
                foreach (string s in qualSets)
                {
                    int colonIndex = s.IndexOf(':');
                    // A part without a colon makes IndexOf return -1 and Substring throw; a
                    // repeated qualifier name makes Add throw ArgumentException.
                    string n = s.Substring(0, colonIndex);
                    string v = s.Substring(colonIndex + 1);
                    qualifiers.Add(n, v);
                }
                name = name.Substring(0, bracketIndex);
            }
            return GetSheetByQualifiers(td, name, qualifiers);
        }

        /// <summary>
        /// Gets data sheet with name and associated qualifiers.
        /// If qualifiers are set, qualifer reference is the subset of those of the sheet.
        /// </summary>
        /// <param name="td"></param>
        /// <param name="name">Sheet name (can be null). If it is not null, sheets with the same name are returned.</param>
        /// <param name="qualifiers"> Key-Value pairs of qualifiers,</param>
        /// <returns></returns>
        public static ISheetInfo GetSheetByQualifiers(ITabularData td, string name, Dictionary<string, string> qualifiers)
        {
            // A null dictionary is routed through name parsing, which always passes a non-null
            // dictionary back, so this does not recurse again.
            if (qualifiers == null)
                return GetSheetByName(td, name);

            ISheetInfoIter sheetIter = td.GetSheetInfoIter();
            ISheetInfo candidate = null;
            bool conflicted = false;
            while (sheetIter.MoveNext())
            {
                // An empty name matches every sheet, so selection then rests only on qualifiers.
                if (string.IsNullOrEmpty(name) || sheetIter.Current.Name == name)
                {
                    int qCompare = QualifierCompare(sheetIter.Current.QualifierList, qualifiers);
                    if (qCompare == -1)    // not applicable
                        continue;
                    // An exact qualifier match wins at once, even over a candidate already found.
                    if (qCompare == 0)     // exact match
                        return sheetIter.Current;
                    if (qCompare == 1)     // can be used
                    {
                        // Two or more partial matches are ambiguous, and the whole search then
                        // returns null unless an exact match appears later.
                        if (candidate != null)    // conflicted
                            conflicted = true;
                        else
                            candidate = sheetIter.Current;
                    }
                }
            }
            // Conflict
            if (conflicted)
                return null;

            return candidate;
        }

        /// <summary>
        /// Returns 0 when the two qualifier sets are equal, 1 when the first strictly contains the
        /// second, and -1 when the second asks for something the first lacks. The iterator is
        /// advanced and reset, so its position is changed after the call.
        /// </summary>
        internal static int QualifierCompare(IQualifierIter qualifierColl1, Dictionary<string, string> qualifierColl2)
        {
            // An empty or null first collection can only match a request that has no qualifiers.
            if (qualifierColl1 == null || !qualifierColl1.MoveNext())
            {
                // qualifierColl1 is not valid, exactly match only if both has no qualifiers,
                // Otherwise, not applicable because 2 requires more.
                if (qualifierColl2 == null || qualifierColl2.Count == 0)
                    return 0;
                else
                    return -1;
            }
            // qualifierColl1 is inited with the first element and MoveNext() returned true,
            // It has at least 1 qualifier.
            if (qualifierColl2 == null || qualifierColl2.Count == 0)
            {
                // Exact match not possible, but can be used if applicable qualifiers exist.
                return 1;
            }
        
                
            // Now we have 2 collections with 1st element and both has qualifier(s).
            // First check if all qualifiers in qualifierColl2 exist in qualifierColl1.
            foreach (string qname in qualifierColl2.Keys)
            {
                // Requested names and values are trimmed; the sheet's own qualifiers are compared
                // as stored, with ordinal case-sensitive equality.
                string key = qname.Trim();
                string val = qualifierColl2[qname].Trim();
                bool bFound = false;

                // The iterator is rewound for each requested qualifier, so the cost is the product
                // of the two counts.
                qualifierColl1.Reset();
                while (qualifierColl1.MoveNext())
                {
                    IQualifier qual = qualifierColl1.Current;
                    if (qual.Name.Equals(key) && qual.Qualification.Equals(val))
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                    return -1;
            }

            // Now there is no case where a qualifier in qualifierColl2 is not in qualifierColl1.
            // Look for an exact match.
            // Count qualifierColl1. 
            int count1 = 0;  // Is not set to 1 because qualifierColl1's position is not authentic.
            // Counting restarts from the beginning, because the search left the iterator at an
            // arbitrary position.
            qualifierColl1.Reset();
            while (qualifierColl1.MoveNext())
                count1++;

            // Every requested pair was found, so equal counts mean the sets are identical,
            // provided the first collection holds no duplicate names.
            if (count1 == qualifierColl2.Count)
                return 0;
            
            if (count1 < qualifierColl2.Count)
            {
                System.Diagnostics.Debug.Assert(false); // This should not happen...
                return -1;  // Not applicable.
            }

            // The count of collecion2 is less than that of collection1, so can be used if applicable.
            return 1;
        }


        /// <summary>
        /// A default exists only when the data holds exactly one sheet; none or several return
        /// null.
        /// </summary>
        public static ISheetInfo GetDefaultSheet(ITabularData td)
        {
            ISheetInfoIter sheetIter = td.GetSheetInfoIter();
            ISheetInfo candidate = null;
            while (sheetIter.MoveNext())
            {
                if (candidate == null)
                    candidate = sheetIter.Current;
                else     // Second sheet found, no default.
                    return null;
            }
            return candidate;
        }

        /// <summary>
        /// An indexed sheet reports its height directly; otherwise the height is the number of
        /// values in its first variable, or 0 when it has no variables.
        /// </summary>
        public static int GetSheetHeight(ITabularData td, ISheetInfo sheet)
        {
            int height = 0;

            ISheetIndexedInfo indSheet = sheet as ISheetIndexedInfo;
            if (indSheet != null)    // no need to check data
                height = indSheet.Height;
            else    // has to check data
            {
                IVariableInfoIter varInfoIter = td.GetVariableInfoIter(sheet);
                if (varInfoIter.MoveNext())
                {
                    IVariableDataIter dataIter = td.GetVariableDataIter(sheet, varInfoIter.Current);
                    while (dataIter.MoveNext())
                        height++;
                }
            }
            return height;
        }

        public static IVariableInfo GetVariableInfoByName(ITabularData td, ISheetInfo sheet, string name)
        {
            // The name may carry a bracketed qualifier suffix, parsed as for sheets.
            return GetVariableInfoByName(td.GetVariableInfoIter(sheet), name);
        }
        public static IVariableInfo GetVariableInfoByName(IVariableInfoIter varIter, string name)
        {
            // Unlike sheet lookup, an empty variable name is rejected rather than meaning a
            // default.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            Dictionary<string, string> qualifiers = new Dictionary<string, string>();
            int bracketIndex = name.IndexOf('[');
            if (bracketIndex > 0 && name.EndsWith("]"))
            {
                string[] qualSets = name.Substring(bracketIndex + 1, name.Length - 1 - (bracketIndex + 1)).Split('$');
                foreach (string s in qualSets)
                {
                    int colonIndex = s.IndexOf(':');
                    string n = s.Substring(0, colonIndex);
                    string v = s.Substring(colonIndex + 1);
                    qualifiers.Add(n, v);
                }
                name = name.Substring(0, bracketIndex);
            }
            return GetVariableInfoByQualifiers(varIter, name, qualifiers);
        }

        public static IVariableInfo GetVariableInfoByName(ITabularData td, ISheetInfo sheet, string name, Dictionary<string,string> qualifiers)
        {
            // A null qualifier dictionary here reaches the comparison as "no requirements", so any
            // same-named variable with qualifiers counts as a partial match.
            return GetVariableInfoByQualifiers(td.GetVariableInfoIter(sheet), name, qualifiers);
        }

        internal static IVariableInfo GetVariableInfoByQualifiers(IVariableInfoIter varIter, string name, Dictionary<string, string> qualifiers)
        {
            IVariableInfo candidate = null;
            bool conflicted = false;

            // The iterator is rewound first, so a caller may pass one that was already advanced.
            varIter.Reset();
            while (varIter.MoveNext())
            {
                if (string.IsNullOrEmpty(name) || varIter.Current.Name == name)
                {
                    int qCompare = QualifierCompare(varIter.Current.QualifierList, qualifiers);
                    if(qCompare == -1)    // not applicable
                        continue;
                    
                    if (qCompare == 0)     // exact match
                        return varIter.Current;
                    
                    if (qCompare == 1)     // can be used
                    {
                        if (candidate != null)    // conflicted
                            conflicted = true;
                        else
                            candidate = varIter.Current;
                    }
                }
            }
            // Several partial matches with no exact one are ambiguous and return null.
            if (conflicted)
                return null;
           
            return candidate;
        }

        [System.Obsolete("Separate name and qualifiers to invoke TabularData commands")]
        public static string GetUniqueName(ITabularData tabularData, ISheetInfo sheet)
        {
            // First, check if other sheet has the same name
            string name = sheet.Name;
            // The sheet's plain name is enough when no other sheet shares it; sheets are compared
            // by reference.
            bool bConflicted = false;
            ISheetInfoIter sheetInfoIter = tabularData.GetSheetInfoIter();
            while (sheetInfoIter.MoveNext())
            {
                if (sheet != sheetInfoIter.Current && sheetInfoIter.Current.Name == name)
                {
                    bConflicted = true;
                    break;
                }
            }
            if (!bConflicted)
                return name;

            string qualifier = GetQualifierString(sheet);
            // A duplicate name with no qualifiers is returned bare and stays ambiguous.
            if (string.IsNullOrEmpty(qualifier))
                return name;

            // Produces the same "name[q1:v1$q2:v2]" form that GetSheetByName parses.
            return name + "[" + qualifier + "]";
        }

        [System.Obsolete("Separate name and qualifiers to invoke TabularData commands")]
        public static string GetUniqueName(ITabularData tabularData, ISheetInfo sheet, IVariableInfo variable)
        {
            // First, check if other variable has the same name
            string name = variable.Name;
            bool bConflicted = false;
            IVariableInfoIter varInfoIter = tabularData.GetVariableInfoIter(sheet);
            while (varInfoIter.MoveNext())
            {
                if (variable != varInfoIter.Current && varInfoIter.Current.Name == name)
                {
                    bConflicted = true;
                    break;
                }
            }
            if (!bConflicted)
                return name;

            string qualifier = GetQualifierString(variable);
            if (string.IsNullOrEmpty(qualifier))
                return name;

            return name + "[" + qualifier + "]";
        }

        public static string GetQualifierString(ISheetInfo sheet)
        {
            return GetQualifierString(sheet.QualifierList);
        }
        public static string GetQualifierString(IVariableInfo variable)
        {
            return GetQualifierString(variable.QualifierList);
        }

        static string GetQualifierString(IQualifierIter qualifierIter)
        {
            // Pairs are joined as "name:value" with "$" between them, in iterator order; no
            // qualifiers gives an empty string.
            string qStr = null;

            qualifierIter.Reset();
            while (qualifierIter.MoveNext())
            {
                IQualifier qualifier = qualifierIter.Current;
                if (qStr != null)
                    qStr += "$" + qualifier.Name + ":" + qualifier.Qualification;
                else
                    qStr = qualifier.Name + ":" + qualifier.Qualification;
            }
            if (qStr == null)
                return string.Empty;

            return qStr;
        }

        public static Dictionary<string, string> GetQualifiersDictionary(ISheetInfo sheetInfo)
        {
            if (sheetInfo == null)
                return null;

            return GetQualifiersDictionary(sheetInfo.QualifierList);
        }

        public static Dictionary<string, string> GetQualifiersDictionary(IVariableInfo varInfo)
        {
            if (varInfo == null)
                return null;

            return GetQualifiersDictionary(varInfo.QualifierList);
        }

        static Dictionary<string, string> GetQualifiersDictionary(IQualifierIter qualifierIter)
        {
            // A null source gives null, not an empty dictionary, so callers can tell "no list"
            // from "no qualifiers".
            if (qualifierIter == null)
                return null;

            Dictionary<string, string> qDictionary = new Dictionary<string, string>();
            qualifierIter.Reset();
            while (qualifierIter.MoveNext())
            {
                IQualifier qualifier = qualifierIter.Current;
                // A repeated qualifier name keeps its last value instead of throwing.
                if (qualifier != null)
                    qDictionary[qualifier.Name] = qualifier.Qualification;
            }
            return qDictionary;
        }

        public static ITabularData GetUniqueData(ITabularData tabularData, ISheetInfo p_sheet)
        {
            FilterDataSnapTabularData filteredData = new FilterDataSnapTabularData(tabularData, p_sheet);
            // Data without a filter variable gives null instead of an empty snapshot.
            if (!filteredData.HasFilterVariable)
                return null;
            return filteredData;
        }

        public static IEnumerable<IVariableInfo> GetFilterVariableInfoIter(IFilterTabularData tabularData, ISheetInfo sheetInfo)
        {
            if (tabularData == null)
                yield break;

            IVariableInfo primaryIndVarInfo = tabularData.GetPrimaryVariableInfo(sheetInfo);

            IVariableInfoIter varInfoIter = tabularData.GetVariableInfoIter(sheetInfo);
            while (varInfoIter.MoveNext())
            {
                // Filter variables are the independent variables other than the primary one,
                // compared by reference.
                if (!varInfoIter.Current.Dependent && primaryIndVarInfo != varInfoIter.Current)
                {
                    yield return varInfoIter.Current;
                } 
            }
        }
        
        public static IEnumerable<IVariableInfo> GetContentsVariableInfoIter(IFilterTabularData tabularData, ISheetInfo sheetInfo)
        {
            if (tabularData == null)
                yield break;

            IVariableInfoIter varInfoIter = tabularData.GetVariableInfoIter(sheetInfo);
            while (varInfoIter.MoveNext())
            {
                yield return varInfoIter.Current;
            }
        }

        public static bool IsFilterApplicable(IFilterTabularData tabularData, ISheetInfo sheetInfo)
        {
            // True as soon as one filter variable exists; the rest are not enumerated.
            foreach(IVariableInfo varInfo in GetFilterVariableInfoIter(tabularData, sheetInfo))
                return true;
            
            return false;
        }

        public static int GetRowCount(ITabularData tabularData, ISheetInfo sheetInfo)
        {
            int count = 0;
            IVariableInfoIter varIter = tabularData.GetVariableInfoIter(sheetInfo);
            
            while (varIter.MoveNext())
            {
                IVariableDataIter dataIter = tabularData.GetVariableDataIter(sheetInfo, varIter.Current);
                while (dataIter.MoveNext())
                {
                    count++;
                }
                // Only the first variable is counted, on the assumption that all columns have the
                // same length; with no variables the count is 0.
                break;  // One iteration is enough
            }

            return count;
        }
    }
}
