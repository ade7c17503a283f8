using UnityEngine.SceneManagement;

/// <summary>Start of the client: goes straight on to the logo.</summary>
public class CStateLaunch : ClientState
{
    public override void OnStateEnter()
    {
        ClientStateMachine.ChangeState("CStateLogo");
    }
}

/// <summary>The logo of the start scene reads the client config; once GameManager holds it the client goes on to login.</summary>
public class CStateLogo : ClientState
{
    public override void OnStateEnter()
    {
    }

    public override void OnStateUpdate()
    {
        if (GameManager.GetInstance().josnConfigData != null)
        {
            ClientStateMachine.ChangeState("CStateLogin");
        }
    }
}

/// <summary>Resources ship with the client, so there is nothing to download: on to login.</summary>
public class CStateDownload : ClientState
{
    public override void OnStateEnter()
    {
        ClientStateMachine.ChangeState("CStateLogin");
    }
}

public class CStateLogin : ClientState
{
    public override void OnStateEnter()
    {
        SceneManager.LoadScene(GameSetting.SCENE_LOGIN);
        SoundManager.GetInstance().PlayBgmByKey(SoundManager.BgmType.BGM_LOGIN);
    }
}

public class CStateHome : ClientState
{
    public override void OnStateEnter()
    {
        SceneManager.LoadScene(GameSetting.SCENE_LOBBY);
        SoundManager.GetInstance().PlayBgmByKey(SoundManager.BgmType.BGM_LOBBY);
    }
}

/// <summary>Loads the scene of the entered room's game, named by its game id.</summary>
public class CStateGame : ClientState
{
    public override void OnStateEnter()
    {
        SceneManager.LoadScene(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter().gameid);
        SoundManager.GetInstance().PlayBgmByKey(SoundManager.BgmType.BGM_GAME);
    }
}
