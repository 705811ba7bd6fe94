/*
 * Checks GetUniqueData, which groups a sheet's rows by its filter variable into a
 * FilterDataSnapTabularData snapshot. It covers group indexes, their row lists, lookup by key,
 * keys that take unit conversion, and the null result for a sheet without a filter variable.
 */
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melviren.TabularData;
using Stubs;
using Xunit;

namespace TabularData.Tests
{
    public class GroupingTests
    {
        [Fact]
        public void GroupsRowsByTheFilterVariable()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);

            FilterDataSnapTabularData groups = (FilterDataSnapTabularData)data.GetUniqueData(sheet);

            IVariableInfo loadCase = Assert.Single(Utils.GetFilterVariableInfoIter(data, sheet));
            Assert.Equal("LoadCase", loadCase.Name);
            Assert.True(Utils.IsFilterApplicable(data, sheet));
            Assert.Equal(2, groups.UniqueValueCount);
            // Groups are numbered in order of first appearance, and LC1 takes rows 0, 1 and 4.
            Assert.Equal(new List<int> { 0, 1, 4 }, groups[0]);
            Assert.Equal(1, groups.GetUniqueRowIndex("LoadCase : LC2"));
            // An unknown key gives -1 instead of throwing.
            Assert.Equal(-1, groups.GetUniqueRowIndex("LoadCase : LC9"));
            // Iterating the key variable over the snapshot yields one value per group, in group
            // order.
            Assert.Equal(new object[] { "LC1", "LC2" }, Coerce.ToArray(Coerce.ToEnumerable(groups.GetVariableDataIter(sheet, loadCase))));
        }

        [Fact]
        public void GroupKeysTakeTheUnitConversion()
        {
            MemoryTabularData data = new MemoryTabularData("Beams");
            MemorySheet sheet = TestData.Sheet(data, "Sections", "", 3);
            MemoryVariable width = TestData.Variable(sheet, "Width", DatamType.Quantity,
                new Quantity(1, "m"), new Quantity(100, "cm"), new Quantity(2, "m"));
            width.Unit = "m";

            // Values are compared after conversion to the variable's unit, m, so 1 m and 100 cm
            // fall into group 0 and 2 m forms group 1.
            FilterDataSnapTabularData groups = (FilterDataSnapTabularData)Utils.GetUniqueData(data, sheet);

            Assert.Equal(2, groups.UniqueValueCount);
            Assert.Equal(new List<int> { 0, 1 }, groups[0]);
            Assert.Equal(1, groups.GetUniqueRowIndex("Width : 2 m"));
        }

        [Fact]
        public void NoFilterVariableGivesNoGrouping()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            MemorySheet sheet = TestData.Sheet(data, "Modal", "", 2);
            sheet.PrimaryVariable = TestData.Variable(sheet, "Mode", DatamType.Integer, 1, 2);
            // With Mode primary and Damping dependent, no variable is left to group by.
            TestData.Variable(sheet, "Damping", DatamType.Double, 0.01, 0.02).SetDependent(true);

            Assert.Null(Utils.GetUniqueData(data, sheet));
            Assert.False(Utils.IsFilterApplicable(data, sheet));
            // Filtering such a sheet gives an empty view.
            Assert.False(data.FilterSheet(sheet, "Mode : 1").GetVariableDataIter(sheet, sheet.PrimaryVariable).MoveNext());
        }
    }
}
