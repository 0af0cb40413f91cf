/*
 * Serves a fixed list of timesheet rows as JSON to a Kendo data source and answers its batch
 * create, update and destroy posts by echoing the posted rows back. Nothing is stored between
 * requests, so each read rebuilds the same rows. A separate action turns posted base64 content
 * into a file download.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace TelerikMvcApp1
{
    /// <summary>
    /// One row of data: an employee label and four quarterly float figures, bound from the posted
    /// "models" collection.
    /// </summary>
    public class Timesheet
    {
        public Timesheet()
        {
        }

        public string Employee { get; set; }
        public float quarter1 { get; set; }
        public float quarter2 { get; set; }
        public float quarter3 { get; set; }
        public float quarter4 { get; set; }
    }

    public class SpreadsheetController : Controller
    {
        /// <summary>
        /// Builds a new list on each call with two rows, "Employee A" at 10 per quarter and
        /// "Employee B" at 20, so edits never persist.
        /// </summary>
        public List<Timesheet> CreateBasicTimeSheet()
        {
            List<Timesheet> TimesheetInfoList = new List<Timesheet>();

            Timesheet newTimesheetInfo = new Timesheet();
            newTimesheetInfo.Employee = "Employee A";
            newTimesheetInfo.quarter1 = 10;
            newTimesheetInfo.quarter2 = 10;
            newTimesheetInfo.quarter3 = 10;
            newTimesheetInfo.quarter4 = 10;
            TimesheetInfoList.Add(newTimesheetInfo);

            newTimesheetInfo = new Timesheet();
            newTimesheetInfo.Employee = "Employee B";
            newTimesheetInfo.quarter1 = 20;
            newTimesheetInfo.quarter2 = 20;
            newTimesheetInfo.quarter3 = 20;
            newTimesheetInfo.quarter4 = 20;
            TimesheetInfoList.Add(newTimesheetInfo);
            
            return TimesheetInfoList;
        }

        public ActionResult TimeSheet_Read([DataSourceRequest]DataSourceRequest request)
        {
            var TimesheetInfoList = CreateBasicTimeSheet();
            // ToDataSourceResult applies the request's paging, sorting and filtering before
            // serialization.
            return Json(TimesheetInfoList.ToDataSourceResult(request));
        }


        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult TimeSheet_Update([DataSourceRequest]DataSourceRequest request, [Bind(Prefix = "models")]IEnumerable<Timesheet> TimesheetInfo)
        {
            if (TimesheetInfo != null && ModelState.IsValid)
            {
            }
            // A null batch becomes an empty list so the response is still a valid result, and
            // ModelState carries any binding errors back.
            return Json((TimesheetInfo ?? new List<Timesheet>()).ToDataSourceResult(request, ModelState));
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult TimeSheet_Create([DataSourceRequest]DataSourceRequest request, [Bind(Prefix = "models")]IEnumerable<Timesheet> TimesheetInfo)
        {
            // Rows are copied only when binding succeeded; otherwise the result is empty, with any
            // errors from ModelState.
            var results = new List<Timesheet>();
            if (TimesheetInfo != null && ModelState.IsValid)
            {
                foreach (var TimesheetInfoItem in TimesheetInfo)
                {
                    results.Add(TimesheetInfoItem);
                }
            }
            return Json(results.ToDataSourceResult(request, ModelState));
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult TimeSheet_Destroy([DataSourceRequest]DataSourceRequest request, [Bind(Prefix = "models")]IEnumerable<Timesheet> TimesheetInfo)
        {
            TimesheetInfo = TimesheetInfo ?? new List<Timesheet>();
            foreach (var TimesheetInfoItem in TimesheetInfo)
            {
            }
            return Json(TimesheetInfo.ToDataSourceResult(request, ModelState));
        }

        [HttpPost]
        public ActionResult Data_Source_Proxy(string contentType, string base64, string fileName)
        {
            // Throws on null or malformed base64 before any header is written.
            var fileContents = Convert.FromBase64String(base64);
            Response.AppendHeader("X-Content-Type-Options", "nosniff");
            if (string.IsNullOrEmpty(fileName))
            {
                // Without a file name, the content is still sent as a download rather than shown
                // inline.
                Response.AppendHeader("Content-Disposition", "attachment");
                return File(fileContents, contentType);
            }
            // Given a name, File sets the attachment header with that name itself.
            return File(fileContents, contentType, fileName);
        }
    }
}
