/*
 * Runs the client's top-level flow. States are registered once with AddState, which also calls
 * OnStateInit on them. ChangeState only records a target name, and Update (or an immediate call)
 * applies it by swapping the top of the stack, so the stack normally holds a single state. A
 * request for the game state is sent to the login state instead when the current room entry names
 * a game that GameManager does not have. All fields are static, so every caller shares one
 * machine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static state machine: keeps named states in a table and a stack whose top is the running state.
/// A requested change is held in nextState and applied on the next Update call, unless
/// immediate is set.
/// </summary>
public class ClientStateMachine {
    private static Dictionary<string, ClientState> states = new Dictionary<string, ClientState>();
    private static Stack<ClientState> stateStack = new Stack<ClientState>();
    /// <summary>
    /// Pending target name; null means no change is waiting. It is cleared before the lookup result
    /// is used, so an unregistered name is simply dropped.
    /// </summary>
    private static string nextState = null; 
    /// <summary>
    /// Name of the last applied request. It is set even when that name was not registered.
    /// </summary>
    private static string lastState = null; 
    
    /// <summary>
    /// Removes these six names from the table, calling OnStateRemove on each registered one. The
    /// stack is not touched, so ClearStack is a separate step.
    /// </summary>
    public static void ClearStates()
    {
        RemoveState("CStateLaunch");
        RemoveState("CStateLogo");
        RemoveState("CStateDownload");
        RemoveState("CStateLogin");
        RemoveState("CStateHome");
        RemoveState("CStateGame");
    }

    public static void ChangeState(string stateName, bool immediate = false) {
        if (stateName == null) return;
        nextState = stateName;
        if (stateName == "CStateGame") {
            ClientProto.SC_CMD_ROOM_ENTER_body enterbody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
            if (enterbody != null) {
                string gameid = enterbody.gameid;
                if (!LMMonoSingleton<GameManager>.GetInstance().IsHaveGame(gameid)) {
                    PageManager.ClosePage(PageManager.WaitTipsPagePath);
                    string text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_LOAD_SCENE_ERROR);
                    text = text.Replace("{GAMENAME}", GameConst.GetGameName(gameid));
                    text = text.Replace("{HC}", "\n");
                    // The error shows in a box only when the previous change targeted the login
                    // state. Otherwise the text is stored on LoginManager as the reason for
                    // returning to login.
                    if (lastState == "CStateLogin") {
                        GameManager.ShowInfoBox(text, GameManager.ENMESSAGETYPE.enType_Box, string.Empty);
                    } else {
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = text;
                    }
                    // The game request becomes a login request, which still waits for Update
                    // because the return skips the immediate branch.
                    nextState = "CStateLogin";
                    return;
                }
            }
        }
        // Without immediate, the change waits for the next Update.
        if (immediate) ChangeToNextState();
    }

    public static void Update() {
        if (nextState != null) {
            ChangeToNextState();
        }
        ClientState cs = GetCurrentState();
        if (cs != null) {
            cs.OnStateUpdate();
        }
    }

    private static void ChangeToNextState() {
        ClientState state = null;
        states.TryGetValue(nextState, out state);
        lastState = nextState;
        nextState = null;
        if (state != null) {
            // Asking for the state already on top fires no callbacks, so the running state is not
            // restarted.
            if (stateStack.Count > 0 && ReferenceEquals(state, stateStack.Peek())) {
                return;
            }
            // Pop then push: the old top gets OnStateExit, the state below it (if any) gets
            // OnStateResume and then OnStatePause, and the new state gets OnStateEnter.
            PopState();
            PushState(state);
        }
    }
    
    private static ClientState GetCurrentState() {
        if (stateStack.Count > 0) {
            return stateStack.Peek();
        }
        return null;
    }
    
    public static void ClearStack()
    {
        while (stateStack.Count > 0) {
            stateStack.Pop().OnStateExit();
        }
    }

    internal static void AddState(string stateName, ClientState state) {
        if (stateName == null || state == null) {
            return;
        }
        // A duplicate name is ignored, and the second state object never gets OnStateInit.
        if (states.ContainsKey(stateName)) {
            return;
        }
        state.OnStateInit();
        states.Add(stateName, state);
    }
    
    public static string GetLastState()
    {
        return lastState;
    }

    /// <summary>
    /// Unlike ChangeToNextState, this pushes without popping, so the previous state is paused and
    /// stays underneath.
    /// </summary>
    private static void GotoState(string stateName) {
        if (stateName == null) {
            return;
        }
        ClientState state;
        if (!states.TryGetValue(stateName, out state)) {
            return;
        }
        PushState(state);
    }
    
    private static ClientState RemoveState(string stateName)
    {
        if (stateName == null) {
            return null;
        }
        ClientState state;
        if (!states.TryGetValue(stateName, out state)) {
            return null;
        }
        // Only the table entry is removed. A state still on the stack stays there and keeps
        // receiving OnStateUpdate.
        state.OnStateRemove();
        states.Remove(stateName);
        return state;
    }
    
    private static void PushState(ClientState state) {
        if (state == null) {
            return;
        }
        if (stateStack.Count > 0) {
            stateStack.Peek().OnStatePause();
        }
        stateStack.Push(state);
        state.OnStateEnter();
    }
    
    private static ClientState PopState()
    {
        if (stateStack.Count == 0) {
            return null;
        }
        ClientState state = stateStack.Pop();
        state.OnStateExit();
        if (stateStack.Count > 0) {
            stateStack.Peek().OnStateResume();
        }
        return state;
    }
}
