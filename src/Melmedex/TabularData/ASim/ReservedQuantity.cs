namespace Melmedex.TabularData.ASim
{
    using System;

    using Melmedex.Core.Units;

    /// <summary>
    /// Structure to hold an A3PTDQuantity instance.
    /// </summary>
    /// <remarks>
    /// Currently this structure is very similar to Melmedex.Core.Units.Quantity, but intended to be light weight.
    /// </remarks>
    public struct ReservedQuantity
    {
        /// <summary>
        /// numeric value.
        /// </summary>
        double _value;
        /// <summary>
        /// unit.
        /// </summary>
        string _unit;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReservedQuantity(double value, string unit)
        {
            // A null unit is stored as is; ToString then shows empty brackets.
            _value = value;
            _unit = unit;
        }

        /// <summary>
        /// Numeric value.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Unit.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns> String representation of the structure. </returns>
        public override string ToString()
        {
            // Output such as "2.5 [m]" uses the current culture's number format.
            return Value.ToString() + " [" + Unit + "]";
        }

        /// <summary>
        /// Convert to Melmedex.Core.Units.Quantity class.
        /// </summary>
        /// <returns> new Melmedex.Core.Units.Quantity instance containing same values as *this.</returns>
        public Quantity ToQuantityClass()
        {
            // Creates a new Quantity each call, so changes to it do not affect this struct.
            return new Quantity(_value, _unit);
        }

        /// <summary>
        /// Create as an A3PTDQuantity value from Melmedex.Core.Units.Quantity instance.
        /// </summary>
        /// <param name="quantity"> Melmedex.Core.Units.Quantity instance.</param>
        /// <returns>Newly created A3PTDQuantity value.</returns>
        /// <exception cref="ArgumentNullException">
        /// if quantity is null.
        /// </exception>
        public static ReservedQuantity FromQuantityClass(Quantity quantity)
        {
            if (quantity == null)
                throw new ArgumentNullException("quantity");
            return new ReservedQuantity(quantity.Value, quantity.Unit);
        }
    }
}
