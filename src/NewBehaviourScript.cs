using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// The coin count, shared by every coin.
    /// </summary>
    public static int Curr;
}
