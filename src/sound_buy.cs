/*
 * Holds no members; the component only marks an object.
 */
using UnityEngine;

public class sound_buy : MonoBehaviour
{
}
