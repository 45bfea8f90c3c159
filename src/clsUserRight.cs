/// <summary>The rights a page checks with CheckPages (View: no page named, the session check alone).</summary>
public class clsUserRight
{
    public static class EnumUserRight
    {
        public const int View = 0;
    }
}
