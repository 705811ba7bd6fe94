/*
 * Checks the Utils lookups that find sheets and variables by name, by qualifiers or by default,
 * the names Utils builds back from them, and row counting. Qualifiers are written as name:value
 * pairs joined by $, and a name may carry them in square brackets. A lookup returns null rather
 * than choosing when more than one item matches.
 */
using System;
using System.Collections.Generic;
using Melviren.TabularData;
using Stubs;
using Xunit;

namespace TabularData.Tests
{
    public class LookupTests
    {
        [Fact]
        public void FindsSheetsByQualifiedNameQualifiersAndDefault()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            // Both sheets share the name and Solver:A and differ only by Run, so only the full
            // qualifier string or the Run qualifier tells them apart.
            TestData.Sheet(data, "Modal", "Solver:A$Run:1", 0);
            MemorySheet run2 = TestData.Sheet(data, "Modal", "Solver:A$Run:2", 0);

            Assert.Same(run2, Utils.GetSheetByName(data, "Modal[Solver:A$Run:2]"));
            // A null name with a partial qualifier set matches the one sheet whose qualifiers
            // include Run:2.
            Assert.Same(run2, Utils.GetSheetByQualifiers(data, null, new Dictionary<string, string> { { "Run", "2" } }));

            MemoryTabularData single = new MemoryTabularData("Single");
            MemorySheet only = TestData.Sheet(single, "Static", "", 0);
            Assert.Same(only, Utils.GetDefaultSheet(single));
            // An empty name falls back to the default sheet, which exists here because the data
            // set holds a single sheet.
            Assert.Same(only, Utils.GetSheetByName(single, ""));
        }

        [Fact]
        public void ExactSheetMatchWinsAndAmbiguityGivesNull()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            TestData.Sheet(data, "Modal", "Solver:A$Run:1", 0);
            TestData.Sheet(data, "Modal", "Solver:A$Run:2", 0);

            // Solver:A matches both runs, so the lookup gives null.
            Assert.Null(Utils.GetSheetByName(data, "Modal[Solver:A]"));
            Assert.Null(Utils.GetSheetByName(data, ""));
            Assert.Null(Utils.GetDefaultSheet(data));
            Assert.Null(Utils.GetSheetByName(data, "Modal[Solver:B]"));

            MemorySheet exact = TestData.Sheet(data, "Modal", "Solver:A", 0);
            // Once a sheet whose qualifiers are exactly Solver:A exists, it is chosen over the two
            // partial matches.
            Assert.Same(exact, Utils.GetSheetByName(data, "Modal[Solver:A]"));
        }

        [Fact]
        public void FindsVariablesThroughEachOverload()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            MemorySheet sheet = TestData.Sheet(data, "Stress", "", 0);
            IVariable top = sheet.AddVariable("Stress", TestData.Qualifiers("Layer:Top"));
            IVariable bottom = sheet.AddVariable("Stress", TestData.Qualifiers("Layer:Bottom"));
            IVariable strain = sheet.AddVariable("Strain", null);

            Assert.Same(bottom, Utils.GetVariableInfoByName(data, sheet, "Stress[Layer:Bottom]"));
            // The dictionary overload matches the name and the qualifiers separately.
            Assert.Same(top, Utils.GetVariableInfoByName(data, sheet, "Stress", new Dictionary<string, string> { { "Layer", "Top" } }));
            IVariableInfoIter advanced = data.GetVariableInfoIter(sheet);
            advanced.MoveNext();
            // This overload searches an iterator already moved onto its first item and still
            // reaches Strain, the third variable.
            Assert.Same(strain, Utils.GetVariableInfoByName(advanced, "Strain"));
        }

        [Fact]
        public void VariableLookupRejectsEmptyNameAndAmbiguity()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            MemorySheet sheet = TestData.Sheet(data, "Stress", "", 0);
            sheet.AddVariable("Stress", TestData.Qualifiers("Layer:Top"));
            sheet.AddVariable("Stress", TestData.Qualifiers("Layer:Bottom"));

            // An empty name throws, while a name shared by two variables only gives null.
            Assert.Throws<ArgumentNullException>(() => Utils.GetVariableInfoByName(data, sheet, ""));
            Assert.Null(Utils.GetVariableInfoByName(data, sheet, "Stress"));
            // A null qualifier dictionary does not narrow the choice, so the result is null as
            // well.
            Assert.Null(Utils.GetVariableInfoByName(data, sheet, "Stress", null));
        }

#pragma warning disable CS0618 // GetUniqueName is obsolete but still part of the library
        [Fact]
        public void GivesUniqueNamesAndQualifiers()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            MemorySheet run1 = TestData.Sheet(data, "Modal", "Solver:A$Run:1", 0);
            TestData.Sheet(data, "Modal", "Solver:A$Run:2", 0);
            MemorySheet stat = TestData.Sheet(data, "Static", "Solver:A", 0);
            IVariable top = run1.AddVariable("Stress", TestData.Qualifiers("Layer:Top"));
            run1.AddVariable("Stress", TestData.Qualifiers("Layer:Bottom"));
            MemoryVariable strain = (MemoryVariable)run1.AddVariable("Strain", TestData.Qualifiers("Layer:Top"));

            // Qualifiers are added only when the bare name is shared: Modal and Stress occur
            // twice, Static and Strain once, so Strain stays bare despite its Layer qualifier.
            Assert.Equal("Modal[Solver:A$Run:1]", Utils.GetUniqueName(data, run1));
            Assert.Equal("Static", Utils.GetUniqueName(data, stat));
            Assert.Equal("Stress[Layer:Top]", Utils.GetUniqueName(data, run1, (IVariableInfo)top));
            Assert.Equal("Strain", Utils.GetUniqueName(data, run1, strain));
            Assert.Equal("Solver:A$Run:1", Utils.GetQualifierString(run1));
            Assert.Equal(new Dictionary<string, string> { { "Layer", "Top" } }, Utils.GetQualifiersDictionary(strain));
        }
#pragma warning restore CS0618

        [Fact]
        public void CountsRowsOfIndexedAndPlainSheets()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);

            Assert.Equal(5, Utils.GetSheetHeight(data, sheet));
            Assert.Equal(5, Utils.GetRowCount(data, sheet));

            // With indexing switched off, the data set hands out sheets without ISheetIndexedInfo,
            // and the height still comes out as 5 through that path.
            data.Indexed = false;
            ISheetInfo plain = Utils.GetDefaultSheet(data);
            Assert.False(plain is ISheetIndexedInfo);
            Assert.Equal(5, Utils.GetSheetHeight(data, plain));
        }
    }
}
