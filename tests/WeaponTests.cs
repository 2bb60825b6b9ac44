/*
 * Exercises the ship's weapons: milk firing, ammo pickups from touching tagged cows, slot
 * switching with the right mouse button, the timed special weapons that hand control back to milk,
 * and the projectiles' damage, homing, growth, bouncing and lifetimes. The constructor builds the
 * ship with its sound effects and steps the engine once before each test body runs. Touch spawns a
 * cow prefab on the ship and steps so the contact is handled. Static ammo and health counters are
 * set directly wherever a test needs a particular count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
    GameObject ship;
    ArmaLeche arma;
    PlayerHUD hud;

    public WeaponTests()
    {
        Nivel1.Sfx();
        ship = Nivel1.Ship();
        arma = ship.GetComponent<ArmaLeche>();
        hud = ship.GetComponent<PlayerHUD>();
        Engine.Step();
    }

    void Touch(string cowTag)
    {
        Object.Instantiate(Nivel1.Cow(cowTag), ship.transform.position, Quaternion.identity);
        Engine.Step();
    }

    /// <summary>
    /// Holds the button for one 1/60 s frame, then takes one more step so the press has effects to
    /// assert on.
    /// </summary>
    static void Click(KeyCode button) { Hold(1f / 60, button); Engine.Step(); }

    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    static string Sprite(GameObject ui) => ui.GetComponent<Image>().sprite.name;

    [Fact]
    public void Milk_fires_two_shots_and_a_chocolate_cow_gives_chocolate_until_it_is_spent()
    {
        Click(KeyCode.Mouse0);
        // One click gives two milk shots at x −3 and 3; sorting makes the check independent of
        // find order.
        Assert.Equal(new[] { -3f, 3f }, All<BalaLeche>().Select(b => b.transform.position.x).OrderBy(x => x));
        Assert.Equal(1, Count("sound: audioLeche"));
        Assert.Equal("∞", hud.ammo1.text);
        // The chocolate cow puts type 2 in slot one with 100 rounds, counts one rescue, sets the
        // chocolate trace and is removed.
        Touch("VacaChocolate");
        Assert.Equal(2, arma.ammotype1);
        Assert.Equal(100, ArmaLeche.chocomunicion);
        Assert.Equal(1, StaticVariables.RescueVacas);
        Assert.Equal("1", hud.rescueVacas.text);
        Assert.Equal("100", hud.ammo1.text);
        Assert.Equal("ChocoTrace", arma.trace1.material.name);
        Assert.Equal(1, Count("sound: mujido_marron"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("VacaChocolate"));
        // With a single round left, the next click is the last chocolate shot and slot one falls
        // back to type 1.
        ArmaLeche.chocomunicion = 1;
        Click(KeyCode.Mouse0);
        Assert.Equal(2, All<Chocolatada>().Length);
        Assert.Equal(1, arma.ammotype1);
        Assert.Equal("MilkTrace", arma.trace2.material.name);
    }

    [Fact]
    public void A_new_ammo_fills_the_free_slot_then_replaces_slot_one_and_Mouse1_switches_slots()
    {
        // Gives the ArmaLeche a butter prefab to work with before the butter cow is touched.
        arma.mantequilla = Engine.Prefab("butter");
        Touch("VacaChocolate");
        Touch("VacaMantequilla");
        Assert.Equal((2, 4), (arma.ammotype1, arma.ammotype2));
        // Both slots are full (2 and 4), so cheese type 5 replaces slot one and slot two keeps
        // butter.
        Touch("VacaQueso");
        Assert.Equal((5, 4), (arma.ammotype1, arma.ammotype2));
        // Mouse1 selects index 1, which swaps the selected and unselected sprites and marks and
        // puts the butter trace on trace1.
        Click(KeyCode.Mouse1);
        Assert.Equal(1, arma.selectedammo);
        Assert.Equal(("unselected5", "selected4"), (Sprite(arma.ammoimg1), Sprite(arma.ammoimg2)));
        Assert.Equal(("unselectedmark", "selectedmark"), (Sprite(arma.ammomark1), Sprite(arma.ammomark2)));
        Assert.Equal("ButterTrace", arma.trace1.material.name);
        Click(KeyCode.Mouse0);
        Assert.Equal(1, Count("sound: audioMantequilla"));
        // The butter shot costs one round, so slot two reads 899; slot one shows cheese's 30.
        Assert.Equal(("30", "899"), (hud.ammo1.text, hud.ammo2.text));
        // Touching butter again refills its ammo to 900 but takes no slot, because type 4 is
        // already held.
        Touch("VacaMantequilla");
        Assert.Equal((5, 4), (arma.ammotype1, arma.ammotype2));
        Assert.Equal(900, ArmaLeche.mantimunicion);
        Click(KeyCode.Mouse1);
        Assert.Equal(0, arma.selectedammo);
        Assert.Equal("QuesoTrace", arma.trace1.material.name);
        PlayerHUD.vida = 100;
        // The neutral cow heals 40 (100 to 140) and shows healup; five touches give five rescues.
        Touch("VacaNeutral");
        Assert.Equal(140, PlayerHUD.vida);
        Assert.True(arma.healup.activeSelf);
        Assert.Equal(5, StaticVariables.RescueVacas);
    }

    [Fact]
    public void ArmaYogurt_hands_back_to_milk_2_s_after_its_ammo_runs_out_and_cow_contact_switches_ArmaChocolatada()
    {
        var choco = ship.AddComponent<ArmaChocolatada>();
        var yogur = ship.AddComponent<ArmaYogurt>();
        ship.AddComponent<ArmaMantequilla>().enabled = false;
        ship.AddComponent<ArmaQueso>().enabled = false;
        choco.enabled = arma.enabled = false;
        yogur.spawnPoint = arma.spawnPoint;
        yogur.balaYogurt = Engine.Prefab("yogur");
        // With cambio 3 the yogurt shot appears at x 3, and its one round is spent.
        yogur.cambio = 3;
        ArmaYogurt.municion = 1;
        Click(KeyCode.Mouse0);
        Assert.Equal(3, GameObject.Find("yogur(Clone)").transform.position.x);
        Assert.Equal(0, ArmaYogurt.municion);
        // The ammo runs out at the click; milk is back between 1.9 s and 2.1 s later.
        Run(1.9f);
        Assert.True(yogur.enabled && !arma.enabled);
        Run(0.2f);
        Assert.True(!yogur.enabled && arma.enabled);
        Run(2);
        // Touching a vacaMarron switches to ArmaChocolatada and removes the cow; milk returns
        // within 1.1 s.
        Touch("vacaMarron");
        Assert.True(choco.enabled && !arma.enabled);
        Assert.Empty(GameObject.FindGameObjectsWithTag("vacaMarron"));
        Run(1.1f);
        Assert.True(!choco.enabled && arma.enabled);
    }

    [Fact]
    public void A_milk_shot_hits_an_enemy_with_sound_and_particles_and_a_miss_dies_after_5_s()
    {
        // The enemy at x 6 is in line with the x 3 shot and loses 10 of its 30; the other shot
        // misses and is gone by about 5.1 s.
        var enemy = Nivel1.Enemy(new Vector3(6, 0, 60), 30);
        Click(KeyCode.Mouse0);
        Run(0.5f);
        Assert.Equal(20, enemy.vida);
        Assert.Equal(1, Count("sound: leche_impacto"));
        Assert.NotNull(GameObject.Find("impactoLeche(Clone)"));
        Assert.Single(All<BalaLeche>());
        Run(4.6f);
        Assert.Empty(All<BalaLeche>());
    }

    [Fact]
    public void A_yogurt_splash_takes_damage_scaled_by_distance_from_enemies_and_the_boss()
    {
        var enemy = Nivel1.Enemy(new Vector3(0, 0, 10), 100);
        var boss = Make<VidaBoss>("boss", new Vector3(15, 0, 0));
        boss.enabled = false;
        boss.vida1 = 100;
        boss.gameObject.AddComponent<Rigidbody>();
        boss.gameObject.AddComponent<SphereCollider>();
        var shot = Nivel1.Shot("BalaYogurt", "balaYogurt");
        var y = shot.AddComponent<Yogurt>();
        y.MaxDaño = 50; y.MinDaño = 10; y.radio = 20; y.radioSeguimiento = 30;
        y.particulas = Nivel1.Particles("impactoYogurt");
        Object.Instantiate(shot, new Vector3(0, 0, 0), Quaternion.identity);
        // The splash only lands between 4.9 s and 5.1 s. The enemy 10 away takes 30 and the boss
        // 15 away takes 20. Both values fit a straight drop from 50 at the centre toward 10 at
        // radius 20: 50 − 40 × 10/20 = 30 and 50 − 40 × 15/20 = 20.
        Run(4.9f);
        Assert.Equal(100, enemy.vida);
        Run(0.2f);
        Assert.Equal(70, enemy.vida);
        Assert.Equal(80, boss.vida1);
        Assert.Empty(All<Yogurt>());
    }

    [Fact]
    public void A_bouncing_shot_reflects_at_speed_100_with_particles_and_dies_after_7_s()
    {
        // A fixed seed keeps any random part of the bounce repeatable between runs.
        Random.InitState(1);
        var wall = new GameObject("wall") { tag = "enemy" };
        wall.transform.position = new Vector3(200, 0, 40);
        wall.AddComponent<SphereCollider>().radius = 30;
        var shot = new GameObject("rebote");
        shot.transform.position = new Vector3(200, 0, 0);
        var body = shot.AddComponent<Rigidbody>();
        shot.AddComponent<SphereCollider>();
        var rebote = shot.AddComponent<BalaRebote>();
        rebote.speed = 50;
        rebote.particulas = Nivel1.Particles("impactoRebote");
        Run(1);
        // After hitting the enemy-tagged sphere ahead of it, the shot moves back along −z at speed
        // 100, double its set speed of 50.
        Assert.Equal(100, body.velocity.magnitude, 2);
        Assert.True(body.velocity.z < 0);
        Assert.NotNull(GameObject.Find("impactoRebote(Clone)"));
        // The shot is destroyed by about 7.1 s.
        Run(6.1f);
        Assert.False(shot);
    }

    [Fact]
    public void Butter_spends_a_round_per_step_and_cheese_fires_for_5_s_then_each_hands_back_to_milk()
    {
        ship.AddComponent<ArmaChocolatada>().enabled = false;
        ship.AddComponent<ArmaYogurt>().enabled = false;
        var butter = ship.AddComponent<ArmaMantequilla>();
        var cheese = ship.AddComponent<ArmaQueso>();
        cheese.enabled = arma.enabled = false;
        butter.mantequilla = Nivel1.Shot("butter", "balaMantequilla");
        butter.PuntoDeDisparo = cheese.puntodisparo = arma.spawnPoint;
        // With 3 rounds, a 0.1 s hold spawns 3 butter balls, one per step, leaving 0.
        ArmaMantequilla.municion = 3;
        Hold(0.1f, KeyCode.Mouse0);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("balaMantequilla").Length);
        Assert.Equal(0, ArmaMantequilla.municion);
        Run(1.1f);
        // Milk takes over within 1.1 s of the butter ammo reaching 0.
        Assert.True(!butter.enabled && arma.enabled);
        Run(1.1f);

        arma.enabled = false;
        cheese.enabled = true;
        cheese.queso = Nivel1.Shot("cheese", "balaQueso");
        // With a 0.5 s rate, a 0.9 s hold fires twice, and each volley is a pair at x −2 and 2.
        cheese.cadenciaDisparoLeche = 0.5f;
        Hold(0.9f, KeyCode.Mouse0);
        Assert.Equal(new[] { -2f, -2f, 2f, 2f }, GameObject.FindGameObjectsWithTag("balaQueso").Select(q => q.transform.position.x).OrderBy(x => x));
        // Cheese is still active at 4.9 s and hands back to milk by 5.1 s.
        Run(4f);
        Assert.True(cheese.enabled && !arma.enabled);
        Run(0.2f);
        Assert.True(!cheese.enabled && arma.enabled);
        arma.enabled = false;
        cheese.enabled = true; // enabled again, it lasts 5 s again
        Run(1f);
        Assert.True(cheese.enabled && !arma.enabled);
    }

    [Fact]
    public void Butter_grows_as_it_flies_and_cheese_turns_toward_an_enemy_in_its_radius_and_hits_it()
    {
        var butter = Nivel1.Shot("butter", "balaMantequilla").AddComponent<Mantequilla>();
        // Starting at x −100 with speed 100, the butter shot is at z 50 after 0.5 s with scale 3,
        // and it is gone shortly after its 2 s lifetime.
        butter.velocidad = 100; butter.velocidadAumento = 0.1f; butter.tiempoDestruccion = 2;
        var flying = Object.Instantiate(butter, new Vector3(-100, 0, 0), Quaternion.identity);
        var enemy = Nivel1.Enemy(new Vector3(30, 0, 30), 100);
        var cheese = Nivel1.Shot("cheese", "balaQueso").AddComponent<Queso>();
        // The enemy at (30, 0, 30) is about 42 units away, inside radius 60, so the cheese shot
        // turns toward positive x and hits it for 30.
        cheese.velocidad = 40; cheese.rotacionspeed = 5; cheese.radio = 60;
        cheese.particulas = Nivel1.Particles("impactoQueso");
        var homing = Object.Instantiate(cheese, Vector3.zero, Quaternion.identity);
        Run(0.5f);
        Assert.Equal(3, flying.transform.localScale.x, 1);
        Assert.Equal(50, flying.transform.position.z, 0);
        Assert.True(homing.transform.position.x > 1);
        Run(1.5f);
        Assert.False(homing);
        Assert.Equal(70, enemy.vida);
        Assert.NotNull(GameObject.Find("impactoQueso(Clone)"));
        Run(0.1f);
        Assert.False(flying);
    }
}
