/*
 * Exercises the level flow through scripted scenes: tests set the static StaticVariables and
 * PlayerPrefs, build objects with the GameTest helpers, and advance simulated time with Run, Hold
 * or Engine.Step. They then check the recorded Engine events, the active scene and the saved
 * values. Scenes registers the whole build list so that loads by name or by index resolve. Level
 * builds the sound, music, camera and ship a level needs. Goal adds a trigger or solid sphere that
 * carries a level-end or checkpoint component.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Level flow: checkpoints, level ends, the victory, game-over and credits screens, the menu's
/// level choice and the loading bar.</summary>
public class LevelFlowTests : GameTest
{
    /// <summary>The build's scene list in build order; the named ones get the given builders.</summary>
    static void Scenes(params (string name, Action build)[] builders)
    {
        // This array sets the build index order: SceneLoad(3) in the last test expects "scene:
        // nivel2", the fourth entry.
        string[] names = { "menu", "Prologo", "nivel1", "nivel2", "Victoria", "Game Over", "Epilogo" };
        // A scene with no matching builder gets FirstOrDefault's default tuple, so its build
        // action is null and it loads empty; with duplicate names, the first match wins.
        Engine.RegisterScenes(names.Select(n => (n, builders.FirstOrDefault(b => b.name == n).build)).ToArray());
    }

    /// <summary>
    /// Returns the ship so that a caller can point a checkpoint at it.
    /// </summary>
    static GameObject Level()
    {
        Nivel1.Sfx();
        Nivel1.Bgm();
        Nivel1.Camera();
        return Nivel1.Ship();
    }

    /// <summary>
    /// The new() constraint lets Make create T; trigger chooses a trigger sphere or a solid one, so
    /// the level-end test covers both contact paths.
    /// </summary>
    static GameObject Goal<T>(Vector3 position, bool trigger) where T : MonoBehaviour, new()
    {
        var goal = Make<T>("goal", position).gameObject;
        var sphere = goal.AddComponent<SphereCollider>();
        sphere.isTrigger = trigger;
        return goal;
    }

    /// <summary>
    /// Engine.Events accumulates through a test, so this count is cumulative from its start.
    /// </summary>
    static int Moos => Engine.Events.Count(e => e.StartsWith("sound: mujido"));

    [Fact]
    public void Touching_the_checkpoint_then_reloading_puts_the_ship_there_with_the_count_saved_at_the_touch()
    {
        StaticVariables.level = 1;
        Scenes(("nivel1", () =>
        {
            var ship = Level();
            var point = new GameObject("puntocheck");
            point.transform.position = new Vector3(6, 4, 300);
            // The goal sits 20 units ahead on the ship's line, so forward flight of about 39 units
            // a second reaches it inside the one-second run.
            var check = Goal<CheckPointMove>(new Vector3(0, 0, 20), true).GetComponent<CheckPointMove>();
            check.player = ship;
            check.puntocheck = point;
        }));
        Load("nivel1");
        // The count is changed after the load but before the touch, so 3 is what the touch saves;
        // the later 5 is discarded by the reload.
        StaticVariables.RescueVacas = 3;
        Run(1);
        Assert.True(StaticVariables.Checkpoint);
        StaticVariables.RescueVacas = 5;
        Load("nivel1");
        // The reload rebuilt the ship, so it is found again by name; it stands at puntocheck (6,
        // 4, 300), and z is allowed one unit of forward flight.
        var p = GameObject.Find("Player").transform.position;
        Assert.Equal(3, StaticVariables.RescueVacas);
        Assert.Equal(6, p.x, 1);
        Assert.Equal(4, p.y, 1);
        Assert.InRange(p.z, 300, 301);
    }

    [Fact]
    public void A_level_end_loads_Victoria_0_9_s_after_the_touch_and_NextLevel_on_level_1_banks_the_count_and_sets_level_2()
    {
        Scenes();
        StaticVariables.level = 1;
        StaticVariables.RescueVacas = 4;
        Level();
        Goal<NextLevel>(Vector3.zero, true);
        // The goal is at the ship's start, so contact is at about 0 s; level is unchanged at 0.85
        // s and changed at 0.95 s, which puts the load at 0.9 s.
        Run(0.85f);
        Assert.Equal(1, StaticVariables.level);
        Run(0.1f);
        // On level 1, NextLevel moves to level 2, copies RescueVacas 4 into RescueVacasCheckpoint
        // and loads Victoria once.
        Assert.Equal((2, 4, 1), (StaticVariables.level, StaticVariables.RescueVacasCheckpoint, Count("scene: Victoria")));

        Level();
        // A solid RedirectScene goal repeats the same 0.9 s delay: the Victoria count rises from 1
        // to 2 only after another 0.9 s.
        Goal<RedirectScene>(Vector3.zero, false);
        Run(0.85f);
        Assert.Equal(1, Count("scene: Victoria"));
        Run(0.1f);
        Assert.Equal(2, Count("scene: Victoria"));
    }

    [Fact]
    public void The_progress_bar_fills_toward_endLevel_and_saves_the_last_and_best_distance()
    {
        StaticVariables.level = 1;
        // A stored best of 0.5 is above the share of the level covered after one second, so the
        // record marker stays visible and unchanged.
        PlayerPrefs.SetFloat("bestDistance", 0.5f);
        Level();
        var bar = Make<progressBar>("progressBar");
        bar.bestDistance = new GameObject("bestDistance");
        bar.bestDistanceSlider = Make<Slider>("best");
        bar.currentDistance = Make<Slider>("current");
        // With the end at z 200, the ship near z 40 after one second gives a bar value of about
        // 0.2.
        bar.endLevel = new GameObject("endLevel").transform;
        bar.endLevel.position = new Vector3(0, 0, 200);
        Run(1);
        Assert.InRange(bar.currentDistance.value, 0.15f, 0.25f);
        Assert.Equal(bar.currentDistance.value, PlayerPrefs.GetFloat("lastDistance"));
        Assert.Equal((0.5f, 0.5f, true), (PlayerPrefs.GetFloat("bestDistance"), bar.bestDistanceSlider.value, bar.bestDistance.activeSelf));
        // After three seconds the ship is past the 0.5 mark, so bestDistance rises to at least
        // 0.55 but not beyond the current value, and the best marker is hidden.
        Run(2);
        Assert.InRange(PlayerPrefs.GetFloat("bestDistance"), 0.55f, bar.currentDistance.value);
        Assert.False(bar.bestDistance.activeSelf);
    }

    [Fact]
    public void Game_over_shows_a_new_record_and_retries_level_2_with_the_banked_count_level_1_from_zero_or_goes_to_menu()
    {
        Scenes(("Game Over", () =>
        {
            // Each Load of Game Over runs this builder again, so Shown looks up the one live
            // screen instead of keeping a reference.
            var screen = Make<gameOver>("gameOver");
            screen.BestDistance = new GameObject("bestDistance");
            screen.lastScore = Make<Slider>("last");
            screen.bestScore = Make<Slider>("best");
            screen.texProgressBar = Make<TextMeshProUGUI>("record");
        }));
        static gameOver Shown() => UnityEngine.Object.FindObjectsOfType<gameOver>().Single();
        PlayerPrefs.SetFloat("lastDistance", 0.4f);
        PlayerPrefs.SetFloat("bestDistance", 0.6f);
        Load("Game Over");
        // With last 0.4 below best 0.6, the record text stays empty and the best marker shows.
        Assert.Equal(("", true, 0.4f, 0.6f), (Shown().texProgressBar.text, Shown().BestDistance.activeSelf, Shown().lastScore.value, Shown().bestScore.value));
        // Raising lastDistance after the load shows the screen rereading PlayerPrefs on a later
        // frame: 0.7 beats 0.6, so the record text appears and the marker hides.
        PlayerPrefs.SetFloat("lastDistance", 0.7f);
        Engine.Step();
        Assert.Equal(("nuevo record", false), (Shown().texProgressBar.text, Shown().BestDistance.activeSelf));

        // Retry on level 2 restores RescueVacas from the banked RescueVacasCheckpoint and loads
        // nivel2.
        StaticVariables.level = 2;
        StaticVariables.RescueVacasCheckpoint = 4;
        Shown().JugarDeNuevo();
        Engine.Step();
        Assert.Equal(("nivel2", 4), (SceneManager.GetActiveScene().name, StaticVariables.RescueVacas));

        Load("Game Over");
        // Menu resets level to 1 and both counts to 0 before it loads menu.
        Shown().Menu();
        Engine.Step();
        Assert.Equal(("menu", 1, 0, 0), (SceneManager.GetActiveScene().name, StaticVariables.level, StaticVariables.RescueVacas, StaticVariables.RescueVacasCheckpoint));

        Load("Game Over");
        // Menu has set level 1, so a retry starts nivel1 with both counts cleared even though they
        // were 2.
        StaticVariables.RescueVacas = StaticVariables.RescueVacasCheckpoint = 2;
        Shown().JugarDeNuevo();
        Engine.Step();
        Assert.Equal(("nivel1", 0, 0), (SceneManager.GetActiveScene().name, StaticVariables.RescueVacas, StaticVariables.RescueVacasCheckpoint));
    }

    [Fact]
    public void The_victory_screen_counts_the_rescued_cows_one_by_one_with_a_moo_each()
    {
        StaticVariables.RescueVacas = 3;
        PlayerPrefs.SetFloat("bestDistance", 0.8f);
        // Cows are expected to appear at the spawner's z of 10, as the last assertion checks.
        var spawner = Make<ScoreSpawner>("spawner", new Vector3(0, 0, 10));
        spawner.cow = Engine.Prefab("vaca");
        spawner.scoretext = Make<TextMeshProUGUI>("score");
        spawner.sfx_control = Nivel1.Sfx();
        Run(1.9f);
        // At 1.9 s RescueVacas and bestDistance are already zero, yet three cows appear later, so
        // the spawner took the count of 3 before clearing it.
        Assert.Equal((0, 0f, "0", 0), (StaticVariables.RescueVacas, PlayerPrefs.GetFloat("bestDistance"), spawner.scoretext.text, Moos));
        Run(1.5f);
        var cows = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "vaca(Clone)").ToList();
        // By 3.4 s there are three cows, the text reads "3" and three moos have played: one spawn
        // and one sound per cow.
        Assert.Equal((3, "3", 3), (cows.Count, spawner.scoretext.text, Moos));
        Assert.All(cows, c => Assert.Equal(10, c.position.z));
    }

    [Fact]
    public void The_credits_scroll_up_to_the_Destructor_which_ends_the_run_and_Space_on_level_1_goes_to_nivel1()
    {
        Scenes();
        StaticVariables.level = 2;
        StaticVariables.nivelterminado = 1;
        StaticVariables.RescueVacas = StaticVariables.RescueVacasCheckpoint = 7;
        // The Rigidbody and collider let Creditos set an upward velocity and let Destructor meet
        // the fin marker 100 units up; at speed 50 that takes 2 s.
        var credits = new GameObject("creditos");
        var body = credits.AddComponent<Rigidbody>();
        credits.AddComponent<SphereCollider>();
        var scroll = credits.AddComponent<Creditos>();
        scroll.speed = 50;
        scroll.scoretext = Make<TextMeshProUGUI>("score");
        credits.AddComponent<Destructor>();
        new GameObject("fin") { tag = "Destructor" }.AddComponent<SphereCollider>().transform.position = new Vector3(0, 100, 0);
        Run(1);
        // After one second the text shows the saved 7 and the body rises at 50, halfway to fin, so
        // menu has not loaded.
        Assert.Equal(("7", 50f, 0), (scroll.scoretext.text, body.velocity.y, Count("scene: menu")));
        Run(1.1f);
        // At 2.1 s the body has reached fin, which clears nivelterminado and both counts and loads
        // menu once.
        Assert.Equal((0, 0, 0, 1), (StaticVariables.nivelterminado, StaticVariables.RescueVacas, StaticVariables.RescueVacasCheckpoint, Count("scene: menu")));

        StaticVariables.level = 1;
        // With level now 1, a separate Destructor answers Space by loading nivel1.
        Make<Destructor>("skip");
        Hold(0.1f, KeyCode.Space);
        Assert.Equal("nivel1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The_menu_level_button_on_level_1_loads_nivel1_with_its_music_and_Prologo_restarts_the_story()
    {
        // Both scenes get music, so a load records that scene's clips.
        Scenes(("nivel1", () => Nivel1.Bgm()), ("Prologo", () => Nivel1.Bgm()));
        StaticVariables.level = 1;
        // The "Nivel" argument is resolved by StaticVariables.level, so level 1 loads nivel1.
        Make<ResponseRedirectScene>("jugar").LoadLevel("Nivel");
        Run(1.5f);
        // The exact list shows a single load followed by lv_1A then lv_1B within 1.5 s, with no
        // other sound.
        Assert.Equal(new[] { "scene: nivel1", "sound: lv_1A", "sound: lv_1B" }, Engine.Events);

        StaticVariables.level = 2;
        StaticVariables.nivelterminado = 1;
        // Prologo resets level to 1 and nivelterminado to 0 before loading, so the story starts
        // over.
        Make<ResponseRedirectScene>("prologo").LoadLevel("Prologo");
        Engine.Step();
        Assert.Equal((1, 0, "Prologo"), (StaticVariables.level, StaticVariables.nivelterminado, SceneManager.GetActiveScene().name));
        Assert.Equal("sound: prologue", Engine.Events.Last());
    }

    [Fact]
    public void The_level_button_picks_nivel2_or_Epilogo_on_level_2_by_nivelterminado_and_nothing_on_level_0()
    {
        Scenes();
        // Each call makes a new button and steps one frame so the requested load completes.
        static void Play() { Make<ResponseRedirectScene>("jugar").LoadLevel("Nivel"); Engine.Step(); }
        StaticVariables.level = 2;
        Play();
        Assert.Equal("nivel2", SceneManager.GetActiveScene().name);

        // On level 2, nivelterminado 1 switches the target to Epilogo.
        StaticVariables.nivelterminado = 1;
        Play();
        Assert.Equal("Epilogo", SceneManager.GetActiveScene().name);

        StaticVariables.level = 0;
        Play();
        // Level 0 adds no event: the two counted are the nivel2 and Epilogo loads, since these
        // scenes have no builders that make sound.
        Assert.Equal(2, Engine.Events.Count);
    }

    [Fact]
    public void The_scene_loader_shows_its_panel_fills_its_bar_then_loads_the_scene_at_that_index()
    {
        Scenes();
        var loader = Make<sceneLoadManager>("loader");
        var bar = Make<Slider>("loadbar");
        var panel = new GameObject("loadPanel");
        panel.SetActive(false);
        // loadbar and loadPanel are non-public instance fields, so reflection fills them before
        // SceneLoad runs.
        foreach (var (field, value) in new (string, object)[] { ("loadbar", bar), ("loadPanel", panel) })
            typeof(sceneLoadManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, value);
        loader.SceneLoad(3);
        Run(1.9f);
        // Until 1.9 s the panel shows but the bar stays at 0 and nothing is logged or loaded.
        Assert.Equal((true, 0f), (panel.activeSelf, bar.value));
        Assert.Empty(Engine.Events);
        Run(0.2f);
        // Between 1.9 and 2.1 s the loader logs progress 0 and 0.9, loads build index 3 (nivel2)
        // and sets the bar to 1.
        Assert.Equal(new[] { "log: 0", "log: 0.9", "scene: nivel2" }, Engine.Events);
        Assert.Equal(1f, bar.value);
    }
}
