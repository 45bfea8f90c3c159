// Stand-in for the FreeTextBox rich-text editor control (FreeTextBoxControls.FreeTextBox) that the e-mail schedule page
// uses for the mail body: a multi-line text box keeping its Text.
namespace FreeTextBoxControls
{
    public class FreeTextBox : System.Web.UI.WebControls.TextBox
    {
        public FreeTextBox() { TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine; }
    }
}
