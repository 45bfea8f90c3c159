using System.Data;

/// <summary>Report header tables.</summary>
public partial class HeaderInformation
{
}
