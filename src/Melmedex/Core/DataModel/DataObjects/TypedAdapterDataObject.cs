namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>
    /// Named data object that adapts an object of type T and belongs to a container.
    /// </summary>
    public abstract class TypedAdapterDataObject<T>
    {
        /// <summary>
        /// The adapted object.
        /// </summary>
        private readonly T _adaptedObject;

        /// <summary>
        /// Name of the data object.
        /// </summary>
        private readonly string _name;

        /// <summary>
        /// Container owning the data object.
        /// </summary>
        private readonly DataObjectContainer _owningContainer;

        /// <summary>
        /// Constructor; the data object adds itself to the owning container when one is given.
        /// </summary>
        /// <param name="adaptedObject"> Adapted object</param>
        /// <param name="name"> Name of the data object</param>
        /// <param name="owningContainer"> Container owning the data object</param>
        protected TypedAdapterDataObject(T adaptedObject, string name, DataObjectContainer owningContainer)
        {
            _adaptedObject = adaptedObject;
            _name = name;
            _owningContainer = owningContainer;
            if (owningContainer != null)
                owningContainer.Add(this);
        }

        /// <summary>
        /// The adapted object.
        /// </summary>
        public T AdaptedObject
        {
            get { return _adaptedObject; }
        }

        /// <summary>
        /// Name of the data object.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Container owning the data object.
        /// </summary>
        public DataObjectContainer OwningContainer
        {
            get { return _owningContainer; }
        }
    }
}
