/*
 * Checks Quantity unit conversion, parsing, comparison and error cases, and the round trip of
 * ReservedQuantity to and from Quantity.
 */
using System;
using Melmedex.Core.Units;
using Melmedex.TabularData.ASim;
using Xunit;

namespace TabularData.Tests
{
    public class QuantityTests
    {
        [Fact]
        public void ConvertsParsesAndComparesAcrossUnits()
        {
            Quantity metre = new Quantity(1, "m");

            Quantity centimetres = metre.ConvertUnit("cm", null);
            Assert.Equal("100 cm", centimetres.ToString());
            // The second argument names a quantity type; null leaves it out, while a type the unit
            // does not belong to is rejected further down.
            Assert.Equal(2.5, new Quantity(2500, "Pa").ConvertUnit("kPa", "Pressure").Value, 12);

            // The ToString output parses back to the same value and unit.
            Quantity parsed = Quantity.Parse(new Quantity(2.5, "kHz").ToString());
            Assert.Equal(2.5, parsed.Value);
            Assert.Equal("kHz", parsed.Unit);
            Assert.Throws<FormatException>(() => Quantity.Parse("two m"));

            Assert.Equal(0, metre.CompareTo(new Quantity(100, "cm")));
            // Comparison is by physical size, so 2 ft is less than 1 m, and any quantity is
            // greater than null.
            Assert.True(metre.CompareTo(new Quantity(2, "ft")) > 0);
            Assert.True(metre.CompareTo(null) > 0);

            // Unknown units, units of another dimension and a wrong quantity type all throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => metre.ConvertUnit("furlong", null));
            Assert.Throws<ArgumentException>(() => metre.ConvertUnit("kg", null));
            Assert.Throws<ArgumentException>(() => metre.ConvertUnit("cm", "Mass"));
        }

        [Fact]
        public void ReservedQuantityConvertsToAndFromQuantity()
        {
            ReservedQuantity reserved = ReservedQuantity.FromQuantityClass(new Quantity(2, "m"));

            // ReservedQuantity prints its unit in brackets, and converting back restores the plain
            // form.
            Assert.Equal("2 [m]", reserved.ToString());
            Assert.Equal("2 m", reserved.ToQuantityClass().ToString());
            Assert.Throws<ArgumentNullException>(() => ReservedQuantity.FromQuantityClass(null));
        }
    }
}
