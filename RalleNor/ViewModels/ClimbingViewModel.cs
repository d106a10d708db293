namespace RalleNor.ViewModels
{
    /// <summary>
    /// Binding context that HomePage.xaml and ClimbingPage.xaml create; nothing binds to it.
    /// </summary>
    public class ClimbingViewModel
    {
    }
}
