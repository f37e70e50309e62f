// Stand-in for the Taptic plugin's feedback kinds (TapticPlugin), which TapticManager and its samples name.
namespace TapticPlugin
{
    public enum ImpactFeedback { Light, Midium, Heavy }

    public enum NotificationFeedback { Success, Warning, Error }
}
