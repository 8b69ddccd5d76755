// Stands in for namespaces the game imports but calls nothing from: HOTween (Holoville.HOTween) and Best HTTP (BestHTTP).
// A namespace reaches another assembly only with a type in it, hence the marker classes.
// (UnityEngine.SceneManagement and UnityEngine.Events are declared with the engine stand-in, stubs/UnityEngine/Namespaces.cs.)
namespace Holoville.HOTween
{
	internal static class NamespaceMarker
	{
	}
}

namespace BestHTTP
{
	internal static class NamespaceMarker
	{
	}
}
