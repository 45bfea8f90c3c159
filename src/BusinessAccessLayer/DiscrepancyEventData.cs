/// <summary>Discrepancy data; the on-duty entry page makes one and calls nothing on it.</summary>
public partial class DiscrepancyEventData
{
}
