/*
 * Holds the data classes for a project screen: a Project record whose validation and display
 * attributes drive ASP.NET MVC editing, a set of permission flags and charter URLs for a project's
 * menu, and the lifecycle states a project moves through. Project stores its stage as a
 * ProjectStates value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace TelerikMvcApp1.Models
{
    public class Project
    {
        /// <summary>
        /// Editor templates render Id as a hidden field, so it is posted back without the user
        /// seeing it.
        /// </summary>
        [HiddenInput]
        public long Id { get; set; }

        [Required]
        public String Name { get; set; }

        public ProjectStates Status { get; set; }

        [Required]
        public String CreatedBy { get; set; }

        /// <summary>
        /// ApplyFormatInEditMode makes edit fields use the same yyyy-MM-dd text as display.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
        public DateTime Created { get; set; }

        public String CurrentActivity { get; set; }

        public String ContextualSummary { get; set; }

        public String ContextualDetails { get; set; }

        [Required]
        public String ModifiedBy { get; set; }

        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
        public DateTime ModifiedOn { get; set; }
    }

    public class ProjectMenuAccess
    {
        public bool AllowReadProjectCharter { get; set; }
        public bool AllowEditProjectCharter { get; set; }
        public bool AllowViewProjectCharterRevisions { get; set; }
        public bool AllowViewHistoryActions { get; set; }
        public bool AllowReadProject { get; set; }
        public bool AllowEditProject { get; set; }
        public bool AllowDeleteProject { get; set; }
        public String EditProjectCharterUrl { get; set; }
        public String ReadProjectCharterUrl { get; set; }
    }

    /// <summary>
    /// An unset Status defaults to 0, so a new Project reads as Creation.
    /// </summary>
    public enum ProjectStates
    {
        Creation = 0,
        Initialization = 1,
        Planification = 2,
        Execution = 3,
        Closure = 4,
        Closed = 5,
    }
}
