using Xamarin.Essentials;

namespace RalleNor.Models
{
    /// <summary>
    /// The app's settings, kept in the phone's preferences.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// True until the app has been started once and the flag set false.
        /// </summary>
        public static bool FirstRun
        {
            get => Preferences.Get(nameof(FirstRun), true);
            set => Preferences.Set(nameof(FirstRun), value);
        }
    }
}
