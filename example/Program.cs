using System;
using UnityEngine;

// The start: does the engine's part. It registers the build's scenes (only nivel1 has content here), loads
// nivel1, and runs one 1/60 s frame per line of standard input, holding the keys that the line names
// (e.g. "D Mouse0"; an empty line holds nothing), until the input ends or the game asks to quit.
public static class Program
{
    public static void Main()
    {
        UnityEngine.Random.InitState(1);
        Engine.RegisterScenes(("menu", null), ("Prologo", null), ("nivel1", Nivel1.Build), ("nivel2", null),
            ("Victoria", null), ("Game Over", null), ("Epilogo", null));
        StaticVariables.level = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene("nivel1");

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Engine.Release(key);
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                Engine.Press(Enum.Parse<KeyCode>(word, true));
            Engine.Step(1f / 60f);
        }

        GameObject ship = GameObject.Find("Player");
        Console.WriteLine($"ship position: {(ship ? ship.transform.position.ToString() : "gone")}");
        Console.WriteLine($"ship health: {PlayerHUD.vida}");
        Console.WriteLine($"chocolate ammo: {ArmaLeche.chocomunicion}");
        Console.WriteLine($"yogurt ammo: {ArmaLeche.yogumunicion}");
        Console.WriteLine($"rescued cows: {StaticVariables.RescueVacas}");
        Console.WriteLine($"enemy exists: {(bool)GameObject.Find("enemigo")}");
        Console.WriteLine($"enemy's cow dropped: {(bool)GameObject.FindGameObjectWithTag("VacaNeutral")}");
    }
}
