/*
 * Parameterless delegate types for refresh and selected-owner-change notifications.
 */
namespace SeltaVik.ViewModels
{
    public delegate void Refreshed();
    public delegate void SelectedOwnerChanged();
}
