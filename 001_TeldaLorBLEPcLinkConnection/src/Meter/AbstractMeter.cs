/*
 * Defines the meter API over an AbstractConnection. Each meter keeps the connection it was built
 * with and sends every operation through it, and GetMeterInfo and Disconnect are passed straight
 * to the connection. MeterManager is the factory: it ignores the type and MAC it is given and
 * always wraps the connection in a GenBgmMeter, so callers can cast the result.
 */
using System;
using TeldaLor.BLE_PcLink.Connection;
using TeldaLor.BLE_PcLink.Meter.Record;

namespace TeldaLor.BLE_PcLink.Meter
{
    public enum MeterType
    {
        AM33 = 0
    }

    /// <summary>A meter reached through a connection; each call is one or more command frames.</summary>
    public abstract class AbstractMeter
    {
        protected AbstractConnection Connection;

        protected AbstractMeter(AbstractConnection connection)
        {
            Connection = connection;
        }

        public void Disconnect()
        {
            Connection.DisconnectMeter();
        }

        public MeterInfo GetMeterInfo()
        {
            return Connection.GetMeterInfo();
        }

        public abstract void SetDateTime(DateTime dateTime);
        public abstract string GetSerialNumber();
        public abstract AbstractRecord GetRecord(int index, MeterUserNo userNo);
        public abstract void ClearAllRecords(MeterUserNo userNo);
        public abstract void PowerOff();
    }

    public static class MeterManager
    {
        public static AbstractMeter GetConnectedMeter(AbstractConnection connection, MeterType type, string MAC)
        {
            return new GenBgmMeter(connection);
        }
    }
}
