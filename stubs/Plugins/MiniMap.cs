// Stand-in for the mini-map package: the map's target and the items' icons.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject Icon;
    public void DestroyItem(bool inmediate)
    {
        if (Icon) Destroy(Icon);
    }
}
