using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines a EventArg that holds a failure message.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { set; get; }
    }

    public class AdErrorEventArgs : EventArgs
    {
        public string Message { set; get; }
    }

    /// <summary>
    /// Reward derives from EventArgs so it can be passed directly as event data.
    /// </summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}
