/// <summary>Start and update of the client's state machine, driven by Boot.</summary>
public static class GlobalData
{
    public static void Init()
    {
        ClientStateMachine.AddState("CStateLaunch", new CStateLaunch());
        ClientStateMachine.AddState("CStateLogo", new CStateLogo());
        ClientStateMachine.AddState("CStateDownload", new CStateDownload());
        ClientStateMachine.AddState("CStateLogin", new CStateLogin());
        ClientStateMachine.AddState("CStateHome", new CStateHome());
        ClientStateMachine.AddState("CStateGame", new CStateGame());
        // The machine starts in CStateLaunch once all six states are added. Later states are
        // entered by these same names, such as CStateHome from the domino table's back button.
        ClientStateMachine.ChangeState("CStateLaunch");
    }

    /// <summary>
    /// Advances the state machine by one step; it does nothing of its own beyond that.
    /// </summary>
    public static void Update()
    {
        ClientStateMachine.Update();
    }
}
