/*
 * Declares two view models that carry only the inherited IsVis flag, and a schedule entry's start
 * time.
 */
using System;
using ELBENOR.Helpers;

namespace ELBENOR.ViewModels
{
    public class HotflashViewModel : BusyIndicatorViewModel { }

    public class UserDetailPageViewModel : BusyIndicatorViewModel { }

    public class Schedule
    {
        public DateTime Start { get; set; }
    }
}
