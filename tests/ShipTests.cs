using UnityEngine;
using Xunit;

public class ShipTests : GameTest
{
    [Fact]
    public void D_moves_the_ship_right_while_it_flies_forward_inside_its_limits()
    {
        StaticVariables.level = 1;
        Nivel1.Sfx();
        var ship = Nivel1.Ship();
        Nivel1.Camera();
        Hold(2, KeyCode.D);
        var p = ship.transform.position;
        Assert.Equal(40, ship.GetComponent<Movement>().anotherspeed);
        Assert.Equal(40, p.x, 1);
        Assert.InRange(p.z, 75, 81);
    }
}
