/*
 * Drives a lobby page carousel: arrow clicks page the CenterView, Start sets it up, and selecting
 * opens the game or lottery matching the centred item's name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class CenterViewPanel : MonoBehaviour
{
	private void OnClickLeft()
	{
		if (this._centerView.HasLeftPage())
		{
			this._centerView.MoveLeft();
		}
	}

	private void OnClickRight()
	{
		if (this._centerView.HasRightPage())
		{
			this._centerView.MoveRight();
		}
	}

	private IEnumerator Start()
	{
		// _centerView is assigned only after this end-of-frame wait, and the arrow and select
		// handlers all use it; MoveToPage then jumps straight to initPageIndex.
		yield return new WaitForEndOfFrame();
		this._centerView = base.GetComponentInChildren<UnityEngine.UI.CenterView>();
		this._centerView.Init();
		this._centerView.MoveToPage(this.initPageIndex, true);
		yield break;
	}

	public void OnSelectItem()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
		// The centred item's name picks the action; unmatched names do nothing, and each branch
		// calls the lobby only when UILobby.Instance() is non-null.
		if (this._centerView.GetCenterItem().name == "4")
		{
			if (UILobby.Instance() != null)
			{
				UILobby.Instance().OpenTexasRooms(-10);
			}
		}
		else if (this._centerView.GetCenterItem().name == "5")
		{
			if (UILobby.Instance() != null)
			{
				UILobby.Instance().OpenDominoRooms(-10);
			}
		}
		else if (this._centerView.GetCenterItem().name == "100")
		{
			if (UILobby.Instance() != null)
			{
				UILobby.Instance().EnterLottery();
			}
		}
		else if (this._centerView.GetCenterItem().name == "6")
		{
			if (UILobby.Instance() != null)
			{
				UILobby.Instance().OpenGame6Rooms(-10);
			}
		}
		else if (this._centerView.GetCenterItem().name == "7" && UILobby.Instance() != null)
		{
			UILobby.Instance().OpenRouletteRooms(-10);
		}
	}
}
