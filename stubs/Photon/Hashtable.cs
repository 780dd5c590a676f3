// Stand-in for ExitGames.Client.Photon.Hashtable: the key-value table Photon sends properties in.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
    }
}
