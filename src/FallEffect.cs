/*
 * Hides its own object when Finish is called, so the same effect object can be shown again later.
 */
using UnityEngine;

public class FallEffect : MonoBehaviour
{
    public void Finish()
    {
        gameObject.SetActive(false);
    }
   
}
