using System;
using RalleLia.Models.Enums;

namespace RalleLia.Pages.Manager
{
    /// <summary>
    /// Type of struct for list elements
    /// </summary>
    struct ListElement
    {
        /// <summary>
        /// The Enterprise Option that this row represents
        /// </summary>
        public EEnterpriseOption EnterpriseOption { get; set; }

        /// <summary>
        /// Source of the image displayed
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// Title 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description 
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// True if premium star is visible
        /// </summary>
        public bool IsPremiumStarVisible { get; set; }
    }
}
