/*
 * Builds a six-row modal sheet in memory, then runs the library's lookup, grouping, filtering and
 * scoped-write paths against it, printing each result. The sheet is found again by its qualified
 * name and grouped by its filter variable. The same snapshot is then handed to FilterSheet
 * together with the LC2 key. The filtered view is read column by column in step. Finally, a write
 * made through the view is read back from the sheet's own storage.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melviren.TabularData;
using Stubs;

namespace Example
{
    /// <summary>
    /// Builds a small modal data set in the in-memory stand-in, then finds, groups, filters and
    /// writes through the library.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Two load cases with three modes each.
            string[] loadCases = { "LC1", "LC1", "LC1", "LC2", "LC2", "LC2" };
            int[] modes = { 1, 2, 3, 1, 2, 3 };
            double[] frequencies = { 12.5, 30.2, 55.0, 14.0, 33.1, 61.4 };

            MemoryTabularData data = new MemoryTabularData("Results");
            // The sheet carries the qualifier Solver:A, which is why the lookup below asks for
            // Modal[Solver:A].
            MemorySheet modal = (MemorySheet)data.AddSheet("Modal", new QualiferIterAdapter(new MemoryQualifier("Solver", "A")));
            for (int row = 0; row < loadCases.Length; row++)
                modal.AddRow(-1);
            MemoryVariable loadCase = (MemoryVariable)modal.AddVariable("LoadCase", null);
            loadCase.DataType = DatamType.String;
            MemoryVariable mode = (MemoryVariable)modal.AddVariable("Mode", null);
            mode.DataType = DatamType.Integer;
            // Mode is made primary and Frequency dependent, leaving LoadCase as the only variable
            // the grouping can key on; a sheet with only primary and dependent variables yields no
            // grouping at all.
            modal.PrimaryVariable = mode;
            MemoryVariable frequency = (MemoryVariable)modal.AddVariable("Frequency", null);
            frequency.DataType = DatamType.Quantity;
            // Frequencies are written as bare doubles, so this unit is what they carry when read
            // back as quantities.
            frequency.Unit = "Hz";
            frequency.SetDependent(true);
            // The setters take an unsigned row index, hence the uint loop counter.
            for (uint row = 0; row < loadCases.Length; row++)
            {
                loadCase.SetStringData(row, loadCases[row]);
                mode.SetIntegerData(row, modes[row]);
                frequency.SetDoubleData(row, frequencies[row]);
            }

            ISheetInfo sheet = Utils.GetSheetByName(data, "Modal[Solver:A]");
            Console.WriteLine("Sheet {0}[{1}]: {2} rows", sheet.Name, Utils.GetQualifierString(sheet), Utils.GetSheetHeight(data, sheet));

            // Each group lists the sheet rows that share one LoadCase value: two groups of three
            // rows here, with LC1 first.
            FilterDataSnapTabularData groups = (FilterDataSnapTabularData)Utils.GetUniqueData(data, sheet);
            IVariableInfo groupVariable = Utils.GetVariableInfoByName(groups, sheet, "LoadCase");
            IVariableDataIter groupKeys = groups.GetVariableDataIter(sheet, groupVariable);
            // groups[group] is the row list for the key the iterator has just yielded, so the
            // counter must advance in step with MoveNext.
            for (int group = 0; groupKeys.MoveNext(); group++)
                Console.WriteLine("Group {0} : {1}: {2} rows", groupVariable.Name, groupKeys.GetAsString(), groups[group].Count);

            // The key names the variable and the value to keep, and the snapshot from above goes
            // in with it.
            ITabularData filtered = FilteredTabularDataWrapper.FilterSheet(data, sheet, "LoadCase : LC2", groups);
            Console.WriteLine("Rows of LoadCase : LC2:");
            List<IVariableInfo> variables = new List<IVariableInfo>(Coerce.ToEnumerable(filtered.GetVariableInfoIter(sheet)));
            List<IVariableDataIter> columns = variables.ConvertAll(v => filtered.GetVariableDataIter(sheet, v));
            // Every column is advanced once per printed row; all of them hold the same three LC2
            // rows, so three lines are printed.
            while (columns.TrueForAll(c => c.MoveNext()))
            {
                List<string> cells = new List<string>();
                for (int i = 0; i < variables.Count; i++)
                    cells.Add(variables[i].Name + " = " + Utils.CvtToStdType(variables[i], columns[i].Current));
                Console.WriteLine("  " + string.Join(", ", cells));
            }

            // Scoped row 1 of the filtered view is row 4 of the sheet; the value has no unit of
            // its own, so it is stored under the variable's.
            IVariable scopedFrequency = ((ITabularDataWrite)filtered).GetSheet(sheet).GetVariable(frequency);
            // The written value replaces 33.1, the second LC2 frequency.
            Utils.SetDataFromStdType(frequency, ref scopedFrequency, 1, new Quantity(33.5, null));
            IVariableDataColl stored = data.GetVariableDataColl(modal, frequency);
            // Reading from the sheet rather than the view shows that the write reached row 4 of
            // the underlying storage, with Hz as its unit.
            Console.WriteLine("Wrote scoped row 1; sheet row 4 now holds {0}", new Quantity(stored.GetAsDouble(4), stored.GetUnit(4)));
        }
    }
}
