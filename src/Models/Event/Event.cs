/*
 * Event mirrors one device event record as returned by the event history call, mixing typed fields
 * with object-typed ones that keep whatever shape the deserializer gives them. HeartRateObject is
 * the smaller record used for the latest heart rate, where the rate is text rather than an int.
 */
using System;
namespace SeltaVik.Models.Event
{
	public class Event
	{
		public string EventId { get; set; }
		public string DeviceId { get; set; }
		public string IMEI { get; set; }
		public EventType EventType { get; set; }
		public DateTime EventTimeStamp { get; set; }
		public object EventData { get; set; }
		public object EventDataJson { get; set; }
		/// <summary>
		/// Coordinates are strings here, unlike the decimal GeoLocation type.
		/// </summary>
		public string GpsLat { get; set; }
        public string GpsLon { get; set; }
		public object GeoLocation { get; set; }
        public string BatteryPct { get; set; }
		public object BatteryV { get; set; }
		public int HeartRate { get; set; }
		public object Mgx { get; set; }
		public object Mgy { get; set; }
		public object Mgz { get; set; }
		public int Signal { get; set; }
		public Boolean HasGsm { get; set; }
		public Boolean HasWifi { get; set; }
		public Boolean HasLocation { get; set; }
		public object AcVector { get; set; }
        public string Acc { get; set; }
		public object AccMin { get; set; }
		public object AccMax { get; set; }
		public object EventDateTime { get; set; }
		public object EventDate { get; set; }
		public object EventDay { get; set; }
		public object EventMonth { get; set; }
		public object EventYear { get; set; }
		public object EventTime { get; set; }
		public object UpdatedTimeStamp { get; set; }
		public object LastUpdatedByUserId { get; set; }
		public Boolean Deleted { get; set; }
	}
    public class HeartRateObject
    {
        /// <summary>
        /// A string here, while Event.HeartRate is an int.
        /// </summary>
        public string HeartRate { get; set; }
        public DateTime EventTimeStamp { get; set; }
    }
}
