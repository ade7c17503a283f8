/*
 * Shows one slot-machine entry: given a unit info it switches between the "has game" and "no game"
 * roots, writes the player count and, for the dragon game id, parses the JSON private data and
 * counts the two jackpot texts toward the grand and major jackpot values. When m_IsNeedUseFake is
 * set, OnEnable instead starts a self-repeating random count-jump on both texts, and server
 * jackpot values are not applied. The fake tweens live in _countJumpTweenLst, which OnDisable
 * kills and nulls to end the loop.
 */
namespace Game17 {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;

	/// <summary>
	/// 老虎机项.
	/// </summary>
	internal sealed class UIRoomSlotMachineItem : MonoBehaviour {
		#region Inspector参数
		[SerializeField] private GameObject m_HaveGameAndShowRoot;
		[SerializeField] private GameObject m_NoGameAndHideRoot;
		[SerializeField] private GameObject m_HaveGamePSRootGo;

		[SerializeField] private UIGame17ImageNumberText m_TopImgText;          //第二个位置、绿龙（大奖）
		[SerializeField] private UIGame17ImageNumberText m_BotImgText;          //第四个位置、红龙-小奖

		[SerializeField] private Text m_TotalPlayerText;//在线玩家数量
		/// <summary>
		/// 是否使用假数据
		/// </summary>
		[SerializeField]
		private bool m_IsNeedUseFake = false;
		#endregion


		#region
		/// <summary>
		/// 对不同区域的游戏的显示
		/// </summary>
		[SerializeField]
		private string m_CurGameId = "-1";


		#endregion

		private Tweener _topTextTweener = null;
		private Tweener _botTextTweener = null;

		/// <summary>
		/// Exists only in fake mode, from OnEnable to OnDisable; while it is null,
		/// setNewTargetHintImgText schedules nothing, so nulling it stops the repeating jumps.
		/// </summary>
		private List<Tween> _countJumpTweenLst;

		#region public

		/// <summary>
		/// 当前游戏Id
		/// </summary>
		internal string CurGameId {
			get { return m_CurGameId; }
		}

		/// <summary>
		/// 显示老虎机信息
		/// </summary>
		/// <param name="info"></param>
		internal void ShowSlotMachineInfo(ClientProto.SoltUnitInfo info) {
			if (info == null) {
				this.RefreshUI(false);
				return;
			}
			this.RefreshUI(true);
			if (m_TotalPlayerText != null) {
				m_TotalPlayerText.text = info.playerCnt.ToString();
			}

			// Only the dragon game id carries jackpot data; any other id shows just the game root
			// and the player count.
			if (info.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0) {
				this.ShowDragonGameInfo(info.privateData);
			}
		}

		/// <summary>
		/// 隐藏老虎机信息
		/// </summary>
		internal void HideSlotMachineInfo() {
			this.RefreshUI(false);
		}

		#endregion
		#region monoBehaviour
		private void OnEnable() {
			if (m_IsNeedUseFake) {
				this._countJumpTweenLst = new List<Tween>();
				if (m_TopImgText != null) {
					m_TopImgText.text = 876354290.ToString();
					this.setNewTargetHintImgText(m_TopImgText, 876354290);
				}
				if (m_BotImgText != null) {
					m_BotImgText.text = 53214795.ToString();
					this.setNewTargetHintImgText(m_BotImgText, 53214795);
				}
			}
		}

		private void OnDisable() {
			if (this._countJumpTweenLst != null) {
				foreach (var _tween in this._countJumpTweenLst) {
					_tween.Kill();
				}
				// A later OnEnable builds a new list, so the fake loop restarts each time the item
				// is enabled again.
				this._countJumpTweenLst = null;
			}
		}
		#endregion
		#region private

		/// <summary>
		/// 显示龙的信息
		/// </summary>
		/// <param name="privateData"></param>
		private void ShowDragonGameInfo(string privateData) {
			// grandJackpot goes to the top text and majorJackPot to the bottom text.
			ClientProto.Dragon5SoltInfo _info = JsonUtility.FromJson<ClientProto.Dragon5SoltInfo>(privateData);
			if (!m_IsNeedUseFake) {
				if (m_TopImgText != null) {
					_topTextTweener = SetImgHintCostNumerTextContent(m_TopImgText, _info.grandJackpot, _topTextTweener);
				}
				if (m_BotImgText != null) {
					_botTextTweener = SetImgHintCostNumerTextContent(m_BotImgText, _info.majorJackPot, _botTextTweener);
				}
			}
		}

		/// <summary>
		/// 刷新 界面显示
		/// </summary>
		/// <param name="isShowWaitMachlineTips"></param>
		private void RefreshUI(bool isShowWaitMachlineTips) {
			// true shows both game roots and hides the no-game root; false does the reverse.
			if (this.m_NoGameAndHideRoot != null) {
				m_NoGameAndHideRoot.SetActive(!isShowWaitMachlineTips);
			}

			if (this.m_HaveGameAndShowRoot != null) {
				m_HaveGameAndShowRoot.SetActive(isShowWaitMachlineTips);
			}

			if (this.m_HaveGamePSRootGo != null) {
				m_HaveGamePSRootGo.SetActive(isShowWaitMachlineTips);
			}
		}

		/// <summary>
		/// Tweens the text from its current number by a random step of 1 to 7777776 (the int
		/// Random.Range excludes its max) after a random 0 to 1 s delay. On completion it removes
		/// itself and calls itself again, so it loops until the list is nulled.
		/// </summary>
		private void setNewTargetHintImgText(UIGame17ImageNumberText target, int targetNum) {
			if (this._countJumpTweenLst == null) {
				return;
			}
			int _curNum = 0;
			int _jumpRange = 7777777;
			int.TryParse(target.text, out _curNum);
			int _jumpSign = 0;
			int _jumpNum = UnityEngine.Random.Range(1, _jumpRange);
			float _animTime = UnityEngine.Random.Range(0f, 1f);
			// If the text is more than 7777777 from targetNum, the step points toward it; with
			// current 0 and target 53214795, the step is positive.
			if (Mathf.Abs(_curNum-targetNum)> _jumpRange) {
				_jumpNum *= _curNum - targetNum > 0 ? -1 : 1;
			} else {
				// Within range the direction is random: 6 of the 10 values in -3..6 are
				// non-negative, so the number rises 60% of the time.
				_jumpSign = UnityEngine.Random.Range(-3, 7);
				_jumpSign = _jumpSign >= 0 ? 1 : -1;
				_jumpNum *= _jumpSign;
			}
			int _willTargetNum = _curNum + _jumpNum;
			Tween _curTween = null;
			_curTween = DOTween.To((x) => {
				target.text = Mathf.RoundToInt(x).ToString();
			}, _curNum, _willTargetNum, Game17Global.SlotMachineCheckResultOffTime).SetEase(Ease.Linear).SetDelay(_animTime).OnComplete(() => {
				target.text = Mathf.RoundToInt(_willTargetNum).ToString();
				this._countJumpTweenLst.Remove(_curTween);
				setNewTargetHintImgText(target, targetNum);
			});
			this._countJumpTweenLst.Add(_curTween);

		}
		/// <param name="target"></param>
		/// <param name="targetNum"></param>
		/// <param name="curTweener"></param>
		private Tweener SetImgHintCostNumerTextContent(UIGame17ImageNumberText target, long targetNum, Tweener curTweener)
		{
			if (curTweener != null)
			{
				// Kill(false) skips the old tween's OnComplete, so its older target is not written
				// over the new count.
				curTweener.Kill(false);
			}
			long _curNum = 0;
			// If the text does not parse, the count starts from 0.
			long.TryParse(target.text, out _curNum);
			curTweener = DOTween.To((x) => {
				// The tween runs on a float, so large jackpots lose precision on the way; the
				// completion writes targetNum exactly.
				long _curStrNumLong = (long)Mathf.Floor(x);
				target.text = _curStrNumLong.ToString();
			}, _curNum, targetNum, Game17Global.SlotMachineCheckResultOffTime).OnComplete(() => {
				target.text = targetNum.ToString();
				// This clears only the captured parameter; the caller's field still references the
				// finished tween and passes it back on the next call.
				curTweener = null;
			});
			return curTweener;
		}
		#endregion
	}
}
