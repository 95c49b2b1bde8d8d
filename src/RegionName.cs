/*
 * Holds a region's name in two languages and returns the English one only when enabled and
 * non-empty.
 */
using UnityEngine;

public class RegionName : MonoBehaviour
{
    public string regionName;
    public string regionNameEn;

    public string GetRegionName()
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(regionNameEn))
        {
            return regionNameEn;
        }
        return regionName;
    }
}
