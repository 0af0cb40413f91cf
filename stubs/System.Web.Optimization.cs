// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization), which NuGet does not
// serve here: only what the site calls. BundleModule answers a bundle's URL with its files, each
// passed through its own transforms, joined; nothing is minified.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Web.Optimization
{
    public interface IItemTransform
    {
        string Process(string includedVirtualPath, string input);
    }

    public class Bundle
    {
        private readonly List<KeyValuePair<string, IItemTransform[]>> items = new List<KeyValuePair<string, IItemTransform[]>>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }

        public Bundle Include(string virtualPath, params IItemTransform[] transforms)
        {
            items.Add(new KeyValuePair<string, IItemTransform[]>(virtualPath, transforms));
            return this;
        }

        internal string Build(HttpServerUtility server)
        {
            var parts = new List<string>();
            foreach (var item in items)
            {
                var file = server.MapPath(item.Key);
                // An included file that is absent is left out.
                if (File.Exists(file))
                {
                    parts.Add(item.Value.Aggregate(File.ReadAllText(file), (text, transform) => transform.Process(item.Key, text)));
                }
            }
            return string.Join("\n", parts);
        }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class BundleCollection
    {
        internal readonly Dictionary<string, Bundle> ByPath = new Dictionary<string, Bundle>(StringComparer.OrdinalIgnoreCase);

        public void Add(Bundle bundle)
        {
            ByPath[bundle.Path] = bundle;
        }
    }

    public static class BundleTable
    {
        public static readonly BundleCollection Bundles = new BundleCollection();
    }

    public class BundleModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) =>
            {
                Bundle bundle;
                if (BundleTable.Bundles.ByPath.TryGetValue(application.Request.AppRelativeCurrentExecutionFilePath, out bundle))
                {
                    application.Response.ContentType = "text/css";
                    application.Response.Write(bundle.Build(application.Server));
                    application.CompleteRequest();
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
