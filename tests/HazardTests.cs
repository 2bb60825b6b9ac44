/*
 * Tests hazards and event scripts on bare physics bodies: Enemy4, meteors, the evento16 asteroid
 * shower, the evento19 rotten-milk portal, LifeManipulator zones, spawners and activators, and the
 * evento20 boss. Body builds a rigidbody sphere and tags it Player only when named Player, so a
 * contact with the ship needs nothing but a Player-named body. Each test steps game time and
 * checks lifetimes, scales, velocities, copy counts, PlayerHUD.vida and logged sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    /// <summary>
    /// Every other name is tagged Untagged, so only a Player-named body counts as the ship.
    /// </summary>
    static GameObject Body(string name, Vector3 position, bool trigger = false, float radius = 0.5f)
    {
        var go = new GameObject(name) { tag = name == "Player" ? name : "Untagged" };
        go.transform.position = position;
        go.AddComponent<Rigidbody>();
        var sphere = go.AddComponent<SphereCollider>();
        sphere.isTrigger = trigger; sphere.radius = radius;
        return go;
    }


    /// <summary>
    /// A trigger body at the origin with scale 2, limited to x -5..5 and y -3..3, kept at
    /// distanciaZ on z.
    /// </summary>
    static Enemy4 Enemy4(float distanciaZ)
    {
        var go = Body("enemy4", Vector3.zero, true);
        go.transform.localScale = new Vector3(2, 2, 2);
        var e = go.AddComponent<Enemy4>();
        e.arma = Nivel1.Child(go, "arma"); e.particulas = Nivel1.Particles("humo");
        e.velocidad = 10; e.aumentoEscala = 5; e.distanciaZ = distanciaZ;
        e.limitMin = new Vector2(-5, -3); e.limitMax = new Vector2(5, 3);
        return e;
    }

    [Fact]
    public void Enemy4_grows_in_fights_in_its_rectangle_leaves_at_32_s_and_dies_on_the_ship()
    {
        var e = Enemy4(80);
        // At 1.5 s it is partway grown with its gun off; at 2.5 s it is nearly at full scale 2,
        // armed, and at z 80.
        Run(1.5f);
        Assert.InRange(e.transform.localScale.x, 0.1f, 1.9f);
        Assert.False(e.arma.activeSelf);
        Run(1);
        Assert.InRange(e.transform.localScale.x, 1.9f, 2);
        Assert.True(e.arma.activeSelf);
        Assert.Equal(80, e.transform.position.z);
        // At 32.5 s the gun is off again and it leaves at -10 on z (its velocidad). By 37.5 s it
        // is destroyed.
        Run(30);
        Assert.False(e.arma.activeSelf);
        Assert.Equal(-10, e.GetComponent<Rigidbody>().velocity.z);
        Run(5);
        Assert.False(e);

        // A radius-2 Player at the origin overlaps a new Enemy4 at z 0; the enemy must die within
        // 0.1 s and leave one smoke copy.
        Body("Player", Vector3.zero, false, 2);
        var touched = Enemy4(0);
        Run(0.1f);
        Assert.False(touched);
        Assert.Equal(1, Copies("humo"));
    }

    [Fact]
    public void Enemy4_bounces_from_edge_to_edge_of_its_rectangle()
    {
        Random.InitState(3);
        var e = Enemy4(0);
        Run(2.1f);
        int[] side = new int[2], crossings = new int[2];
        // Records which limit a coordinate sits on and counts a crossing each time it reaches the
        // opposite one. The first touch only sets the side: +5, -5, +5 counts 2 crossings.
        void Edge(int axis, float value, float limit)
        {
            int at = value == -limit ? -1 : value == limit ? 1 : 0;
            if (at != 0 && at != side[axis]) { crossings[axis] += side[axis] != 0 ? 1 : 0; side[axis] = at; }
        }
        // 29 s of frames; on every frame the position must stay within the rectangle.
        for (int i = 0; i < 29 * 60; i++)
        {
            Engine.Step();
            Vector3 p = e.transform.position;
            Assert.True(p.x >= -5 && p.x <= 5 && p.y >= -3 && p.y <= 3);
            Edge(0, p.x, 5);
            Edge(1, p.y, 3);
        }
        // at speed 10 it crosses the 10 x 6 rectangle many times instead of sticking to an edge
        Assert.All(crossings, c => Assert.True(c >= 5));
    }

    [Fact]
    public void Meteor_loses_20_per_cheese_collision_10_per_chocolate_100_per_yogurt_and_costs_the_ship_20()
    {
        Nivel1.Sfx();
        var dust = Nivel1.Particles("polvo");
        MeteorBehaviour Meteor(Vector3 at) { var m = Body("meteoro", at, false, 3).AddComponent<MeteorBehaviour>(); m.particulas = dust; return m; }
        var meteor = Meteor(new Vector3(0, 0, 50));
        // Each tuple gives the tag, trigger flag and expected life after that hit. From 100, a
        // colliding cheese shot takes 20, a trigger cheese shot changes nothing, chocolate takes
        // 10 and yogurt 100, leaving -30.
        foreach (var (tag, trigger, life) in new[] { ("balaQueso", false, 80), ("balaQueso", true, 80), ("balaChocolate", true, 70), ("balaYogurt", true, -30) })
        {
            var shot = Body("bala", meteor.transform.position, trigger);
            shot.tag = tag;
            // One step registers the contact; destroying the shot afterwards makes each shot hit
            // only once.
            Engine.Step();
            Assert.Equal(life, meteor.life);
            Object.Destroy(shot);
        }
        Engine.Step();
        // Destroyed by shots, the meteor logs no destroyed sound; hitting the ship does log one
        // and leaves the ship at 230.
        Assert.False(meteor);
        Assert.Equal(0, Count("sound: asteroide_destruido"));

        var other = Meteor(Vector3.zero);
        Body("Player", Vector3.zero, false, 2);
        Run(0.1f);
        Assert.False(other);
        Assert.Equal(230, PlayerHUD.vida);
        Assert.Equal(1, Count("sound: asteroide_destruido"));
    }

    [Fact]
    public void Evento16_showers_asteroids_toward_the_camera_B_on_counts_15_to_30_for_35_s()
    {
        Nivel1.Camera();
        var shower = Make<evento16>("evento16");
        shower.asteroideA = Engine.Prefab("asteroideA"); shower.asteroideB = Engine.Prefab("asteroideB");
        foreach (var a in new[] { shower.asteroideA, shower.asteroideB }) { a.AddComponent<Rigidbody>(); a.AddComponent<asteroideEvento16>(); }
        shower.puntoSpaw = new[] { new Vector2(30, 20), new Vector2(-30, -20) };
        shower.cadenciaSpaw = 1;
        // At 34.9 s the shower still exists; by 35.1 s it has destroyed itself.
        Run(34.9f);
        Assert.True(shower);
        Run(0.2f);
        Assert.False(shower);
        Assert.Equal(4, Copies("asteroideB"));
        // Every copy that is not B is an A, so the A copies number cont minus the four B copies.
        Assert.Equal(shower.cont - 4, Copies("asteroideA"));
        var drift = Object.FindObjectsOfType<Rigidbody>().Select(rb => rb.velocity).ToList();
        // Each drift has x and y of the same sign and no z; the two spawn points give both
        // directions.
        Assert.All(drift, v => Assert.True(v.x * v.y > 0 && v.z == 0));
        Assert.Contains(drift, v => v.x > 0);
        Assert.Contains(drift, v => v.x < 0);
    }

    [Fact]
    public void Evento19_portal_fires_one_rotten_milk_that_homes_on_the_ship_and_stays_alone()
    {
        Nivel1.Sfx();
        var cam = Nivel1.Camera().transform;
        Body("Player", new Vector3(0, -20, 0), false, 2);
        var podrida = Engine.Prefab("podrida");
        podrida.tag = "balaPodrida";
        podrida.AddComponent<SphereCollider>().isTrigger = true;
        var leche = podrida.AddComponent<LechePodrida>();
        // The shot homes within radio 50, at velocidad 10.
        leche.particulas = Nivel1.Particles("salpicadura"); leche.velocidad = 10; leche.rotacionspeed = 10; leche.radio = 50;
        var go = new GameObject("portal");
        go.transform.localScale = new Vector3(4, 4, 4);
        var portal = go.AddComponent<evento19>();
        portal.balapodrida = podrida; portal.particulaPortal = Nivel1.Child(go, "luz").AddComponent<ParticleSystem>();
        // At 4 s the portal has grown past 3.5 of its full 4 and stands 7 above the camera at z 5.
        Run(4);
        Assert.True(go.transform.localScale.x > 3.5f);
        Assert.Equal(new Vector3(0, cam.position.y + 7, 5), go.transform.position);
        Run(0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("balaPodrida"));
        // A second shot made by the test must be gone 0.1 s later, leaving exactly one.
        Object.Instantiate(podrida, Vector3.zero, Quaternion.identity);
        Run(0.1f);
        var shot = GameObject.FindGameObjectsWithTag("balaPodrida").Single().transform.position;
        Assert.True(shot.y < cam.position.y + 7 && System.Math.Abs(shot.z) < 0.5f); // homing down, held at the ship's z
        // The shot reaches the ship and is destroyed with one impact sound; 5.5 s later the portal
        // is gone.
        Run(4);
        Assert.Empty(GameObject.FindGameObjectsWithTag("balaPodrida"));
        Assert.Equal(1, Count("sound: emperador_leche_podrida_impacto"));
        Run(5.5f);
        Assert.False(portal);
    }

    [Fact]
    public void LifeManipulator_changes_health_once_per_damageTime_while_the_ship_stays_inside()
    {
        var life = Body("radiacion", Vector3.zero, true, 5).AddComponent<LifeManipulator>();
        // The zone has radius 5; -10 every 1 s brings the health to 230 within 2.5 s, and moving
        // the ship 50 away stops further damage.
        life.cantidad = -10; life.damageTime = 1;
        var ship = new GameObject("Player") { tag = "Player" };
        // The ship has no rigidbody; the zone's own body supplies it for the contact.
        ship.AddComponent<SphereCollider>();
        Run(2.5f);
        Assert.Equal(230, PlayerHUD.vida);
        ship.transform.position = new Vector3(50, 0, 0);
        Run(2);
        Assert.Equal(230, PlayerHUD.vida);
    }

    [Fact]
    public void SpawnEnemigos_spawns_once_after_its_timer_and_TutoEnemyActivate_shows_the_tutorial_enemies_when_asked()
    {
        var spawner = Make<SpawnEnemigos>("spawner", new Vector3(5, 0, 100));
        spawner.enemigo = Engine.Prefab("ordenador"); spawner.timer = 2;
        var enemies = new[] { new GameObject("TutoEnemy"), new GameObject("TutoEnemy2") };
        foreach (var e in enemies) e.SetActive(false);
        Make<TutoEnemyActivate>("tuto").objetos = enemies;
        // At 1.9 s nothing has spawned and the tutorial enemies are hidden.
        Run(1.9f);
        Assert.Equal(0, Copies("ordenador"));
        Assert.DoesNotContain(enemies, e => e.activeSelf);
        // The flag both activates the tutorial enemies and is cleared again; the spawner makes its
        // one copy at its own position and then destroys itself.
        StaticVariables.tutoenemy = true;
        Run(1);
        Assert.All(enemies, e => Assert.True(e.activeSelf));
        Assert.False(StaticVariables.tutoenemy);
        Assert.Equal(1, Copies("ordenador"));
        Assert.Equal(new Vector3(5, 0, 100), GameObject.Find("ordenador(Clone)").transform.position);
        Assert.False(spawner);
    }

    [Fact]
    public void GeneradorFormaciones_and_ActivaSpawners_act_on_the_first_Player_touch_only()
    {
        var formation = Engine.Prefab("formacion");
        // Rotated so the test can check that the copy keeps the prefab's rotation.
        formation.transform.rotation = Quaternion.Euler(0, 90, 0);
        var gen = Body("generador", Vector3.zero, true, 5).AddComponent<GeneradorFormaciones>();
        gen.Formaciones = new[] { formation };
        gen.genpoint = new GameObject("genpoint").transform;
        gen.genpoint.position = new Vector3(0, 0, 300);
        var spawners = new GameObject("spawners");
        spawners.SetActive(false);
        var act = Body("activador", Vector3.zero, true, 5).AddComponent<ActivaSpawners>();
        act.objetos = new[] { spawners };
        // An enemy-tagged body touching both triggers must have no effect; only the Player's touch
        // counts.
        Body("roca", Vector3.zero).tag = "enemy";
        Run(0.1f);
        Assert.True(gen && act && !spawners.activeSelf);
        Body("Player", Vector3.zero);
        Run(0.5f);
        Assert.False(gen || act);
        Assert.True(spawners.activeSelf);
        var made = GameObject.Find("formacion(Clone)").transform;
        Assert.Equal(1, Copies("formacion"));
        Assert.Equal(new Vector3(0, 0, 300), made.position);
        Assert.Equal(formation.transform.rotation, made.rotation);
    }

    [Fact]
    public void Evento20_charges_then_summons_milking_machines_while_it_sets_Enemy1_spawBoss()
    {
        Nivel1.Camera();
        var boss = new GameObject("evento20").AddComponent<evento20>();
        var rb = boss.gameObject.AddComponent<Rigidbody>();
        // After 1.9 s the boss sits at z 5000; by 4.9 s it charges at under -500 on z, and by 7.9
        // s it has stopped.
        boss.ordeñador = Engine.Prefab("ordenador"); boss.maxtime = 2; boss.embestida = 5; boss.velocidad = 30; boss.distanciaY = 5;
        Run(1.9f);
        Assert.Equal(Vector3.forward * 5000, boss.transform.position);
        Run(3);
        Assert.True(rb.velocity.z < -500);
        Run(3);
        Assert.Equal(Vector3.zero, rb.velocity);
        Assert.False(Enemy1.spawBoss);
        Run(16); // 23.9 s: one every 2 s from maxtime + 7 to 22
        Assert.Equal(8, Copies("ordenador"));
        Assert.True(Enemy1.spawBoss);
        Run(15); // then every second until maxtime + 37
        // 14 more copies in 15 s. At 39.4 s spawBoss is false again and the boss moves off along
        // +z; 10 s later it is gone.
        Assert.Equal(22, Copies("ordenador"));
        Run(0.5f);
        Assert.False(Enemy1.spawBoss);
        Assert.True(rb.velocity.z > 0);
        Run(10);
        Assert.False(boss);
    }
}
