// Stand-ins for the two namespaces that the game's scripts name only in `using`.
namespace UnityEngine.Audio
{
    internal static class AudioNamespace { }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    internal static class FirstPersonNamespace { }
}
