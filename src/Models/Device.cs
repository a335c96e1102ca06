/*
 * Plain data shapes for GPS fixes, a list of them and a phone number; GeoLocation binds its
 * coordinates to the GpsLat and GpsLon JSON keys.
 */
using System;
using Newtonsoft.Json;
namespace SeltaVik.Models
{
	public class GeoLocationList
    {
		public GeoLocation[] geoLocations { get; set; }
	}

	public class GeoLocation
	{
		[JsonProperty("GpsLat")]
		public decimal GPSLat { get; set; }
		[JsonProperty("GpsLon")]
		public decimal GPSLon { get; set; }
		[JsonProperty("EventTimeStamp")]
		public DateTime EventTimeStamp { get; set; }
	}
	public class PhoneNumber
	{
		public string Phone1 { get; set; }
	}
}
