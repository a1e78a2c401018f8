/*
 * Holds game-wide state in static fields that other scripts read and write directly, such as
 * points, lives, energy, level progress, checkpoint, timer and interstitial-ad bookkeeping, plus
 * helpers for platform checks, child lookup, vector clamping and bounds tests. ResetVars returns
 * most of that state to its starting values, and SubtractLife and SubtractEnergyAndLife drain
 * energy and lives and raise game_over when none remain. Main finds the AManager in the scene and
 * stores it in instance, and OnApplicationQuit clears that reference again.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public partial class AManager : MonoBehaviour
{
    /// <summary>
    /// Set by Main from a scene lookup and set back to null on quit; it stays null if the lookup
    /// finds nothing.
    /// </summary>
    [NonSerialized]
    public static AManager instance;

    [NonSerialized]
    public const string company = "EvreNia";

    public static double puntos;

    public static double puntosTemp;

    /// <summary>
    /// Lives left. The subtract methods set game_over instead of taking this below 1.
    /// </summary>
    public static int vida = 2;

    [NonSerialized]
    public const float volumenEfectos = 1f;

    [NonSerialized]
    public const int puntosPorObjeto = 5;

    [NonSerialized]
    public static readonly Color32 color_boton_puerta_desbloqueada = new Color32(0, 255, 44, 255);

    [NonSerialized]
    public const int lastLevel = 10;

    public static bool jugar;

    public static bool pausa;

    public static bool game_over;

    public static bool coger;

    public static bool mostrar_campo_texto;

    public static bool juntoAobjeto;

    public static GameObject objetoCerca;

    public static GameObject player;

    /// <summary>
    /// Energy units within the current life. SubtractEnergyAndLife refills it to 5 when a life is
    /// spent.
    /// </summary>
    [NonSerialized]
    public static int energia = 5;

    [NonSerialized]
    public const float jumpSpeed = 120;

    [NonSerialized]
    public const float jumpSpeedBox = 180;

    public static bool isGrounded = true;

    public static Texture[] numeros_bomba;

    public static GameObject esfera_punto_prefab;

    public static bool super_robot;

    public static Vector3 pos_ini_player;

    public static bool nivel_completado;

    public static int cajas_nivel_actuales;

    public static int cajas_nivel_totales;

    public static int objetos_salud_nivel_actuales;

    public static int puntos_nivel_actuales;

    public static int next_level;

    public static bool check_point;

    public static Vector3 position_check_point;

    public static bool player_invisible;

    public static bool parpadeando;

    public static bool subir_camara_obstaculo = true;

    public static bool bajo_obstaculo;

    public static bool tiene_llave;

    public static bool cargando_nivel;

    public static bool cinematica;

    public static bool from_menu;

    public static bool nivel_cargado;

    public static int estrellas_completadas;

    public static bool cargando;

    public static int seg = 59;

    public static float rotation_reloj;

    public static bool sumando_reloj;

    public static int tiempo_a_sumar;

    public static bool enRampa;

    public static bool golpe;

    /// <summary>
    /// ResetVars sets this to -1, not 0.
    /// </summary>
    public static int id_objeto_plataforma_inestable;

    public static bool en_nave;

    public static float carga_super_robot;

    public static bool estrellas_mostradas;

    public static int interval_intersticial = 5;

    /// <summary>
    /// Initialized from interval_intersticial, which is declared earlier, so it starts at 5. Later
    /// changes to the interval do not move it.
    /// </summary>
    public static int lapsed_time_intersticial = interval_intersticial;

    public static int min;

    public static float max_barra_superbot;

    public static float last_intersticial_show;

    public static bool mostre_intersticial;

    public static bool mostrando_intersticial;

    /// <summary>
    /// Starts true, and ResetVars does not touch it.
    /// </summary>
    public static bool show_admob = true;

    public AManager()
    {
    }

    /// <summary>
    /// Clears the reference that Main set.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        instance = null;
    }

    /// <summary>
    /// Restores per-run state. Fields not assigned here keep their values across the reset, among
    /// them instance, pos_ini_player, next_level, cargando, nivel_cargado, rotation_reloj and the
    /// interstitial fields.
    /// </summary>
    public static void ResetVars()
    {
        puntos = 0;
        puntosTemp = 0;
        energia = 5;
        vida = 2;
        jugar = false;
        pausa = false;
        game_over = false;
        coger = false;
        mostrar_campo_texto = false;
        juntoAobjeto = false;
        objetoCerca = null;
        player = null;
        isGrounded = true;
        numeros_bomba = null;
        esfera_punto_prefab = null;
        super_robot = false;
        nivel_completado = false;
        cajas_nivel_actuales = 0;
        objetos_salud_nivel_actuales = 0;
        puntos_nivel_actuales = 0;
        // Uses whatever pos_ini_player holds at this moment; this method never changes
        // pos_ini_player itself.
        position_check_point = pos_ini_player;
        check_point = false;
        player_invisible = false;
        parpadeando = false;
        bajo_obstaculo = false;
        subir_camara_obstaculo = true;
        tiene_llave = false;
        cargando_nivel = false;
        cinematica = false;
        from_menu = false;
        estrellas_completadas = 0;
        sumando_reloj = false;
        tiempo_a_sumar = 0;
        enRampa = false;
        golpe = false;
        id_objeto_plataforma_inestable = -1;
        en_nave = false;
        carga_super_robot = 0;
        estrellas_mostradas = false;
        // The timer restarts at 0 minutes 59 seconds, the same as the field initializers.
        seg = 59;
        min = 0;
        cajas_nivel_totales = 0;
        max_barra_superbot = 0;
    }

    /// <summary>
    /// True only inside the editor on macOS or Windows. The Windows check runs only when the macOS
    /// check fails.
    /// </summary>
    public static bool TestingInEditor()
    {
        bool es_editor = Application.platform.Equals(RuntimePlatform.OSXEditor);
        if (!es_editor)
        {
            es_editor = Application.platform.Equals(RuntimePlatform.WindowsEditor);
        }

        return es_editor;
    }

    public static bool IsIPhone()
    {
        return Application.platform.Equals(RuntimePlatform.IPhonePlayer);
    }

    public static bool IsWp8()
    {
        return Application.platform.Equals(RuntimePlatform.WP8Player);
    }

    public static bool IsAndroid()
    {
        return Application.platform.Equals(RuntimePlatform.Android);
    }

    /// <summary>
    /// True for iPhone, Windows Phone 8 or Android players. Each later check runs only while the
    /// earlier ones have returned false.
    /// </summary>
    public static bool IsMobile()
    {
        bool es_movil = IsIPhone();
        if (!es_movil)
        {
            es_movil = IsWp8();
        }

        if (!es_movil)
        {
            es_movil = IsAndroid();
        }

        return es_movil;
    }

    /// <summary>
    /// Starting from vida 2, the first call leaves 1. The next call keeps vida at 1 and sets
    /// game_over, and also hides the GUIText on an object named Reloj if one exists.
    /// </summary>
    public static void SubtractLife()
    {
        if (vida > 1)
        {
            vida--;
        }
        else
        {
            game_over = true;
            GameObject reloj;
            reloj = GameObject.Find("Reloj");
            // Find gives null when no object has that name, so the hide step is skipped.
            if (reloj)
            {
                reloj.GetComponent<GUIText>().enabled = false;
            }

        }

    }

    /// <summary>
    /// Starting from energia 5 and vida 2: four calls take energia to 1, the fifth spends a life
    /// (vida 1) and refills energia to 5, four more reach 1 again, and the tenth sets game_over.
    /// Energy never drops below 1 here.
    /// </summary>
    public static void SubtractEnergyAndLife()
    {
        if (energia > 1)
        {
            energia--;
        }
        else if (vida > 1)
        {
            vida--;
            energia = 5;
        }
        else
        {
            game_over = true;
            GameObject reloj;
            reloj = GameObject.Find("Reloj");
            if (reloj)
            {
                reloj.GetComponent<GUIText>().enabled = false;
            }

        }

    }

    /// <summary>
    /// Walks only the direct children of parent, in order, and returns the first whose name starts
    /// with the given text, so "Carga" would also match "Carga2". Returns null when nothing
    /// matches.
    /// </summary>
    public static Transform GetChildByName(Transform parent, string name)
    {
        IEnumerator enumerator;
        enumerator = UnityRuntimeServices.GetEnumerator(parent);
        while (enumerator.MoveNext())
        {
            Transform tr;
            object obj;
            obj = enumerator.Current;
            if (!(obj is Transform))
            {
                // Any item that is not already a Transform is coerced to one through the
                // UnityScript runtime before the cast.
                obj = RuntimeServices.Coerce(obj, typeof (Transform));
            }

            tr = ((Transform) obj);
            if (((tr).transform.name).StartsWith(name))
            {
                return tr;
            }

        }

        return null;
    }

    /// <summary>
    /// Same walk over direct children, but the tag must match exactly. Returns null if none does.
    /// </summary>
    public static Transform GetChildByTag(Transform parent, string tag)
    {
        IEnumerator enumerator;
        enumerator = UnityRuntimeServices.GetEnumerator(parent);
        while (enumerator.MoveNext())
        {
            Transform tr;
            object obj;
            obj = enumerator.Current;
            if (!(obj is Transform))
            {
                obj = RuntimeServices.Coerce(obj, typeof (Transform));
            }

            tr = ((Transform) obj);
            if (((tr).transform.tag == tag))
            {
                return tr;
            }

        }

        return null;
    }

    /// <summary>
    /// Clamps each axis on its own to the range from -limit to limit. For example, (3, -7, 0.5)
    /// with limit 2 gives (2, -2, 0.5).
    /// </summary>
    public static Vector3 GetLimitedVector(Vector3 axis, float limit)
    {
        return new Vector3(LimitValue(axis.x, limit), LimitValue(axis.y, limit), LimitValue(axis.z, limit));
    }

    /// <summary>
    /// Same clamping as GetLimitedVector for x and z, but y is always 0.
    /// </summary>
    public static Vector3 GetLimitedVectorXZ(Vector3 axis, float limit)
    {
        return new Vector3(LimitValue(axis.x, limit), 0, LimitValue(axis.z, limit));
    }

    /// <summary>
    /// Returns the first Renderer that GetComponentsInChildren yields, which can be on the object
    /// itself or on a child, or null when there is none.
    /// </summary>
    public static Renderer GetRenderer(GameObject objeto)
    {
        foreach (Renderer asignable in objeto.GetComponentsInChildren(typeof (Renderer)))
        {
            Renderer renderer = asignable.GetComponent<Renderer>();
            return renderer;
        }

        return null;
    }

    /// <summary>
    /// True when obj's renderer overlaps the platform's renderer on x, widened by margen on each
    /// side, and on z, and obj's bottom lies within margen_y of the platform top. For example, a
    /// top at y 10 with margen_y 0.5 accepts a bottom between 9.5 and 10.5. False when either
    /// renderer is missing.
    /// </summary>
    public static bool DentroYSobrePlataforma(GameObject obj, GameObject plataforma, float margen, float margen_y)
    {
        Renderer renderer;
        renderer = GetRenderer(obj.transform.gameObject);
        return plataforma.GetComponent<Renderer>() && plataforma.GetComponent<Renderer>() != null && renderer != null && (renderer.bounds.max.x + margen > plataforma.GetComponent<Renderer>().bounds.min.x && renderer.bounds.min.x - margen < plataforma.GetComponent<Renderer>().bounds.max.x || renderer.bounds.min.x - margen < plataforma.GetComponent<Renderer>().bounds.max.x && renderer.bounds.min.x + margen > plataforma.GetComponent<Renderer>().bounds.min.x) && (renderer.bounds.max.z > plataforma.GetComponent<Renderer>().bounds.min.z && renderer.bounds.min.z < plataforma.GetComponent<Renderer>().bounds.max.z || renderer.bounds.min.z < plataforma.GetComponent<Renderer>().bounds.max.z && renderer.bounds.min.z > plataforma.GetComponent<Renderer>().bounds.min.z) && renderer.bounds.min.y <= plataforma.GetComponent<Renderer>().bounds.max.y + margen_y && renderer.bounds.min.y >= plataforma.GetComponent<Renderer>().bounds.max.y - margen_y;
    }

    /// <summary>
    /// Clamps n to the range from -limit to limit. With limit 3, -5 gives -3, 2 stays 2 and 9 gives
    /// 3.
    /// </summary>
    public static float LimitValue(float n, float limit)
    {
        return n <= 0 ? Mathf.Abs(n) <= limit ? n : -limit : n <= limit ? n : limit;
    }

    /// <summary>
    /// Checks only the AudioSource components on obj itself, not on its children. Returns the first
    /// whose clip is set and whose clip name equals name exactly, or null.
    /// </summary>
    public virtual AudioSource GetAudioSourceByName(GameObject obj, string name)
    {
        Component[] components;
        components = obj.GetComponents(typeof (AudioSource));
        int i;
        for (i = 0; i < components.Length; i++)
        {
            if (((AudioSource) components[i]).clip && ((((AudioSource) components[i]).clip).name == name))
            {
                return ((AudioSource) components[i]);
            }
        }

        return null;
    }

    /// <summary>
    /// Stores the AManager that FindObjectOfType returns. If none is found it logs a message and
    /// instance stays null.
    /// </summary>
    public virtual void Main()
    {
        instance = ((AManager) UnityEngine.Object.FindObjectOfType(typeof (AManager)));
        if (instance == null)
        {
            Debug.Log("Could not locate an AManager object. \n" + "You have to have exactly one AManager in the scene.");
        }

    }
}
