/// <summary>Common report methods.</summary>
public partial class Rpt_Common
{
}
