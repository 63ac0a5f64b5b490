// Stand-in for a minimap pack's icon: with no screen, it only records that it was hidden.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;
    public void HideItem() => hidden = true;
}
