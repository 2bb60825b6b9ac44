/*
 * Holds one AudioSource and the game's sound clips, so other scripts can reach this object and
 * call SFXSource.PlayOneShot with a chosen clip. It keeps itself alive across scene loads, which
 * lets later scenes reuse the same source and clip assignments.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SFXControl : MonoBehaviour
{
    /// <summary>
    /// The single source all callers play through, so every effect shares its volume and settings.
    /// </summary>
    public AudioSource SFXSource;
    public AudioClip menu_confirm;
    public AudioClip menu_cancel;
    public AudioClip menu_hover;
    public AudioClip menu_pause;
    public AudioClip menu_start;
    public AudioClip game_over;
    public AudioClip taunt;

    /// <summary>
    /// Impact and kill sounds for the player's projectile types. Yogurt plays yogurt_impacto when
    /// it touches a target or asteroid.
    /// </summary>
    public AudioClip leche_impacto;
    public AudioClip chocolatada_impacto;
    public AudioClip queso_impacto;
    public AudioClip mantequilla_kill;
    public AudioClip yogurt_impacto;
    public AudioClip yogurt_impacto_colateral;

    public AudioClip asteroide_destruido;
    public AudioClip boss_destruido;
    public AudioClip carnicero_embestida;
    public AudioClip carnicero_impacto;

    public AudioClip emperador_teleport;
    public AudioClip emperador_achu;
    public AudioClip emperador_invocar;
    public AudioClip emperador_leche_podrida_disparo;
    public AudioClip emperador_leche_podrida_impacto;
    public AudioClip emperador_leche_podrida_persiguiendo;
    public AudioClip emperador_mirada_lactea_impacto;
    public AudioClip emperador_mirada_lactea_disparo;
    public AudioClip emperador_nave_teleport;
    public AudioClip emperador_ole;
    public AudioClip emperador_ole_embestida;
    public AudioClip emperador_ole_embestida_impacto;
    public AudioClip emperador_risa;

    public AudioClip enemigo_muerto;
    public AudioClip vaquero_en_vuelo;
    public AudioClip jugador_dash;
    public AudioClip muerte;
    public AudioClip paralisis;
    public AudioClip paralisis_continuada;
    public AudioClip paralisis_masheo;
    public AudioClip paralisis_final;
    public AudioClip jugador_en_vuelo;
    /// <summary>
    /// ScoreSpawner picks one of these five mujido clips at random for each cow it spawns.
    /// </summary>
    public AudioClip mujido;
    public AudioClip mujido_marron;
    public AudioClip mujido_rosa;
    public AudioClip mujido_naranja;
    public AudioClip mujido_amarilla;
    public AudioClip ordeñador_disparo;
    public AudioClip ordeñador_disparo_impacto;
    public AudioClip vaquero_yeehaw;
    public AudioClip vaquero_laso_cayendo;
    public AudioClip vaquero_laso_disparo;
    public AudioClip vaquero_laso_impacto;
    public AudioClip vaquero_pantalla;
    public AudioClip vaquero_teleport;

    /// <summary>
    /// Mixer for effects volume. Nothing in this class reads or sets it.
    /// </summary>
    [SerializeField] public AudioMixer volSFX;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame. The object is kept through scene loads, so scripts in later scenes
        // that look it up, as Yogurt does by the name sfx_object, can still reach it.
        DontDestroyOnLoad(gameObject);
    }
}
