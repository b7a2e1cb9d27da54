using UnityEngine;
using UnityEngine.UI;

//Script used to refresh the layout group (mainly for scrollviews) otherwise it is displayed for a frame before doing it properly.
public class RefreshLayout : MonoBehaviour
{
    private void OnEnable()
    {
        // Rebuilding on enable lays the group out at once rather than one frame late.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
