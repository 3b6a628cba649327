using System;

namespace TeldaLor.BLE_PcLink.Exceptions
{
    public class ConnectToMeterException : Exception
    {
        public ConnectToMeterException(string message) : base(message) { }
    }

    /// <summary>The meter refused the command or does not know it.</summary>
    public class NotSupportCommand : Exception
    {
        public NotSupportCommand(string message) : base(message) { }
    }

    /// <summary>The meter's answer was not a valid reply to the command sent.</summary>
    public class MeterCommandException : Exception
    {
        public MeterCommandException(string message) : base(message) { }
    }
}
