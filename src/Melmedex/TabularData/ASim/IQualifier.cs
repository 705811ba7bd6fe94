/*
 * Describes a named qualifier with a qualification string and a collection of option strings.
 */
using System.Collections.Generic;

namespace Melmedex.TabularData.ASim {
    public interface IQualifier {
        string Name { get; set; }
        string Qualification { get; set; }
        ICollection<string> QualificationOptions { get; set; }
    }
}
