// Stands in for the Unity engine (UnityEngine): namespaces the game imports without calling anything in them.
namespace UnityEngine.SceneManagement
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Events
{
	internal static class NamespaceMarker
	{
	}
}
