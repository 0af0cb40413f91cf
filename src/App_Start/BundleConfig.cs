using System.Web.Optimization;

namespace TelerikMvcApp1
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(new StyleBundle("~/Content/kendo/css")
                .Include(KendoConfig.KendoCssFolder + "kendo.common.min.css", new KendoCssImageUrlTransform())
                .Include(KendoConfig.KendoCssFolder + "kendo.metro.min.css", new KendoCssImageUrlTransform()));
            bundles.Add(new StyleBundle("~/Content/themes/base/css")
                .Include("~/Content/themes/base/jquery-ui.css", new JQueryUICssImageUrlTransform()));
        }
    }
}
