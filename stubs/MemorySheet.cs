// Stand-in for the native tabular-data component, which can't be had here: a sheet of variables
// kept in memory.
namespace Stubs
{
    #region using directives

    using System.Collections.Generic;

    using Melviren.TabularData;

    #endregion

    /// <summary>
    /// In-memory sheet: every variable holds one value per row.
    /// </summary>
    public class MemorySheet : QualifiedItem, ISheet, ISheetIndexedInfo
    {
        private readonly List<MemoryVariable> _variables = new List<MemoryVariable>();

        public MemorySheet(string name, IQualifierIter p_qualifiers)
            : base(p_qualifiers)
        {
            Name = name;
            PlainInfo = new PlainSheetInfo(this);
        }

        #region Setting up data

        /// <summary>
        /// The sheet's primary variable, if it has one.
        /// </summary>
        public IVariableInfo PrimaryVariable { get; set; }

        internal IList<MemoryVariable> Variables
        {
            get { return _variables; }
        }

        /// <summary>
        /// The sheet as a plain ISheetInfo, as handed out by a data set without index support.
        /// </summary>
        internal ISheetInfo PlainInfo { get; private set; }

        #endregion

        #region ISheetIndexedInfo Members

        public string Name { get; private set; }

        public string Description { get; set; }

        public int Width
        {
            get { return _variables.Count; }
        }

        public int Height { get; private set; }

        #endregion

        #region ISheet Members

        /// <summary>
        /// The variable if it belongs to this sheet, else null.
        /// </summary>
        public IVariable GetVariable(IVariableInfo p_variableinfo)
        {
            return _variables.Find(v => v == p_variableinfo);
        }

        /// <summary>
        /// Adds a variable with an undefined value in each row.
        /// </summary>
        public IVariable AddVariable(string name, IQualifierIter p_qualifiers)
        {
            MemoryVariable variable = new MemoryVariable(name, p_qualifiers, Height);
            _variables.Add(variable);
            return variable;
        }

        public void RemoveVariable(IVariableInfo p_variableinfo)
        {
            _variables.Remove(p_variableinfo as MemoryVariable);
        }

        /// <summary>
        /// Inserts an undefined row before index; -1 appends.
        /// </summary>
        public void AddRow(int index)
        {
            if (index == -1)
                index = Height;
            foreach (MemoryVariable variable in _variables)
                variable.InsertRow(index);
            Height++;
        }

        public void RemoveRow(uint index)
        {
            foreach (MemoryVariable variable in _variables)
                variable.RemoveRow((int)index);
            Height--;
        }

        #endregion
    }

    /// <summary>
    /// A sheet seen through ISheetInfo alone.
    /// </summary>
    internal class PlainSheetInfo : ISheetInfo
    {
        public PlainSheetInfo(MemorySheet sheet)
        {
            Sheet = sheet;
        }

        public MemorySheet Sheet { get; private set; }

        public string Name
        {
            get { return Sheet.Name; }
        }

        public string Description
        {
            get { return Sheet.Description; }
        }

        public IQualifierIter QualifierList
        {
            get { return Sheet.QualifierList; }
        }
    }
}
