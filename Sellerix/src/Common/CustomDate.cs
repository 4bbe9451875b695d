using System;

namespace Sellerix.Common
{
    public static class CustomDate
    {
        /// <summary>
        /// The current time in Unix seconds, the scale of the stored int times.
        /// </summary>
        public static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
