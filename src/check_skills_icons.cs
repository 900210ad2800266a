/*
 * Holds no members; the component only marks an object.
 */
using UnityEngine;

public class check_skills_icons : MonoBehaviour
{
}
