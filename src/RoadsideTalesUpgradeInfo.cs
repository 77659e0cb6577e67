using UnityEngine;

// attach to any gameobject in your scene to provide info
// in editmode about how to upgrade to the new version
[ExecuteAlways]
public class RoadsideTalesUpgradeInfo : MonoBehaviour {
  /// <summary>
  /// No method in this class reads this field; it only holds a value shown in the inspector.
  /// </summary>
  public string assetUrl =
    "https://assetstore.unity.com/packages/tools/level-design/roadside-tales-pro-modular-fence-narrative-pack-spline-tool-350100";
}
