// Stand-in for the maker's FT library, which can't be had: the device checks and the style sheet link.
using System.Web;

namespace FT
{
    public static class Utility
    {
        public static bool IsMobileDevice()
        {
            return HttpContext.Current.Request.Browser.IsMobileDevice;
        }

        public static bool IsTabletDevice()
        {
            string agent = HttpContext.Current.Request.UserAgent ?? "";
            return agent.Contains("iPad") || (agent.Contains("Android") && !agent.Contains("Mobile"));
        }

        public static string IncludeCSS(string name)
        {
            return "<link href=\"" + VirtualPathUtility.ToAbsolute("~/CSS/" + name + ".css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }
}
