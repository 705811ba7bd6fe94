/*
 * Checks the filtered views that FilterSheet returns: which rows they show for a key or a group
 * position, how they answer for other sheets, and how writes and structural changes made through
 * them land in the underlying data. In TestData.Modal, LC1 covers sheet rows 0, 1 and 4 and LC2
 * covers rows 2 and 3, with Mode reading 1, 2, 1, 2, 3. Each scoped index therefore maps to one of
 * these sheet rows.
 */
using System.Collections.Generic;
using Melviren.TabularData;
using Stubs;
using Xunit;

namespace TabularData.Tests
{
    public class FilteredViewTests
    {
        /// <summary>
        /// Reads a whole column through the given view, looked up by variable name, into an array.
        /// </summary>
        private static object[] Values(ITabularData td, ISheetInfo sheet, string variable)
        {
            IVariableDataIter iter = td.GetVariableDataIter(sheet, Utils.GetVariableInfoByName(td, sheet, variable));
            return Coerce.ToArray(Coerce.ToEnumerable(iter));
        }

        [Fact]
        public void FilterSheetByKeyGivesOnlyTheGroupsRows()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);

            ITabularData filtered = data.FilterSheet(sheet, "LoadCase : LC1");

            Assert.Equal(new object[] { 1, 2, 3 }, Values(filtered, sheet, "Mode"));
        }

        [Fact]
        public void FilterByPositionUnknownKeyAndAnotherSheet()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            MemorySheet other = TestData.Sheet(data, "Static", "", 1);

            // A bare number picks a group by position: 1 is LC2, whose rows hold modes 1 and 2.
            Assert.Equal(new object[] { 1, 2 }, Values(data.FilterSheet(sheet, "1"), sheet, "Mode"));
            // An unknown key gives an empty view rather than an error.
            Assert.Empty(Values(data.FilterSheet(sheet, "LoadCase : LC9"), sheet, "Mode"));

            ITabularDataWrite filtered = (ITabularDataWrite)data.FilterSheet(sheet, "0");
            // For sheets other than the filtered one, the view returns null for iterators and
            // sheets alike.
            Assert.Null(filtered.GetVariableDataIter(other, TestData.Variable(other, "Load", DatamType.Double)));
            Assert.Null(filtered.GetVariableInfoIter(other));
            Assert.Null(filtered.GetSheet(other));
        }

        [Fact]
        public void WritesGoThroughScopedRowIndexes()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            IVariableInfo mode = Utils.GetVariableInfoByName(data, sheet, "Mode");
            ITabularDataWrite filtered = (ITabularDataWrite)data.FilterSheet(sheet, "LoadCase : LC1");

            IVariable scopedMode = filtered.GetSheet(sheet).GetVariable(mode);
            // Scoped row 2 of LC1 is sheet row 4.
            scopedMode.SetIntegerData(2, 7);

            Assert.Equal(7, data.GetVariableDataColl(sheet, (IVariableIndexedInfo)mode).GetAsInteger(4));
            Assert.Equal(7, ((IVariableDataColl)scopedMode).GetAsInteger(2));

            ISheet scopedSheet = filtered.GetSheet(sheet);
            // Removing sheet row 0 through the view shifts the remaining rows, so the same cell
            // becomes scoped row 1.
            scopedSheet.RemoveRow(0);
            Assert.Equal(7, ((IVariableDataColl)scopedSheet.GetVariable(mode)).GetAsInteger(1));
        }

        [Fact]
        public void ScopedRowsAndDataSetChangesReachTheInnerData()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            ITabularDataWrite filtered = (ITabularDataWrite)data.FilterSheet(sheet, "LoadCase : LC2");
            ISheet scopedSheet = filtered.GetSheet(sheet);

            // Scoped row 1 of LC2 is sheet row 3, so its Mode 2 disappears from 1, 2, 1, 2, 3.
            scopedSheet.RemoveRow(1);
            Assert.Equal(new object[] { 1, 2, 1, 3 }, Values(data, sheet, "Mode"));
            // The new row ends up last in the sheet, at row 4, with no Mode value yet.
            scopedSheet.AddRow(0);
            Assert.Equal(5, sheet.Height);
            Assert.Null(Values(data, sheet, "Mode")[4]);

            // Changes at data-set level made through the view are applied to the inner data set.
            filtered.SetName("Renamed");
            filtered.SetDescription("Modes");
            filtered.AddQualifier(new MemoryQualifier("Project", "X"));
            filtered.ChangeQualifier("Project", "Y");
            Assert.Equal("Renamed", data.Name);
            Assert.Equal("Modes", data.Description);
            IQualifierIter qualifiers = data.QualifierList;
            Assert.True(qualifiers.MoveNext());
            Assert.Equal("Y", qualifiers.Current.Qualification);
            filtered.RemoveQualifier("Project");
            Assert.False(data.QualifierList.MoveNext());

            ISheet added = filtered.AddSheet("Static", null);
            // The sheet added through the view is the very object the inner data set holds.
            Assert.Same(added, Utils.GetSheetByName(data, "Static"));
            filtered.RemoveSheet((ISheetInfo)added);
            Assert.Null(Utils.GetSheetByName(data, "Static"));
        }

        [Fact]
        public void FilteredViewReadsByIndex()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            IVariableIndexedInfo frequency = (IVariableIndexedInfo)Utils.GetVariableInfoByName(data, sheet, "Frequency");
            ITabularDataIndexed filtered = (ITabularDataIndexed)data.FilterSheet(sheet, "LoadCase : LC2");

            IVariableDataColl values = filtered.GetVariableDataColl(sheet, frequency);

            // Scoped row 1 of LC2 is sheet row 3, which holds 21 Hz.
            Assert.Equal(21, values.GetAsDouble(1));
            Assert.Equal("Hz", values.GetUnit(1));
        }

        [Fact]
        public void FilteredViewReadsNonScalarRowsThroughRowIterators()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            // The vector sits in sheet row 3, the second LC2 row, hence the two MoveNext calls
            // below.
            MemoryVariable shape = TestData.Vector(sheet, 3, 0.1, 0.2, 0.3);
            ITabularData filtered = data.FilterSheet(sheet, "LoadCase : LC2");

            IVariableDataIter iter = filtered.GetVariableDataIter(sheet, shape);
            iter.MoveNext();
            iter.MoveNext();
            IVariableDataRowIter rowIter;
            iter.GetAsRowIter(out rowIter);

            Assert.Equal(new List<object> { 0.1, 0.2, 0.3 }, Utils.CvtToStdType(shape, rowIter));
        }
    }
}
