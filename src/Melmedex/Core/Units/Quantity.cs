namespace Melmedex.Core.Units
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A numeric value with a unit, convertible between the linear units of one quantity type.
    /// </summary>
    public class Quantity
    {
        /// <summary>
        /// Factor of each unit to the base unit of its quantity type, by quantity type.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, double>> _unitFactors =
            new Dictionary<string, Dictionary<string, double>>
            {
                { "Length", new Dictionary<string, double> { { "m", 1 }, { "cm", 0.01 }, { "mm", 0.001 }, { "km", 1000 }, { "in", 0.0254 }, { "ft", 0.3048 } } },
                { "Mass", new Dictionary<string, double> { { "kg", 1 }, { "g", 0.001 }, { "t", 1000 }, { "lb", 0.45359237 } } },
                { "Time", new Dictionary<string, double> { { "s", 1 }, { "ms", 0.001 }, { "min", 60 }, { "h", 3600 } } },
                { "Frequency", new Dictionary<string, double> { { "Hz", 1 }, { "kHz", 1e3 }, { "MHz", 1e6 } } },
                { "Angle", new Dictionary<string, double> { { "rad", 1 }, { "deg", Math.PI / 180 } } },
                { "Force", new Dictionary<string, double> { { "N", 1 }, { "kN", 1e3 } } },
                { "Pressure", new Dictionary<string, double> { { "Pa", 1 }, { "kPa", 1e3 }, { "MPa", 1e6 }, { "bar", 1e5 } } },
            };

        /// <summary>
        /// numeric value.
        /// </summary>
        private readonly double _value;

        /// <summary>
        /// unit.
        /// </summary>
        private readonly string _unit;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Quantity(double value, string unit)
        {
            _value = value;
            _unit = unit;
        }

        /// <summary>
        /// Numeric value.
        /// </summary>
        public double Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Unit.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Returns the same amount in another unit.
        /// </summary>
        /// <param name="unit"> Target unit.</param>
        /// <param name="quantityType"> Quantity type holding both units; null or empty for the one that holds both.</param>
        /// <returns> New Quantity in the target unit.</returns>
        /// <exception cref="ArgumentException">
        /// if no quantity type holds both units.
        /// </exception>
        public Quantity ConvertUnit(string unit, string quantityType)
        {
            if (unit == _unit)
                return new Quantity(_value, _unit);

            foreach (KeyValuePair<string, Dictionary<string, double>> factors in _unitFactors)
            {
                if ((string.IsNullOrEmpty(quantityType) || factors.Key == quantityType) &&
                    _unit != null && unit != null &&
                    factors.Value.ContainsKey(_unit) && factors.Value.ContainsKey(unit))
                {
                    return new Quantity(_value * factors.Value[_unit] / factors.Value[unit], unit);
                }
            }
            throw new ArgumentException(string.Format("Cannot convert \"{0}\" to \"{1}\".", _unit, unit), "unit");
        }

        /// <summary>
        /// Compares the values after converting the other quantity to this unit; a null other is smaller.
        /// </summary>
        public int CompareTo(Quantity other)
        {
            if (other == null)
                return 1;
            return _value.CompareTo(other.ConvertUnit(_unit, null).Value);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns> The value and the unit with one space between, such as "2 m"; the value alone without a unit.</returns>
        public override string ToString()
        {
            string value = _value.ToString(CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(_unit))
                return value;
            return value + " " + _unit;
        }

        /// <summary>
        /// Reads the form that ToString gives.
        /// </summary>
        /// <exception cref="FormatException">
        /// if the number is not valid.
        /// </exception>
        public static Quantity Parse(string text)
        {
            string[] parts = text.Trim().Split(new char[] { ' ' }, 2);
            string unit = parts.Length > 1 ? parts[1].Trim() : null;
            return new Quantity(double.Parse(parts[0], CultureInfo.InvariantCulture), unit);
        }
    }
}
