// Stand-ins for packages the scripts name only in `using` lines (or in an alias): GameDataEditor,
// SimpleJSON, Starlight, SensorToolkit, Facebook.Unity, UnityEngine.UI, UnityEngine.Advertisements, and
// Photon's Hashtable.
namespace GameDataEditor { }
namespace SimpleJSON { }
namespace Starlight { }
namespace SensorToolkit { }
namespace Facebook.Unity { }
namespace UnityEngine.UI { }
namespace UnityEngine.Advertisements { }

namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Hashtable { }
}
