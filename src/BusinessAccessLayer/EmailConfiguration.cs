using System.Data;
using DataAccessLayer;

/// <summary>Mail configuration and scheduled report mails.</summary>
public partial class EmailConfiguration
{
}
