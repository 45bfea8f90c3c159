using System.Data;
using DataAccessLayer;

/// <summary>Bonus leave granted to employees.</summary>
public partial class BonusLeave
{
}
