// Plays the engine's part for STATIC_ATTR: builds the scene it expects, sends Awake and Start,
// runs frames at 1/60 s with a tap on the first frame of each second, then pauses and resumes.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds a new scene: the object with STATIC_ATTR, its inspector fields and the tagged objects
    /// that its Start looks up.
    /// </summary>
    public static STATIC_ATTR build_scene()
    {
        // GameObject's constructor adds every new object to this static list. Clearing it first
        // keeps objects from an earlier build, such as a previous test's, from receiving messages
        // or answering tag lookups.
        GameObject.scene.Clear();
        STATIC_ATTR game = add<STATIC_ATTR>("game");
        game.cur_lvl = add<Text>("cur_lvl");
        game.prev_lvl = add<Text>("prev_lvl");
        game.next_lvl = add<Text>("next_lvl");
        game.gems_count_text = add<Text>("gems_count_text");
        game.round_right = add<RectTransform>("round_right");
        game.round_middle = add<RectTransform>("round_middle");
        game.round_right_inactive = add<RectTransform>("round_right_inactive");
        game.round_middle_inactive = add<RectTransform>("round_middle_inactive");
        // The field keeps the GameObject, not its PASSIVE_MONEY component, whose Update hides the
        // object once Timer runs out.
        game.passivemoney = add<PASSIVE_MONEY>("passivemoney").gameObject;
        game.left_border = add<Transform>("left_border");
        // start_links_the_scene expects Start to copy these three positions into STATIC_ATTR's
        // static border positions.
        game.left_border.position = new Vector2(-6F, 0F);
        game.right_border = add<Transform>("right_border");
        game.right_border.position = new Vector2(6F, 0F);
        game.top_border = add<Transform>("top_border");
        game.top_border.position = new Vector2(0F, 10F);
        // A bare object with no component, built inactive. The tests expect Start to open it only
        // when PlayerPrefs has no SaveData key.
        game.tutorial_window = new GameObject("tutorial_window");
        game.tutorial_window.SetActive(false);
        game.CheckSkillsIcons2 = add<check_skills_icons>("CheckSkillsIcons2");
        // Start finds each of these components by its tag. The two sound_buttons objects differ
        // only by tag.
        add<sound_buy>("buysound").gameObject.tag = "buysound";
        add<sound_rebornpressedloop>("rebornpressedloop").gameObject.tag = "rebornpressedloop";
        add<sound_skillused>("skillusedsound").gameObject.tag = "skillusedsound";
        add<sound_droidcatch>("droidcatch").gameObject.tag = "droidcatch";
        add<sound_taskachievs>("taskachieve").gameObject.tag = "taskachieve";
        add<sound_buttons>("anybuttonsound").gameObject.tag = "anybuttonsound";
        add<sound_buttons>("thundersound").gameObject.tag = "thundersound";
        add<spawner>("spawnertag").gameObject.tag = "spawnertag";
        return game;
    }

    /// <summary>
    /// Each call makes one object, which its constructor registers in the scene, carrying one new
    /// component of type T.
    /// </summary>
    private static T add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>Sends a message to every object of the scene; Update only to the active ones.</summary>
    public static void send(string message, object value = null)
    {
        // ToArray takes a snapshot because a handler that creates an object adds to the scene
        // list, and that would break a live enumeration.
        foreach (GameObject gameObject in GameObject.scene.ToArray())
        {
            // Awake, Start and OnApplicationPause also reach inactive objects, so a hidden
            // passivemoney still gets the resume. Only Update is withheld.
            if (message != "Update" || gameObject.activeInHierarchy)
            {
                gameObject.SendMessage(message, value);
            }
        }
    }

    public static void run_frame(bool tap)
    {
        Time.deltaTime = 1F / 60;
        // 0 is the left button. -1 matches no button, so GetMouseButtonDown returns false for
        // every button.
        Input.buttonDownThisFrame = tap ? 0 : -1;
        send("Update");
    }

    public static void Main(string[] args)
    {
        // The default is two seconds, which is 120 frames. A non-numeric argument makes int.Parse
        // throw.
        int seconds = args.Length > 0 ? int.Parse(args[0]) : 2;
        STATIC_ATTR game = build_scene();
        send("Awake");
        send("Start");
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            // Taps on frames 0, 60, 120 and so on, which is one tap on the first frame of each
            // simulated second.
            run_frame(frame % 60 == 0);
        }
        show(game, "after " + seconds + " s");
        // The tests expect the pause to save and the resume to load.
        send("OnApplicationPause", true);
        send("OnApplicationPause", false);
        show(game, "after pause and resume");
    }

    private static void show(STATIC_ATTR game, string when)
    {
        Console.WriteLine(when + ": level labels \"" + game.prev_lvl.text + "\" \"" + game.cur_lvl.text + "\" \"" + game.next_lvl.text + "\""
            + ", gems " + game.gems_count_text.text + ", money " + STATIC_ATTR.double_to_string(STATIC_ATTR.money)
            + ", hearts " + STATIC_ATTR.hearts_current + "/" + STATIC_ATTR.hearts_maximum
            + ", taps " + STATIC_ATTR.achvmnt_TapsTotal + ", tutorial " + (game.tutorial_window.activeInHierarchy ? "open" : "shut"));
    }
}
