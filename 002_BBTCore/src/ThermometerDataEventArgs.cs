using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// Event data of a thermometer reading: the device id, or the temperatures read.
    /// </summary>
    public class ThermometerDataEventArgs : EventArgs
    {
        public long DeviceId { get; set; }

        public List<Temperature> Temperatures { get; set; }
    }
}
