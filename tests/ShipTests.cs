/*
 * Drives the ship from Nivel1.Ship at level 1 with held keys and touched tagged objects. The tests
 * check its motion, limits, dash, lasso stun, pickups, camera follow and health. xUnit creates a
 * new instance for each test, so the constructor gives each test a fresh ship. Touch places a
 * tagged sphere at a point and steps one frame so the contact is handled. Alpha reads the
 * edge-glow image for one side.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests : GameTest
{
    GameObject ship;
    Movement move;

    public ShipTests()
    {
        StaticVariables.level = 1;
        Nivel1.Sfx();
        ship = Nivel1.Ship();
        move = ship.GetComponent<Movement>();
    }

    static void Touch(string tag, Vector3 at, bool trigger = true)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = at;
        go.AddComponent<SphereCollider>().isTrigger = trigger;
        Engine.Step();
    }

    static float Alpha(Movement m, int side) => m.efectoLimites[side].GetComponent<Image>().color.a;

    [Fact]
    public void D_moves_the_ship_right_while_it_flies_forward_inside_its_limits()
    {
        Nivel1.Camera();
        // Two seconds of D move the ship 40 to the side, while forward flight puts z between 75
        // and 81.
        Hold(2, KeyCode.D);
        var p = ship.transform.position;
        Assert.Equal(40, move.anotherspeed);
        Assert.Equal(40, p.x, 1);
        Assert.InRange(p.z, 75, 81);
    }

    [Fact]
    public void The_limits_clamp_the_ship_and_light_only_the_near_edges()
    {
        // Holding A and S drives the ship into the corner at (-40, -20); only the glows for sides
        // 1 and 3 light.
        Hold(2, KeyCode.A, KeyCode.S);
        Assert.Equal(-40, ship.transform.position.x, 3);
        Assert.Equal(-20, ship.transform.position.y, 3);
        Assert.True(Alpha(move, 1) > 0.9f && Alpha(move, 3) > 0.9f);
        Assert.True(Alpha(move, 0) < 0.1f && Alpha(move, 2) < 0.1f);
    }

    [Fact]
    public void Dash_pushes_sideways_spins_leaves_shadows_and_waits_its_cooldown()
    {
        // D is held before the dash so the push has a direction, giving x velocity 110.
        Engine.Press(KeyCode.D);
        Run(0.1f);
        Hold(1f / 60, KeyCode.Space);
        Assert.Equal(1, Count("sound: jugador_dash"));
        Assert.Equal(110, ship.GetComponent<Rigidbody>().velocity.x, 3);
        Run(0.1f);
        Assert.NotEqual(0, move.model.transform.localEulerAngles.z);
        Assert.NotEmpty(Object.FindObjectsOfType<transparente>());
        // A second Space at about 0.2 s is ignored; a third, 0.4 s later, dashes again, so the
        // cooldown ends inside that window.
        Hold(1f / 60, KeyCode.Space);
        Run(0.4f);
        Assert.Equal(1, Count("sound: jugador_dash"));
        Hold(1f / 60, KeyCode.Space);
        Assert.Equal(2, Count("sound: jugador_dash"));
    }

    [Fact]
    public void A_lasso_stuns_the_ship_until_ten_A_or_D_presses_and_boost_and_checkpoint_pickups_work()
    {
        Run(0.1f);
        Touch("BalaLazo", ship.transform.position);
        Assert.Equal(0, move.speed);
        Assert.True(move.textoPush.activeSelf);
        // Ten D presses, each followed by a step, free the ship: it has not moved sideways, speed
        // is 30 and one paralisis_final plays.
        for (int i = 0; i < 10; i++) { Hold(1f / 60, KeyCode.D); Engine.Step(); }
        Assert.Equal(0, ship.transform.position.x, 3);
        Assert.Equal(30, move.speed);
        Assert.False(move.textoPush.activeSelf);
        Assert.Equal(1, Count("sound: paralisis_final"));
        // The first boost sets anotherspeed to 100 and the second leaves it at 45.
        Touch("SpeedBoost", ship.transform.position);
        Assert.Equal(100, move.anotherspeed);
        Touch("SpeedBoost", ship.transform.position);
        Assert.Equal(45, move.anotherspeed);
        // The checkpoint stores the current count of 3 in RescueVacasRetry.
        StaticVariables.RescueVacas = 3;
        Touch("Checkpoint", ship.transform.position);
        Assert.True(StaticVariables.Checkpoint);
        Assert.Equal(3, StaticVariables.RescueVacasRetry);
    }

    [Fact]
    public void The_camera_trails_the_ship_and_only_eases_on_z_while_stopped()
    {
        var cam = Nivel1.Camera();
        var wall = new GameObject("limite");
        cam.limites = new[] { wall };
        // Limites at (50, 5, 0) takes only the ship's z, as the last assertion shows.
        var limites = Make<Limites>("limites", new Vector3(50, 5, 0));
        limites.target = ship;
        Hold(2, KeyCode.D);
        var c = cam.transform.position;
        Assert.Equal(40, c.x, 0);
        Assert.Equal(10, c.y, 1);
        Assert.InRange(ship.transform.position.z - c.z, 30, 40);
        // detenerCamara is static, so setting it freezes this camera's x and y while z keeps
        // trailing the ship.
        camara.detenerCamara = true;
        Hold(2, KeyCode.A);
        Assert.Equal(c.x, cam.transform.position.x);
        Assert.Equal(c.y, cam.transform.position.y);
        Assert.InRange(ship.transform.position.z - cam.transform.position.z, 30, 40);
        // With the camera frozen at x 40, the ship is clamped 44 to its left, at -4, and the limit
        // wall is switched off.
        Assert.Equal(c.x - 44, ship.transform.position.x, 3);
        Assert.False(wall.activeSelf);
        Assert.Equal(new Vector3(50, 5, ship.transform.position.z), limites.transform.position);
    }

    [Fact]
    public void Enemy_shots_take_health_the_bar_follows_and_zero_loads_Game_Over_unless_invulnerable()
    {
        Engine.RegisterScenes(("Game Over", null));
        var hud = ship.GetComponent<PlayerHUD>();
        Run(0.1f);
        var bala = new GameObject("BalaEnemy");
        bala.transform.position = ship.transform.position;
        bala.AddComponent<SphereCollider>();
        bala.AddComponent<BalaEnemy>().particulas = Nivel1.Particles("impacto");
        Engine.Step(); Engine.Step();
        // One enemy shot takes 20 of 250, so the bar fills to 230/250 = 0.92.
        Assert.Equal(230, PlayerHUD.vida);
        Assert.Equal(0.92f, hud.barraDeVida.fillAmount, 3);
        Assert.Equal(1, Count("sound: ordeñador_disparo_impacto"));
        Assert.False(bala);
        // Health above 250 is cut back to 250 on the next step.
        PlayerHUD.vida = 400;
        Engine.Step();
        Assert.Equal(250, PlayerHUD.vida);
        // While invulnerable, zero health does nothing for two seconds; once cleared, the ship
        // explodes and hides spacecow, and Game Over loads between 0.5 and 1.1 s later, destroying
        // the ship.
        StaticVariables.invulnerability = true;
        PlayerHUD.vida = 0;
        Run(2);
        Assert.True(ship && !hud.explode.activeSelf);
        StaticVariables.invulnerability = false;
        Run(0.5f);
        Assert.True(hud.explode.activeSelf && !hud.spacecow.enabled);
        Assert.Equal(0, Count("scene: Game Over"));
        Run(0.6f);
        Assert.Equal(1, Count("scene: Game Over"));
        Assert.False(ship);
    }
}
