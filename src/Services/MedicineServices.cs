/*
 * Reads and changes medicine reminders through the medicineManagement endpoint. Update sets IsPut
 * and sends the reminder's ID, owner and time; add sends owner and time without an ID; delete sets
 * IsDelete and puts ID and owner in the path. Both writes stamp LastUpdatedByUserId from App.User,
 * so a user must be loaded first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
namespace SeltaVik.Services
{
	public class MedService
	{
		public MedService()
		{
		}
	}
	public class MedicineService
	{
		public static async Task<List<MedicineReminder>> GetCurrentMedicineRemindersAsync(string ownerID)
		{
            var url = $"{App.API_URL}" + $"/medicineManagement/" + $"{ownerID}";

			var ws = new WebServices();

			var uri = new Uri(url);
			var returnValue = await ws.RequestAsyncJSON<List<MedicineReminder>>(uri);
			return returnValue;
		}

		public static async Task<List<string>> UpdateReminderAsync(MedicineReminder reminder)
		{
            var url = $"{App.API_URL}" + $"/medicineManagement/";

			var ws = new WebServices { IsPut = true };
			ws.PostData.Add("MedicineManagementId", reminder.medicineManagementId);
			ws.PostData.Add("OwnerUserId", reminder.ownerUserId);
			ws.PostData.Add("LastUpdatedByUserId", App.User.UserId);
			// The custom format gives hours, minutes and seconds with escaped colons: 8 h 5 min
			// becomes "08:05:00". Days are dropped, so 1 day 2 h formats as "02:00:00".
			String dailyTime = reminder.dailyTimeEntry.ToString("hh\\:mm\\:ss");
			ws.PostData.Add("DailyTimeEntry", dailyTime);

			var uri = new Uri(url);
			return await ws.RequestAsyncJSON<List<string>>(uri);
		}
		public static async Task<List<string>> AddReminderAsync(MedicineReminder reminder, string ownerUserId)
		{
			var url = $"{App.API_URL}" + $"/medicineManagement/";

			var ws = new WebServices();
			// The owner comes from the parameter, not from reminder.ownerUserId, and no
			// MedicineManagementId is sent.
			ws.PostData.Add("OwnerUserId", ownerUserId);
			ws.PostData.Add("LastUpdatedByUserId", App.User.UserId);
			String dailyTime = reminder.dailyTimeEntry.ToString("hh\\:mm\\:ss");
			ws.PostData.Add("DailyTimeEntry", dailyTime);

			var uri = new Uri(url);
			return await ws.RequestAsyncJSON<List<string>>(uri);
		}
		public static async Task<Dictionary<String, String>> DeleteReminderAsync(MedicineReminder reminder)
		{
            // For ID M1 and owner U1 the path ends medicineManagement/M1/U1.
            var url = $"{App.API_URL}" + $"/medicineManagement/" + $"{reminder.medicineManagementId}" + $"/{reminder.ownerUserId}";

			var ws = new WebServices();
			ws.IsDelete = true;

			var uri = new Uri(url);
			var returnValue = await ws.RequestAsyncJSON<Dictionary<string, string>>(uri);
			return returnValue;
		}
	}

	public class MedicineReminder
	{
        [JsonProperty("MedicineManagementId")]
		public string medicineManagementId { get; set; }

        [JsonProperty("OwnerUserId")]
		public string ownerUserId { get; set; }

        [JsonProperty("DailyTimeEntry")]
		public TimeSpan dailyTimeEntry { get; set; }

        [JsonProperty("Deleted")]
        public bool Deleted { get; set; }

		/// <summary>
		/// A reminder with no ID counts as new; Clear resets it to that state.
		/// </summary>
		public bool IsNew => this.medicineManagementId == null;

		public void Clear()
		{
			medicineManagementId = null;
			ownerUserId = null;
			dailyTimeEntry = TimeSpan.MinValue;
			Deleted = false;
		}
	}
}
