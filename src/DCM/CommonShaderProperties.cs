/*
 * Names common texture properties of Unity shaders, with Other for any remaining property.
 */
using UnityEngine;
using UnityEditor;
using System;

namespace DCM
{
    [Serializable]
    public enum CommonShaderProperties { _MainTex, _BumpMap, _Cube, _DecalTex, _Detail, _ParallaxMap, Other}
}
