/*
 * Holds one section's id, name and description, plus a Type value for the entry.
 */
using System;

namespace ELBENOR
{
    public class MyReportsSectionPageItem
    {
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string SectionDescription { get; set; }
        public Type TargetType { get; set; }
    }
}
