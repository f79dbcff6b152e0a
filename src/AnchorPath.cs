/*
 * Holds a list of points, a width and a drawing-shape enum, with no behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using DrawLine;

public class AnchorPath : MonoBehaviour {

    private RectTransform _rect;
    public List<Vector3> Points;

    public int Width = 10;
    public enum DrawType
    {
        RECTANGLE,
        CIRCLE,
        TRIANGLE,
        POSITON
    };
	
	
}
