/// <summary>
/// Progress of the three current tasks held in STATIC_ATTR. Rewards are claimed elsewhere.
/// </summary>
public static class tasks
{
    /// <summary>
    /// Adds amount to every slot that holds this task and is not complete. A slot that reaches its
    /// target is flagged complete.
    /// </summary>
    public static void task_increase_value(int task, double amount)
    {
        for (int i = 0; i < STATIC_ATTR.current_tasks_StringsIndexes.Length; i++)
        {
            if (STATIC_ATTR.current_tasks_StringsIndexes[i] == task && STATIC_ATTR.tasks_complete_flags[i] == 0)
            {
                STATIC_ATTR.current_tasks_Values[i] += amount;
                if (STATIC_ATTR.current_tasks_Values[i] >= STATIC_ATTR.necessary_tasks_Values[i])
                {
                    STATIC_ATTR.tasks_complete_flags[i] = 1;
                }
            }
        }
    }
}
