// Stand-in for the minimap asset: bl_MiniMap follows m_Target, and bl_MiniMapItem is an object's
// icon on the minimap.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;

    public void HideItem()
    {
        hidden = true;
        Engine.Print(name + " minimap icon hidden");
    }
}
