/*
 * Checks that TabularDataTypedEntity wraps a data set as a named object that joins its owning
 * container when constructed.
 */
using Melmedex.Core.DataModel.DataObjects;
using Melviren.TabularData;
using Stubs;
using Xunit;

namespace TabularData.Tests
{
    public class TypedEntityTests
    {
        /// <summary>
        /// A subclass that only forwards its constructor, so that the base can be built in the
        /// test.
        /// </summary>
        private class ResultsEntity : TabularDataTypedEntity
        {
            public ResultsEntity(ITabularData tabularData, string name, DataObjectContainer owningContainer)
                : base(tabularData, name, owningContainer)
            {
            }
        }

        [Fact]
        public void WrapsADataSetAsANamedObjectInAContainer()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            DataObjectContainer container = new DataObjectContainer();

            // FilteredTabularDataEntity supplies the name FilteredTabularData, and passing the
            // container is enough to register the entity in it.
            ResultsEntity entity = new ResultsEntity(data, TabularDataTypedEntity.FilteredTabularDataEntity, container);

            Assert.Same(data, entity.AdaptedObject);
            Assert.Equal("FilteredTabularData", entity.Name);
            Assert.Same(container, entity.OwningContainer);
            Assert.Same(entity, Assert.Single(container.DataObjects));
        }
    }
}
