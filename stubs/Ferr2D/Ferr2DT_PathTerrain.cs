// Plain stand-in for the Ferr2D terrain plug-in: a terrain mesh renderer, so only its colour is kept.
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour, Ferr2D_IPath
{
    public Color vertexColor = Color.white;

    /// <summary>Rebuilds the mesh in the plug-in; nothing is drawn here.</summary>
    public void RecreatePath(bool aFullRebuild) { }
}
