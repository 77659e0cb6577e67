using UnityEngine;

// necessary namespace so the library don't collide with other scripts or libraries namespace's
namespace nTools.PrefabPainter
{
  /// <summary>
  /// Holds only a scene reference and defines no behaviour.
  /// </summary>
  public class PrefabPainterSceneSettings : MonoBehaviour
  {
    public GameObject parentForPrefabs;
  }
}
