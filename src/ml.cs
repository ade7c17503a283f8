/// <summary>
/// A client state of ClientStateMachine: xz when registered, ya when removed, OnStateEnter when
/// it becomes the top state, yb every update while on top, ye when another state is pushed over
/// it, yf when it is on top again, yd when it is popped.
/// </summary>
public abstract class ml
{
    public virtual void xz() { }
    public virtual void ya() { }
    public abstract void OnStateEnter();
    public virtual void yb() { }
    public virtual void yd() { }
    public virtual void ye() { }
    public virtual void yf() { }
}
