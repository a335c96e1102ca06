using System;

namespace SeltaVik.Services
{
    /// <summary>
    /// Writes failures to the debug output.
    /// </summary>
    public static class Logging
    {
        public static void WriteLine(Exception ex)
        {
            System.Diagnostics.Debug.WriteLine(ex);
        }
    }
}
