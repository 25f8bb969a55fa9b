/*
 * View model that carries one ImportPOSource, a list of ImportPOSource entities, a separate list
 * of ImportPOSourceModel rows, a user profile, and four filter strings with Display labels. The
 * constructor creates the object members.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class ImportPOSourceViewModel
    {
        public ImportPOSourceViewModel()
        {
            ImportPOSources = new ImportPOSource();
            ImportPOSourceList = new List<ImportPOSource>();
            ImportPOSourceModelList = new List<ImportPOSourceModel>();
            UserProfileModels = new UserProfileModel();
        }

        public ImportPOSource ImportPOSources { get; set; }

        /// <summary>
        /// This list and the one below hold different types and are set independently.
        /// </summary>
        public List<ImportPOSource> ImportPOSourceList { get; set; }

        public List<ImportPOSourceModel> ImportPOSourceModelList { get; set; }

        public UserProfileModel UserProfileModels { get; set; }

        [Display(Name = "Search")]
        public string Search { get; set; }

        /// <summary>
        /// The filter strings start as null. Their contents are not checked as dates or as any
        /// fixed set of status values.
        /// </summary>
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }

        [Display(Name = "End Date")]
        public string EndDate { get; set; }

        [Display(Name = "Status")]
        public string Status { get; set; }
    }
}
