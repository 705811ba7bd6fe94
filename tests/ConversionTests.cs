/*
 * Checks the conversions between stored cells and .NET values: reading typed cells as ints,
 * Quantities and lists, comparing them by type, writing .NET values back, and the Coerce helpers
 * that turn iterators into sequences and convert between data types. Most tests start from
 * TestData.Modal, whose Frequency column reads 10, 20, 11, 21 and 30 Hz in row order. The Coerce
 * converters are called through a helper that also asserts they report success.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melviren.TabularData;
using Stubs;
using Xunit;

namespace TabularData.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Returns the value in the first row; MoveNext must run once before Current holds
        /// anything.
        /// </summary>
        private static object First(ITabularData data, ISheetInfo sheet, IVariableInfo variable)
        {
            IVariableDataIter iter = data.GetVariableDataIter(sheet, variable);
            iter.MoveNext();
            return iter.Current;
        }

        [Fact]
        public void ReadsValuesAsDotNetTypes()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            IVariableInfo mode = Utils.GetVariableInfoByName(data, sheet, "Mode");
            IVariableInfo frequency = Utils.GetVariableInfoByName(data, sheet, "Frequency");
            // Puts a three-element vector in row 0 of a new variable, so First yields a row
            // iterator rather than a scalar.
            MemoryVariable shape = TestData.Vector(sheet, 0, 0.1, 0.2, 0.3);

            Assert.Equal(1, Utils.CvtToStdType(mode, First(data, sheet, mode)));
            Quantity first = (Quantity)Utils.CvtToStdType(frequency, First(data, sheet, frequency));
            Assert.Equal("10 Hz", first.ToString());
            // For a quantity-typed variable a string is parsed into a Quantity that keeps its own
            // unit, kHz.
            Assert.Equal("2 kHz", Utils.CvtToStdType(frequency, "2 kHz").ToString());
            List<object> items = (List<object>)Utils.CvtToStdType(shape, First(data, sheet, shape));
            Assert.Equal(new List<object> { 0.1, 0.2, 0.3 }, items);

            Assert.True(Utils.IsStdTypeEqual(mode, 1, 1));
            Assert.False(Utils.IsStdTypeEqual(mode, 1, 2));
            // Lists are compared element by element.
            Assert.True(Utils.IsStdTypeEqual(shape, items, new List<object> { 0.1, 0.2, 0.3 }));
            // Quantities compare by physical value, so 1 kHz equals 1000 Hz, while the first
            // frequency, 10 Hz, differs from 1 kHz.
            Assert.True(Utils.IsStdTypeEqual(frequency, new Quantity(1, "kHz"), new Quantity(1000, "Hz")));
            Assert.False(Utils.IsStdTypeEqual(frequency, first, new Quantity(1, "kHz")));
        }

        [Fact]
        public void NonScalarValuesNeedRowIteratorsAndEqualLengthLists()
        {
            MemorySheet sheet;
            TestData.Modal(out sheet);
            MemoryVariable shape = TestData.Vector(sheet, 0, 0.1, 0.2, 0.3);

            // A vector variable converts only from a row iterator; a ready-made list, even one
            // element long, is rejected.
            Assert.Throws<ArgumentException>(() => Utils.CvtToStdType(shape, new List<object> { 0.1 }));
            Assert.Throws<ArgumentException>(() => Utils.IsStdTypeEqual(shape, 0.1, 0.1));
            // Lists of unequal length compare unequal rather than throwing.
            Assert.False(Utils.IsStdTypeEqual(shape, new List<object> { 0.1, 0.2 }, new List<object> { 0.1, 0.2, 0.3 }));
        }

        [Fact]
        public void WritesDotNetValues()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            // The sheet has two rows and no qualifiers; each TestData.Variable call below writes
            // its two values into rows 0 and 1 in order.
            MemorySheet sheet = TestData.Sheet(data, "Checks", "", 2);
            MemoryVariable passed = TestData.Variable(sheet, "Passed", DatamType.Boolean, true, false);
            MemoryVariable count = TestData.Variable(sheet, "Count", DatamType.UInteger, 3u, 4u);
            MemoryVariable ratio = TestData.Variable(sheet, "Ratio", DatamType.Float, 0.5f, 0.25f);
            MemoryVariable label = TestData.Variable(sheet, "Label", DatamType.String, "a", "b");
            MemoryVariable load = TestData.Variable(sheet, "Load", DatamType.Quantity, new Quantity(2, "kN"), new Quantity(3, "N"));
            MemoryVariable shape = TestData.Vector(sheet, 1, 1, 2, 3);

            Assert.False(passed.GetAsBoolean(1));
            Assert.Equal(4u, count.GetAsUnsignedInteger(1));
            Assert.Equal(0.25f, ratio.GetAsFloat(1));
            Assert.Equal("b", label.GetAsString(1));
            // The cell keeps the unit it was written with, kN, rather than being converted.
            Assert.Equal(2, load.GetAsDouble(0));
            Assert.Equal("kN", load.GetUnit(0));
            IVariableDataRowIter row;
            shape.GetAsRowIter(1, out row);
            // Integers written into a vector come back as the doubles 1.0, 2.0 and 3.0.
            Assert.Equal(new List<object> { 1.0, 2.0, 3.0 }, Utils.CvtToStdType(shape, row));
        }

        [Fact]
        public void QuantityWithoutUnitIsStoredUnderTheVariablesUnit()
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            MemorySheet sheet = TestData.Sheet(data, "Loads", "", 1);
            MemoryVariable load = TestData.Variable(sheet, "Load", DatamType.Quantity);
            load.Unit = "kN";
            IVariable writer = load;

            // A unit-less Quantity takes the variable's unit at the time of the write, kN.
            Utils.SetDataFromStdType(load, ref writer, 0, new Quantity(5, null));
            // Changing the variable's unit afterwards does not touch the stored cell, so it still
            // reads kN.
            load.Unit = "N";

            Assert.Equal("kN", load.GetUnit(0));
        }

        /// <summary>
        /// Runs a Coerce converter and fails the test unless its return value reports success.
        /// </summary>
        private static T Convert<T>(Coerce.Modify<object, T> converter, object value)
        {
            T result;
            Assert.True(converter(value, out result));
            return result;
        }

        [Fact]
        public void CoerceConvertsAndEnumerates()
        {
            MemorySheet sheet;
            MemoryTabularData data = TestData.Modal(out sheet);
            TestData.Sheet(data, "Static", "", 0);
            IVariableInfo frequency = Utils.GetVariableInfoByName(data, sheet, "Frequency");

            // The predicate marks items to skip: Modal matches it, so only Static remains.
            ISheetInfo[] sheets = Coerce.ToArray(Coerce.ToEnumerable(data.GetSheetInfoIter(), s => s.Name == "Modal"));
            Assert.Equal("Static", Assert.Single(sheets).Name);
            Assert.Equal(3, Coerce.ToArray(Coerce.ToEnumerable(data.GetVariableInfoIter(sheet))).Length);
            // For quantities, IntConverter keeps the number in the stored unit, so the Hz figures
            // come out as integers in row order.
            int[] hertz = Coerce.ToArray(Coerce.ToEnumerable(data.GetVariableDataIter(sheet, frequency), Coerce.IntConverter(DatamType.Quantity)));
            Assert.Equal(new[] { 10, 20, 11, 21, 30 }, hertz);
            // The same skipping rule applies here: 10 and 11 Hz are below 15 and are dropped,
            // leaving 20, 21 and 30.
            object[] over15 = Coerce.ToArray(Coerce.ToEnumerable(data.GetVariableDataIter(sheet, frequency), q => ((Quantity)q).Value < 15));
            Assert.Equal(3, over15.Length);
        }

        [Fact]
        public void CoerceConvertersAcrossDataTypes()
        {
            // Fractional values are cut toward zero, so 2.9 gives 2 and -2.9 gives -2.
            Assert.Equal(2, Convert(Coerce.IntConverter(DatamType.Double), 2.9));
            Assert.Equal(-2, Convert(Coerce.IntConverter(DatamType.Float), -2.9f));
            Assert.Equal(42, Convert(Coerce.IntConverter(DatamType.String), "42"));
            Assert.Equal(7, Convert(Coerce.IntConverter(DatamType.UInteger), 7u));
            // Quantities lose their unit, so 3.7 m becomes 3.
            Assert.Equal(3u, Convert(Coerce.UIntConverter(DatamType.Quantity), new Quantity(3.7, "m")));
            // -1 is reinterpreted as an unsigned int, which gives the largest uint value,
            // 4294967295.
            Assert.Equal(4294967295u, Convert(Coerce.UIntConverter(DatamType.Integer), -1));
            // Any nonzero number is true. The Quantity converter also accepts a plain double, and
            // 0.0 gives false.
            Assert.True(Convert(Coerce.BoolConverter(DatamType.Double), 0.5));
            Assert.False(Convert(Coerce.BoolConverter(DatamType.Quantity), 0.0));
            // Strings are trimmed before parsing, but a digit such as 1 is not a boolean and
            // throws.
            Assert.True(Convert(Coerce.BoolConverter(DatamType.String), " true "));
            Assert.Throws<FormatException>(() => Convert(Coerce.BoolConverter(DatamType.String), "1"));
            Assert.Equal(1.5f, Convert(Coerce.FloatConverter(DatamType.Quantity), 1.5));
            Assert.Equal(2.5, Convert(Coerce.DoubleConverter(DatamType.Quantity), new Quantity(2.5, "kg")));
            Assert.Equal(8.0, Convert(Coerce.DoubleConverter(DatamType.Integer), 8));
            // The string form of a quantity carries only the number, so 12 s gives 12.
            Assert.Equal("12", Convert(Coerce.StringConverter(DatamType.Quantity), new Quantity(12, "s")));
            Assert.Equal("5", Convert(Coerce.StringConverter(DatamType.UInteger), 5u));
            // A boxed double given to the Integer converter fails the cast and throws instead of
            // being converted.
            Assert.Throws<InvalidCastException>(() => Convert(Coerce.IntConverter(DatamType.Integer), 2.0));
        }
    }
}
