// Stand-in for the XInputDotNetPure plug-in: only the namespace is imported (Player.cs).
namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }
}
