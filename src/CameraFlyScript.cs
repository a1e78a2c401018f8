/*
 * Moves this object forward along its own facing at Speed units per second, 2 by default, scaled
 * by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public partial class CameraFlyScript : MonoBehaviour
{
    public int Speed;

    public CameraFlyScript()
    {
        this.Speed = 2;
    }

    public virtual void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * Speed);
    }

    public virtual void Main()
    {
    }
}
