/*
 * Extends RegionName with a ground surface type and music name.
 */
using UnityEngine;

public class Region : RegionName
{
    public enum GroundType
    {
        grass,
        gravel,
        dirt,
        water,
        snow,
    }
    public GroundType ground;
    public string music;
    
}
