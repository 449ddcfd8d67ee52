namespace ExitGames.Client.GUI
{
    /// <summary>Can be used to switch the gizmo drawn in ShowGizmos().</summary>
    public enum GizmoType { WireSphere, Sphere, WireCube, Cube }
}
