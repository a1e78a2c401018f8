/*
 * Moves an elevator that eases its local y toward one of two fixed heights with SmoothDamp. Start
 * finds a child whose name begins with Carga. While the player is within 50 units and inside the
 * elevator's x/z footprint, the player is parented to that child so it rides along, and each new
 * entry reverses the direction. When the player is grounded outside the footprint and more than 4
 * units above or below the elevator's origin, the elevator moves toward the player's side.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Ascensor : MonoBehaviour
{
    private Transform carga;

    private float pos_y_down;

    private float pos_y_up;

    private bool subir;

    /// <summary>
    /// Passed by reference to SmoothDamp, which updates it each frame. The (0, speed, 0) set in
    /// Start only seeds the first step.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    private bool cargado;

    private bool dentroAscensor;

    private float speed = 60;

    private bool en_suelo_ascensor;

    /// <summary>
    /// Remembers whether the player was inside on the last frame, so the direction flips only on
    /// entry and not on every frame the player stays.
    /// </summary>
    private bool dentro;

    public Ascensor()
    {
    }

    public virtual void Start()
    {
        velocity = new Vector3(0, speed, 0);
        carga = AManager.GetChildByName(transform, "Carga");
        pos_y_down = -16.96999f;
        pos_y_up = 21.643f;
    }

    public virtual void Update()
    {
        // Smooth time is speed * deltaTime, for example 60 × 0.02 = 1.2 seconds at 50 frames per
        // second, so it gets shorter as the frame rate rises.
        transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(transform.localPosition.x, subir ? pos_y_up : pos_y_down, transform.localPosition.z), ref velocity, speed * Time.deltaTime);
        if (AManager.player)
        {
            if (Vector3.Distance(AManager.player.transform.position, transform.position) < 50)
            {
                // Outside the footprint the player's parent becomes null, which detaches the
                // player from any parent while within 50 units.
                AManager.player.transform.parent = DentroDePlataforma(transform.gameObject, AManager.player, 2) ? carga : null;
                if (DentroDePlataforma(transform.gameObject, AManager.player, 2))
                {
                    cargado = true;
                    if (!dentro)
                    {
                        dentro = true;
                        subir = !subir;
                    }

                }
                else
                {
                    cargado = false;
                    if (dentro)
                    {
                        dentro = false;
                    }

                }

                if (!cargado && AManager.isGrounded)
                {
                    // Compares against the elevator's world origin. The 4-unit band keeps the
                    // elevator still while the player is roughly level with it.
                    if (!(Mathf.Abs(transform.TransformPoint((Vector2.zero)).y - AManager.player.transform.position.y) <= 4))
                    {
                        subir = IsPlayerMasAlto();
                    }

                }

            }
        }

    }

    public virtual bool IsPlayerMasAlto()
    {
        // True when the player is more than 1.7 units above the elevator's world origin.
        return transform.TransformPoint((Vector2.zero)).y + 1.7f < AManager.player.transform.position.y;
    }

    public virtual GameObject GetSuelo()
    {
        return transform.gameObject;
    }

    public virtual Transform GetCarga()
    {
        return carga;
    }

    public virtual void SetCargado(bool result)
    {
        cargado = result;
    }

    public virtual bool GetCargado()
    {
        return cargado;
    }

    public virtual Renderer GetRenderer(GameObject objeto)
    {
        foreach (Renderer asignable in objeto.GetComponentsInChildren(typeof (Renderer)))
        {
            Renderer renderer = asignable.GetComponent<Renderer>();
            return renderer;
        }

        return null;
    }

    /// <summary>
    /// The same x and z overlap test as AManager.DentroYSobrePlataforma, with margen widening x,
    /// but there is no height check. A player above the car still counts as inside.
    /// </summary>
    public virtual bool DentroDePlataforma(GameObject plataforma, GameObject obj, float margen)
    {
        Renderer renderer;
        renderer = GetRenderer(obj.transform.gameObject);
        return plataforma.GetComponent<Renderer>() && plataforma.GetComponent<Renderer>() != null && renderer != null && (renderer.bounds.max.x + margen > plataforma.GetComponent<Renderer>().bounds.min.x && renderer.bounds.min.x - margen < plataforma.GetComponent<Renderer>().bounds.max.x || renderer.bounds.min.x - margen < plataforma.GetComponent<Renderer>().bounds.max.x && renderer.bounds.min.x + margen > plataforma.GetComponent<Renderer>().bounds.min.x) && (renderer.bounds.max.z > plataforma.GetComponent<Renderer>().bounds.min.z && renderer.bounds.min.z < plataforma.GetComponent<Renderer>().bounds.max.z || renderer.bounds.min.z < plataforma.GetComponent<Renderer>().bounds.max.z && renderer.bounds.min.z > plataforma.GetComponent<Renderer>().bounds.min.z);
    }

    public virtual void Main()
    {
    }
}
