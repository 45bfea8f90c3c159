/// <summary>The rights a page checks with CheckPages, as the compensation list names them (View: the session check alone).</summary>
public static class clsUserRights
{
    public const int View = 0;

    /// <summary>The same rights under the name the bonus leave page uses.</summary>
    public static class enumRights
    {
        public const int View = clsUserRights.View;
    }

    /// <summary>Page ids by name.</summary>
    public static class enumPageName
    {
        public const int LeaveSanctionManualApproval = 24;
    }
}
