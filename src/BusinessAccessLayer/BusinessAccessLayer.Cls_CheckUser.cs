namespace BusinessAccessLayer
{
    /// <summary>The user check, under the name the vehicle list gives it.</summary>
    public class Cls_CheckUser : global::Cls_CheckUser
    {
    }
}
