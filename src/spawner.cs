using UnityEngine;

/// <summary>
/// Spawns the monster of the current level: a boss on levels divisible by 5, else a common one.
/// </summary>
public class spawner : MonoBehaviour
{
    public bool boss_spawned;
    public double monster_gold;

    public void monster_after_loading()
    {
        boss_spawned = STATIC_ATTR.level % 5 == 0;
        monster_gold = boss_spawned ? AllPossibleStaticShit.new_get_rewardonlevel_value(STATIC_ATTR.level) : AllPossibleStaticShit.get_rewardonlevel_value(STATIC_ATTR.level);
    }
}
