/*
 * Sets this renderer's material tiling once in Start from the startup time: width is 5 ± 0.5 from
 * cos and height is 2.5 ± 0.5 from sin. At time 0 this gives 5.5 by 2.5.
 */
using System;
using UnityEngine;

[Serializable]
public partial class AutoAjustarMaterialRepetido : MonoBehaviour
{
    public AutoAjustarMaterialRepetido()
    {
    }

    public virtual void Start()
    {
        float anchura;
        anchura = Mathf.Cos(Time.time) * 0.5f + 5;
        float altura;
        altura = Mathf.Sin(Time.time) * 0.5f + 2.5f;
        GetComponent<Renderer>().material.mainTextureScale = new Vector2(anchura, altura);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
