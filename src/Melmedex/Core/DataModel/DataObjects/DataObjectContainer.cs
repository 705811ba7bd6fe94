namespace Melmedex.Core.DataModel.DataObjects
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds the data objects it owns.
    /// </summary>
    public class DataObjectContainer
    {
        /// <summary>
        /// The owned data objects, in the order they were added.
        /// </summary>
        private readonly List<object> _dataObjects = new List<object>();

        /// <summary>
        /// The owned data objects.
        /// </summary>
        public IList<object> DataObjects
        {
            get { return _dataObjects.AsReadOnly(); }
        }

        /// <summary>
        /// Takes a data object into this container.
        /// </summary>
        internal void Add(object dataObject)
        {
            _dataObjects.Add(dataObject);
        }
    }
}
