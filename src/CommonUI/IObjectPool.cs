using FairyGUI;

/// <summary>
/// Takes back pooled nodes when they are done.
/// </summary>
public interface IObjectPool
{
    void ReturnToPool(GObject obj);
}
