using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Optimization;

namespace TelerikMvcApp1
{
    public class KendoConfig
    {
        /// <summary>
        /// Changing this version moves both folders below, so the Kendo script and stylesheet files
        /// must sit under a folder with exactly this name.
        /// </summary>
        public const string VersionKendo = "2014.2.716";
        public const string KendoScriptFolder = "~/Scripts/kendo/" + VersionKendo + "/";
        public const string KendoCssFolder = "~/Content/kendo/" + VersionKendo + "/";
    }
}

namespace TelerikMvcApp1
{
    public class KendoCssImageUrlTransform: KendoConfig, IItemTransform
    {
        public string Process(string includedVirtualPath, string input)
        {
            // Metro paths are rewritten before images, so the images step skips the "images/" text
            // that follows "Metro/" and those paths are not rewritten twice.
            string metroRewritten = input.Replace("Metro/", VirtualPathUtility.ToAbsolute(KendoConfig.KendoCssFolder + "Metro/"));
            // Every other "images/" substring in the stylesheet is replaced, not only those inside
            // url(), so any other text with that fragment is rewritten too.
            return Regex.Replace(metroRewritten, "(?<!Metro/)images/", VirtualPathUtility.ToAbsolute(KendoConfig.KendoCssFolder + "images/"));
        }
    }

    public class JQueryUICssImageUrlTransform : IItemTransform
    {
        public string Process(string includedVirtualPath, string input)
        {
            // ToAbsolute turns the "~" path into an application-rooted path, so images resolve no
            // matter where the bundle itself is served from.
            return input.Replace("images/", VirtualPathUtility.ToAbsolute("~/Content/themes/base/images/"));
        }
    }

}
