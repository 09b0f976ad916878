/// <summary>
/// One pool per track tile; entry i of the initializers' arrays feeds VillageTile(i+1).
/// </summary>
public enum PoolTypeM
{
    VillageTile1,
    VillageTile2,
    VillageTile3,
    VillageTile4,
    VillageTile5,
    VillageTile6,
    VillageTile7,
    VillageTile8,
    VillageTile9,
    VillageTile10
}
