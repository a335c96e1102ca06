/*
 * Event kinds, each tagged with a two-label Desc attribute; cancelled members reuse their base
 * kind's first label with a cancellation second label.
 */
namespace SeltaVik.Models.Event
{
    public enum EventType
    {
        [Desc("Emergency", "Emergencies")]
        Emergency,
        [Desc("Fall", "Falls")]
        FallDetected,
        [Desc("Low Battery", "Low Battery")]
        LowBattery,
        [Desc("Fall", "Fall Cancelled")]
        FallCancelled,
        [Desc("Emergency", "Emergency Cancelled")]
        EmergencyCancelled
    }
}
