// Stand-in for Tacticsoft's TableViewCell: the behaviour a table row is built on.
namespace Tacticsoft
{
    public class TableViewCell : UnityEngine.MonoBehaviour
    {
    }
}
