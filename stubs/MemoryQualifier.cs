// Stand-in for the native tabular-data component, which can't be had here: a qualifier, and the
// base of the data set, sheet and variable, which keep qualifiers.
namespace Stubs
{
    #region using directives

    using System.Collections.Generic;

    using Melviren.ComponentSystem;
    using Melviren.ComponentSystem.Interop;
    using Melviren.TabularData;

    #endregion

    /// <summary>
    /// A name:qualification pair with the list of its possible qualifications.
    /// </summary>
    public class MemoryQualifier : IQualifier
    {
        private readonly IListCpp _options;

        /// <summary>
        /// Creates a qualifier; the options are its possible qualifications.
        /// </summary>
        public MemoryQualifier(string name, string qualification, params object[] options)
        {
            Name = name;
            Qualification = qualification;
            VariantColl optionColl = new VariantColl();
            optionColl.AddRange(options);
            _options = optionColl;
        }

        internal MemoryQualifier(string name, string qualification, IListCpp options)
        {
            Name = name;
            Qualification = qualification;
            _options = options;
        }

        public string Name { get; private set; }

        public string Qualification { get; private set; }

        public IListCpp QualificationOptions
        {
            get { return _options; }
        }
    }

    /// <summary>
    /// A data set, sheet or variable with its qualifiers; their names are unique.
    /// </summary>
    public abstract class QualifiedItem
    {
        private readonly List<IQualifier> _qualifiers = new List<IQualifier>();

        /// <summary>
        /// Takes the qualifiers of the iterator, if one is given.
        /// </summary>
        protected QualifiedItem(IQualifierIter p_qualifiers)
        {
            if (p_qualifiers != null)
                while (p_qualifiers.MoveNext())
                    AddQualifier(p_qualifiers.Current);
        }

        public IQualifierIter QualifierList
        {
            get { return new QualiferIterAdapter(_qualifiers); }
        }

        /// <summary>
        /// Adds the qualifier; it replaces one of the same name.
        /// </summary>
        public void AddQualifier(IQualifier qualifier)
        {
            int index = _qualifiers.FindIndex(q => q.Name == qualifier.Name);
            if (index < 0)
                _qualifiers.Add(qualifier);
            else
                _qualifiers[index] = qualifier;
        }

        public void RemoveQualifier(string p_qname)
        {
            _qualifiers.RemoveAll(q => q.Name == p_qname);
        }

        /// <summary>
        /// Gives the named qualifier a new qualification; no change if there is none of that name.
        /// </summary>
        public void ChangeQualifier(string p_qname, string p_newQualification)
        {
            int index = _qualifiers.FindIndex(q => q.Name == p_qname);
            if (index >= 0)
                _qualifiers[index] = new MemoryQualifier(p_qname, p_newQualification, _qualifiers[index].QualificationOptions);
        }
    }
}
