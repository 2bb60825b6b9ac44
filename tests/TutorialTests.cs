/*
 * Drives the tutorial guide through a scripted session with simulated key holds and timed runs.
 * After each input it checks the prompt text, the step counter and the move flags. It then
 * destroys the tutorial enemy and checks that the level advances and the ship's speed changes. A
 * second test starts past level 0 and checks that the guide never begins.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void On_level_0_the_tutorial_walks_its_five_steps_and_ends_at_level_1_with_speed_45()
    {
        // Level 0 is set before the first step, and the guide then reports tutorialSection as
        // true; the second test sets level 1 and the section stays off.
        StaticVariables.level = 0;
        Nivel1.Sfx();
        var ship = Nivel1.Ship();
        Nivel1.Camera();
        var enemy = new GameObject("TutoEnemy");
        // The enemy starts inactive; the activador holds it and shows it once the dash step is
        // done.
        enemy.SetActive(false);
        Make<TutoEnemyActivate>("activador").objetos = new[] { enemy, new GameObject("otro") };
        var guide = Make<TutorialGuide>("tutorial");
        guide.tutotexto = Make<TextMeshProUGUI>("tutotexto");
        Engine.Step();
        Assert.True(guide.tutorialSection);
        Assert.Equal("Presiona A y D para moverte Horizontalmente", guide.tutotexto.text);

        Hold(0.1f, KeyCode.A);
        Hold(0.1f, KeyCode.W);
        // The counter has already reached 2 while HorizontalMove reads false; the vertical prompt
        // only appears after the following 2 s run.
        Assert.Equal(2, guide.stepcounter);
        Assert.False(guide.HorizontalMove);
        Run(2);
        Assert.Equal("Presiona W y S para moverte Verticalmente", guide.tutotexto.text);
        Hold(0.1f, KeyCode.W);
        Run(2);
        Assert.Equal((3, true), (guide.stepcounter, guide.VerticalMove));
        Hold(0.1f, KeyCode.D, KeyCode.Space);
        Run(2);
        Assert.Equal((4, true), (guide.stepcounter, guide.DashMove));
        Assert.True(enemy.activeSelf);
        Assert.False(StaticVariables.tutoenemy);
        Hold(0.1f, KeyCode.Mouse0);
        Run(2);
        Assert.Equal((5, true), (guide.stepcounter, guide.ShootMove));
        Assert.Equal("Destruye la nave enemiga para continuar", guide.tutotexto.text);

        Object.Destroy(enemy);
        // Two steps pass after the destroy before the weapon-switch prompt shows, and the level is
        // still 0 at that point.
        Engine.Step();
        Engine.Step();
        Assert.Equal("Cambia el tipo de armas con Click Derecho", guide.tutotexto.text);
        Assert.Equal(0, StaticVariables.level);
        // About 2 s later the tutorial closes: level 1, anotherspeed 45, empty prompt.
        Run(2.1f);
        Assert.True(guide.DestroyEnemy);
        Assert.False(guide.tutorialSection);
        Assert.Equal(1, StaticVariables.level);
        Assert.Equal(45, ship.GetComponent<Movement>().anotherspeed);
        Assert.Equal("", guide.tutotexto.text);
    }

    [Fact]
    public void Past_level_0_the_tutorial_stays_off()
    {
        StaticVariables.level = 1;
        var guide = Make<TutorialGuide>("tutorial");
        guide.tutotexto = Make<TextMeshProUGUI>("tutotexto");
        Hold(0.5f, KeyCode.A);
        Assert.False(guide.tutorialSection);
        Assert.Equal((0, ""), (guide.stepcounter, guide.tutotexto.text));
    }
}
