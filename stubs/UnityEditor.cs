// Stand-in for the UnityEditor namespace: the namespace alone (src/DCM/CommonShaderProperties.cs has `using UnityEditor;`).
namespace UnityEditor
{
	internal class Placeholder { }
}
