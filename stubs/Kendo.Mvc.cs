// Stand-in for the Kendo.Mvc server library (Kendo.Mvc.UI, Kendo.Mvc.Extensions), which NuGet does
// not serve here: only what SpreadsheetController calls. It binds and applies the DataSource's page,
// pageSize and sort; filter, group and aggregate are not processed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

using Kendo.Mvc.UI;

namespace Kendo.Mvc.UI
{
    public class SortDescriptor
    {
        public string Member { get; set; }
        public bool Descending { get; set; }
    }

    public class DataSourceRequest
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<SortDescriptor> Sorts { get; set; }
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public object Errors { get; set; }
    }

    public class DataSourceRequestAttribute : CustomModelBinderAttribute, IModelBinder
    {
        public override IModelBinder GetBinder()
        {
            return this;
        }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var values = bindingContext.ValueProvider;
            var request = new DataSourceRequest { Page = ReadInt(values, "page", 1), PageSize = ReadInt(values, "pageSize", 0), Sorts = new List<SortDescriptor>() };
            var sort = values.GetValue("sort");
            // The DataSource posts its sort as "Member-asc~Other-desc".
            foreach (var part in (sort == null ? "" : sort.AttemptedValue).Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split('-');
                request.Sorts.Add(new SortDescriptor { Member = pair[0], Descending = pair.Length > 1 && pair[1] == "desc" });
            }
            return request;
        }

        private static int ReadInt(IValueProvider values, string key, int fallback)
        {
            var value = values.GetValue(key);
            int number;
            return value != null && int.TryParse(value.AttemptedValue, out number) ? number : fallback;
        }
    }
}

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request)
        {
            var items = enumerable.Cast<object>();
            IOrderedEnumerable<object> sorted = null;
            foreach (var sort in request.Sorts)
            {
                Func<object, object> key = item => item.GetType().GetProperty(sort.Member).GetValue(item, null);
                if (sorted == null)
                {
                    sorted = sort.Descending ? items.OrderByDescending(key) : items.OrderBy(key);
                }
                else
                {
                    sorted = sort.Descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
                }
            }
            var all = (sorted ?? items).ToList();
            // Total counts every item; Data holds only the requested page (1-based).
            var page = request.PageSize > 0 ? all.Skip((request.Page - 1) * request.PageSize).Take(request.PageSize).ToList() : all;
            return new DataSourceResult { Data = page, Total = all.Count };
        }

        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request, ModelStateDictionary modelState)
        {
            var result = enumerable.ToDataSourceResult(request);
            if (!modelState.IsValid)
            {
                // The client script reads each key's messages from { errors: [...] }.
                result.Errors = modelState.Where(entry => entry.Value.Errors.Count > 0)
                    .ToDictionary(entry => entry.Key, entry => new { errors = entry.Value.Errors.Select(error => error.ErrorMessage) });
            }
            return result;
        }
    }
}
