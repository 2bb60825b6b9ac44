/*
 * Checks the menu, logo, pause and music scripts. Panels are built as plain GameObjects, and each
 * script is driven through button methods and held keys. The tests read panel activity,
 * PlayerPrefs, mixer values, Time and the recorded engine events. Panel creates a named object
 * with a chosen starting activity, so a test can see which panels a call switches on or off. Mixer
 * reads an exposed mixer parameter and returns NaN when the name is not found.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static GameObject Panel(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    static float Mixer(AudioMixer mixer, string name) => mixer.GetFloat(name, out float v) ? v : float.NaN;

    [Fact]
    public void Menu_buttons_swap_panels_play_sounds_set_mixers_and_quit()
    {
        // A best of 50 and intro 1 are stored first, so the test can see the menu zero
        // bestDistance and Salir later clear intro.
        PlayerPrefs.SetFloat("bestDistance", 50);
        PlayerPrefs.SetInt("intro", 1);
        Screen.fullScreen = false;
        Nivel1.Sfx();
        var m = Make<MenuManager>("menu");
        m.toggle = Make<Toggle>("toggle");
        // botones and principal start hidden and the others start shown, so the checks after 0.1 s
        // show the menu setting its own starting panels.
        m.botones = Panel("botones", false); m.textEnter = Panel("textEnter");
        m.menuPrincipal = Panel("principal", false); m.menuOpciones = Panel("opciones"); m.creditos = Panel("creditos");
        m.volBGM = new AudioMixer(); m.volSFX = new AudioMixer();
        // menu is registered so that Menu() near the end has a scene to load.
        Engine.RegisterScenes(("menu", null));
        Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetFloat("bestDistance"));
        // The toggle matches Screen.fullScreen, which was set false above.
        Assert.False(m.toggle.isOn);
        Assert.True(m.menuPrincipal.activeSelf);
        Assert.False(m.menuOpciones.activeSelf || m.creditos.activeSelf || m.botones.activeSelf);

        Hold(1f / 60, KeyCode.Return);
        Assert.True(m.botones.activeSelf);
        Assert.False(m.textEnter.activeSelf);

        m.Opciones();
        Assert.True(m.menuOpciones.activeSelf);
        Assert.False(m.menuPrincipal.activeSelf);
        // Each setter writes its value to the named parameter of its own mixer, and the
        // full-screen call changes Screen.fullScreen.
        m.Music(-20); m.SFX(-10); m.PantallaCompleta(true);
        Assert.Equal(-20, Mixer(m.volBGM, "Musica"));
        Assert.Equal(-10, Mixer(m.volSFX, "SFX"));
        Assert.True(Screen.fullScreen);
        m.regresarMenuPrincipal();
        Assert.True(m.menuPrincipal.activeSelf);
        Assert.False(m.menuOpciones.activeSelf);
        m.Creditos();
        Assert.True(m.creditos.activeSelf);
        Assert.False(m.menuPrincipal.activeSelf);
        m.Jugar();
        Assert.Equal(new[] { 2, 1, 1 }, new[] { Count("sound: menu_confirm"), Count("sound: menu_cancel"), Count("sound: menu_start") });

        m.Salir();
        // Salir clears intro, so the next menu load shows the logo again, and it asks the engine
        // to quit.
        Assert.Equal(0, PlayerPrefs.GetInt("intro", 1));
        Assert.True(Engine.QuitRequested);
        m.Menu();
        Engine.Step();
        // The Menu call adds the second menu_cancel and reloads menu after one step.
        Assert.Equal(2, Count("sound: menu_cancel"));
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The_logo_waits_then_Return_saves_the_intro_flag_which_skips_the_logo_on_the_next_load()
    {
        // logo is captured from the builder so the test reaches the instance each load creates;
        // the second Load replaces it.
        InicioLogo logo = null;
        Engine.RegisterScenes(("menu", () =>
        {
            logo = Make<InicioLogo>("inicio");
            // With desactivarlogo 2, a Return at one second is ignored, and by 2.1 s the logo and
            // transition are gone.
            logo.desactivarlogo = 2;
            logo.logo = Panel("logo"); logo.transicion = Panel("transicion");
            logo.botones = Panel("botones", false); logo.textEnter = Panel("textEnter");
        }));
        Load("menu");
        Run(1);
        Hold(1f / 60, KeyCode.Return);
        Assert.True(logo.logo.activeSelf && logo.transicion.activeSelf);
        Assert.False(logo.botones.activeSelf);
        // The early Return saves nothing, so intro is still unset.
        Assert.Equal(0, PlayerPrefs.GetInt("intro", 0));

        Run(1.1f);
        Assert.False(logo.logo.activeSelf || logo.transicion.activeSelf);
        Assert.False(logo.botones.activeSelf);
        Hold(1f / 60, KeyCode.Return);
        Assert.True(logo.botones.activeSelf);
        Assert.False(logo.textEnter.activeSelf);
        // Only the Return after the logo shows the buttons and stores intro 1.
        Assert.Equal(1, PlayerPrefs.GetInt("intro", 0));

        // On reload, the stored intro flag skips the logo and shows the buttons within one step.
        Load("menu");
        Engine.Step();
        Assert.False(logo.logo.activeSelf);
        Assert.True(logo.botones.activeSelf);
    }

    [Fact]
    public void Escape_pauses_every_source_and_time_Continuar_resumes_and_Menu_resets_the_progress()
    {
        // Every progress value starts off its default so the Menu reset at the end can be seen on
        // each one.
        StaticVariables.level = 2; StaticVariables.RescueVacas = 7; StaticVariables.RescueVacasCheckpoint = 5;
        StaticVariables.RescueVacasRetry = 4; StaticVariables.Checkpoint = true; StaticVariables.nivelterminado = 1;
        PauseManager pause = null;
        AudioSource stopped = null;
        Engine.RegisterScenes(("menu", null), ("nivel2", () =>
        {
            Nivel1.Sfx();
            // This source gets a clip but is never played, which checks that Continuar resumes
            // only what was playing.
            stopped = new GameObject("stopped").AddComponent<AudioSource>();
            stopped.clip = Nivel1.Clip("stopped");
            Nivel1.Bgm();
            pause = Make<PauseManager>("pauseManager");
            pause.pausa = Panel("pausa");
        }));
        Load("nivel2");
        Run(1.5f);
        // After 1.5 s the nivel2 music is playing.
        var bgm = GameObject.Find("bgm_object").GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.False(pause.pausa.activeSelf);

        Hold(1f / 60, KeyCode.Escape);
        // Time.time is noted right after the pause so the next second can be shown not to advance
        // it.
        float paused = Time.time;
        Run(1);
        Assert.True(PauseManager.verificarPausa && pause.pausa.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(paused, Time.time);
        // The pause gathers the three sources in the scene and stops each of them.
        Assert.Equal(3, pause.audioSource.Length);
        Assert.All(pause.audioSource, a => Assert.False(a.isPlaying));

        pause.Continuar();
        Run(0.5f);
        Assert.False(PauseManager.verificarPausa || pause.pausa.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(bgm.isPlaying);
        Assert.Equal(1, Count("sound: lv_2B")); // resumed, not started again
        Assert.False(stopped.isPlaying);

        Hold(1f / 60, KeyCode.Escape);
        // Menu is called while paused, so besides clearing every progress value it must put
        // timeScale back to 1.
        pause.Menu();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal((1, 0, 0, 0, false, 0), (StaticVariables.level, StaticVariables.RescueVacas, StaticVariables.RescueVacasCheckpoint,
            StaticVariables.RescueVacasRetry, StaticVariables.Checkpoint, StaticVariables.nivelterminado));
        Engine.Step();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Menu_music_plays_its_intro_then_loop_and_sfx_object_and_indestructible_survive_the_load_to_nivel1()
    {
        // keep and plain show which objects outlive a scene load; both scenes add music, which
        // checks that one BGMControl remains.
        Engine.RegisterScenes(("menu", () => { Nivel1.Sfx(); Nivel1.Bgm(); Make<indestructible>("keep"); new GameObject("plain"); }),
            ("nivel1", () => Nivel1.Bgm()));
        Load("menu");
        Assert.Equal(1, Count("sound: main_menu_A"));
        // main_menu_B starts between 0.9 and 1.1 s after main_menu_A.
        Run(0.9f);
        Assert.Equal(0, Count("sound: main_menu_B"));
        Run(0.2f);
        Assert.Equal(1, Count("sound: main_menu_B"));

        Load("nivel1");
        Assert.NotNull(GameObject.Find("sfx_object"));
        Assert.NotNull(GameObject.Find("keep"));
        Assert.Null(GameObject.Find("plain"));
        // Only one BGMControl is left after nivel1 adds its own.
        Assert.Single(Object.FindObjectsOfType<BGMControl>());
        Run(1.1f);
        Assert.Equal(new[] { 1, 1 }, new[] { Count("sound: lv_1A"), Count("sound: lv_1B") });
        // The music source ends up looping.
        Assert.True(GameObject.Find("bgm_object").GetComponent<AudioSource>().loop);
    }

    [Fact]
    public void Each_other_scene_plays_its_own_clips_Prologo_once_and_an_unlisted_scene_none()
    {
        Engine.RegisterScenes(("Prologo", () => Nivel1.Bgm()), ("nivel2", () => Nivel1.Bgm()),
            ("Epilogo", () => Nivel1.Bgm()), ("Victoria", () => Nivel1.Bgm()));
        // Each pair gives a scene and its expected clip names in order; Prologo has a single clip
        // and Victoria none.
        foreach (var (scene, sounds) in new[] { ("Prologo", "prologue"), ("nivel2", "lv_2A lv_2B"), ("Epilogo", "epilogue_A epilogue_B"), ("Victoria", "") })
        {
            // Events are cleared for each scene so only that scene's sounds are compared.
            Engine.Events.Clear();
            Load(scene);
            Run(1.1f);
            // Substring(7) drops the seven-character "sound: " prefix.
            Assert.Equal(sounds, string.Join(" ", Engine.Events.FindAll(e => e.StartsWith("sound: ")).ConvertAll(e => e.Substring(7))));
        }
    }
}
