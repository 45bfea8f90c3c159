// Stand-in for CrystalDecisions.Shared as this program's report pages use it: export formats
// (Word, PDF, Excel, RTF), paper sizes, and viewer parameters (ParameterFields of ParameterField
// with ParameterDiscreteValue current values).
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { WordForWindows, PortableDocFormat, Excel, RichText }

    public enum PaperSize { DefaultPaperSize, PaperA4, PaperA3, PaperCsheet }

    public class ParameterDiscreteValue
    {
        public object Value { get; set; }
    }

    public class ParameterField
    {
        public string Name { get; set; }
        public List<ParameterDiscreteValue> CurrentValues { get; } = new List<ParameterDiscreteValue>();
    }

    public class ParameterFields : List<ParameterField>
    {
    }
}
