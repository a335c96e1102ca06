/*
 * Wraps one EventType and derives heading and empty-state text from it, reading labels through
 * EnumHelper and treating both cancelled types alike.
 */
namespace SeltaVik.Models.Event
{
    public class EventTypeInfo
    {
        public EventTypeInfo(EventType eventType)
        {
            EventType = eventType;
        }

        public EventType EventType { get; }

        public string EventTypeReadable => EnumHelper.GetDesc(EventType);

        public string EventTypePlural => EnumHelper.GetPlural(EventType);

        public string Title => IsCancelled ?
            "Cancelled Events" :
            $"{EventTypeReadable} Events";

        /// <summary>
        /// For either cancelled type this nests Title, giving "No Cancelled Events".
        /// </summary>
        public string NoEvents => IsCancelled ?
            $"No {Title}" :
            $"No {EventTypeReadable} Events";

        private bool IsCancelled => EventType == EventType.FallCancelled || EventType == EventType.EmergencyCancelled;
    }
}
