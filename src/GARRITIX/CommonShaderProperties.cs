/*
 * Serializable enum of common Unity shader texture property names, with Other for anything else.
 */
using System;

namespace GARRITIX {
    [System.Serializable]
    public enum CommonShaderProperties {
        _MainTex,
        _BumpMap,
        _Cube, 
        _DecalTex,
        _Detail, 
        _ParallaxMap,
        Other
    }
}
