/// <summary>The organization level filter that many pages hold (no part brings its code): it works as the filter without mandatory levels does, keeping the chosen unit as the session's parent level.</summary>
public partial class UserControls_TA_uc_OrgLevelFilter_Updated : UserControls_TA_uc_OrgLevelFilter_Updated_WithoutMandatory
{
}
