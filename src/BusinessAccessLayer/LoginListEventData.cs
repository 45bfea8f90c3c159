/// <summary>Login list; the headers and menus only create it.</summary>
public partial class LoginListEventData
{
}
