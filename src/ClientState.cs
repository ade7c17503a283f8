/// <summary>
/// A client state of ClientStateMachine: OnStateInit when registered, OnStateRemove when removed, OnStateEnter when
/// it becomes the top state, OnStateUpdate every update while on top, OnStatePause when another state is pushed over
/// it, OnStateResume when it is on top again, OnStateExit when it is popped.
/// </summary>
public abstract class ClientState
{
    public virtual void OnStateInit() { }
    public virtual void OnStateRemove() { }
    public abstract void OnStateEnter();
    public virtual void OnStateUpdate() { }
    public virtual void OnStateExit() { }
    public virtual void OnStatePause() { }
    public virtual void OnStateResume() { }
}
