/*
 * Gizmo shapes: a sphere or a cube, each solid or wireframe.
 */
namespace ExitGames.Client.GUI
{
    public enum GizmoType
    {
        WireSphere,

        Sphere,

        WireCube,

        Cube
    }
}
