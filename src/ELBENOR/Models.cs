/*
 * Shapes that the about and FAQ JSON replies deserialize into.
 */
namespace ELBENOR
{
    public class About
    {
        public string AboutText { get; set; }
    }

    public class FAQ
    {
        public string FAQText { get; set; }
    }
}
