/*
 * Holds the game's shared state in static fields and runs a per-frame Update that keeps it
 * consistent. Other code deposits amounts into the public Add_* fields, and Update folds them into
 * the static totals each frame before clearing them. Update also advances timers for hearts, a
 * one-minute task tick and a one-second DPS sample, counts critical hits over a sliding one-second
 * window, sets the frame rate and recomputes upgrade multipliers. It copies statics into instance
 * fields and UI texts. Static helpers format large numbers with tier suffixes, convert 0–255
 * colour values, and estimate sunstone rewards. Awake must run before Start and Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class STATIC_ATTR : MonoBehaviour
{
  /// <summary>
  /// Set every frame from the debugdebugsooka toggle below, so other code can read the toggle
  /// without a reference to this component.
  /// </summary>
  public static int DEBUGDEBUGSOOKA = 0;
  public bool debugdebugsooka;

    public static int SAVEGAME_VERSION = 100; // Increase this number when the save format changes!

    /// <summary>
    /// LEVEL, MAX_LEVEL, GEMS, MONEY and TOTAL_MONEY are overwritten each frame from the matching
    /// statics. Values written into them are lost on the next frame.
    /// </summary>
    public int LEVEL = 1;
    public int MAX_LEVEL = 1;
    public long GEMS;
    public double MONEY;
    public double TOTAL_MONEY;
    /// <summary>
    /// The Add_* fields are pending amounts. Update applies each positive value once to the static
    /// totals and then sets the field back to zero. Add_Money alone also reacts to a negative
    /// value, by wiping money to zero.
    /// </summary>
    public double Add_Gems;
    public double Add_Money;
    public double Add_Sunstones;
    public int Add_hearts;
    public int Add_Level;
    public double Add_Total_dmg_mltpr;
    /// <summary>
    /// Show the previous, current and next level numbers. check_lvl_text rewrites them every frame.
    /// </summary>
    public Text cur_lvl;
    public Text prev_lvl;
    public Text next_lvl;
    /// <summary>
    /// Update toggles these four objects so that only the indicator matching level's distance from
    /// max_level is shown.
    /// </summary>
    public RectTransform round_right;
    public RectTransform round_middle;
    /// <summary>
    /// Each frame this copies check_or_change_counter, as chest_flag_show copies chest_monster_flag
    /// and TOTAL_WIDTH_AA copies total_width.
    /// </summary>
    public int check_or_change;
    public RectTransform round_right_inactive;
    public RectTransform round_middle_inactive;
    public int chest_flag_show;
    public float TOTAL_WIDTH_AA;

    /// <summary>
    /// money and sunstones use doubleX, which converts to and from double. Update reads them
    /// through an explicit (double) cast and assigns plain double values back.
    /// </summary>
    public static doubleX money = 0.0;
    public static doubleX sunstones = 0.0;
    /// <summary>
    /// Refreshed once per second from total_dps_count plus the current DPS values. total_dps_count
    /// is then reset, so it only ever covers the latest window.
    /// </summary>
    public static double total_dps_show;
    public static double total_dps_count;
    /// <summary>
    /// Holds the number of clicks counted in the last one-second window, copied from
    /// click_counter_count when the DPS timer fires.
    /// </summary>
    public int click_counter_show;
    public static double total_money_in_current_world = 0.0;
    public static int world_number = 1;
    public static long gems = 0;
    public static int level = 1;
    public static int max_level = 1;
    /// <summary>
    /// Allocated with 10 entries in Awake. An entry equal to 1 makes skills_are_active return true,
    /// so any code reading it before Awake finds null.
    /// </summary>
    public static int[] active_skills;
    public double total_dmg_multi;
    public float gold_from_monster;
    public float gold_from_bosses;
    public float critical_chance;
    public float critical_damage;
    public float boss_damage;
    public static int check_or_change_counter = 0;
    public static int change_block_flag = 0;
    public static double maximum_money = 0.0;
    public static int chest_monster_flag = 0;
    public static int achievment_ready_to_claim_flag = 0;
    public static int[] nextGemRewardClaimIndex = new int[30];
    public static long total_monsters_killed = 0;
    public static double total_coins_collected = 0.0;

    /// <summary>
    /// Achievement counters. Update keeps maxlevel, PplDPSMax and CriticalHitsInSecond as running
    /// maxima, and adds to SpendTimeInGame, TapsTotal and sunstonesTotalCollected.
    /// </summary>
    public static int achvmnt_maxlevel = 0;
    public static double achvmnt_sunstonesTotalCollected = 0.0;
    public static int achvmnt_chestsOpen = 0;
    public static double achvmnt_TapDamageMaxAtOnce = 0.0;
    public static long achvmnt_BossesDefeated = 0;
    public static double achvmnt_PplDPSMax = 0.0;
    public static int achvmnt_BonusesCatched = 0;
    public static long achvmnt_TapsTotal = 0;
    public static long achvmnt_SoldiersUpgradesCount = 0;
    public static long achvmnt_ResetWorldCount = 0;
    public static float achvmnt_SpendTimeInGame = 0;
    public static long achvmnt_CriticalHitsCount = 0;
    public static int achvmnt_CriticalHitsInSecond = 0;
    public static int achvmnt_BoomsUsed = 0;
    public static int achvmnt_FreeBoostUsed = 0;
    public static int achvmnt_TasksComplete = 0;

    /// <summary>
    /// Five parallel arrays of length 3, indexed by the same slot, so every slot has one entry in
    /// each array.
    /// </summary>
    public static int[] current_tasks_StringsIndexes = new int[3];
    public static double[] current_tasks_Values = new double[3];
    public static double[] necessary_tasks_Values = new double[3];
    public static int[] tasks_complete_flags = new int[3];
    public static double[] tasks_reward = new double[3];


    /// <summary>
    /// Ring buffer of critical-hit timestamps in OLE Automation date units. Writers store at
    /// crits_write_pos; Update advances crits_del_pos past entries older than one second. Equal
    /// positions mean empty, so at most 199 entries count at once.
    /// </summary>
    public static double[] crit_hits_time = new double[200];
    public static int crits_write_pos = 0;
    public static int crits_del_pos = 0;
    /// <summary>
    /// ToOADate measures days, so one second is 1/86400 of a day.
    /// </summary>
    public static double crits_one_second = 1.0/(24*60*60);
    public double click_damage_debug_txt;
    public double crits_per_second;


    public static int hearts_current = 1;
    public static int hearts_maximum = 1;
    /// <summary>
    /// -5 is the idle value, meaning no heart is being refilled. Values above 0 mean seconds left,
    /// and values between -4 and 0 mean the countdown has just run out.
    /// </summary>
    public static float heart_timer_current = -5.0F;
    /// <summary>
    /// Countdown length in seconds, because Update subtracts Time.deltaTime from
    /// heart_timer_current.
    /// </summary>
    public static float heart_timer_total = 3600.0F;
    public static float left_side_x = 0F;
    public static float right_side_x = 0F;
    public static float total_width = 0F;
    public static float origin_width = 12.01881F;
    public static int current_bg_index = 0;
    public static int click_counter_count = 0;
    public static double click_damage = 1;
    public static double click_damage_SHOW = 1;
    public static int click_damage_level = 1;
    public static int rain_of_blades_multiplier = 10;
    public static int rain_of_blades_level = 0;
    public static float rain_of_gold_multiplier = 0.001F;
    public static int rain_of_gold_level = 0;
    public static int wrath_of_sky_multiplier = 1000;
    public static int wrath_of_sky_level = 0;
    public static float smash_multiplier = 0F;
    public static int smash_level = 0;
    public static float call_to_arms_multiplier = 0F;
    public static int call_to_arms_level = 0;
    public static float vorpal_sword_multiplier = 1F;
    public static int vorpal_sword_level = 0;
    public static float cash_magnet_multiplier = 1F;
    public static int cash_magnet_level = 0;
    public static float fury_x3_value = 0F;
    public static float fury_x4_value = 0F;
    public static int fury_level = 0;
    public static float banner_of_light_multiplier = 1F;
    public static int banner_of_light_level = 0;
    public static int timetravel_level = 0;
    public static double rainofblades_dps = 0.0;
    public static int show_warnings_flag = 1;
    public static int always_continue_flag = 0;
    public static int just_ucheck_show_warnings_flag = 0;
    /// <summary>
    /// 0, 1 and 2 select 30, 40 and 60 fps in Update. Any other value leaves the frame-rate
    /// settings as they are.
    /// </summary>
    public static int fps_limit = 2;
    public static int sound = 2;
    public static int music = 2;
    public static int soldiertypes_amount = 0;
    public static double passive_dps = 0.0;
    public static double passive_money_for_show = 0.0;
    public static int unfocus_flag = 0;
    /// <summary>
    /// Set to 1 when the app pauses and saves, and cleared on resume after loading. This pairs
    /// every load with an earlier save.
    /// </summary>
    public static int pause_flag = 0;
    public static int rain_of_gold_flag = 0;
    public static int buff_activated_flag = 0;
    public static long i_found_a_penny_cost = 50;
    public static long restore_all_hearts_cost = 50;
    public static long restore_one_heart_cost = 25;
    public static long boom_cost = 50;
    public static long robofinger_cost = 100;
    public static long zero_hour_cost = 150;
    public static int sunstone_tap_damage_level = 0;
    public static int sunstone_ppl_damage_level = 0;
    public static int sunstone_crit_damage_level = 0;
    public static int sunstone_coin_drop_level = 0;
    public static int sunstone_chest_chance_level = 0;
    public static int sunstone_less_bosshp_level = 0;
    public static int sunstone_hearts_maximum_bonus = 0;
    public static int sunstone_duration_smash_level = 0;
    public static int sunstone_duration_vorpalsword_level = 0;
    public static int sunstone_duration_call2arms_level = 0;
    public static int sunstone_duration_rainOfBlades_level = 0;
    public static int sunstone_duration_rainOfGold_level = 0;
    public static int sunstone_duration_cashMagnet_level = 0;
    public static int sunstone_duration_fury_level = 0;
    public static int sunstone_duration_bannerOfLight_level = 0;
    public static int sunstone_cooldown_smash_level = 0;
    public static int sunstone_cooldown_vorpalsword_level = 0;
    public static int sunstone_cooldown_call2arms_level = 0;
    public static int sunstone_cooldown_rainOfBlades_level = 0;
    public static int sunstone_cooldown_wrathOfSky_level = 0;
    public static int sunstone_cooldown_rainOfGold_level = 0;
    public static int sunstone_cooldown_cashMagnet_level = 0;
    public static int sunstone_startlevelafterreborn_level = 0;
    /// <summary>
    /// Update recomputes these multipliers from the sunstone levels every frame, so values written
    /// into them elsewhere last only until the next frame.
    /// </summary>
    public static float sunstone_tap_damage_mltpr = 1F;
    public static float sunstone_ppl_damage_mltpr = 1F;
    public static float sunstone_crit_damage_mltpr = 1F;
    public static float sunstone_coin_drop_mltpr = 1F;
    public static float sunstone_less_bosshp_mltpr = 1F;
    public static int tapgun_pplzdamage_bonus_percent = 0;
    public static int[] tapgun_bonuses_bought_flags = new int[10];
    public static double tapgun_bonus_total = 0.0;
    public static int monsterdeath_sound_category = 0;
    public static int monstergrowl_sound_category = 0;
    public static int bosskiled_levelcomplete_flag = 0;

    /// <summary>
    /// Runs before Start and Update, and allocates active_skills, which Update needs through
    /// skills_are_active.
    /// </summary>
    private void Awake()
    {
        // Keeps the device screen from dimming or locking while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        active_skills = new int[10];
      passivemoney.SetActive(true);

      // Copies the border Transforms into static Vector2 fields, which drops z, so the positions
      // can be read through the class.
      left_border_position = left_border.position;
      right_border_position = right_border.position;
      top_border_position = top_border.position;
    }

   public static Vector2 money_text_position;
   public GameObject passivemoney;

   public Transform left_border;
   public Transform right_border;
   public Transform top_border;

   public static Vector2 left_border_position;
   public static Vector2 right_border_position;
   public static Vector2 top_border_position;

    public Text gems_count_text;
    public GameObject nextlevelanimtion_gameobject;

    public GameObject tutorial_window;

    public check_skills_icons CheckSkillsIcons2;
    /// <summary>
    /// Filled in Start from the inspector reference CheckSkillsIcons2 and from tagged scene
    /// objects. Until then every one of them is null.
    /// </summary>
    public static check_skills_icons CheckSkillsIcons;
    public static sound_buy BuySound;
    public static sound_rebornpressedloop RebornPressedLoop;
    public static sound_skillused SkillUsedSound;
    public static sound_droidcatch DroidCatchSound;
    public static sound_taskachievs TasksAchieves;
    public static sound_buttons SoundButtons;
    public static sound_buttons ThunderSound;
    public static spawner spwnr;
    public MercUpgradeInfo mercupgradeinfo;
    /// <summary>
    /// Looks up shared sound and spawner components by tag and stores them in statics. Each tag
    /// must exist on an active object; otherwise FindGameObjectWithTag returns null and
    /// GetComponent throws.
    /// </summary>
    private void Start()
    {
      // With no "SaveData" key in PlayerPrefs, the tutorial window is opened.
      if (!PlayerPrefs.HasKey("SaveData"))
      {
        tutorial_window.SetActive(true);
      }
        CheckSkillsIcons = CheckSkillsIcons2;
        BuySound = GameObject.FindGameObjectWithTag("buysound").GetComponent<sound_buy>();
        RebornPressedLoop = GameObject.FindGameObjectWithTag("rebornpressedloop").GetComponent<sound_rebornpressedloop>();
        SkillUsedSound = GameObject.FindGameObjectWithTag("skillusedsound").GetComponent<sound_skillused>();
        DroidCatchSound = GameObject.FindGameObjectWithTag("droidcatch").GetComponent<sound_droidcatch>();
        TasksAchieves = GameObject.FindGameObjectWithTag("taskachieve").GetComponent<sound_taskachievs>();
        SoundButtons = GameObject.FindGameObjectWithTag("anybuttonsound").GetComponent<sound_buttons>();
        ThunderSound = GameObject.FindGameObjectWithTag("thundersound").GetComponent<sound_buttons>();
        spwnr = GameObject.FindGameObjectWithTag("spawnertag").GetComponent<spawner>();
    }

    /// <summary>
    /// Saves when the app is paused and reloads when it resumes. pause_flag makes each step run at
    /// most once per pause/resume pair, even if Unity repeats the callback with the same status.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && pause_flag == 0)
        {
            pause_flag = 1;
            SaveLoad.SaveGame();
        }
        if (!pauseStatus && pause_flag == 1)
        {
            SaveLoad.LoadGame();
            pause_flag = 0;
            // After the load, the PASSIVE_MONEY component's Timer is set to 5 and its object is
            // activated, the same activation Awake performs.
            passivemoney.GetComponent<PASSIVE_MONEY>().Timer = 5.0F;
            passivemoney.SetActive(true);
        }
    }

    /// <summary>
    /// Counts down 60 seconds of frame time, then sends one increment to task 6 and restarts.
    /// </summary>
    private float tasks_6_timer = 60;

    /// <summary>
    /// One-second window for sampling total DPS and the click count.
    /// </summary>
    private float timer_for_total_dps = 1F;

    /// <summary>
    /// Runs each frame in a fixed order. It sets the debug flag and frame rate, ticks the timers,
    /// prunes old crits, recomputes multipliers and click damage, and runs the heart refill. It
    /// then mirrors statics, applies the pending Add_* amounts, switches the level indicators and
    /// records the money maximum.
    /// </summary>
    void Update()
    {
      // Copies the inspector toggle into the static flag as 1 or 0 every frame.
      if (debugdebugsooka)
      {
        DEBUGDEBUGSOOKA = 1;
      }
      else
      {
        DEBUGDEBUGSOOKA = 0;
      }

      // targetFrameRate is only assigned when it differs from the choice, while the particle
      // defaults are written every frame. vSyncCount is turned off for 30 and 40 fps and on for 60
      // fps.
      if (fps_limit == 0) //30fps
      {
        if (Application.targetFrameRate != 30)
        {
          QualitySettings.vSyncCount = 0;  // VSync must be off for targetFrameRate to apply
          Application.targetFrameRate = 30;
        }
        // Lower frame-rate settings get fewer but larger particles: 1024 at 0.2, 2048 at 0.1 and
        // 4096 at 0.07.
        AtomizerEffectGroup.DefaultMaxParticleCount = 1024;
        AtomizerEffectGroup.DefaultParticleSize = 0.2F;
      }
      else if (fps_limit == 1) //40fps
      {
        if (Application.targetFrameRate != 40)
        {
          QualitySettings.vSyncCount = 0;
          Application.targetFrameRate = 40;
        }
        AtomizerEffectGroup.DefaultMaxParticleCount = 2048;
        AtomizerEffectGroup.DefaultParticleSize = 0.1F;
      }
      else if (fps_limit == 2) //60fps
      {
        if (Application.targetFrameRate != 60)
        {
          QualitySettings.vSyncCount = 1;  // VSync must be on for the 60 fps limit
          Application.targetFrameRate = 60;
        }
        AtomizerEffectGroup.DefaultMaxParticleCount = 4096;
        AtomizerEffectGroup.DefaultParticleSize = 0.07F;
      }

        // Leftover time below zero is dropped when the timer resets, so each period runs one frame
        // past 60 seconds.
        if (tasks_6_timer > 0)
        {
            tasks_6_timer -= Time.deltaTime;
        }
        else
        {
            tasks_6_timer = 60;
            tasks.task_increase_value(6, 1);
        }

        // Wall-clock time is used instead of Time.time, so pruning matches however the writers
        // timestamp entries.
        double now_time = System.DateTime.Now.ToOADate();
        // Removes every entry older than one second, oldest first, and stops at the first recent
        // one or when the buffer is empty. Entries must therefore be written in time order.
        while (crits_write_pos != crits_del_pos && now_time - crit_hits_time[crits_del_pos] > crits_one_second)
        {
            crits_del_pos = (crits_del_pos + 1) % crit_hits_time.Length;
        }
        // Adding the buffer length before the modulo keeps the count positive after wrap-around.
        // With write=3 and del=198, (3 - 198 + 200) % 200 gives 5 live entries.
        if ((crits_write_pos - crits_del_pos + crit_hits_time.Length) % crit_hits_time.Length > achvmnt_CriticalHitsInSecond)
        {
            achvmnt_CriticalHitsInSecond = (crits_write_pos - crits_del_pos + crit_hits_time.Length) % crit_hits_time.Length;
        }

        // Crits in the last second, shown as a per-second rate because the window is exactly one
        // second.
        crits_per_second = (crits_write_pos - crits_del_pos + crit_hits_time.Length) % crit_hits_time.Length;

        // Math.Pow(1e9, 0.001) is 10^0.009, about 1.0209. Level 0 gives 1, level 1 gives 1 + 1 =
        // 2, level 2 gives about 2.021, and level 1001 gives 1 + 1e9.
        sunstone_tap_damage_mltpr = 1.0f + (sunstone_tap_damage_level == 0 ? 0 : (float)Math.Pow(Math.Pow(1e9, 0.001), sunstone_tap_damage_level - 1));
        sunstone_ppl_damage_mltpr = 1.0f + (sunstone_ppl_damage_level == 0 ? 0 : (float)Math.Pow(Math.Pow(1e9, 0.001), sunstone_ppl_damage_level - 1));
        // Adds 0.1 per level, so level 3 gives 1.3.
        sunstone_crit_damage_mltpr = 1.0f + sunstone_crit_damage_level * 0.1f;
        // Adds 10 per level, so level 2 gives 21.
        sunstone_coin_drop_mltpr = 1.0f + sunstone_coin_drop_level * 10f;
        // Takes 1% per level off boss HP, so level 25 gives 0.75 and level 100 gives 0.
        sunstone_less_bosshp_mltpr = 1.0f - (sunstone_less_bosshp_level / 100.0f);

        // Raises hearts_maximum to at least 1 plus the sunstone bonus, but never lowers it. This
        // runs before the heart-timer checks so a new bonus starts a refill the same frame.
        if (hearts_maximum < (1 + sunstone_hearts_maximum_bonus))
        {
            hearts_maximum = 1 + sunstone_hearts_maximum_bonus;
        }

        // Takes a percentage of pplz.CURRENT_DPS, rounded up. 1234 DPS at 5% gives 61.7, shown as
        // 62.
        tapgun_bonus_total = Math.Ceiling(pplz.CURRENT_DPS * tapgun_pplzdamage_bonus_percent / 100.0);

        // Computes displayed tap damage as (click_damage, doubled while buff_activated_flag is 1,
        // plus the tapgun bonus) times the vorpal multiplier, the sunstone tap multiplier and, on
        // levels divisible by 5, Mercenaries.totaldamageONBOSSESmltpr. Example: click 10 with buff
        // gives 20, plus 62 gives 82, times 1 on level 7 with no upgrades gives 82.
        click_damage_SHOW = Math.Round((click_damage * (buff_activated_flag == 1 ? 2 : 1) + tapgun_bonus_total) * vorpal_sword_multiplier * (level % 5 == 0 ? Mercenaries.totaldamageONBOSSESmltpr : 1) * sunstone_tap_damage_mltpr);

        if (pplz.CURRENT_DPS > achvmnt_PplDPSMax)
        {
            achvmnt_PplDPSMax = pplz.CURRENT_DPS;
        }

        // Adds real frame time, so time spent paused by the OS is not counted.
        achvmnt_SpendTimeInGame += Time.deltaTime;

        // Each press of the primary mouse button or a tap counts once, toward the total and toward
        // task 12.
        if (Input.GetMouseButtonDown(0))
        {
            achvmnt_TapsTotal++;
            tasks.task_increase_value(12, 1);
        }

        // passive_dps only follows the current DPS while no skill is active, so during skills it
        // keeps the last DPS from before they started.
        if (!skills_are_active() && passive_dps != pplz.CURRENT_DPS)
        {
            passive_dps = pplz.CURRENT_DPS;
        }

        chest_flag_show = chest_monster_flag;

        // Starts a full countdown only from the idle value and only while hearts are missing, so a
        // countdown already running is not restarted.
        if (hearts_current < hearts_maximum && heart_timer_current < -4.0F)
        {
            heart_timer_current = heart_timer_total;
        }

        // Counts down by frame time. The frame that crosses zero leaves a small negative value,
        // such as 0.01 - 0.016 = -0.006.
        if (heart_timer_current > 0)
        {
            heart_timer_current -= Time.deltaTime;
        }

        // A value between -4 and 0 means the countdown just ended: one heart is added and the
        // timer goes back to idle. If hearts are still missing, the check above starts the next
        // countdown on the following frame.
        if (heart_timer_current < 0 && heart_timer_current > -4.0F)
        {
            hearts_current += 1;
            heart_timer_current = -5.0F;
        }

        // Once hearts reach or exceed the maximum, for example after Add_hearts, any running
        // countdown is cancelled back to idle.
        if (hearts_current >= hearts_maximum && heart_timer_current != -5.0F)
        {
            heart_timer_current = -5.0F;
        }

        // Sums the accumulated DPS, the current pplz DPS and the rain-of-blades DPS once per
        // second. The click counter is sampled and cleared in the same step.
        if (timer_for_total_dps > 0)
        {
            timer_for_total_dps -= Time.deltaTime;
        }
        else
        {
            total_dps_show = total_dps_count + pplz.CURRENT_DPS + rainofblades_dps;
            total_dps_count = 0.0;
            timer_for_total_dps = 1.0F;
            click_counter_show = click_counter_count;
            click_counter_count = 0;
        }

        // Follows the distance between right_side_x and left_side_x that other code sets.
        if (total_width != (right_side_x - left_side_x))
        {
            total_width = right_side_x - left_side_x;
        }
        TOTAL_WIDTH_AA = total_width;
        check_or_change = check_or_change_counter;

        // Updates the level texts before the pending Add_Level below is applied, so a level jump
        // shows one frame later.
        check_lvl_text();


        // These mirrors and the gem text are copied before the Add_* amounts are applied, so they
        // show last frame's totals until the next Update.
        MONEY = (double)money;
        TOTAL_MONEY = total_money_in_current_world;
        GEMS = gems;
        LEVEL = level;
        MAX_LEVEL = max_level;

        if (max_level > achvmnt_maxlevel)
        {
            achvmnt_maxlevel = max_level;
        }

        // The "0" format shows the gem count as a whole number with no separators.
        gems_count_text.text = gems.ToString("0");

        // Positive additions raise money, the world total and the lifetime coin total by the same
        // amount. Only the spendable money is capped.
        if (Add_Money > 0)
        {
            // Clamps money at 1.7976e+307 so it stays finite. For example, 1.7e307 + 1e306 would
            // exceed the cap and be stored as 1.7976e+307.
            if ((double)money + Add_Money <= 1.7976e+307)
            {
                money = (double)money + Add_Money;
            }
            else
            {
                money = 1.7976e+307;
            }
            total_money_in_current_world += Add_Money;
            total_coins_collected += Add_Money;
            Add_Money = 0.0;


        }
        else if (Add_Money < 0)
        {
            // A negative pending amount is not subtracted; it sets money to zero instead.
            Add_Money = 0.0;
            money = 0.0;
        }

        // Same capping rule as money. The achievement total counts the full addition even when the
        // cap cuts it.
        if (Add_Sunstones > 0)
        {
            if ((double)sunstones + Add_Sunstones <= 1.7976e+307)
            {
                sunstones = (double)sunstones + Add_Sunstones;
            }
            else
            {
                sunstones = 1.7976e+307;
            }
          achvmnt_sunstonesTotalCollected += Add_Sunstones;
            Add_Sunstones = 0.0;
        }

        if (Add_Gems > 0)
        {
            // The +0.1 absorbs floating error before truncation: 2.9999 becomes 3 and 4.95 becomes
            // 5, but 0.5 still becomes 0.
            gems = gems + (int)(Add_Gems + 0.1f);
            Add_Gems = 0.0;
        }

        if (Add_hearts > 0)
        {
            hearts_current = hearts_current + Add_hearts;
            Add_hearts = 0;
        }

        // Moves the level forward by the pending amount, asks the tagged spawner to rebuild its
        // monster, and then sets max_level to the new level.
        if (Add_Level > 0)
        {
            level = level + Add_Level;
            GameObject.FindGameObjectWithTag("spawnertag").GetComponent<spawner>().monster_after_loading();
            max_level = level;
            Add_Level = 0;
        }

        // At the highest reached level the middle indicator is shown and the other three are
        // hidden. The activeInHierarchy check makes this run only when the state changes.
        if (level == max_level && !round_middle.gameObject.activeInHierarchy)
        {
            round_middle.gameObject.SetActive(true);
            if (round_middle_inactive.gameObject.activeInHierarchy)
            {
                round_middle_inactive.gameObject.SetActive(false);
            }
            round_right.gameObject.SetActive(false);
            if (round_right_inactive.gameObject.activeInHierarchy)
            {
                round_right_inactive.gameObject.SetActive(false);
            }
        }

        // One level below the maximum, the active right indicator and the inactive middle one are
        // shown.
        if (level == (max_level - 1) && !round_right.gameObject.activeInHierarchy)
        {
            round_middle.gameObject.SetActive(false);
            if (!round_middle_inactive.gameObject.activeInHierarchy)
            {
                round_middle_inactive.gameObject.SetActive(true);
            }
            round_right.gameObject.SetActive(true);
            if (round_right_inactive.gameObject.activeInHierarchy)
            {
                round_right_inactive.gameObject.SetActive(false);
            }
        }

        // Two or more levels below the maximum, only the inactive right indicator is switched on.
        // This block runs every frame, not only on a change.
        if (level <= (max_level - 2))
        {
            round_middle.gameObject.SetActive(false);
            round_right.gameObject.SetActive(false);
            if (!round_right_inactive.gameObject.activeInHierarchy)
            {
                round_right_inactive.gameObject.SetActive(true);
            }
        }

        // Runs after the additions, so money gained this frame counts toward the maximum.
        if ((double)money > maximum_money)
        {
            maximum_money = (double)money;
        }
    }

    /// <summary>
    /// Converts 0–255 channel values to Unity's 0–1 range: (255, 128, 0, 255) becomes (1, 0.502, 0,
    /// 1).
    /// </summary>
    public static Color color_to_float(float r, float g, float b, float alpha)
    {
        return new Color(r / 255f, g / 255f, b / 255f, alpha / 255f);
    }
    /// <summary>
    /// Same scaling without alpha; Unity's three-argument Color constructor sets alpha to 1.
    /// </summary>
    public static Color color_to_float(float r, float g, float b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    /// <summary>
    /// Formats a number with a suffix for each power of 1000 up to 1e306, with two decimals. Each
    /// test is strict, so exactly 1000 gives "1000" and 1500 gives "1.50k". Negative values and NaN
    /// all reach the final branch. Decimal separators follow the current culture.
    /// </summary>
    public static string double_to_string(double dbl)
    {
        string output_string;
        double index;

        // The branch chain below always replaces this initial value.
        output_string = Math.Round(dbl, 2).ToString("0.00");
        index = 0;

        // Above 1e306 the suffixes end and scientific notation is used: 3.2e307 has index 307 and
        // gives "3.20e+307".
        if (dbl > 1e306)
        {
            index = Math.Floor(Math.Log10(dbl));
            output_string = Math.Round(dbl / (Math.Pow(10, index)), 2).ToString("0.00") + "e+" + index;
        }
        else if (dbl > 1e303)
        {
            // The tiers descend in steps of 1000, so each value enters the first branch whose
            // threshold it exceeds. Between 1e303 and 1e306 the result is value/1e303 plus "uuu".
            output_string = Math.Round(dbl / 1e303, 2).ToString("0.00") + "uuu";
        }
        else if (dbl > 1e300)
        {
            output_string = Math.Round(dbl / 1e300, 2).ToString("0.00") + "TTT";
        }
        else if (dbl > 1e297)
        {
            output_string = Math.Round(dbl / 1e297, 2).ToString("0.00") + "ttt";
        }
        else if (dbl > 1e294)
        {
            output_string = Math.Round(dbl / 1e294, 2).ToString("0.00") + "SSS";
        }
        else if (dbl > 1e291)
        {
            output_string = Math.Round(dbl / 1e291, 2).ToString("0.00") + "sss";
        }
        else if (dbl > 1e288)
        {
            output_string = Math.Round(dbl / 1e288, 2).ToString("0.00") + "RRR";
        }
        else if (dbl > 1e285)
        {
            output_string = Math.Round(dbl / 1e285, 2).ToString("0.00") + "rrr";
        }
        else if (dbl > 1e282)
        {
            output_string = Math.Round(dbl / 1e282, 2).ToString("0.00") + "QQQ";
        }
        else if (dbl > 1e279)
        {
            output_string = Math.Round(dbl / 1e279, 2).ToString("0.00") + "qqq";
        }
        else if (dbl > 1e276)
        {
            output_string = Math.Round(dbl / 1e276, 2).ToString("0.00") + "PPP";
        }
        else if (dbl > 1e273)
        {
            output_string = Math.Round(dbl / 1e273, 2).ToString("0.00") + "ppp";
        }
        else if (dbl > 1e270)
        {
            output_string = Math.Round(dbl / 1e270, 2).ToString("0.00") + "OOO";
        }
        else if (dbl > 1e267)
        {
            output_string = Math.Round(dbl / 1e267, 2).ToString("0.00") + "ooo";
        }
        else if (dbl > 1e264)
        {
            output_string = Math.Round(dbl / 1e264, 2).ToString("0.00") + "NNN";
        }
        else if (dbl > 1e261)
        {
            output_string = Math.Round(dbl / 1e261, 2).ToString("0.00") + "nnn";
        }
        else if (dbl > 1e258)
        {
            output_string = Math.Round(dbl / 1e258, 2).ToString("0.00") + "MMM";
        }
        else if (dbl > 1e255)
        {
            output_string = Math.Round(dbl / 1e255, 2).ToString("0.00") + "mmm";
        }
        else if (dbl > 1e252)
        {
            output_string = Math.Round(dbl / 1e252, 2).ToString("0.00") + "LLL";
        }
        else if (dbl > 1e249)
        {
            output_string = Math.Round(dbl / 1e249, 2).ToString("0.00") + "lll";
        }
        else if (dbl > 1e246)
        {
            output_string = Math.Round(dbl / 1e246, 2).ToString("0.00") + "KKK";
        }
        else if (dbl > 1e243)
        {
            output_string = Math.Round(dbl / 1e243, 2).ToString("0.00") + "kkk";
        }
        else if (dbl > 1e240)
        {
            output_string = Math.Round(dbl / 1e240, 2).ToString("0.00") + "JJJ";
        }
        else if (dbl > 1e237)
        {
            output_string = Math.Round(dbl / 1e237, 2).ToString("0.00") + "jjj";
        }
        else if (dbl > 1e234)
        {
            output_string = Math.Round(dbl / 1e234, 2).ToString("0.00") + "III";
        }
        else if (dbl > 1e231)
        {
            output_string = Math.Round(dbl / 1e231, 2).ToString("0.00") + "iii";
        }
        else if (dbl > 1e228)
        {
            output_string = Math.Round(dbl / 1e228, 2).ToString("0.00") + "HHH";
        }
        else if (dbl > 1e225)
        {
            output_string = Math.Round(dbl / 1e225, 2).ToString("0.00") + "hhh";
        }
        else if (dbl > 1e222)
        {
            output_string = Math.Round(dbl / 1e222, 2).ToString("0.00") + "GGG";
        }
        else if (dbl > 1e219)
        {
            output_string = Math.Round(dbl / 1e219, 2).ToString("0.00") + "ggg";
        }
        else if (dbl > 1e216)
        {
            output_string = Math.Round(dbl / 1e216, 2).ToString("0.00") + "FFF";
        }
        else if (dbl > 1e213)
        {
            output_string = Math.Round(dbl / 1e213, 2).ToString("0.00") + "fff";
        }
        else if (dbl > 1e210)
        {
            output_string = Math.Round(dbl / 1e210, 2).ToString("0.00") + "EEE";
        }
        else if (dbl > 1e207)
        {
            output_string = Math.Round(dbl / 1e207, 2).ToString("0.00") + "eee";
        }
        else if (dbl > 1e204)
        {
            output_string = Math.Round(dbl / 1e204, 2).ToString("0.00") + "DDD";
        }
        else if (dbl > 1e201)
        {
            output_string = Math.Round(dbl / 1e201, 2).ToString("0.00") + "ddd";
        }
        else if (dbl > 1e198)
        {
            output_string = Math.Round(dbl / 1e198, 2).ToString("0.00") + "CCC";
        }
        else if (dbl > 1e195)
        {
            output_string = Math.Round(dbl / 1e195, 2).ToString("0.00") + "ccc";
        }
        else if (dbl > 1e192)
        {
            output_string = Math.Round(dbl / 1e192, 2).ToString("0.00") + "BBB";
        }
        else if (dbl > 1e189)
        {
            output_string = Math.Round(dbl / 1e189, 2).ToString("0.00") + "bbb";
        }
        else if (dbl > 1e186)
        {
            output_string = Math.Round(dbl / 1e186, 2).ToString("0.00") + "AAA";
        }
        else if (dbl > 1e183)
        {
            output_string = Math.Round(dbl / 1e183, 2).ToString("0.00") + "aaa";
        }
        else if (dbl > 1e180)
        {
            output_string = Math.Round(dbl / 1e180, 2).ToString("0.00") + "ZZ";
        }
        else if (dbl > 1e177)
        {
            output_string = Math.Round(dbl / 1e177, 2).ToString("0.00") + "zz";
        }
        else if (dbl > 1e174)
        {
            output_string = Math.Round(dbl / 1e174, 2).ToString("0.00") + "YY";
        }
        else if (dbl > 1e171)
        {
            output_string = Math.Round(dbl / 1e171, 2).ToString("0.00") + "yy";
        }
        else if (dbl > 1e168)
        {
            output_string = Math.Round(dbl / 1e168, 2).ToString("0.00") + "XX";
        }
        else if (dbl > 1e165)
        {
            output_string = Math.Round(dbl / 1e165, 2).ToString("0.00") + "xx";
        }
        else if (dbl > 1e162)
        {
            output_string = Math.Round(dbl / 1e162, 2).ToString("0.00") + "WW";
        }
        else if (dbl > 1e159)
        {
            output_string = Math.Round(dbl / 1e159, 2).ToString("0.00") + "ww";
        }
        else if (dbl > 1e156)
        {
            output_string = Math.Round(dbl / 1e156, 2).ToString("0.00") + "VV";
        }
        else if (dbl > 1e153)
        {
            output_string = Math.Round(dbl / 1e153, 2).ToString("0.00") + "vv";
        }
        else if (dbl > 1e150)
        {
            output_string = Math.Round(dbl / 1e150, 2).ToString("0.00") + "UU";
        }
        else if (dbl > 1e147)
        {
            output_string = Math.Round(dbl / 1e147, 2).ToString("0.00") + "uu";
        }
        else if (dbl > 1e144)
        {
            output_string = Math.Round(dbl / 1e144, 2).ToString("0.00") + "TT";
        }
        else if (dbl > 1e141)
        {
            output_string = Math.Round(dbl / 1e141, 2).ToString("0.00") + "tt";
        }
        else if (dbl > 1e138)
        {
            output_string = Math.Round(dbl / 1e138, 2).ToString("0.00") + "SS";
        }
        else if (dbl > 1e135)
        {
            output_string = Math.Round(dbl / 1e135, 2).ToString("0.00") + "ss";
        }
        else if (dbl > 1e132)
        {
            output_string = Math.Round(dbl / 1e132, 2).ToString("0.00") + "RR";
        }
        else if (dbl > 1e129)
        {
            output_string = Math.Round(dbl / 1e129, 2).ToString("0.00") + "rr";
        }
        else if (dbl > 1e126)
        {
            output_string = Math.Round(dbl / 1e126, 2).ToString("0.00") + "QQ";
        }
        else if (dbl > 1e123)
        {
            output_string = Math.Round(dbl / 1e123, 2).ToString("0.00") + "qq";
        }
        else if (dbl > 1e120)
        {
            output_string = Math.Round(dbl / 1e120, 2).ToString("0.00") + "PP";
        }
        else if (dbl > 1e117)
        {
            output_string = Math.Round(dbl / 1e117, 2).ToString("0.00") + "pp";
        }
        else if (dbl > 1e114)
        {
            output_string = Math.Round(dbl / 1e114, 2).ToString("0.00") + "OO";
        }
        else if (dbl > 1e111)
        {
            output_string = Math.Round(dbl / 1e111, 2).ToString("0.00") + "oo";
        }
        else if (dbl > 1e108)
        {
            output_string = Math.Round(dbl / 1e108, 2).ToString("0.00") + "NN";
        }
        else if (dbl > 1e105)
        {
            output_string = Math.Round(dbl / 1e105, 2).ToString("0.00") + "nn";
        }
        else if (dbl > 1e102)
        {
            output_string = Math.Round(dbl / 1e102, 2).ToString("0.00") + "MM";
        }
        else if (dbl > 1e99)
        {
            output_string = Math.Round(dbl / 1e99, 2).ToString("0.00") + "mm";
        }
        else if (dbl > 1e96)
        {
            output_string = Math.Round(dbl / 1e96, 2).ToString("0.00") + "LL";
        }
        else if (dbl > 1e93)
        {
            output_string = Math.Round(dbl / 1e93, 2).ToString("0.00") + "ll";
        }
        else if (dbl > 1e90)
        {
            output_string = Math.Round(dbl / 1e90, 2).ToString("0.00") + "KK";
        }
        else if (dbl > 1e87)
        {
            output_string = Math.Round(dbl / 1e87, 2).ToString("0.00") + "kk";
        }
        else if (dbl > 1e84)
        {
            output_string = Math.Round(dbl / 1e84, 2).ToString("0.00") + "JJ";
        }
        else if (dbl > 1e81)
        {
            output_string = Math.Round(dbl / 1e81, 2).ToString("0.00") + "jj";
        }
        else if (dbl > 1e78)
        {
            output_string = Math.Round(dbl / 1e78, 2).ToString("0.00") + "II";
        }
        else if (dbl > 1e75)
        {
            output_string = Math.Round(dbl / 1e75, 2).ToString("0.00") + "ii";
        }
        else if (dbl > 1e72)
        {
            output_string = Math.Round(dbl / 1e72, 2).ToString("0.00") + "HH";
        }
        else if (dbl > 1e69)
        {
            output_string = Math.Round(dbl / 1e69, 2).ToString("0.00") + "hh";
        }
        else if (dbl > 1e66)
        {
            output_string = Math.Round(dbl / 1e66, 2).ToString("0.00") + "GG";
        }
        else if (dbl > 1e63)
        {
            output_string = Math.Round(dbl / 1e63, 2).ToString("0.00") + "gg";
        }
        else if (dbl > 1e60)
        {
            output_string = Math.Round(dbl / 1e60, 2).ToString("0.00") + "FF";
        }
        else if (dbl > 1e57)
        {
            output_string = Math.Round(dbl / 1e57, 2).ToString("0.00") + "ff";
        }
        else if (dbl > 1e54)
        {
            output_string = Math.Round(dbl / 1e54, 2).ToString("0.00") + "EE";
        }
        else if (dbl > 1e51)
        {
            output_string = Math.Round(dbl / 1e51, 2).ToString("0.00") + "ee";
        }
        else if (dbl > 1e48)
        {
            output_string = Math.Round(dbl / 1e48, 2).ToString("0.00") + "DD";
        }
        else if (dbl > 1e45)
        {
            output_string = Math.Round(dbl / 1e45, 2).ToString("0.00") + "dd";
        }
        else if (dbl > 1e42)
        {
            output_string = Math.Round(dbl / 1e42, 2).ToString("0.00") + "CC";
        }
        else if (dbl > 1e39)
        {
            output_string = Math.Round(dbl / 1e39, 2).ToString("0.00") + "cc";
        }
        else if (dbl > 1e36)
        {
            output_string = Math.Round(dbl / 1e36, 2).ToString("0.00") + "BB";
        }
        else if (dbl > 1e33)
        {
            output_string = Math.Round(dbl / 1e33, 2).ToString("0.00") + "bb";
        }
        else if (dbl > 1e30)
        {
            output_string = Math.Round(dbl / 1e30, 2).ToString("0.00") + "AA";
        }
        else if (dbl > 1e27)
        {
            output_string = Math.Round(dbl / 1e27, 2).ToString("0.00") + "aa";
        }
        else if (dbl > 1e24)
        {
            output_string = Math.Round(dbl / 1e24, 2).ToString("0.00") + "Y";
        }
        else if (dbl > 1e21)
        {
            output_string = Math.Round(dbl / 1e21, 2).ToString("0.00") + "Z";
        }
        else if (dbl > 1e18)
        {
            output_string = Math.Round(dbl / 1e18, 2).ToString("0.00") + "E";
        }
        else if (dbl > 1e15)
        {
            output_string = Math.Round(dbl / 1e15, 2).ToString("0.00") + "P";
        }
        else if (dbl > 1e12)
        {
            output_string = Math.Round(dbl / 1e12, 2).ToString("0.00") + "T";
        }
        else if (dbl > 1e9)
        {
            output_string = Math.Round(dbl / 1e9, 2).ToString("0.00") + "G";
        }
        else if (dbl > 1e6)
        {
            output_string = Math.Round(dbl / 1e6, 2).ToString("0.00") + "M";
        }
        else if (dbl > 1000)
        {
            // 25,300 gives 25.3, formatted as "25.30k".
            output_string = Math.Round(dbl / 1000, 2).ToString("0.00") + "k";
        }
        else
        {
            // Values of 1000 or less show no decimals, so 12.7 gives "13" and -5e9 gives
            // "-5000000000".
            output_string = Math.Round(dbl, 2).ToString("0");
        }


        // The returned string has at most two decimals but can show three integer digits before
        // any suffix, for example "999.50M".
        return output_string;
    }

    /// <summary>
    /// Uses the same tiers and rounding as double_to_string but writes the result into txt.text
    /// instead of returning it. txt itself is never reassigned, so the caller's Text object is the
    /// one that changes.
    /// </summary>
    public static void doubleToString2(double dbl, ref Text txt)
    {
        string output_string;
        double index;

        output_string = Math.Round(dbl, 2).ToString("0.00");
        index = 0;

        // Same threshold as double_to_string: above 1e306 the output switches to mantissa, "e+"
        // and exponent.
        if (dbl > 1e306)
        {
            index = Math.Floor(Math.Log10(dbl));
            output_string = Math.Round(dbl / (Math.Pow(10, index)), 2).ToString("0.00") + "e+" + index;
        }
        else if (dbl > 1e303)
        {
            output_string = Math.Round(dbl / 1e303, 2).ToString("0.00") + "uuu";
        }
        else if (dbl > 1e300)
        {
            output_string = Math.Round(dbl / 1e300, 2).ToString("0.00") + "TTT";
        }
        else if (dbl > 1e297)
        {
            output_string = Math.Round(dbl / 1e297, 2).ToString("0.00") + "ttt";
        }
        else if (dbl > 1e294)
        {
            output_string = Math.Round(dbl / 1e294, 2).ToString("0.00") + "SSS";
        }
        else if (dbl > 1e291)
        {
            output_string = Math.Round(dbl / 1e291, 2).ToString("0.00") + "sss";
        }
        else if (dbl > 1e288)
        {
            output_string = Math.Round(dbl / 1e288, 2).ToString("0.00") + "RRR";
        }
        else if (dbl > 1e285)
        {
            output_string = Math.Round(dbl / 1e285, 2).ToString("0.00") + "rrr";
        }
        else if (dbl > 1e282)
        {
            output_string = Math.Round(dbl / 1e282, 2).ToString("0.00") + "QQQ";
        }
        else if (dbl > 1e279)
        {
            output_string = Math.Round(dbl / 1e279, 2).ToString("0.00") + "qqq";
        }
        else if (dbl > 1e276)
        {
            output_string = Math.Round(dbl / 1e276, 2).ToString("0.00") + "PPP";
        }
        else if (dbl > 1e273)
        {
            output_string = Math.Round(dbl / 1e273, 2).ToString("0.00") + "ppp";
        }
        else if (dbl > 1e270)
        {
            output_string = Math.Round(dbl / 1e270, 2).ToString("0.00") + "OOO";
        }
        else if (dbl > 1e267)
        {
            output_string = Math.Round(dbl / 1e267, 2).ToString("0.00") + "ooo";
        }
        else if (dbl > 1e264)
        {
            output_string = Math.Round(dbl / 1e264, 2).ToString("0.00") + "NNN";
        }
        else if (dbl > 1e261)
        {
            output_string = Math.Round(dbl / 1e261, 2).ToString("0.00") + "nnn";
        }
        else if (dbl > 1e258)
        {
            output_string = Math.Round(dbl / 1e258, 2).ToString("0.00") + "MMM";
        }
        else if (dbl > 1e255)
        {
            output_string = Math.Round(dbl / 1e255, 2).ToString("0.00") + "mmm";
        }
        else if (dbl > 1e252)
        {
            output_string = Math.Round(dbl / 1e252, 2).ToString("0.00") + "LLL";
        }
        else if (dbl > 1e249)
        {
            output_string = Math.Round(dbl / 1e249, 2).ToString("0.00") + "lll";
        }
        else if (dbl > 1e246)
        {
            output_string = Math.Round(dbl / 1e246, 2).ToString("0.00") + "KKK";
        }
        else if (dbl > 1e243)
        {
            output_string = Math.Round(dbl / 1e243, 2).ToString("0.00") + "kkk";
        }
        else if (dbl > 1e240)
        {
            output_string = Math.Round(dbl / 1e240, 2).ToString("0.00") + "JJJ";
        }
        else if (dbl > 1e237)
        {
            output_string = Math.Round(dbl / 1e237, 2).ToString("0.00") + "jjj";
        }
        else if (dbl > 1e234)
        {
            output_string = Math.Round(dbl / 1e234, 2).ToString("0.00") + "III";
        }
        else if (dbl > 1e231)
        {
            output_string = Math.Round(dbl / 1e231, 2).ToString("0.00") + "iii";
        }
        else if (dbl > 1e228)
        {
            output_string = Math.Round(dbl / 1e228, 2).ToString("0.00") + "HHH";
        }
        else if (dbl > 1e225)
        {
            output_string = Math.Round(dbl / 1e225, 2).ToString("0.00") + "hhh";
        }
        else if (dbl > 1e222)
        {
            output_string = Math.Round(dbl / 1e222, 2).ToString("0.00") + "GGG";
        }
        else if (dbl > 1e219)
        {
            output_string = Math.Round(dbl / 1e219, 2).ToString("0.00") + "ggg";
        }
        else if (dbl > 1e216)
        {
            output_string = Math.Round(dbl / 1e216, 2).ToString("0.00") + "FFF";
        }
        else if (dbl > 1e213)
        {
            output_string = Math.Round(dbl / 1e213, 2).ToString("0.00") + "fff";
        }
        else if (dbl > 1e210)
        {
            output_string = Math.Round(dbl / 1e210, 2).ToString("0.00") + "EEE";
        }
        else if (dbl > 1e207)
        {
            output_string = Math.Round(dbl / 1e207, 2).ToString("0.00") + "eee";
        }
        else if (dbl > 1e204)
        {
            output_string = Math.Round(dbl / 1e204, 2).ToString("0.00") + "DDD";
        }
        else if (dbl > 1e201)
        {
            output_string = Math.Round(dbl / 1e201, 2).ToString("0.00") + "ddd";
        }
        else if (dbl > 1e198)
        {
            output_string = Math.Round(dbl / 1e198, 2).ToString("0.00") + "CCC";
        }
        else if (dbl > 1e195)
        {
            output_string = Math.Round(dbl / 1e195, 2).ToString("0.00") + "ccc";
        }
        else if (dbl > 1e192)
        {
            output_string = Math.Round(dbl / 1e192, 2).ToString("0.00") + "BBB";
        }
        else if (dbl > 1e189)
        {
            output_string = Math.Round(dbl / 1e189, 2).ToString("0.00") + "bbb";
        }
        else if (dbl > 1e186)
        {
            output_string = Math.Round(dbl / 1e186, 2).ToString("0.00") + "AAA";
        }
        else if (dbl > 1e183)
        {
            output_string = Math.Round(dbl / 1e183, 2).ToString("0.00") + "aaa";
        }
        else if (dbl > 1e180)
        {
            output_string = Math.Round(dbl / 1e180, 2).ToString("0.00") + "ZZ";
        }
        else if (dbl > 1e177)
        {
            output_string = Math.Round(dbl / 1e177, 2).ToString("0.00") + "zz";
        }
        else if (dbl > 1e174)
        {
            output_string = Math.Round(dbl / 1e174, 2).ToString("0.00") + "YY";
        }
        else if (dbl > 1e171)
        {
            output_string = Math.Round(dbl / 1e171, 2).ToString("0.00") + "yy";
        }
        else if (dbl > 1e168)
        {
            output_string = Math.Round(dbl / 1e168, 2).ToString("0.00") + "XX";
        }
        else if (dbl > 1e165)
        {
            output_string = Math.Round(dbl / 1e165, 2).ToString("0.00") + "xx";
        }
        else if (dbl > 1e162)
        {
            output_string = Math.Round(dbl / 1e162, 2).ToString("0.00") + "WW";
        }
        else if (dbl > 1e159)
        {
            output_string = Math.Round(dbl / 1e159, 2).ToString("0.00") + "ww";
        }
        else if (dbl > 1e156)
        {
            output_string = Math.Round(dbl / 1e156, 2).ToString("0.00") + "VV";
        }
        else if (dbl > 1e153)
        {
            output_string = Math.Round(dbl / 1e153, 2).ToString("0.00") + "vv";
        }
        else if (dbl > 1e150)
        {
            output_string = Math.Round(dbl / 1e150, 2).ToString("0.00") + "UU";
        }
        else if (dbl > 1e147)
        {
            output_string = Math.Round(dbl / 1e147, 2).ToString("0.00") + "uu";
        }
        else if (dbl > 1e144)
        {
            output_string = Math.Round(dbl / 1e144, 2).ToString("0.00") + "TT";
        }
        else if (dbl > 1e141)
        {
            output_string = Math.Round(dbl / 1e141, 2).ToString("0.00") + "tt";
        }
        else if (dbl > 1e138)
        {
            output_string = Math.Round(dbl / 1e138, 2).ToString("0.00") + "SS";
        }
        else if (dbl > 1e135)
        {
            output_string = Math.Round(dbl / 1e135, 2).ToString("0.00") + "ss";
        }
        else if (dbl > 1e132)
        {
            output_string = Math.Round(dbl / 1e132, 2).ToString("0.00") + "RR";
        }
        else if (dbl > 1e129)
        {
            output_string = Math.Round(dbl / 1e129, 2).ToString("0.00") + "rr";
        }
        else if (dbl > 1e126)
        {
            output_string = Math.Round(dbl / 1e126, 2).ToString("0.00") + "QQ";
        }
        else if (dbl > 1e123)
        {
            output_string = Math.Round(dbl / 1e123, 2).ToString("0.00") + "qq";
        }
        else if (dbl > 1e120)
        {
            output_string = Math.Round(dbl / 1e120, 2).ToString("0.00") + "PP";
        }
        else if (dbl > 1e117)
        {
            output_string = Math.Round(dbl / 1e117, 2).ToString("0.00") + "pp";
        }
        else if (dbl > 1e114)
        {
            output_string = Math.Round(dbl / 1e114, 2).ToString("0.00") + "OO";
        }
        else if (dbl > 1e111)
        {
            output_string = Math.Round(dbl / 1e111, 2).ToString("0.00") + "oo";
        }
        else if (dbl > 1e108)
        {
            output_string = Math.Round(dbl / 1e108, 2).ToString("0.00") + "NN";
        }
        else if (dbl > 1e105)
        {
            output_string = Math.Round(dbl / 1e105, 2).ToString("0.00") + "nn";
        }
        else if (dbl > 1e102)
        {
            output_string = Math.Round(dbl / 1e102, 2).ToString("0.00") + "MM";
        }
        else if (dbl > 1e99)
        {
            output_string = Math.Round(dbl / 1e99, 2).ToString("0.00") + "mm";
        }
        else if (dbl > 1e96)
        {
            output_string = Math.Round(dbl / 1e96, 2).ToString("0.00") + "LL";
        }
        else if (dbl > 1e93)
        {
            output_string = Math.Round(dbl / 1e93, 2).ToString("0.00") + "ll";
        }
        else if (dbl > 1e90)
        {
            output_string = Math.Round(dbl / 1e90, 2).ToString("0.00") + "KK";
        }
        else if (dbl > 1e87)
        {
            output_string = Math.Round(dbl / 1e87, 2).ToString("0.00") + "kk";
        }
        else if (dbl > 1e84)
        {
            output_string = Math.Round(dbl / 1e84, 2).ToString("0.00") + "JJ";
        }
        else if (dbl > 1e81)
        {
            output_string = Math.Round(dbl / 1e81, 2).ToString("0.00") + "jj";
        }
        else if (dbl > 1e78)
        {
            output_string = Math.Round(dbl / 1e78, 2).ToString("0.00") + "II";
        }
        else if (dbl > 1e75)
        {
            output_string = Math.Round(dbl / 1e75, 2).ToString("0.00") + "ii";
        }
        else if (dbl > 1e72)
        {
            output_string = Math.Round(dbl / 1e72, 2).ToString("0.00") + "HH";
        }
        else if (dbl > 1e69)
        {
            output_string = Math.Round(dbl / 1e69, 2).ToString("0.00") + "hh";
        }
        else if (dbl > 1e66)
        {
            output_string = Math.Round(dbl / 1e66, 2).ToString("0.00") + "GG";
        }
        else if (dbl > 1e63)
        {
            output_string = Math.Round(dbl / 1e63, 2).ToString("0.00") + "gg";
        }
        else if (dbl > 1e60)
        {
            output_string = Math.Round(dbl / 1e60, 2).ToString("0.00") + "FF";
        }
        else if (dbl > 1e57)
        {
            output_string = Math.Round(dbl / 1e57, 2).ToString("0.00") + "ff";
        }
        else if (dbl > 1e54)
        {
            output_string = Math.Round(dbl / 1e54, 2).ToString("0.00") + "EE";
        }
        else if (dbl > 1e51)
        {
            output_string = Math.Round(dbl / 1e51, 2).ToString("0.00") + "ee";
        }
        else if (dbl > 1e48)
        {
            output_string = Math.Round(dbl / 1e48, 2).ToString("0.00") + "DD";
        }
        else if (dbl > 1e45)
        {
            output_string = Math.Round(dbl / 1e45, 2).ToString("0.00") + "dd";
        }
        else if (dbl > 1e42)
        {
            output_string = Math.Round(dbl / 1e42, 2).ToString("0.00") + "CC";
        }
        else if (dbl > 1e39)
        {
            output_string = Math.Round(dbl / 1e39, 2).ToString("0.00") + "cc";
        }
        else if (dbl > 1e36)
        {
            output_string = Math.Round(dbl / 1e36, 2).ToString("0.00") + "BB";
        }
        else if (dbl > 1e33)
        {
            output_string = Math.Round(dbl / 1e33, 2).ToString("0.00") + "bb";
        }
        else if (dbl > 1e30)
        {
            output_string = Math.Round(dbl / 1e30, 2).ToString("0.00") + "AA";
        }
        else if (dbl > 1e27)
        {
            output_string = Math.Round(dbl / 1e27, 2).ToString("0.00") + "aa";
        }
        else if (dbl > 1e24)
        {
            output_string = Math.Round(dbl / 1e24, 2).ToString("0.00") + "Y";
        }
        else if (dbl > 1e21)
        {
            output_string = Math.Round(dbl / 1e21, 2).ToString("0.00") + "Z";
        }
        else if (dbl > 1e18)
        {
            output_string = Math.Round(dbl / 1e18, 2).ToString("0.00") + "E";
        }
        else if (dbl > 1e15)
        {
            output_string = Math.Round(dbl / 1e15, 2).ToString("0.00") + "P";
        }
        else if (dbl > 1e12)
        {
            output_string = Math.Round(dbl / 1e12, 2).ToString("0.00") + "T";
        }
        else if (dbl > 1e9)
        {
            output_string = Math.Round(dbl / 1e9, 2).ToString("0.00") + "G";
        }
        else if (dbl > 1e6)
        {
            output_string = Math.Round(dbl / 1e6, 2).ToString("0.00") + "M";
        }
        else if (dbl > 1000)
        {
            output_string = Math.Round(dbl / 1000, 2).ToString("0.00") + "k";
        }
        else
        {
            // Same small-value rule as double_to_string: 1000 or less is rounded to a whole
            // number.
            output_string = Math.Round(dbl, 2).ToString("0");
        }


        // Null txt throws here, because the method has no check before assigning.
        txt.text = output_string;
    }

    /// <summary>
    /// Fills the three level texts according to where level sits relative to 1 and 5000, then greys
    /// the next-level text when that level has not been reached. A level below 1 leaves the texts
    /// unchanged.
    /// </summary>
    private void check_lvl_text()
    {
        // Levels 2 through 4998 show plain neighbours on both sides.
        if (level < 4999 && level > 1)
        {
            cur_lvl.text = level.ToString();
            prev_lvl.text = (level - 1).ToString();
            next_lvl.text = (level + 1).ToString();
        }
        else if (level == 4999)
        {
            // At 4999 the next slot reads "Max" instead of 5000.
            cur_lvl.text = level.ToString();
            prev_lvl.text = (level - 1).ToString();
            next_lvl.text = "Max";
        }
        else if (level == 5000)
        {
            // At 5000 the current slot reads "Max" and the next slot is blank.
            cur_lvl.text = "Max";
            prev_lvl.text = (level - 1).ToString();
            next_lvl.text = "";
        }
        else if (level > 5000)
        {
            // Past 5000 all three slots show plain numbers again.
            cur_lvl.text = level.ToString();
            prev_lvl.text = (level - 1).ToString();
            next_lvl.text = (level + 1).ToString();
        }
        else if (level == 1)
        {
            // Level 1 has no previous level, so that slot is blank.
            cur_lvl.text = level.ToString();
            prev_lvl.text = "";
            next_lvl.text = (level + 1).ToString();
        }

        // Dark grey marks a next level above max_level. With level 7 and max_level 7 the "8" is
        // grey; with max_level 9 it is white.
        if ((level + 1) > max_level)
        {
            next_lvl.color = new Color(0.2F, 0.2F, 0.2F);
        }
        else
        {
            next_lvl.color = new Color(1F, 1F, 1F);
        }
    }

    /// <summary>
    /// Returns true as soon as one slot equals 1. Other nonzero values do not count as active.
    /// Throws if called before Awake allocates active_skills.
    /// </summary>
    public static bool skills_are_active()
    {
        for (int i = 0; i < active_skills.Length; i++)
        {
            if (active_skills[i] == 1) return true;
        }
        return false;
    }

    /// <summary>
    /// Adds the current world's money divided by AllPossibleStaticShit.get_rewardonlevel_value(500)
    /// to 100 per max level above 430, then rounds the sum up. With max_level 450 the level term is
    /// 2000; at 430 or below it is 0.
    /// </summary>
    public static double you_will_get_sunstones()
    {
        return Math.Ceiling((total_money_in_current_world / AllPossibleStaticShit.get_rewardonlevel_value(500f)) + (((max_level >= 430 ? max_level : 430) - 430) * 100));
    }

    /// <summary>
    /// The float parameter hides the static level field, so every use of level in this method means
    /// the argument.
    /// </summary>
    public static double you_will_get_sunstones_on_level(float level)
    {
        // The level reward comes from new_get_rewardonlevel_value and is divided by 10 except on
        // multiples of 5. It is then scaled by the level-500 reward and added to 100 per level
        // above 430 before rounding up. Level 440 is a multiple of 5 and adds 1000 from the level
        // term.
        return Math.Ceiling((AllPossibleStaticShit.new_get_rewardonlevel_value(level) / (level % 5 == 0 ? 1 : 10))
            / AllPossibleStaticShit.get_rewardonlevel_value(500f) + (((level >= 430 ? level : 430) - 430f) * 100f));
    }
}
