/*
 * Tests the enemy components on minimal GameObjects built by small helpers: deaths and cow drops,
 * damage per shot tag, the milking machine Enemy1 with its ArmaEnemigo gun, its turning at its
 * limits, the butcher enemy2 alone and in formation, and the laser enemy3. Each test steps game
 * time with Run or Engine.Step. It then asserts positions, event counts from the engine log and
 * static flags such as camara.detenerCamara.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Spawns a copy of a shot named and tagged with the given tag at the target's position, so the
    /// two overlap on the next step.
    /// </summary>
    static void Hit(Component target, string tag) => Object.Instantiate(Nivel1.Shot(tag, tag), target.transform.position, Quaternion.identity);

    /// <summary>
    /// Positions of the Instantiate copies of the named object; callers compare the array in order.
    /// </summary>
    static Vector3[] Clones(string name) => Object.FindObjectsOfType<GameObject>().Where(g => g.name == name + "(Clone)").Select(g => g.transform.position).ToArray();

    /// <summary>
    /// Cowpoint is the enemy's own transform, so drops are placed relative to the enemy's position.
    /// </summary>
    static VidaEnemy4 Health4(Vector3 at, float vida, params GameObject[] cows)
    {
        var go = new GameObject("enemigo4") { tag = "enemy" };
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        var health = go.AddComponent<VidaEnemy4>();
        health.vida = vida; health.CowsPrefab = cows; health.Cowpoint = go.transform;
        return health;
    }

    /// <summary>A milking machine 60 ahead of the ship, limits x -40..40, y -20..20, its (bare) gun a child.</summary>
    static Enemy1 Milker(Vector2 zone)
    {
        var go = new GameObject("ordeñador") { tag = "enemy" };
        var arma = Nivel1.Child(go, "arma");
        go.AddComponent<Rigidbody>();
        var e = go.AddComponent<Enemy1>();
        // The single spawn zone (10,-5) makes the start point predictable: the test expects the
        // camera's x+10 and y-5, at z 60 from positionz.
        e.positionz = 60; e.velocidad = 10; e.zonaAparicion = new[] { zone }; e.arma = arma;
        e.LimitXmin = -40; e.LimitXmax = 40; e.LimitYmin = -20; e.LimitYmax = 20;
        return e;
    }

    static enemy2 Butcher(Vector3 at)
    {
        var go = new GameObject("carnicero") { tag = "carnicero" };
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<LineRenderer>();
        // The clip lets the charge sound be counted in the event log.
        go.AddComponent<AudioSource>().clip = Nivel1.Clip("carnicero_embestida");
        go.AddComponent<ParticleSystem>();
        var b = go.AddComponent<enemy2>();
        b.positionz = 80; b.maxTime = 2; b.embestida = 50; b.velocidad = 5; b.particulas = Nivel1.Particles("impactoCarnicero");
        return b;
    }

    [Fact]
    public void Enemies_die_at_zero_health_and_drop_their_cows()
    {
        // Each health is set so that one hit kills: balaQueso takes 30 and balaLeche takes 10, as
        // the damage table in the next test shows.
        var enemy = Nivel1.Enemy(Vector3.zero, 30);
        enemy.Cowpoint = Nivel1.Child(enemy.gameObject, "Cowpoint").transform;
        enemy.Cowpoint.position = new Vector3(0, 3, 0);
        var evento = Health4(new Vector3(100, 0, 0), 10, Nivel1.Cow("VacaQueso"), Nivel1.Cow("VacaYogurt"));
        // With evento set, each cow is dropped at its posVacas offset: (100,0,0) + (5,0,0) gives
        // the cheese cow at x 105, and -5 gives the yogurt cow at 95.
        evento.evento = true; evento.posVacas = new[] { new Vector3(5, 0, 0), new Vector3(-5, 0, 0) };
        var plain = Health4(new Vector3(200, 0, 0), 10, Nivel1.Cow("VacaMantequilla"));
        var vaquero = Nivel1.Enemy(new Vector3(300, 0, 0), 10);
        vaquero.tag = "vaquero";
        var lazo = new GameObject("lazo") { tag = "BalaLazo" };
        lazo.transform.position = new Vector3(1, 2, 3);
        // Starts true so the test can see a death clear it; the lasso likewise starts at (1,2,3)
        // so its return to zero shows.
        camara.detenerCamara = true;

        Hit(enemy, "balaQueso"); Hit(evento, "balaLeche"); Hit(plain, "balaLeche"); Hit(vaquero, "balaLeche");
        Run(0.1f);

        // A destroyed Unity object converts to false, so this holds only if all four were
        // destroyed.
        Assert.False(enemy || evento || plain || vaquero);
        Assert.Equal(new[] { new Vector3(0, 3, 0), new Vector3(300, 0, 0) }, Clones("VacaNeutral"));
        Assert.Equal(new[] { new Vector3(105, 0, 0) }, Clones("VacaQueso"));
        Assert.Equal(new[] { new Vector3(95, 0, 0) }, Clones("VacaYogurt"));
        Assert.Empty(Clones("VacaMantequilla"));
        Assert.False(camara.detenerCamara);
        Assert.Equal(Vector3.zero, lazo.transform.position);
    }

    [Fact]
    public void Each_shot_tag_takes_its_damage_off_both_enemy_healths()
    {
        // Untagged is the control and must do no damage.
        string[] tags = { "balaLeche", "balaChocolate", "balaMantequilla", "balaYogurt", "balaQueso", "Untagged" };
        var one = tags.Select((t, i) => { var e = Nivel1.Enemy(new Vector3(i * 20, 0, 0), 100); Hit(e, t); return e; }).ToArray();
        var four = tags.Select((t, i) => { var e = Health4(new Vector3(i * 20, 50, 0), 100); Hit(e, t); return e; }).ToArray();
        Run(0.1f);
        // From 100: leche takes 10, chocolate 20, mantequilla 1, yogurt 50, queso 30 and untagged
        // 0. Both health components must give the same result.
        var left = new float[] { 90, 80, 99, 50, 70, 100 };
        Assert.Equal(left, one.Select(e => e.vida));
        Assert.Equal(left, four.Select(e => e.vida));
    }

    [Fact]
    public void Milking_machine_sinks_fires_left_and_right_at_the_ship_and_flees()
    {
        // A fixed seed makes the random choices repeat from run to run.
        Random.InitState(7);
        StaticVariables.invulnerability = true; // the ship outlives the 36 s of fire
        Nivel1.Sfx();
        Nivel1.Ship().GetComponent<Movement>().anotherspeed = 0;
        var cam = Nivel1.Camera().transform;
        var e = Milker(new Vector2(10, -5));
        var spawn = Nivel1.Child(e.arma, "spawnPoint").transform;
        var bullet = Nivel1.Shot("BalaEnemy", "Untagged");
        bullet.GetComponent<SphereCollider>().isTrigger = false;
        var bala = bullet.AddComponent<BalaEnemy>();
        bala.velocidad = 100; bala.particulas = Nivel1.Particles("impactoOrdeñador");
        e.arma.AddComponent<AudioSource>();
        var gun = e.arma.AddComponent<ArmaEnemigo>();
        gun.spawnPoint = spawn.gameObject; gun.bullet = bullet; gun.CadenciaDisparo = 0.5f; gun.cambio = 1; gun.rotVelocidad = 60;
        gun.destello = e.arma.AddComponent<ParticleSystem>();

        Run(1);
        Assert.Equal(cam.position.x + 10, e.transform.position.x, 3);
        Assert.Equal(cam.position.y - 5, e.transform.position.y, 3);
        Assert.Equal(60, e.transform.position.z, 3);
        // At 4.4 s the gun is switched off and the machine has sunk more than 30 below the camera.
        Run(3.4f);
        Assert.False(e.arma.activeSelf);
        Assert.True(e.transform.position.y < cam.position.y - 30);

        var offsets = new List<float>();
        // Each frame, the BalaEnemy objects present after the step but not before are new shots.
        // Their x offsets from the spawn point, rounded to 3 places, must alternate +1, -1,
        // matching gun.cambio = 1.
        for (int i = 0; i < 240; i++) // 4.4 s to 8.4 s
        {
            var before = Object.FindObjectsOfType<BalaEnemy>();
            Engine.Step(1f / 60);
            offsets.AddRange(Object.FindObjectsOfType<BalaEnemy>().Except(before).Select(b => (float)System.Math.Round(b.transform.position.x - spawn.position.x, 3)));
            // Half a second into the window the muzzle flash is emitting; it is off again by the
            // end.
            if (i == 30) Assert.True(gun.destello.emission.enabled);
        }
        Assert.False(gun.destello.emission.enabled);
        Assert.Equal(new float[] { 1, -1, 1, -1 }, offsets);
        Assert.Equal(4, Count("sound: ordeñador_disparo"));
        Assert.Equal(4, Count("sound: ordeñador_disparo_impacto"));
        // Four shots fired and four impacts, which leave the ship at 170.
        Assert.Equal(170, PlayerHUD.vida);

        // At 36 s the gun is disabled while the machine still exists; 6.5 s later it is gone.
        Run(31.6f);
        Assert.False(gun.enabled);
        Assert.True(e);
        Run(6.5f);
        Assert.False(e);
    }

    [Fact]
    public void Milking_machine_turns_back_at_each_limit_it_has_passed()
    {
        Nivel1.Camera();
        var machines = Enumerable.Range(0, 4).Select(_ => Milker(new Vector2(0, 0))).ToArray();
        // After 4.6 s every machine is in place, before its limits are rewritten.
        Run(4.6f);
        var heading = new (int x, int y)[] { (-1, 0), (1, 0), (0, -1), (0, 1) };
        for (int i = 0; i < 4; i++)
        {
            var e = machines[i];
            var at = e.transform.position; // a box of 10 each way around it, the 10 s re-roll still ahead
            e.LimitXmin = at.x - 10; e.LimitXmax = at.x + 10; e.LimitYmin = at.y - 10; e.LimitYmax = at.y + 10;
            (e.x, e.y) = heading[i];
        }
        // Signed distance past the limit each machine heads for: 0 or more once it reaches it.
        float Past(int i)
        {
            var e = machines[i]; var p = e.transform.position;
            return i switch { 0 => e.LimitXmin - p.x, 1 => p.x - e.LimitXmax, 2 => e.LimitYmin - p.y, _ => p.y - e.LimitYmax };
        }
        var reached = new bool[4];
        // 90 frames is 1.5 s; each machine must touch or pass its limit at least once in that
        // time.
        for (int frame = 0; frame < 90; frame++)
        {
            Engine.Step(1f / 60);
            for (int i = 0; i < 4; i++) reached[i] |= Past(i) >= 0;
        }
        Assert.DoesNotContain(false, reached);
        // It must then be back inside, 3 to 10 short of that limit.
        for (int i = 0; i < 4; i++) Assert.InRange(Past(i), -10, -3); // back inside the box, well away from that limit

        var last = Enumerable.Range(0, 4).Select(Past).ToArray();
        // For the next half second it must keep moving away from that limit on every frame.
        for (int frame = 0; frame < 30; frame++)
        {
            Engine.Step(1f / 60);
            for (int i = 0; i < 4; i++) { Assert.True(Past(i) < last[i]); last[i] = Past(i); }
        }

        for (int i = 0; i < 4; i++) // 5 past its limit and heading on out, it turns back once and comes in
        {
            var e = machines[i];
            // Moves each machine to exactly 5 past its limit: with Past = -6, the shift is 11
            // along the heading, which gives Past = 5.
            e.transform.position += new Vector3(heading[i].x, heading[i].y, 0) * (5 - Past(i));
            (e.x, e.y) = heading[i];
        }
        // 45 frames; every machine must be back inside its box.
        Run(0.75f);
        for (int i = 0; i < 4; i++) Assert.True(Past(i) < 0);
    }

    [Fact]
    public void Butcher_waits_charges_along_its_line_then_charges_sideways_into_the_ship()
    {
        StaticVariables.level = 1;
        Nivel1.Sfx();
        var ship = Nivel1.Ship().transform;
        var cam = Nivel1.Camera().transform;
        var b = Butcher(new Vector3(20, 0, 80));
        var line = b.GetComponent<LineRenderer>();

        // At 1.9 s the butcher waits 80 ahead of the ship; the charge sound has started once or
        // twice.
        Run(1.9f);
        Assert.Equal(ship.position.z + 80, b.transform.position.z, 3);
        Assert.InRange(Count("sound: carnicero_embestida"), 1, 2); // started once, not restarted every frame
        Run(0.6f);
        // Between 2.5 s and 3 s the line keeps growing. Its first point sits aumentarLinea behind
        // the butcher on z, and the butcher moves toward the ship.
        float grown = b.aumentarLinea;
        Run(0.5f);
        Assert.True(b.aumentarLinea > grown && grown > 0);
        Assert.Equal(b.transform.position.z - b.aumentarLinea, line.GetPosition(0).z, 3);
        Assert.True(b.GetComponent<Rigidbody>().velocity.z < 0);

        // At 14 s it is 40 right of the camera and 0 to 10 behind the ship on z, with its
        // particles playing. By 19 s it has been destroyed after exactly one impact.
        Run(11);
        Assert.Equal(cam.position.x + 40, b.transform.position.x, 0);
        Assert.InRange(ship.position.z - b.transform.position.z, 0, 10);
        Assert.True(b.GetComponent<ParticleSystem>().isPlaying);
        Run(5);
        Assert.False(b);
        Assert.Equal(1, Count("sound: carnicero_impacto"));
        Assert.Single(Clones("impactoCarnicero"));
        Assert.InRange(Count("sound: carnicero_embestida"), 2, 5);
    }

    [Fact]
    public void Butcher_formation_holds_the_camera_while_it_swaps_sides()
    {
        StaticVariables.level = 1;
        Nivel1.Sfx();
        Nivel1.Ship();
        var cam = Nivel1.Camera().transform;
        // A formation butcher: camera held and x at +40 at 14 s, -40 at 22 s, particles at 24 s.
        // The camera is released at 52.5 s while the butcher still exists, and it is gone 1 s
        // later.
        var b = Butcher(new Vector3(0, 30, 80));
        b.formacion = true; b.maxTimeEvento = 1; b.yellowD = 7; b.distanciaYellowDevil = 15;

        Run(14);
        Assert.True(camara.detenerCamara);
        Assert.Equal(cam.position.x + 40, b.transform.position.x, 0);
        Run(8);
        Assert.Equal(cam.position.x - 40, b.transform.position.x, 0);
        Run(2);
        Assert.True(b.GetComponent<ParticleSystem>().isPlaying);
        Run(28.5f);
        Assert.False(camara.detenerCamara);
        Assert.True(b);
        Run(1);
        Assert.False(b);
    }

    [Fact]
    public void Laser_enemy_teleports_to_the_centre_fires_its_laser_then_hops_between_side_points()
    {
        Random.InitState(3);
        Nivel1.Sfx();
        var ship = Nivel1.Ship();
        var cam = Nivel1.Camera();
        // A bare GameObject at (x, y, 0), used only as a position.
        Transform Point(float x, float y) => new GameObject("punto") { transform = { position = new Vector3(x, y, 0) } }.transform;
        var go = new GameObject("laser");
        go.transform.position = new Vector3(10, 10, 0);
        var line = go.AddComponent<LineRenderer>();
        line.enabled = false;
        var l = go.AddComponent<enemy3>();
        l.player = ship; l.positionz = 70; l.playercamera = cam.GetComponent<Camera>(); l.laserOrigin = go.transform; l.gunRange = 100;
        l.CentroAparicion = Point(0, 5); l.LaserRecibidor = Point(0, 0); l.PosicionTransport = new[] { Point(-30, 0), Point(30, 0) };
        // With a 1 s teleport and a 1.5 s laser, the line is on from 1.1 s until between 2.4 s and
        // 2.6 s.
        l.EnemyTeleport = go.AddComponent<ParticleSystem>(); l.CanalizacionTeleport = 1; l.laserDuration = 1.5f;

        Run(0.5f);
        Assert.True(l.EnemyTeleport.emission.enabled);
        Assert.Equal(10, go.transform.position.x);
        Run(0.6f);
        Assert.Equal((0f, 5f, ship.transform.position.z + 70), (go.transform.position.x, go.transform.position.y, go.transform.position.z));
        Assert.True(line.enabled);
        Assert.False(l.EnemyTeleport.emission.enabled);
        // The end point is about gunRange (100) from the camera and within 90 of LaserRecibidor.
        Assert.InRange(Vector3.Distance(line.GetPosition(1), cam.transform.position), 95, 105); // gunRange from the camera,
        Assert.True(Vector3.Distance(line.GetPosition(1), l.LaserRecibidor.position) < 90); // through LaserRecibidor
        Run(1.3f);
        Assert.True(line.enabled);
        Run(0.2f);
        Assert.False(line.enabled);

        var sides = new List<float>();
        Run(1.5f);
        // Samples x every 3 s, six times; only the two side points may appear.
        for (int i = 0; i < 6; i++) { sides.Add(go.transform.position.x); Run(3); }
        Assert.Equal(new float[] { -30, 30 }, sides.Distinct().OrderBy(x => x));
        Assert.False(line.enabled);
    }
}
