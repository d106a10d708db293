using System;

namespace RalleNor.Host
{
    /// <summary>
    /// Starts the app as the phone does, taps what each argument names on the screen on top, then
    /// prints the screen.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var phone = new Phone();
            foreach (var name in args)
            {
                if (!phone.Tap(name))
                {
                    Console.Error.WriteLine($"nothing on the screen is called \"{name}\"");
                    return 1;
                }
            }
            Console.Write(phone.Screen());
            return 0;
        }
    }
}
