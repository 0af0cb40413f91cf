// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization), which NuGet does not
// serve here: only what the site calls.
namespace System.Web.Optimization
{
    public interface IItemTransform
    {
        string Process(string includedVirtualPath, string input);
    }
}
