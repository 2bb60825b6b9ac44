/*
 * Build makes the scene's parts in a fixed order: the two audio objects, the ship, the camera, one
 * enemy at (10, 0, 150) with 30 health, and then a copy of a chocolate cow prefab at (0, 0, 200).
 * Ship also makes the shot, particle and shadow prefabs and hands them to its Movement and
 * ArmaLeche components. Objects made with Engine.Prefab stay outside the scene as originals; the
 * rest come from new GameObject. FillClips puts a blank clip in each public AudioClip field of the
 * audio and weapon components.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the nivel1 scene in code, as the Unity scene would hold it (the scene file is not part of the project):
/// sfx_object, bgm_object, the ship, the camera, an enemy and a chocolate cow ahead. Clips, sprites, materials and
/// prefabs are blank placeholders.
/// </summary>
public static class Nivel1
{
    /// <summary>
    /// 44100 samples at 44100 Hz on one channel make a silent clip one second long (44100 / 44100 =
    /// 1).
    /// </summary>
    public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>
    /// SetParent places the child under the parent's transform, so it moves with the parent and is
    /// destroyed along with it.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Each call makes a new root object with just this one component, placed under neither a
    /// Canvas nor the ship.
    /// </summary>
    static T Ui<T>(string name) where T : MonoBehaviour, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Type.GetFields() lists only public fields, and the test matches the exact AudioClip type.
    /// Private serialized clips, AudioClip arrays and properties are left as they are, and each
    /// match gets a clip named after its field.
    /// </summary>
    static void FillClips(object target)
    {
        foreach (var field in target.GetType().GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(target, Clip(field.Name));
    }

    /// <summary>
    /// The AudioSource sits on the same object and is assigned before the clips are filled. The
    /// SFXControl is returned, not its GameObject.
    /// </summary>
    public static SFXControl Sfx()
    {
        var go = new GameObject("sfx_object");
        var sfx = go.AddComponent<SFXControl>();
        sfx.SFXSource = go.AddComponent<AudioSource>();
        FillClips(sfx);
        return sfx;
    }

    public static BGMControl Bgm()
    {
        var go = new GameObject("bgm_object");
        var bgm = go.AddComponent<BGMControl>();
        bgm.BGMSource = go.AddComponent<AudioSource>();
        FillClips(bgm);
        return bgm;
    }

    /// <summary>
    /// The ParticleSystem lives on a prefab, so callers get a component of an original that is
    /// never in the scene itself.
    /// </summary>
    public static ParticleSystem Particles(string name) => Engine.Prefab(name).AddComponent<ParticleSystem>();

    /// <summary>A shot prefab: a moving body with a trigger sphere, tagged as the enemies expect.</summary>
    public static GameObject Shot(string name, string tag)
    {
        var shot = Engine.Prefab(name);
        shot.tag = tag;
        shot.AddComponent<Rigidbody>();
        // Being a trigger, the sphere reports overlaps instead of pushing what it meets.
        shot.AddComponent<SphereCollider>().isTrigger = true;
        return shot;
    }

    public static GameObject Ship()
    {
        // The ship is named and tagged "Player"; Program finds it by this name once the input
        // ends.
        var ship = new GameObject("Player") { tag = "Player" };
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<SphereCollider>().radius = 2;
        ship.AddComponent<AudioSource>();
        var model = Child(ship, "model");
        model.AddComponent<MeshRenderer>();
        var spawn = Child(ship, "spawnPoint");

        var shadow = Engine.Prefab("shadow");
        shadow.AddComponent<MeshRenderer>();
        var fade = shadow.AddComponent<transparente>();
        fade.tiempodestruccion = 0.3f; fade.shadowtime = 5; fade.transparentes = new Color(1, 1, 1, 0);

        var move = ship.AddComponent<Movement>();
        move.model = model; move.speed = 30; move.shadow = shadow;
        move.LimitXmin = -40; move.LimitXmax = 40; move.LimitYmin = -20; move.LimitYmax = 20;
        move.dashForce = 80; move.dashcooldown = 0.5f; move.velrot = 1080;
        move.transparente = new Color(1, 1, 1, 0); move.fullColor = new Color(1, 1, 1, 1); move.lerpColor = 5;
        // Four separate Image objects, limite0 to limite3, fill the four slots.
        move.efectoLimites = new GameObject[4];
        for (int i = 0; i < 4; i++) move.efectoLimites[i] = Ui<Image>("limite" + i).gameObject;
        // This object starts inactive, like healup and explode further down.
        move.textoPush = new GameObject("textoPush");
        move.textoPush.SetActive(false);

        // Both shot prefabs get the same speed of 150, each with its own tag and impact particles.
        var leche = Shot("BalaLeche", "balaLeche");
        var bala = leche.AddComponent<BalaLeche>();
        bala.velocidad = 150; bala.particulas = Particles("impactoLeche");
        var choco = Shot("BalaChocolatada", "balaChocolate");
        var chocolatada = choco.AddComponent<Chocolatada>();
        chocolatada.velocidad = 150; chocolatada.particulas = Particles("impactoChocolate");

        var arma = ship.AddComponent<ArmaLeche>();
        arma.spawnPoint = spawn; arma.BalaLeche = leche; arma.BalaChocolatada = choco;
        arma.cadenciaDisparoLeche = 0.2f; arma.cadenciaDisparoChocolatada = 0.1f; arma.CadenciaDisparo = 0.5f; arma.cadenciaDisparoQueso = 0.2f; arma.cambio = 3;
        arma.trace1 = Child(ship, "trace1").AddComponent<TrailRenderer>();
        arma.trace2 = Child(ship, "trace2").AddComponent<TrailRenderer>();
        arma.MilkTrace = new Material { name = "MilkTrace" }; arma.ChocoTrace = new Material { name = "ChocoTrace" };
        arma.YogurtTrace = new Material { name = "YogurtTrace" }; arma.ButterTrace = new Material { name = "ButterTrace" };
        arma.QuesoTrace = new Material { name = "QuesoTrace" };
        arma.ammoimg1 = Ui<Image>("ammoimg1").gameObject; arma.ammoimg2 = Ui<Image>("ammoimg2").gameObject;
        arma.ammomark1 = Ui<Image>("ammomark1").gameObject; arma.ammomark2 = Ui<Image>("ammomark2").gameObject;
        // Each array has five slots, filled with sprites named selected1 to selected5 and
        // unselected1 to unselected5 (index i holds the name i + 1).
        arma.selectedAmmo = new Sprite[5]; arma.unselectedAmmo = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            arma.selectedAmmo[i] = new Sprite { name = "selected" + (i + 1) };
            arma.unselectedAmmo[i] = new Sprite { name = "unselected" + (i + 1) };
        }
        arma.selectedmark = new Sprite { name = "selectedmark" }; arma.unselectedmark = new Sprite { name = "unselectedmark" };
        // This runs after the other ArmaLeche fields are set and overwrites only the public
        // AudioClip fields.
        FillClips(arma);
        arma.healup = new GameObject("healup");
        arma.healup.SetActive(false);

        var hud = ship.AddComponent<PlayerHUD>();
        hud.ammo1 = Ui<TextMeshProUGUI>("ammo1"); hud.ammo2 = Ui<TextMeshProUGUI>("ammo2");
        hud.rescueVacas = Ui<TextMeshProUGUI>("rescueVacas");
        hud.explode = new GameObject("explode");
        hud.explode.SetActive(false);
        // This points at the MeshRenderer added to model above, so the model must get its renderer
        // before this line runs.
        hud.spacecow = model.GetComponent<MeshRenderer>();
        hud.barraDeVida = Ui<Image>("barraDeVida");
        return ship;
    }

    public static camara Camera()
    {
        var go = new GameObject("Main Camera");
        go.AddComponent<Camera>();
        var cam = go.AddComponent<camara>();
        cam.distancia = 30;
        // The camera gets an empty array rather than null, because this scene gives it no limit
        // objects.
        cam.limites = new GameObject[0];
        return cam;
    }

    /// <summary>A cow prefab with the tag that gives its ammo when the ship touches it.</summary>
    public static GameObject Cow(string tag)
    {
        // The prefab's name and its tag are both the given tag. Its radius-2 collider is solid,
        // not a trigger.
        var cow = Engine.Prefab(tag);
        cow.tag = tag;
        cow.AddComponent<SphereCollider>().radius = 2;
        return cow;
    }

    public static VidaEnemy Enemy(Vector3 position, float vida)
    {
        var enemy = new GameObject("enemigo") { tag = "enemy" };
        enemy.transform.position = position;
        enemy.AddComponent<Rigidbody>();
        var trigger = enemy.AddComponent<SphereCollider>();
        trigger.isTrigger = true; trigger.radius = 5;
        var health = enemy.AddComponent<VidaEnemy>();
        health.vida = vida;
        // Each call makes a fresh VacaNeutral prefab for this enemy, and Cowpoint is the enemy's
        // own transform.
        health.CowsPrefab = new[] { Cow("VacaNeutral") };
        health.Cowpoint = enemy.transform;
        return health;
    }

    public static void Build()
    {
        // The ship stays at the origin. Along z it meets the enemy at 150 before the cow at 200.
        Sfx();
        Bgm();
        Ship();
        Camera();
        Enemy(new Vector3(10, 0, 150), 30);
        // Instantiate copies the prefab into the scene as VacaChocolate(Clone) at (0, 0, 200), and
        // the prefab itself stays outside.
        Object.Instantiate(Cow("VacaChocolate"), new Vector3(0, 0, 200), Quaternion.identity);
    }
}
