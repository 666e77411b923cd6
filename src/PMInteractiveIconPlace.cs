/*
 * Holds an icon's grid position and size, and turns the position into an integer id or a Vector3.
 */
using UnityEngine;


public struct PMInteractiveIconPlace
{
    public int x;
    public int y;
    public int iconSize;


    public PMInteractiveIconPlace(int x, int y, int iconSize)
    {
        this.x = x;
        this.y = y;
        this.iconSize = iconSize;
    }

    public int GetId()
    {
        // For example, x=3 and y=2 give 20003; ids stay distinct only while x is between 0 and
        // 9999.
        return x + 10000 * y;
    }

    public Vector3 ToVector3()
    {
        // iconSize is left out and z is 0.
        Vector3 v = new Vector3((float)x, (float)y, 0f);
        return v;
    }

}
