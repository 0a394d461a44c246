using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform;

namespace ELBENOR.Droid
{
    // Starts the app on the phone: the text of the notification that opened it, if any, is the first argument.
    public static class MainActivity
    {
        public static void Main(string[] args)
        {
            var phone = new Phone(Console.Out);
            // The app is built before Run starts, so the notification text reaches the App
            // constructor.
            phone.Run(OnCreate(phone, args.Length > 0 ? args[0] : null), Console.In);
        }

        public static App OnCreate(Phone phone, string notification)
        {
            // These values must be set before the App is created, because its constructor reads
            // Device.OS.
            Device.OS = TargetPlatform.Android;
            Device.Idiom = TargetIdiom.Phone;
            App.ScreenWidth = phone.Width;
            App.ScreenHeight = phone.Height;
            return new App(notification);
        }
    }
}
