// Stand-in for Tasharen HUDText's HUDText: floating damage text; keeps the last text added.
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public string LastText { get; private set; }

    public void Add(object obj, Color c, float stayDuration)
    {
        LastText = obj == null ? null : obj.ToString();
    }

    public void Add(object obj, Color c)
    {
        Add(obj, c, 0f);
    }
}
