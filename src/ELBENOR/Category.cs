/*
 * Category holds one report category's fields, and CategoryPageItem is the list row that
 * CategoryPage.populateCategoryListView builds from each Category.
 */
using System;

namespace ELBENOR
{
    public class Category
    {
        public int ReportCategoryID { get; set; }
        public int ReportSectionID { get; set; }
        public int ReportTypeID { get; set; }
        public int DisplayTypeID { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Nullable, and the category list is sorted by it, with OrderBy putting null values before
        /// any number.
        /// </summary>
        public int? DisplayOrder { get; set; }
        public string NextUpdate { get; set; }
        public string Schedule { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }

    public class CategoryPageItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Set to "Updated Today" only when LastUpdatedDate is the current calendar day, and
        /// otherwise left null.
        /// </summary>
        public string UpdatedToday { get; set; }
        public Type TargetType { get; set; }
        public int CategoryId { get; set; }
    }
}
