using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The boss fight, built as the boss scene holds it (placeholder prefabs and clips).</summary>
public class BossTests : GameTest
{
    /// <summary>
    /// These fields are filled by Build, which runs inside Load, so each test calls Load before it
    /// reads them.
    /// </summary>
    GameObject ship, boss, bar, emperor, mirada, alien, toroX;
    entradaBoss entrada; Movimiento mov; cambioAtaques cambio; AtaqueFrenzy frenzy; VidaBoss vida; BGMControl bgm;

    static GameObject Spawn(string name, string tag = "Untagged") { var p = Engine.Prefab(name); p.tag = tag; return p; }
    /// <summary>
    /// Starts inactive, for objects the fight turns on later: the bar at the handover, and the dead
    /// alien and the explosion at the kill.
    /// </summary>
    static GameObject Hidden(string name) { var g = new GameObject(name); g.SetActive(false); return g; }
    static ParticleSystem Fx(string name) => new GameObject(name).AddComponent<ParticleSystem>();
    Vector3 Ship => ship.transform.position;

    void Build()
    {
        StaticVariables.level = 1;
        Nivel1.Sfx(); bgm = Nivel1.Bgm(); ship = Nivel1.Ship(); Nivel1.Camera();
        emperor = new GameObject("emperador");
        // Scale 3 is the baseline for the ambush test, which expects 3 while the emperor waits
        // above the ship and less after the rotten milk lands.
        emperor.transform.localScale = new Vector3(3, 3, 3);
        bar = Hidden("BarraVidaBoss");
        alien = Hidden("AlienMuerto"); toroX = Hidden("toroxplode");
        boss = new GameObject("naveBoss") { tag = "Boss" };
        // The boss stays inactive while its scripts are added and configured. AddComponent only
        // runs Awake on an object active in the scene, so their Awake waits until the
        // SetActive(true) below, when every field is set.
        boss.SetActive(false);
        boss.AddComponent<Rigidbody>();
        // The boss has a Rigidbody and a trigger of radius 10. That lets a shot dropped at the
        // boss's centre (see the health test) overlap it and raise OnTriggerEnter.
        var body = boss.AddComponent<SphereCollider>(); body.isTrigger = true; body.radius = 10;
        boss.AddComponent<LineRenderer>();
        var audio = boss.AddComponent<AudioSource>();
        var model = Nivel1.Child(boss, "model").AddComponent<MeshRenderer>();
        mirada = Nivel1.Child(boss, "mirada");
        mirada.AddComponent<MiradaLactea>().rotVelocidad = 20;

        // VidaBoss updates first: the others read its static vida, which is 0 until its first Update (a frenzy
        // reading that 0 would turn the gaze off on the first frame).
        vida = boss.AddComponent<VidaBoss>();
        vida.daño = Nivel1.Child(boss, "casco").AddComponent<MeshRenderer>(); vida.emperador = emperor.AddComponent<MeshRenderer>();
        vida.defauld = new Color(1, 1, 1); vida.newColor = Color.red; vida.barraDeVida = bar.AddComponent<Slider>();
        vida.toromodel = model; vida.vacaxplode = Fx("vacaxplode"); vida.toroxplode = toroX; vida.AlienMuerto = alien; vida.vida1 = 1000;
        mov = boss.AddComponent<Movimiento>();
        // Movimiento and cambioAtaques start off; the entrance's handover, or Fight, turns them
        // on.
        mov.enabled = false; mov.distancia = 80; mov.velocidad = 10;
        mov.limitemin = new Vector2(-30, -15); mov.limitemax = new Vector2(30, 15);

        cambio = boss.AddComponent<cambioAtaques>();
        cambio.enabled = false;
        cambio.portal = Fx("portalEmperador"); cambio.efectoDisparo = Fx("efectoDisparo"); cambio.efectoDisparo2 = Fx("efectoDisparo2");
        cambio.emperador = emperor; cambio.distancia = 20;
        var podrida = Nivel1.Shot("LechePodrida", "balaPodrida").AddComponent<LechePodrida>();
        podrida.velocidad = 30; podrida.rotacionspeed = 10; podrida.radio = 40; podrida.particulas = Nivel1.Particles("impactoPodrida");
        cambio.Balapodrida = podrida.gameObject;
        var humo = Spawn("humo");
        humo.AddComponent<Rigidbody>();
        var smoke = humo.AddComponent<humoCaliente>();
        smoke.velocidad = 20; smoke.velocidadAumento = 0.1f; smoke.aumentomax = 5; smoke.tiempoDestruccion = 2;
        cambio.humoCaliente = humo; cambio.basura = Spawn("basura");
        cambio.ordeñador = Spawn("ordeñador"); cambio.carnicero = Spawn("carnicero"); cambio.vaquero = Spawn("vaquero");
        // A summon offset of 30 is why the summon test expects its copies at x = -30 and x = 30.
        cambio.distanciaInvocacion = 30; cambio.cantmax = 4; cambio.cantmax1 = 3; cambio.cantmax2 = 2; cambio.cantmax3 = 2;
        cambio.distanciaEmbestida = 60; cambio.fuerzaEmbestida = 2;

        var gun = Nivel1.Child(mirada, "gun").AddComponent<disparoBoss>();
        var bala = Nivel1.Shot("BalaBoss", "Untagged").AddComponent<BalaBoss>();
        bala.velocidad = -100; bala.particulas = Nivel1.Particles("impactoBalaBoss");
        gun.bala = bala.gameObject; gun.cadenciaDisparo = 1; gun.cadenciaMtadDeVida = 0.5f; gun.VelocidadRotacion = 20; gun.audioSource = audio;

        frenzy = boss.AddComponent<AtaqueFrenzy>();
        frenzy.posCentro = new Vector2(0, 5); frenzy.velocidadDesplasamiento = 2; frenzy.movimiento = mov; frenzy.mirada = mirada;
        frenzy.velRotMax = 360; frenzy.naveBoss = boss.transform; frenzy.cadenciaDisparo = 1;
        frenzy.frenzy = Spawn("frenzy"); frenzy.frenzy2 = Spawn("frenzy2"); frenzy.frenzy3 = Spawn("frenzy3"); frenzy.frenzy4 = Spawn("frenzy4");
        frenzy.rotacion = new GameObject("rotacion").transform;

        boss.transform.position = new Vector3(0, 0, 400);
        // Activating awakes the whole boss tree at once, now that every reference is assigned.
        boss.SetActive(true);

        // The entrance is at z 200 and starts at 100 units. The entrance test expects the
        // approaching ship to come within that range at about 2.5 s.
        entrada = Make<entradaBoss>("entrada", new Vector3(0, 0, 200));
        entrada.portal = Fx("portal"); entrada.naveBoss = model; entrada.BarraVidaBoss = bar; entrada.nave = boss; entrada.empesarEntrada = 100;
    }

    void Load()
    {
        // Victoria has no builder; it only matters as the scene VidaBoss asks for at the end,
        // which the health test counts.
        Engine.RegisterScenes(("nivel1", Build), ("Victoria", null));
        SceneManager.LoadScene("nivel1");
        // A scene load takes effect at the next frame, so this single step is what builds the
        // scene.
        Engine.Step();
    }

    /// <summary>The fight as the entrance leaves it, the boss 80 ahead of the ship.</summary>
    void Fight()
    {
        // Stands in for the handover the entrance test checks: the bar is shown, movement and
        // attacks are on, and the boss is at ship z + 80.
        entrada.enabled = false;
        bar.SetActive(true);
        boss.transform.position = new Vector3(0, 0, Ship.z + 80);
        mov.enabled = cambio.enabled = true;
    }

    /// <summary>A seed whose first Random.Range(0, attacks) is the given attack.</summary>
    static int SeedFor(int attack, int attacks)
    {
        int seed = 0;
        // Tries seeds 1, 2, 3 and so on until the first Random.Range(0, attacks) after seeding
        // equals attack. Because the upper bound is exclusive, attack must be below attacks or the
        // loop never ends.
        do Random.InitState(++seed); while (Random.Range(0, attacks) != attack);
        return seed;
    }

    /// <summary>Seeds Random so that the first pick (5 s into the fight) is the given attack, and runs to it.</summary>
    void Pick(int attack)
    {
        // Four choices (0 to 3) for a pick made above half health.
        Random.InitState(SeedFor(attack, 4));
        Fight();
        // 5.02 s is just past the first pick at 5 s.
        Run(5.02f);
        Assert.Equal(attack, cambio.a);
    }

    [Fact]
    public void Entrance_stops_the_music_laughs_and_hands_the_boss_over_10_s_later()
    {
        Load();
        Run(2);
        Assert.True(bgm.BGMSource.isPlaying);
        Run(1); // the ship passed 100 units from the entrance at 2.5 s
        Assert.False(bgm.BGMSource.isPlaying);
        Assert.Equal(1, Count("sound: emperador_risa"));
        Assert.False(vida.toromodel.enabled);
        // At 12 s the portal plays and the model shows again, but the handover has not happened
        // yet.
        Run(9);
        Assert.True(entrada.portal.isPlaying);
        Assert.True(vida.toromodel.enabled);
        Assert.False(mov.enabled || cambio.enabled || bar.activeSelf);
        // By 13 s it has, about 10 s after the ship triggered the entrance.
        Run(1);
        Assert.True(mov.enabled && cambio.enabled && bar.activeSelf);
        Assert.False(entrada.enabled);
        Assert.Equal(1, Count("sound: boss_B"));
        Assert.True(bgm.BGMSource.isPlaying);
        Assert.Equal(Ship.z + 80, boss.transform.position.z, 1);
    }

    [Fact]
    public void Movimiento_wanders_4_s_of_every_10_inside_its_box_80_ahead_of_the_ship()
    {
        Load();
        Fight();
        // With cambioAtaques off, only Movimiento moves the boss.
        cambio.enabled = false;
        // At 10.5 s the boss is inside a 4 s wander; at 14.5 s it has stopped.
        Run(10.5f);
        var rb = boss.GetComponent<Rigidbody>();
        Assert.InRange(rb.velocity.magnitude, 10, 15);
        Run(4);
        Assert.Equal(Vector3.zero, rb.velocity);
        var p = boss.transform.position;
        Assert.True(p.x != 0 || p.y != 0);
        Assert.InRange(p.x, -30, 30);
        Assert.InRange(p.y, -15, 15);
        Assert.Equal(Ship.z + 80, p.z, 1);
    }

    [Fact]
    public void Summon_alternates_sides_up_to_the_cap_of_its_selection()
    {
        Load();
        cambio.seleccion = 2;
        Fight();
        Run(1);
        // Instantiated copies carry the "(Clone)" suffix, which separates them from the prefabs.
        var copies = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToList();
        Assert.Equal(new[] { "carnicero(Clone)", "carnicero(Clone)", "ordeñador(Clone)", "ordeñador(Clone)" }, copies.Select(t => t.name).OrderBy(n => n));
        Assert.Equal(new[] { -30f, -30f, 30f, 30f }, copies.Select(t => t.position.x).OrderBy(x => x));
        Assert.Equal(2, Count("sound: emperador_invocar"));
    }

    [Fact]
    public void Sneeze_stops_the_boss_puffs_growing_smoke_then_drops_debris_at_6_s()
    {
        Load();
        Pick(1);
        Run(0.6f);
        Assert.True(cambioAtaques.estornudo);
        Assert.InRange(Copies("humo"), 15, 20);
        Assert.True(Object.FindObjectsOfType<humoCaliente>().All(h => h.transform.localScale.x > 0));
        Assert.InRange(Count("sound: emperador_achu"), 1, 7);
        // 10.92 s in total, just before the debris drops.
        Run(5.3f);
        Assert.Equal(0, Copies("basura"));
        Assert.Equal(0, Copies("humo"));
        // At 11.12 s the fight has crossed the 6 s mark after the pick at 5 s, and the debris
        // drops.
        Run(0.2f);
        Assert.InRange(Copies("basura"), 8, 11);
        Assert.False(cambioAtaques.estornudo);
    }

    [Fact]
    public void Ambush_puts_the_emperor_above_the_ship_and_its_one_rotten_milk_homes_in()
    {
        Load();
        Pick(2);
        Assert.True(Count("sound: emperador_teleport") >= 1);
        Run(2.9f);
        Assert.Equal(new Vector3(Ship.x, Ship.y + 20, Ship.z + 5).ToString(), emperor.transform.position.ToString());
        Assert.Equal(3, emperor.transform.localScale.x, 1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("balaPodrida"));
        // The single rotten milk appears about 3.1 s after the pick.
        Run(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("balaPodrida"));
        Run(1.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("balaPodrida"));
        Assert.Equal(1, Count("sound: emperador_leche_podrida_impacto"));
        Assert.Equal(1, Copies("impactoPodrida"));
        Assert.True(emperor.transform.localScale.x < 3);
    }

    [Fact]
    public void Gaze_fires_BalaBoss_at_the_ship_at_its_cadence()
    {
        Load();
        Pick(3);
        Assert.True(disparoBoss.disparar && cambio.efectoDisparo.isPlaying && cambio.efectoDisparo2.isPlaying);
        Assert.True(mirada.transform.forward.z < -0.99f); // MiradaLactea faces the ship behind the boss
        Run(1.9f);
        Assert.Equal(0, Count("sound: emperador_mirada_lactea_disparo"));
        // The first BalaBoss appears between 1.9 s and 2.1 s after the pick.
        Run(0.2f);
        Assert.Equal(1, Copies("BalaBoss"));
        Run(0.6f);
        Assert.Equal(0, Copies("BalaBoss"));
        Assert.Equal(1, Copies("impactoBalaBoss"));
        Run(1.8f);
        Assert.Equal(3, Count("sound: emperador_mirada_lactea_disparo"));
    }

    [Fact]
    public void Below_half_health_the_charge_is_forced_over_a_sneeze_and_the_frenzy_runs_33_s_then_hands_back()
    {
        Load();
        cambio.seleccion = 3; // the summon that only a pick below half can choose
        Pick(1);
        Run(0.3f); // inside the sneeze's smoke window
        // Health drops to 400 of 1000 (below half) in the middle of the sneeze. On the next pick
        // this forces the charge instead.
        vida.vida1 = 400;
        Run(0.1f);
        Assert.True(camara.detenerCamara);
        Assert.False(mov.enabled || cambio.enabled || mirada.activeSelf);
        Assert.Equal(1, Copies("vaquero"));
        // At 38.22 s the frenzy is still running: the boss is held at posCentro (0, 5) and the
        // attack switcher is off.
        Run(32.8f);
        Assert.False(cambio.enabled);
        Assert.Equal(0, boss.transform.position.x, 1);
        Assert.Equal(5, boss.transform.position.y, 1);
        Assert.Equal(1, Copies("frenzy"));
        Assert.InRange(Copies("frenzy2") + Copies("frenzy3") + Copies("frenzy4"), 23, 24);
        // Crossing about 33 s after the frenzy began, it hands control back.
        Run(0.2f);
        Assert.True(cambio.enabled && mirada.activeSelf);
        Assert.False(frenzy.enabled);
        Assert.Equal(2, Copies("vaquero"));
        Run(0.5f); // the charge goes on: held ahead of the ship with Movimiento off
        Assert.False(mov.enabled);
        Assert.Equal(Ship.z + 60, boss.transform.position.z, 0);
        Run(1.2f);
        Assert.True(Count("sound: emperador_ole") >= 1);
        Assert.Equal(10, boss.GetComponent<LineRenderer>().widthMultiplier);
        Run(2.1f);
        Assert.True(boss.GetComponent<Rigidbody>().velocity.z < -100);
        Assert.True(boss.transform.position.z < Ship.z);
        Run(0.2f);
        Assert.False(camara.detenerCamara);
        Assert.True(mov.enabled);
        var line = boss.GetComponent<LineRenderer>();
        Assert.Equal(0, line.widthMultiplier); // the warning line is hidden after the charge
        Assert.Equal(0, Copies("humo")); // the cancelled sneeze puffs no more smoke

        int seed = SeedFor(4, 5); // the charge, which a pick below half can choose
        // Reseeds before every frame until cambioAtaques picks attack 4. Whatever frame the pick
        // falls on then uses this seed. The loop stops after 120 frames (2 s at 1/60 s).
        for (int i = 0; i < 120 && cambio.a != 4; i++) { Random.InitState(seed); Engine.Step(1f / 60); }
        Run(1.9f); // a second charge grows its warning line from the boss again
        Assert.InRange(boss.transform.position.z - line.GetPosition(1).z, 100, 180);
    }

    [Fact]
    public void VidaBoss_takes_damage_by_shot_tag_flashes_and_at_0_ends_the_level()
    {
        Load();
        StaticVariables.RescueVacas = 7; StaticVariables.RescueVacasCheckpoint = 3;
        // Drops a copy of a tagged shot at the boss's centre, inside its radius-10 trigger, and
        // steps one frame so the physics step reports the overlap.
        void Hit(string tag) { Object.Instantiate(Nivel1.Shot("shot", tag), boss.transform.position, Quaternion.identity); Engine.Step(); }
        // These are the expected health values after each hit. Leche costs 10, chocolate 20, queso
        // 30, mantequilla 1 and yogurt 0.
        var hits = new[] { ("balaLeche", 990), ("balaChocolate", 970), ("balaQueso", 940), ("balaMantequilla", 939), ("balaYogurt", 939) };
        foreach (var (tag, left) in hits)
        {
            Hit(tag);
            Assert.Equal(left, vida.vida1);
            Assert.Equal(Color.red, vida.daño.material.color);
            Run(0.1f); // the flash lasts 0.1 s
            Assert.Equal(new Color(1, 1, 1), vida.daño.material.color);
        }
        Assert.Equal(1000, vida.barraDeVida.maxValue);
        Assert.Equal(939, vida.barraDeVida.value);
        // With 5 left, one leche hit (10) takes health to zero or below.
        vida.vida1 = 5;
        Hit("balaLeche");
        Assert.True(alien.activeSelf && toroX.activeSelf && vida.vacaxplode.emission.enabled);
        Assert.False(vida.toromodel.enabled || vida.daño.enabled || vida.emperador.enabled);
        Assert.Equal(1, StaticVariables.nivelterminado);
        Assert.Equal(10, StaticVariables.RescueVacasCheckpoint);
        Assert.True(StaticVariables.invulnerability);
        // The Victoria load comes between 9.8 s and 10.1 s after the kill.
        Run(9.8f);
        Assert.Equal(0, Count("scene: Victoria"));
        Run(0.3f);
        Assert.Equal(1, Count("scene: Victoria"));
        Assert.False(StaticVariables.invulnerability);
    }
}
