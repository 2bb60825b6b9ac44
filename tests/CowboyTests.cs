/*
 * Runs one scripted lasso cycle against two setups of the same cowboy: a single Enemy3v2, and a
 * ModelEnemy3 whose controller and view share that one model. LassoCycle builds the level-1 scene,
 * a lasso object parked far above, and a cowboy GameObject. It sets the cowboy's fields through
 * dynamic, then steps game time in chunks. After each chunk it checks the cowboy's scale and
 * position, its atacar counter, the lasso's position and the logged sound events.
 */
using Func = System.Func<UnityEngine.GameObject, UnityEngine.MonoBehaviour>;
using System.Linq;
using UnityEngine;
using Xunit;

public class CowboyTests : GameTest
{
    /// <summary>
    /// The cowboy's teleport targets; after a teleport its x and y must match one of them.
    /// </summary>
    static readonly Vector3[] points = { new Vector3(-20, 5, 0), new Vector3(20, -5, 0) };

    [Fact]
    public void Enemy3v2_throws_the_lasso_every_fifth_cycle_and_a_second_cowboy_removes_itself()
        => LassoCycle(go => go.AddComponent<Enemy3v2>());

    [Fact]
    public void ModelEnemy3_ControllerEnemy3_and_ViewEnemy3_throw_the_lasso_every_fifth_cycle_as_one_cowboy()
        => LassoCycle(go =>
        {
            var m = go.AddComponent<ModelEnemy3>();
            // The controller and view both get the model that is returned, so all field writes
            // below land on the state they share.
            go.AddComponent<ControllerEnemy3>().model = m;
            go.AddComponent<ViewEnemy3>().model = m;
            return m;
        });

    /// <summary>The cowboy starts on its lasso cycle (atacar 4 + 1) 3 s in, then teleports for four 11 s cycles.</summary>
    static void LassoCycle(Func addCowboy)
    {
        StaticVariables.level = 1;
        Nivel1.Sfx();
        var ship = Nivel1.Ship();
        var cam = Nivel1.Camera().transform;
        // The lasso starts 500 up, well clear of everything, so each later position check shows
        // where the cowboy put it.
        var lazo = new GameObject("lazo") { tag = "BalaLazo" };
        lazo.transform.position = new Vector3(0, 500, 0);
        lazo.AddComponent<ParticleSystem>();
        lazo.AddComponent<SphereCollider>().isTrigger = true;
        var cowboy = new GameObject("vaquero") { tag = "vaquero" };
        cowboy.transform.localScale = new Vector3(3, 3, 3);
        Nivel1.Child(cowboy, "teleport").AddComponent<ParticleSystem>();
        cowboy.AddComponent<LineRenderer>();
        cowboy.AddComponent<AudioSource>();
        // dynamic lets the same field writes work on either component type; a misspelt field fails
        // only when the test runs.
        dynamic c = addCowboy(cowboy); // Enemy3v2 or ModelEnemy3: the same public fields
        c.newpointTeleport = points; c.distanciaZ = 60; c.posLine = 30; c.cambiosEscala = 5;
        c.particulasTeleport = cowboy.transform.GetChild(0).GetComponent<ParticleSystem>();
        // Reads through dynamic on each call, so each check sees the current counter.
        int atacar() => c.atacar;

        Run(1);
        Assert.Equal(0, cowboy.transform.localScale.x);
        // A second cowboy tagged vaquero; after 2.1 s only one may be left.
        Object.Instantiate(cowboy, Vector3.zero, Quaternion.identity);
        Run(2.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("vaquero"));
        Assert.Equal(1, Count("sound: vaquero_yeehaw"));
        Assert.Equal(5, atacar());
        // From the settings above: 10 below the camera, and distanciaZ 60 ahead of
        // Movement.posicion on z.
        Assert.Equal(new Vector3(cam.position.x, cam.position.y - 10, Movement.posicion.z + 60), cowboy.transform.position);

        Assert.False(ship.GetComponent<Movement>().textoPush.activeSelf);
        Run(4); // lasso timer 4.1: the lasso hangs above the camera
        var above = lazo.transform.position - cam.position;
        // The lasso hangs 40 above the camera, with an x offset of 0 or ±20.
        Assert.True(above.y == 40 && (above.x == 0 || above.x == 20 || above.x == -20));
        Assert.True(Count("sound: vaquero_laso_disparo") > 0);
        Assert.True(cowboy.transform.localScale.x > 2.9f);
        Run(4); // timer 8.1: it fell on the ship, then went back to the origin
        Assert.True(Count("sound: vaquero_pantalla") > 0);
        Assert.True(ship.GetComponent<Movement>().textoPush.activeSelf);
        Assert.Equal(Vector3.zero, lazo.transform.position);
        Assert.Equal(0, atacar());
        Run(3); // next cycle: the cowboy teleported to one of its points
        Assert.Equal(1, atacar());
        Assert.Contains(points, p => p.x == cowboy.transform.position.x && p.y == cowboy.transform.position.y);
        int throws = Count("sound: vaquero_laso_disparo");
        // By 58.6 s the counter is back at 5, but no throw sound has been added yet; 3 s later the
        // second throw has logged as many sounds as the first.
        Run(44.5f); // cycles 2, 3, 4, then the lasso again
        Assert.Equal(5, atacar());
        Assert.Equal(throws, Count("sound: vaquero_laso_disparo"));
        Run(3);
        Assert.Equal(2 * throws, Count("sound: vaquero_laso_disparo"));
    }
}
