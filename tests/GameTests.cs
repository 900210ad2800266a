/*
 * Tests that drive STATIC_ATTR the way Program does: build a fresh scene, send Awake and Start,
 * run frames of 1/60 s and then check the static state. Scene objects are rebuilt for each test,
 * but the statics and PlayerPrefs carry over from earlier tests. So each test sets the statics it
 * depends on before acting. Helper methods cover starting, tag lookup and untapped frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Does the same setup as Main: a new scene, then Awake and Start for every object.
    /// </summary>
    private static STATIC_ATTR start()
    {
        STATIC_ATTR game = Program.build_scene();
        Program.send("Awake");
        Program.send("Start");
        return game;
    }

    /// <summary>
    /// Gets the component from the first active object with that tag. If there is none,
    /// FindGameObjectWithTag returns null and the GetComponent call throws.
    /// </summary>
    private static T tagged<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    private static void run_frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Program.run_frame(false);
        }
    }

    [Fact]
    public void start_links_the_scene()
    {
        PlayerPrefs.DeleteAll();
        // Setting -2, a value no code here assigns, means a -1 afterwards can only come from Start
        // choosing SleepTimeout.NeverSleep.
        Screen.sleepTimeout = -2;
        STATIC_ATTR game = Program.build_scene();
        // Hidden before Awake so the assertion below shows that startup shows it again.
        game.passivemoney.SetActive(false);
        Program.send("Awake");
        Program.send("Start");
        Assert.Equal(-1, Screen.sleepTimeout);
        // Expects all ten skill slots reset to zero, whatever earlier tests left in them.
        Assert.Equal(new int[10], STATIC_ATTR.active_skills);
        Assert.True(game.passivemoney.activeInHierarchy);
        Assert.Equal(new Vector2(-6F, 0F), STATIC_ATTR.left_border_position);
        Assert.Equal(new Vector2(6F, 0F), STATIC_ATTR.right_border_position);
        Assert.Equal(new Vector2(0F, 10F), STATIC_ATTR.top_border_position);
        // PlayerPrefs was emptied above, so the test expects the tutorial to open.
        Assert.True(game.tutorial_window.activeInHierarchy);
        Assert.Same(game.CheckSkillsIcons2, STATIC_ATTR.CheckSkillsIcons);
        Assert.Same(tagged<sound_buy>("buysound"), STATIC_ATTR.BuySound);
        Assert.Same(tagged<sound_rebornpressedloop>("rebornpressedloop"), STATIC_ATTR.RebornPressedLoop);
        Assert.Same(tagged<sound_skillused>("skillusedsound"), STATIC_ATTR.SkillUsedSound);
        Assert.Same(tagged<sound_droidcatch>("droidcatch"), STATIC_ATTR.DroidCatchSound);
        Assert.Same(tagged<sound_taskachievs>("taskachieve"), STATIC_ATTR.TasksAchieves);
        Assert.Same(tagged<sound_buttons>("anybuttonsound"), STATIC_ATTR.SoundButtons);
        Assert.Same(tagged<sound_buttons>("thundersound"), STATIC_ATTR.ThunderSound);
        Assert.Same(tagged<spawner>("spawnertag"), STATIC_ATTR.spwnr);

        // With a SaveData key present, even one holding no lines, the tutorial is expected to stay
        // shut.
        PlayerPrefs.SetString("SaveData", "");
        Assert.False(start().tutorial_window.activeInHierarchy);
    }

    [Fact]
    public void frame_rate_follows_fps_limit()
    {
        start();
        // Each row belongs to one fps_limit value and holds the target frame rate, the vSync count
        // and the particle cap. The particle sizes are floats, so they are kept in a separate
        // array.
        int[,] settings = { { 30, 0, 1024 }, { 40, 0, 2048 }, { 60, 1, 4096 } };
        float[] sizes = { 0.2F, 0.1F, 0.07F };
        for (int limit = 0; limit < 3; limit++)
        {
            STATIC_ATTR.fps_limit = limit;
            Program.run_frame(false);
            Assert.Equal(settings[limit, 0], Application.targetFrameRate);
            Assert.Equal(settings[limit, 1], QualitySettings.vSyncCount);
            Assert.Equal(settings[limit, 2], AtomizerEffectGroup.DefaultMaxParticleCount);
            Assert.Equal(sizes[limit], AtomizerEffectGroup.DefaultParticleSize);
        }

        // A limit outside 0 to 2. The particle cap is set to 0 beforehand, so the check below
        // proves this frame did not write it, while the frame rate is still expected to be 60.
        STATIC_ATTR.fps_limit = 3;
        AtomizerEffectGroup.DefaultMaxParticleCount = 0;
        Program.run_frame(false);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, AtomizerEffectGroup.DefaultMaxParticleCount);
    }

    [Fact]
    public void queued_rewards_are_applied_once()
    {
        STATIC_ATTR game = start();
        STATIC_ATTR.money = 10.0;
        STATIC_ATTR.sunstones = 0.0;
        STATIC_ATTR.gems = 0;
        STATIC_ATTR.hearts_current = 1;
        STATIC_ATTR.level = 7;
        STATIC_ATTR.max_level = 7;
        game.Add_Money = 5;
        game.Add_Sunstones = 2;
        game.Add_Gems = 3;
        game.Add_hearts = 2;
        game.Add_Level = 1;
        // Two frames, yet each queued amount counts once: money 10 + 5 = 15, hearts 1 + 2 = 3,
        // level 7 + 1 = 8 with max_level following, and every queue back to 0.
        run_frames(2);
        Assert.Equal(15.0, (double)STATIC_ATTR.money);
        Assert.Equal(2.0, (double)STATIC_ATTR.sunstones);
        Assert.Equal(3, STATIC_ATTR.gems);
        Assert.Equal(3, STATIC_ATTR.hearts_current);
        Assert.Equal(8, STATIC_ATTR.level);
        Assert.Equal(8, STATIC_ATTR.max_level);
        Assert.Equal(0.0, game.Add_Money + game.Add_Sunstones + game.Add_Gems + game.Add_hearts + game.Add_Level);
        // Level 8 is not divisible by 5, so the spawner takes the common reward, 10 × 1.15^8.
        spawner spawner = tagged<spawner>("spawnertag");
        Assert.False(spawner.boss_spawned);
        Assert.Equal(AllPossibleStaticShit.get_rewardonlevel_value(8), spawner.monster_gold);

        // 8 + 2 = 10, which is divisible by 5, so a boss is spawned with ten times the common
        // gold.
        game.Add_Level = 2;
        Program.run_frame(false);
        Assert.True(spawner.boss_spawned);
        Assert.Equal(AllPossibleStaticShit.new_get_rewardonlevel_value(10), spawner.monster_gold);
    }

    [Fact]
    public void reward_rules()
    {
        STATIC_ATTR game = start();
        // 1.7e307 + 1e306 = 1.8e307 is expected to be capped at 1.7976e307, while the world total
        // still gets the full 1e306.
        STATIC_ATTR.money = 1.7e307;
        STATIC_ATTR.total_money_in_current_world = 0.0;
        game.Add_Money = 1e306;
        Program.run_frame(false);
        Assert.Equal(1.7976e307, (double)STATIC_ATTR.money);
        Assert.Equal(1e306, STATIC_ATTR.total_money_in_current_world);

        // The test expects a negative amount to leave money at 0, not at the cap minus 5, and the
        // queue cleared.
        game.Add_Money = -5;
        Program.run_frame(false);
        Assert.Equal(0.0, (double)STATIC_ATTR.money);
        Assert.Equal(0.0, game.Add_Money);

        STATIC_ATTR.gems = 0;
        // 2.9999 queued gems are expected to give 3. Adding 5.5 to those 3 is expected to give 8,
        // not 9.
        game.Add_Gems = 2.9999;
        Program.run_frame(false);
        Assert.Equal(3, STATIC_ATTR.gems);
        game.Add_Gems = 5.5;
        Program.run_frame(false);
        Assert.Equal(8, STATIC_ATTR.gems);
    }

    [Fact]
    public void a_missing_heart_comes_back_after_the_countdown()
    {
        STATIC_ATTR game = start();
        // Expects the maximum to become 3 from a bonus of 2. With 1 of 3 hearts, the parked timer
        // at -5 restarts at 3600 s minus one frame.
        STATIC_ATTR.sunstone_hearts_maximum_bonus = 2;
        STATIC_ATTR.hearts_maximum = 1;
        STATIC_ATTR.hearts_current = 1;
        STATIC_ATTR.heart_timer_current = -5F;
        Program.run_frame(false);
        Assert.Equal(3, STATIC_ATTR.hearts_maximum);
        Assert.Equal(3600F - 1F / 60, STATIC_ATTR.heart_timer_current, 3);

        // 0.01 s is less than one frame of 1/60 s, so the countdown expires this frame: one heart
        // comes back and the timer is parked at -5 again.
        STATIC_ATTR.heart_timer_current = 0.01F;
        Program.run_frame(false);
        Assert.Equal(2, STATIC_ATTR.hearts_current);
        Assert.Equal(-5F, STATIC_ATTR.heart_timer_current);

        // At 2 of 3 hearts the countdown restarts. Filling the last heart through Add_hearts parks
        // it again within two frames.
        Program.run_frame(false);
        Assert.True(STATIC_ATTR.heart_timer_current > 3599F);
        game.Add_hearts = 1;
        run_frames(2);
        Assert.Equal(-5F, STATIC_ATTR.heart_timer_current);
    }

    [Fact]
    public void frame_stats()
    {
        STATIC_ATTR game = start();
        STATIC_ATTR.click_damage = 10;
        STATIC_ATTR.buff_activated_flag = 1;
        pplz.CURRENT_DPS = 100;
        STATIC_ATTR.tapgun_pplzdamage_bonus_percent = 10;
        STATIC_ATTR.vorpal_sword_multiplier = 2F;
        STATIC_ATTR.level = 5;
        Mercenaries.totaldamageONBOSSESmltpr = 3;
        STATIC_ATTR.sunstone_tap_damage_level = 1;
        STATIC_ATTR.total_dps_count = 50;
        STATIC_ATTR.rainofblades_dps = 5;
        STATIC_ATTR.passive_dps = 7;
        STATIC_ATTR.active_skills[4] = 1;
        // 62 frames pass the one-second mark at frame 60, which the test expects to refresh
        // click_damage_SHOW and total_dps_show and reset total_dps_count.
        run_frames(62);
        Assert.Equal((10 * 2 + 10) * 2 * 3 * 2, STATIC_ATTR.click_damage_SHOW);
        Assert.Equal(155, STATIC_ATTR.total_dps_show);
        Assert.Equal(0, STATIC_ATTR.total_dps_count);
        // While skill slot 4 is active, passive_dps is expected to stay at 7. Once the skill is
        // off, it follows pplz.CURRENT_DPS at 100.
        Assert.Equal(7, STATIC_ATTR.passive_dps);
        STATIC_ATTR.active_skills[4] = 0;
        Program.run_frame(false);
        Assert.Equal(100, STATIC_ATTR.passive_dps);

        // Crit times are OLE Automation dates, counted in days. Entries 0 and 1, between the
        // delete position 0 and the write position 2, count as two crits in the last second.
        double now = DateTime.Now.ToOADate();
        STATIC_ATTR.crit_hits_time[0] = now;
        STATIC_ATTR.crit_hits_time[1] = now;
        STATIC_ATTR.crits_del_pos = 0;
        STATIC_ATTR.crits_write_pos = 2;
        STATIC_ATTR.achvmnt_CriticalHitsInSecond = 0;
        Program.run_frame(false);
        Assert.Equal(2, game.crits_per_second);
        // Moving one entry two seconds into the past drops the count to 1, but the achievement
        // keeps its best value of 2.
        STATIC_ATTR.crit_hits_time[0] = now - 2 * STATIC_ATTR.crits_one_second;
        Program.run_frame(false);
        Assert.Equal(1, game.crits_per_second);
        Assert.Equal(2, STATIC_ATTR.achvmnt_CriticalHitsInSecond);
    }

    [Fact]
    public void taps_and_minutes_move_the_current_tasks()
    {
        start();
        // Three slots with targets 2, 5 and 1. One tap and 3700 frames, a little over one minute,
        // are expected to give slot 0 one tap, slot 1 one minute and slot 2 nothing.
        STATIC_ATTR.current_tasks_StringsIndexes = new int[] { 12, 6, 3 };
        STATIC_ATTR.current_tasks_Values = new double[3];
        STATIC_ATTR.necessary_tasks_Values = new double[] { 2, 5, 1 };
        STATIC_ATTR.tasks_complete_flags = new int[3];
        Program.run_frame(true);
        run_frames(3700);
        Assert.Equal(new double[] { 1, 1, 0 }, STATIC_ATTR.current_tasks_Values);
        Assert.Equal(new int[3], STATIC_ATTR.tasks_complete_flags);

        // The first tap brings slot 0 to its target of 2 and flags it complete.
        // task_increase_value skips complete slots, so the second tap leaves the value at 2.
        Program.run_frame(true);
        Program.run_frame(true);
        Assert.Equal(2, STATIC_ATTR.current_tasks_Values[0]);
        Assert.Equal(new int[] { 1, 0, 0 }, STATIC_ATTR.tasks_complete_flags);
    }

    [Fact]
    public void sunstone_multipliers_follow_their_levels()
    {
        start();
        // Each level is paired with the multiplier the test expects: tap level 2 gives 1 +
        // 1e9^0.001, level 0 gives 1, crit level 5 gives 1.5, coin level 2 gives 21 and boss-HP
        // level 30 gives 0.7.
        STATIC_ATTR.sunstone_tap_damage_level = 2;
        STATIC_ATTR.sunstone_ppl_damage_level = 0;
        STATIC_ATTR.sunstone_crit_damage_level = 5;
        STATIC_ATTR.sunstone_coin_drop_level = 2;
        STATIC_ATTR.sunstone_less_bosshp_level = 30;
        Program.run_frame(false);
        Assert.Equal(1 + Math.Pow(1e9, 0.001), STATIC_ATTR.sunstone_tap_damage_mltpr, 5);
        Assert.Equal(1F, STATIC_ATTR.sunstone_ppl_damage_mltpr);
        Assert.Equal(1.5, STATIC_ATTR.sunstone_crit_damage_mltpr, 5);
        Assert.Equal(21F, STATIC_ATTR.sunstone_coin_drop_mltpr);
        Assert.Equal(0.7, STATIC_ATTR.sunstone_less_bosshp_mltpr, 5);
    }

    [Fact]
    public void level_display()
    {
        STATIC_ATTR game = start();
        // At level 5 of 7, the labels show 4, 5 and 6. The next label keeps a red channel of 1
        // while the next level is still reachable.
        STATIC_ATTR.gems = 42;
        STATIC_ATTR.max_level = 7;
        STATIC_ATTR.level = 5;
        Program.run_frame(false);
        Assert.Equal(new[] { "4", "5", "6" }, new[] { game.prev_lvl.text, game.cur_lvl.text, game.next_lvl.text });
        Assert.Equal(1F, game.next_lvl.color.r);
        Assert.Equal("42", game.gems_count_text.text);
        Assert.Equal(new[] { false, true, false, true }, markers(game));

        STATIC_ATTR.level = 6;
        Program.run_frame(false);
        Assert.Equal(new[] { false, true, true, false }, markers(game));

        // At level 7, which is max_level, the next label is expected to dim its red channel to
        // 0.2, and only round_middle stays shown.
        STATIC_ATTR.level = 7;
        Program.run_frame(false);
        Assert.Equal(0.2F, game.next_lvl.color.r);
        Assert.Equal(new[] { true, false, false, false }, markers(game));
    }

    private static bool[] markers(STATIC_ATTR game)
    {
        // The order is middle, middle inactive, right, right inactive, matching the expected
        // arrays above.
        return new[] { game.round_middle.gameObject.activeInHierarchy, game.round_middle_inactive.gameObject.activeInHierarchy, game.round_right.gameObject.activeInHierarchy, game.round_right_inactive.gameObject.activeInHierarchy };
    }

    [Fact]
    public void level_labels_at_the_edges()
    {
        STATIC_ATTR game = start();
        STATIC_ATTR.max_level = 6000;
        int[] levels = { 1, 4999, 5000, 5001 };
        // Level 1 has an empty previous label. Level 5000 shows "Max" with an empty next label,
        // and above 5000 the labels are plain numbers again.
        string[][] labels = { new[] { "", "1", "2" }, new[] { "4998", "4999", "Max" }, new[] { "4999", "Max", "" }, new[] { "5000", "5001", "5002" } };
        for (int i = 0; i < levels.Length; i++)
        {
            STATIC_ATTR.level = levels[i];
            Program.run_frame(false);
            Assert.Equal(labels[i], new[] { game.prev_lvl.text, game.cur_lvl.text, game.next_lvl.text });
        }
    }

    [Fact]
    public void pause_saves_once_and_resume_loads_once()
    {
        STATIC_ATTR game = start();
        STATIC_ATTR.pause_flag = 0;
        // 0.1 + 0.2 is not exactly 0.3 as a double, so reading it back exactly shows the save
        // loses nothing.
        STATIC_ATTR.money = 0.1 + 0.2;
        STATIC_ATTR.level = 9;
        STATIC_ATTR.heart_timer_current = 1234.567F;
        STATIC_ATTR.current_tasks_Values = new double[] { 1.0 / 3, 0, 0 };
        Program.send("OnApplicationPause", true);
        string save = PlayerPrefs.GetString("SaveData");
        STATIC_ATTR.money = 1.0;
        STATIC_ATTR.level = 2;
        STATIC_ATTR.current_tasks_Values = new double[3];
        // A second pause with changed values must not rewrite the save. Only the first pause after
        // pause_flag 0 is expected to save.
        Program.send("OnApplicationPause", true);
        Assert.Equal(save, PlayerPrefs.GetString("SaveData"));

        // With Timer at 0 and the object hidden, the resume is expected to show it again. Staying
        // shown after 290 frames and hidden by 302 fits a Timer of 5 s, which is 300 frames.
        game.passivemoney.GetComponent<PASSIVE_MONEY>().Timer = 0F;
        game.passivemoney.SetActive(false);
        Program.send("OnApplicationPause", false);
        Assert.Equal(0.1 + 0.2, (double)STATIC_ATTR.money);
        Assert.Equal(9, STATIC_ATTR.level);
        Assert.Equal(1234.567F, STATIC_ATTR.heart_timer_current);
        Assert.Equal(new double[] { 1.0 / 3, 0, 0 }, STATIC_ATTR.current_tasks_Values);
        Assert.True(game.passivemoney.activeInHierarchy);
        run_frames(290);
        Assert.True(game.passivemoney.activeInHierarchy);
        run_frames(12);
        Assert.False(game.passivemoney.activeInHierarchy);

        STATIC_ATTR.money = 1.0;
        // A second resume without a pause in between must not load again, so money keeps the 1.0
        // set here.
        Program.send("OnApplicationPause", false);
        Assert.Equal(1.0, (double)STATIC_ATTR.money);
    }

    [Fact]
    public void a_save_of_another_version_is_not_loaded()
    {
        start();
        STATIC_ATTR.pause_flag = 0;
        STATIC_ATTR.money = 5.0;
        Program.send("OnApplicationPause", true);
        string save = PlayerPrefs.GetString("SaveData");
        Assert.Contains("SAVEGAME_VERSION=100", save);
        // The save is written with version 100. Changing only that line to 99 is enough to stop
        // the load.
        PlayerPrefs.SetString("SaveData", save.Replace("SAVEGAME_VERSION=100", "SAVEGAME_VERSION=99"));
        STATIC_ATTR.money = 1.0;
        Program.send("OnApplicationPause", false);
        Assert.Equal(1.0, (double)STATIC_ATTR.money);
    }

    [Fact]
    public void number_text()
    {
        double[] values = { 1000, 1234567, 1e306, 5e306 };
        // Each value is paired with the text that double_to_string and doubleToString2 are both
        // expected to produce.
        string[] texts = { "1000", "1.23M", "1000.00uuu", "5.00e+306" };
        for (int i = 0; i < values.Length; i++)
        {
            Text text = new Text();
            STATIC_ATTR.doubleToString2(values[i], ref text);
            Assert.Equal(texts[i], STATIC_ATTR.double_to_string(values[i]));
            Assert.Equal(texts[i], text.text);
        }
    }

    [Fact]
    public void color_to_float_scales_channels()
    {
        // Each channel is divided by 255 and alpha defaults to 1. The explicit alpha 51 gives 51 /
        // 255 = 0.2.
        Assert.Equal(new Color(1F, 128F / 255, 0F, 1F), STATIC_ATTR.color_to_float(255, 128, 0));
        Assert.Equal(new Color(1F, 128F / 255, 0F, 0.2F), STATIC_ATTR.color_to_float(255, 128, 0, 51));
    }

    [Fact]
    public void sunstone_previews()
    {
        // The world total is set to 2.5 times the common gold of level 500, and each expected
        // count belongs to the max_level or target level beside it.
        STATIC_ATTR.total_money_in_current_world = 2.5 * AllPossibleStaticShit.get_rewardonlevel_value(500F);
        STATIC_ATTR.max_level = 450;
        Assert.Equal(2003, STATIC_ATTR.you_will_get_sunstones());
        STATIC_ATTR.max_level = 400;
        Assert.Equal(3, STATIC_ATTR.you_will_get_sunstones());
        Assert.Equal(7010, STATIC_ATTR.you_will_get_sunstones_on_level(500F));
        Assert.Equal(601, STATIC_ATTR.you_will_get_sunstones_on_level(436F));
        Assert.Equal(1, STATIC_ATTR.you_will_get_sunstones_on_level(400F));
    }

    [Fact]
    public void only_a_value_of_one_is_an_active_skill()
    {
        start();
        Assert.False(STATIC_ATTR.skills_are_active());
        // Slot 3 holding 2 is expected not to count as an active skill.
        STATIC_ATTR.active_skills[3] = 2;
        Assert.False(STATIC_ATTR.skills_are_active());
        STATIC_ATTR.active_skills[3] = 1;
        Assert.True(STATIC_ATTR.skills_are_active());
    }
}
