// The device/user API of the stand-in server: users, devices and their privacy mode, owners and
// delegates, events, heart rates, locations, dashboard actions and medicine reminders.
namespace SeltaVik.Server;

public static class DeviceApi
{
    public class PrivacyBody
    {
        public bool PrivacyMode { get; set; }
    }

    public class ReminderBody
    {
        public string MedicineManagementId { get; set; }
        public string OwnerUserId { get; set; }
        public string LastUpdatedByUserId { get; set; }
        public string DailyTimeEntry { get; set; }
    }

    public static void Map(RouteGroupBuilder api, Data data)
    {
        api.MapGet("/users/{key}", (string key) => data.Locked(() =>
        {
            var users = data.Users.Where(u => u.UserId == key || string.Equals(u.Email, key, StringComparison.OrdinalIgnoreCase))
                .Select(u => new { u.UserId, u.FirstName, u.LastName, u.Email }).ToList();
            return users.Count == 0 ? Results.NotFound() : Results.Ok(users);
        }));

        api.MapGet("/users/userPhone/{ownerId}", (string ownerId) => data.Locked(() =>
            data.User(ownerId) is User user ? Results.Ok(new[] { new { Phone1 = user.Phone } }) : Results.NotFound()));

        api.MapGet("/devices/{userId}", (string userId) => data.Locked(() =>
            data.User(userId) == null ? Results.NotFound()
                : Results.Ok(data.Devices.Where(d => d.UserId == userId).Select(d => new { d.DeviceId }).ToList())));

        api.MapGet("/devices/{deviceId}/privacyMode", (string deviceId) => data.Locked(() =>
            data.Device(deviceId) is Device device ? Results.Ok(new[] { new { device.PrivacyMode } }) : Results.NotFound()));

        api.MapPut("/devices/{deviceId}/privacyMode", (string deviceId, PrivacyBody body) => data.Locked(() =>
        {
            if (data.Device(deviceId) is not Device device) return Results.NotFound();
            device.PrivacyMode = body.PrivacyMode;
            return Results.Ok(new[] { device.DeviceId });
        }));

        api.MapGet("/usersettings/{id}/owners", (string id) => data.Locked(() =>
        {
            if (data.User(id) == null) return Results.NotFound();
            var owners = data.Caregivers.Where(c => c.UserId == id).SelectMany(c => c.Owners).Select(data.User)
                .Select(o => new { o.UserId, o.FirstName, o.LastName, data.Devices.Find(d => d.UserId == o.UserId)?.DeviceId });
            return Results.Ok(owners.ToList());
        }));

        api.MapGet("/usersettings/{ownerId}/delegates", (string ownerId) => data.Locked(() =>
        {
            if (data.User(ownerId) == null) return Results.NotFound();
            var delegates = data.Caregivers.Where(c => c.Owners.Contains(ownerId)).Select(c => data.User(c.UserId))
                .Select(u => new { u.UserId, u.FirstName, u.LastName });
            return Results.Ok(delegates.ToList());
        }));

        api.MapGet("/events/{deviceId}", (string deviceId, int? days, int? limit, string order, string eventType) => data.Locked(() =>
        {
            if (data.Device(deviceId) == null) return Results.NotFound();
            var events = data.Events.Where(e => e.DeviceId == deviceId);
            if (days != null) events = events.Where(e => e.EventTimeStamp >= DateTime.Now.AddDays(-days.Value));
            if (!string.IsNullOrEmpty(eventType)) events = events.Where(e => string.Equals(e.EventType, eventType, StringComparison.OrdinalIgnoreCase));
            events = order == "desc" ? events.OrderByDescending(e => e.EventTimeStamp) : events.OrderBy(e => e.EventTimeStamp);
            if (limit != null) events = events.Take(limit.Value);
            return Results.Ok(events.Select(e => new { e.EventId, e.DeviceId, e.EventType, e.EventTimeStamp }).ToList());
        }));

        api.MapGet("/events/{deviceId}/heartrate", (string deviceId) => data.Locked(() =>
            data.Device(deviceId) == null ? Results.NotFound()
                : Results.Ok(data.HeartRates.Where(r => r.DeviceId == deviceId).OrderByDescending(r => r.EventTimeStamp)
                    .Select(r => new { HeartRate = r.HeartRate.ToString(), r.EventTimeStamp }).ToList())));

        api.MapGet("/events/{deviceId}/location", (string deviceId) => data.Locked(() =>
            data.Device(deviceId) == null ? Results.NotFound()
                : Results.Ok(data.Locations.Where(r => r.DeviceId == deviceId).Select(r => new { r.GpsLat, r.GpsLon, r.EventTimeStamp }).ToList())));

        api.MapGet("/dashboardAction/Dashboard/{ownerId}", (string ownerId) => data.Locked(() =>
        {
            if (data.User(ownerId) == null) return Results.NotFound();
            data.DashboardActions[ownerId] = data.DashboardActions.GetValueOrDefault(ownerId) + 1;
            return Results.Ok(new { OwnerId = ownerId, Actions = data.DashboardActions[ownerId] });
        }));

        api.MapGet("/medicineManagement/{ownerId}", (string ownerId) => data.Locked(() =>
            data.User(ownerId) == null ? Results.NotFound()
                : Results.Ok(data.Reminders.Where(r => r.OwnerUserId == ownerId && !r.Deleted).ToList())));

        api.MapPost("/medicineManagement", (ReminderBody body) => data.Locked(() =>
        {
            if (data.User(body.OwnerUserId) == null) return Results.NotFound();
            if (!TimeSpan.TryParse(body.DailyTimeEntry, out _)) return Results.BadRequest();
            var reminder = new Reminder { MedicineManagementId = "m" + ++data.LastReminderId, OwnerUserId = body.OwnerUserId, DailyTimeEntry = body.DailyTimeEntry };
            data.Reminders.Add(reminder);
            return Results.Ok(new[] { reminder.MedicineManagementId });
        }));

        api.MapPut("/medicineManagement", (ReminderBody body) => data.Locked(() =>
        {
            var reminder = data.Reminders.Find(r => r.MedicineManagementId == body.MedicineManagementId && !r.Deleted);
            if (reminder == null) return Results.NotFound();
            if (!TimeSpan.TryParse(body.DailyTimeEntry, out _)) return Results.BadRequest();
            reminder.DailyTimeEntry = body.DailyTimeEntry;
            return Results.Ok(new[] { reminder.MedicineManagementId });
        }));

        api.MapDelete("/medicineManagement/{id}/{ownerId}", (string id, string ownerId) => data.Locked(() =>
        {
            var reminder = data.Reminders.Find(r => r.MedicineManagementId == id && r.OwnerUserId == ownerId && !r.Deleted);
            if (reminder == null) return Results.NotFound();
            reminder.Deleted = true;
            return Results.Ok(new { success = true });
        }));
    }
}
