using UnityEngine;

/// <summary>
/// The passive money object shows for Timer seconds, then hides itself.
/// </summary>
public class PASSIVE_MONEY : MonoBehaviour
{
    public float Timer = 5.0F;

    void Update()
    {
        Timer -= Time.deltaTime;
        if (Timer <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
