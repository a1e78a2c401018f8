// Stand-in for the UnityEditor namespace: the namespace alone (DCM/CommonShaderProperties.cs has `using UnityEditor;`).
namespace UnityEditor
{
	internal class Placeholder { }
}
