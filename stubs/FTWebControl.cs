// Stand-in for the maker's FTWebControl library, which can't be had: its button is a plain Button.
namespace FTWebControl
{
    public class FTWebButton : System.Web.UI.WebControls.Button
    {
    }
}
