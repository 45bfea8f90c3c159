/// <summary>The rights a page checks with CheckPages, as the compensation list names them (View: the session check alone).</summary>
public static class clsUserRights
{
    public const int View = 0;

    /// <summary>G20: page ids by name.</summary>
    public static class enumPageName
    {
        public const int LeaveSanctionManualApproval = 24;
    }
}
