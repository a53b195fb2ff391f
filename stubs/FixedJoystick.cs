// Stand-in for the Joystick Pack's on-screen stick (an Asset Store package that no registry
// serves): the host's touch input sets Horizontal, from -1 (left) to 1 (right).
public class FixedJoystick : UnityEngine.MonoBehaviour
{
    public float Horizontal;
}
