/*
 * Holds one alert as read from the service's JSON list.
 */
using System;

namespace ELBENOR.Models
{
    public class HotFlash
    {
        public string Name { get; set; }
        public string NotificationText { get; set; }
        public DateTime Created { get; set; }
        public string NotificationImage { get; set; }
    }
}
