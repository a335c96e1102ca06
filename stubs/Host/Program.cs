// The start of SeltaVik on this machine: the phone stand-in reads one command a line from
// standard input and prints the screen after each. SELTAVIK_API_URL points the app at its server
// (default the server stand-in) and SELTAVIK_SCREEN_WIDTH sets the screen width (default 360).
using System;

namespace SeltaVik.Host
{
    public static class Program
    {
        public static void Main()
        {
            var apiUrl = Environment.GetEnvironmentVariable("SELTAVIK_API_URL") ?? "http://127.0.0.1:5080/api";
            var width = int.Parse(Environment.GetEnvironmentVariable("SELTAVIK_SCREEN_WIDTH") ?? "360");
            var phone = new Phone(apiUrl, width);
            Console.WriteLine(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine();
                Console.WriteLine("> " + line.Trim());
                Console.WriteLine(phone.Do(line));
            }
        }
    }
}
