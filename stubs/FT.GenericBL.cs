// Stand-in for the maker's FT.GenericBL library, which can't be had: settings from web.config, the log files
// and the site's resource file of culture-specific names.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web.Hosting;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static string PG_CONN_STRING
        {
            get { return ConfigurationManager.ConnectionStrings["PG_CONN_STRING"].ConnectionString; }
        }
    }

    public static class LogWriter
    {
        private static readonly object fileLock = new object();

        public static void WriteLog(string page, string method, string message, string module)
        {
            string folder = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["LogFolder"]);
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, module + ".log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + page + " " + method + ": " + message + Environment.NewLine);
            }
        }
    }

    public static class ResourceManager
    {
        private static readonly System.Resources.ResourceManager names = new System.Resources.ResourceManager("FundAllocationSettings.Resources.Headers", typeof(ResourceManager).Assembly);

        public static string GetCultureSpecificNames(string key)
        {
            return names.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
