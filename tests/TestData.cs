using System.Linq;
using Melmedex.Core.Units;
using Melviren.TabularData;
using Stubs;

namespace TabularData.Tests
{
    /// <summary>
    /// Builds data in the in-memory stand-in.
    /// </summary>
    internal static class TestData
    {
        public static IQualifierIter Qualifiers(string text)
        {
            return new QualiferIterAdapter(text.Split('$').Where(q => q.Length > 0)
                .Select(q => (IQualifier)new MemoryQualifier(q.Split(':')[0], q.Split(':')[1])));
        }

        public static MemorySheet Sheet(MemoryTabularData data, string name, string qualifiers, int rows)
        {
            MemorySheet sheet = (MemorySheet)data.AddSheet(name, Qualifiers(qualifiers));
            for (int row = 0; row < rows; row++)
                sheet.AddRow(-1);
            return sheet;
        }

        /// <summary>
        /// Adds a variable and writes the values, as .NET values, from row 0.
        /// </summary>
        public static MemoryVariable Variable(MemorySheet sheet, string name, DatamType type, params object[] values)
        {
            MemoryVariable variable = (MemoryVariable)sheet.AddVariable(name, null);
            variable.DataType = type;
            IVariable writer = variable;
            for (int row = 0; row < values.Length; row++)
                Utils.SetDataFromStdType(variable, ref writer, (uint)row, values[row]);
            return variable;
        }

        /// <summary>
        /// Adds a dependent Vector3D variable "Shape" of doubles and writes the items at the row.
        /// </summary>
        public static MemoryVariable Vector(MemorySheet sheet, uint row, params double[] items)
        {
            MemoryVariable shape = Variable(sheet, "Shape", DatamType.Double);
            shape.DataDimension = Dimensions.Vector3D;
            shape.SetDependent(true);
            IVariable writer = shape;
            Utils.SetDataFromStdType(shape, ref writer, row, items);
            return shape;
        }

        /// <summary>
        /// A sheet "Modal" [Solver:A] of five rows in two load cases: LoadCase (the filter
        /// variable), Mode (primary) and Frequency in Hz (dependent).
        /// </summary>
        public static MemoryTabularData Modal(out MemorySheet sheet)
        {
            MemoryTabularData data = new MemoryTabularData("Results");
            sheet = Sheet(data, "Modal", "Solver:A", 5);
            Variable(sheet, "LoadCase", DatamType.String, "LC1", "LC1", "LC2", "LC2", "LC1");
            sheet.PrimaryVariable = Variable(sheet, "Mode", DatamType.Integer, 1, 2, 1, 2, 3);
            MemoryVariable frequency = Variable(sheet, "Frequency", DatamType.Quantity,
                new Quantity(10, "Hz"), new Quantity(20, "Hz"), new Quantity(11, "Hz"), new Quantity(21, "Hz"), new Quantity(30, "Hz"));
            frequency.Unit = "Hz";
            frequency.SetDependent(true);
            return data;
        }
    }
}
