/*
 * Checks two orbit scripts and the dash-shadow fade by placing objects, advancing time and
 * comparing positions, material alpha and whether the object still exists.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void CowRotation_orbits_its_target_around_its_up_axis_and_PlanetRotation_around_its_forward_axis()
    {
        // Both orbiters start 10 units along x from the target at (0, 5, 0); at 90 a second, one
        // second turns a quarter circle.
        var target = new GameObject("planeta").transform;
        target.position = new Vector3(0, 5, 0);
        var cow = Make<CowRotation>("vaca", new Vector3(10, 5, 0));
        cow.target = target; cow.speed = 90;
        var planet = Make<PlanetRotation>("luna", new Vector3(10, 5, 0));
        planet.target = target; planet.speed = 90;
        Run(1);
        // A quarter turn about the up axis takes (10, 5, 0) to (0, 5, -10); about the forward axis
        // it takes the point to (0, 15, 0).
        Assert.Equal(0, Vector3.Distance(cow.transform.position, new Vector3(0, 5, -10)), 2);
        Assert.Equal(0, Vector3.Distance(planet.transform.position, new Vector3(0, 15, 0)), 2);
    }

    [Fact]
    public void A_dash_shadow_fades_toward_transparentes_and_is_removed_after_tiempodestruccion()
    {
        var prefab = Engine.Prefab("shadow");
        var material = new Material { name = "cow" };
        prefab.AddComponent<MeshRenderer>().material = material;
        var fade = prefab.AddComponent<transparente>();
        fade.tiempodestruccion = 0.3f; fade.shadowtime = 5; fade.transparentes = new Color(1, 1, 1, 0);
        var shadow = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Run(0.1f);
        float a = shadow.GetComponent<Renderer>().material.color.a;
        Run(0.1f);
        Assert.InRange(shadow.GetComponent<Renderer>().material.color.a, 0.1f, a - 0.1f);
        // Only the clone's material fades; the prefab's material keeps alpha 1.
        Assert.Equal(1, material.color.a);
        // At 0.35 s, past tiempodestruccion 0.3, the shadow is destroyed and compares false.
        Run(0.15f);
        Assert.False(shadow);
    }
}
