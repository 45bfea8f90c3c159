/// <summary>The organization level filter of the employee schedule report (no part brings its code): it works as the filter without mandatory levels does, keeping the chosen unit as the session's parent level.</summary>
public partial class UserControls_TA_uc_OrgLevel_Filter : UserControls_TA_uc_OrgLevelFilter_Updated_WithoutMandatory
{
}
