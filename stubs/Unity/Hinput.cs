// Stand-in for the Hinput gamepad plug-in (HinputClasses): a pad records the vibration asked of it.
namespace HinputClasses
{
    public class Pressable { }

    public class Gamepad
    {
        public Gamepad(int index) { this.index = index; }

        public int index { get; }
        public Pressable anyInput { get; } = new Pressable();
        /// <summary>Left intensity, right intensity and duration of the last Vibrate call.</summary>
        public (float left, float right, float duration) lastVibration;
        public bool isVibrating;

        public void Vibrate(float leftIntensity, float rightIntensity, float duration)
        {
            lastVibration = (leftIntensity, rightIntensity, duration);
            isVibrating = true;
        }

        public void StopVibration() { isVibrating = false; }
    }

    public class AnyGamepad : Gamepad
    {
        public AnyGamepad() : base(-1) { }
    }
}

namespace HinputClasses.Internal
{
    public static class Updater
    {
        /// <summary>Hinput makes its updater object here; the stand-in needs none.</summary>
        public static void CheckInstance() { }
    }
}
