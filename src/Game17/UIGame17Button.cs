/*
 * Connects the game's buttons to handlers and lets the game root drive how those buttons look.
 * MyStart attaches a listener to each assigned button, and OnDestroy removes them. Most handlers
 * play a click sound and pass the action to the UIGame17Root singleton; some do this only when
 * canStartSpin returns true. The root calls the internal setters to change the spin button's count
 * label, gray mask and rotating icon, to show the auto start and stop buttons, and to lock the bet
 * buttons. InitBetMenu rebuilds the bet option buttons from a prefab, and the class keeps the spin
 * tween and those buttons as shared state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// 按鈕控制
    /// </summary>
    internal sealed class UIGame17Button : MonoBehaviour
    {
        #region 遊戲外UI

        /// <summary>
        /// Inspector references may be left empty; MyStart, OnDestroy and the simple setters check
        /// each for null, while the spin and auto setters rely on their try/catch instead.
        /// </summary>
        [SerializeField]
        private Button m_LeaveButton;//離開按鈕
        [SerializeField]
        private Button m_MusicButton;//音樂按鈕
        /// <summary>
        /// Its visibility is set first in MyStart from the login state, and again whenever
        /// setRefreshButtonVisble runs.
        /// </summary>
        [SerializeField]
        private Button m_BankButton;//賠率機率列表按鈕
        [SerializeField]
        private Button m_RefreshButton;//刷新錢包按鈕

        #endregion

        #region 主遊戲

        /// <summary>
        /// Shown or hidden only through SetBetBtnVisible, which also consults the root's
        /// isRatioGame flag.
        /// </summary>
        [SerializeField, Header("Main Game")]
        private Button m_GambleButton;//比倍按鈕
        [SerializeField]
        private Button m_BetAddButton;//增加押注按鈕
        [SerializeField]
        private Button m_BetCutButton;//下降押注按鈕
        [SerializeField]
        private Button m_BetMenuButton;//押注選單按鈕

        /// <summary>
        /// Toggles the m_AutoRootGo panel, and its label switches between the localized stop and
        /// auto texts in SetBasicButtonVisble.
        /// </summary>
        [SerializeField]
        private Button m_AutoButton;//自動遊戲按鈕
        /// <summary>
        /// The four count buttons send 50, 100, 200 or 500 to onClickSelectAutoRounds.
        /// </summary>
        [SerializeField]
        private Button m_Auto50Button;//自動遊玩50次
        [SerializeField]
        private Button m_Auto100Button;//自動遊玩100次
        [SerializeField]
        private Button m_Auto200Button;//自動遊玩200次
        [SerializeField]
        private Button m_Auto500Button;//自動遊玩500次
        /// <summary>
        /// The start and stop buttons are active only while the auto count passed to
        /// SetBasicButtonVisble is above zero.
        /// </summary>
        [SerializeField]
        private Button m_AutoStartButton;//開始自動
        [SerializeField]
        private Button m_AutoStopButton;//停止自動

        /// <summary>
        /// Child objects are looked up by the names text_des, text_auto, icon_auto and image_mask;
        /// a missing child throws, and the surrounding catch logs it.
        /// </summary>
        [SerializeField]
        private Button m_SpinButton;//轉軸按鈕
        [SerializeField]
        private Button m_FreeGameButton;//Free模式的

        /// <summary>
        /// Parent under which InitBetMenu instantiates bet buttons and from which
        /// ClearBetMenuButton collects them.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuRoot;//押注選單實例化
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;//下注選單按鍵預置物

        [SerializeField, Header("Auto")]
        private GameObject m_AutoRootGo;//自動遊戲

        [SerializeField, Header("Bet")]
        private GameObject m_BetRootGo;//押注選單

        [SerializeField, Header("Rule")]
        private Button m_RuleOpenButton;//規則選單

        [SerializeField, Header("Special")]
        private Button m_SpecialForSkipAniButton;//留下快速遊戲的設定

        /// <summary>
        /// Tween returned for icon_auto; SetSpinButton kills it before every state change, so at
        /// most one is held at a time.
        /// </summary>
        private Tweener _spinTurnTW;

        /// <summary>
        /// Slot i holds the button for bets[i]; it is null after clearing, and a slot also stays
        /// null when its prefab copy had no Button.
        /// </summary>
        private Button[] _BetMenuButtons;

        #endregion

        /// <summary>
        /// Destroys the GameObject of each Button that GetComponentsInChildren returns under the
        /// bet menu root, then drops the array. Destroy is deferred to the end of the frame.
        /// </summary>
        private void ClearBetMenuButton()
        {
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            // GetComponentsInChildren returns an empty array when it finds nothing, so the loop
            // then simply does nothing.
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; i++)
                {
                    Destroy(_BetMenuButtons[i].gameObject);
                }
            }

            // Cleared so the field does not keep references to destroyed objects until InitBetMenu
            // allocates a new array.
            _BetMenuButtons = null;
        }

        /// <summary>
        /// 將比倍按鈕可見或隱藏
        /// </summary>
        /// <param name="isVisible"></param>
        internal void SetBetBtnVisible(bool isVisible)
        {
            // The root's flag overrides the caller: outside ratio games the button is always
            // hidden, and when no root exists the caller's value is used unchanged.
            if (UIGame17Root.Get() != null && !UIGame17Root.Get().isRatioGame)
                isVisible = false;
            if (m_GambleButton != null)
                m_GambleButton.gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// 更改轉軸按鈕狀態
        /// </summary>
        private void SetSpinButton(bool isAnim, int autoIndex, bool fUseAnim)
        {
            try
            {
                if (_spinTurnTW != null)
                {
                    // Kill(true) completes the tween before removing it, so the icon rests at its
                    // end rotation before the new state is applied.
                    _spinTurnTW.Kill(true);
                    _spinTurnTW = null;
                }


                // A zero count forces the non-animating state, but a negative count keeps isAnim.
                // Example: (isAnim true, 0) gives an enabled, normal button, while (isAnim true,
                // 5) shows "5" with the auto icon, grays the button and disables it.
                if (autoIndex == 0)
                    isAnim = false;

                // The description text appears for counts of 0 or less, and the auto text and icon
                // appear for counts above 0.
                m_SpinButton.transform.Find("text_des").gameObject.SetActive(autoIndex <= 0);
                m_SpinButton.transform.Find("text_auto").gameObject.SetActive(autoIndex > 0);
                m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(autoIndex > 0);
                m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = autoIndex.ToString();

                // Free-game auto mode also grays the button, and graying sets interactable to
                // false, so clicks stop even though the component stays enabled below.
                if (isAnim || UIGame17Root.Get().isFreeGameAutoMode)
                    SetSpinBtnStateGray();
                else
                    SetSpinBtnStateNormal();

                m_SpinButton.enabled = !isAnim;

                // The rotation tween depends only on fUseAnim, not on the count; it is stored so
                // the next call can kill it.
                if (fUseAnim)
                    _spinTurnTW = UtilityMethodCollection.ToAngle360Tween(m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
            }
            catch (System.Exception e)
            {
                // Any failure skips the remaining steps, which can leave the button partly
                // updated.
                Debug.LogError("set spain button error! " + e.Message);
            }
        }

        /// <summary>
        /// 顯示押注選單
        /// </summary>
        private void onClickShowBetMenu()
        {
            if (m_BetRootGo != null)
            {
                // While spinning is not allowed the panel is forced closed and no sound plays.
                if (!UIGame17Root.Get().canStartSpin())//不可押注時
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));

                // Otherwise each click flips the panel between open and closed.
                if (m_BetRootGo.activeSelf)
                {
                    m_BetRootGo.SetActive(false);
                }
                else
                {
                    m_BetRootGo.SetActive(true);
                }
            }
        }

        /// <summary>
        /// onClick 離開遊戲
        /// </summary>
        private void onClickLeave()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // The click sound is started before the root's ExitGame runs.
            UIGame17Root.Get().ExitGame();
        }

        /// <summary>
        /// onClick 下注選單選擇
        /// </summary>
        /// <param name="index"></param>
        private void onClickSelectMenuBet(int index)
        {
            // Unlike the other handlers it plays no sound; index is the bet array position
            // captured in InitBetMenu.
            UIGame17Root.Get().setCurBetStateFromLocal(index);
        }

        /// <summary>
        /// Must run before any button responds, because listeners are attached here.
        /// UnityEvent.AddListener does not remove duplicates, so a second call would make each
        /// click run its handler twice.
        /// </summary>
        internal void MyStart()
        {
            if (m_BetRootGo != null)
                m_BetRootGo.SetActive(false);

            if (m_MusicButton != null)
            {
                // The icon starts from the current effect mute state: the sound-on image shows
                // when effects are not muted.
                SetMuteButtonTextureVisble(!LMMonoSingleton<SoundManager>.GetInstance().CheckEffIsMute());
                m_MusicButton.onClick.AddListener(OnClickMute);
            }

            if (m_BankButton != null)
            {
                // The last SetActive decides, so the button ends up visible only for logins that
                // are not guests.
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CheckMeIsAdmin());
                m_BankButton.gameObject.SetActive(!LMMonoSingleton<LoginManager>.GetInstance().CheckMeIsGuest());
                m_BankButton.onClick.AddListener(this.OnClickMachineBank);
            }

            if (m_RefreshButton != null)
                m_RefreshButton.onClick.AddListener(OpRefreshWalletButton);

            if (m_LeaveButton != null)
                m_LeaveButton.onClick.AddListener(this.onClickLeave);

            if (m_GambleButton != null)
                m_GambleButton.onClick.AddListener(this.onClickGamble);

            if (m_BetAddButton != null)
                m_BetAddButton.onClick.AddListener(this.OnClickIncreaseBet);

            if (m_BetCutButton != null)
                m_BetCutButton.onClick.AddListener(this.OnClickLowerBet);

            if (m_BetMenuButton != null)
                m_BetMenuButton.onClick.AddListener(this.onClickShowBetMenu);

            if (m_SpinButton != null)
                m_SpinButton.onClick.AddListener(this.onClickSpin);

            if (m_FreeGameButton != null)
                m_FreeGameButton.onClick.AddListener(this.onClickFreeGame);

            if (m_AutoButton != null)
                m_AutoButton.onClick.AddListener(this.onClickAuto);

            if (m_Auto50Button != null)
                m_Auto50Button.onClick.AddListener(this.onClickAuto50);

            if (m_Auto100Button != null)
                m_Auto100Button.onClick.AddListener(this.onClickAuto100);

            if (m_Auto200Button != null)
                m_Auto200Button.onClick.AddListener(this.onClickAuto200);

            if (m_Auto500Button != null)
                m_Auto500Button.onClick.AddListener(this.onClickAuto500);

            if (m_AutoStartButton != null)
                m_AutoStartButton.onClick.AddListener(this.onClickStartAuto);

            if (m_AutoStopButton != null)
                m_AutoStopButton.onClick.AddListener(this.onClickStopAuto);

            if (m_RuleOpenButton != null)
                m_RuleOpenButton.onClick.AddListener(this.onClickOpenRule);

            if (m_SpecialForSkipAniButton != null)
                m_SpecialForSkipAniButton.onClick.AddListener(this.onClickSpecialForSkipAniButton);
        }

        /// <summary>
        /// onClick 開啟機率列表
        /// </summary>
        private void OnClickMachineBank()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // Opens the page that lists the odds and probabilities.
            UtilityMethodCollection.OpenBankPage(true);
        }

        /// <summary>
        /// 替換聲音按鈕的圖片
        /// </summary>
        /// <param name="isSoundOn"></param>
        internal void SetMuteButtonTextureVisble(bool isSoundOn)
        {
            try
            {
                // Child 0 is the sound-off image and child 1 the sound-on image; the music button
                // needs at least two children that each have an Image, or the error is logged.
                m_MusicButton.transform.GetChild(0).GetComponent<Image>().enabled = !isSoundOn;
                m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = isSoundOn;
            }
            catch (System.Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        /// <summary>
        /// 免費遊戲
        /// </summary>
        private void onClickFreeGame()
        {
            // Free game starts only when the root allows a spin; otherwise the click does nothing,
            // not even the sound.
            if (UIGame17Root.Get().canStartSpin())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
                UIGame17Root.Get().startLobbyFreeGame();
            }
        }

        /// <summary>
        /// 押注增減
        /// </summary>
        /// <param name="index"></param>
        private void onClickSelectBet(int index)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // index is a step of +1 or -1 from the plus and minus buttons, passed to
            // SetBetMoneyForSmallAmount.
            UIGame17Root.Get().SetBetMoneyForSmallAmount(index);
        }

        /// <summary>
        /// 選擇自動局數
        /// </summary>
        /// <param name="rounds"></param>
        private void onClickSelectAutoRounds(int rounds)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // The round count, for example 100, is passed unchanged to the root's
            // SetBetMoneyForBigAmount.
            UIGame17Root.Get().SetBetMoneyForBigAmount(rounds);
        }

        /// <summary>
        /// 特別處理[留下快速遊戲的設定]
        /// </summary>
        private void onClickSpecialForSkipAniButton()
        {
            if (UIGame17Root.Get().canStartSpin())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
                // Runs only while a spin is allowed, matching the gamble and free-game handlers.
                UIGame17Root.Get().setSpecialForFastAni();
            }
        }

        /// <summary>
        /// onClick 押注加金額
        /// </summary>
        private void OnClickIncreaseBet()
        {
            onClickSelectBet(1);
        }

        /// <summary>
        /// onClick 降低押注金額
        /// </summary>
        private void OnClickLowerBet()
        {
            onClickSelectBet(-1);
        }

        private void OnClickMute()
        {
            // Flips the effect mute state and updates the icon in the same call, so the icon
            // always matches the state it just set.
            if (LMMonoSingleton<SoundManager>.GetInstance().CheckEffIsMute())
            {
                LMMonoSingleton<SoundManager>.GetInstance().UnmuteEff();
                SetMuteButtonTextureVisble(true);
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().MuteEff();
                SetMuteButtonTextureVisble(false);
            }
        }

        /// <summary>
        /// 自動局數
        /// </summary>
        private void onClickAuto50()
        {
            onClickSelectAutoRounds(50);
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        private void OnDestroy()
        {
            // The first four buttons remove only this class's handler. The rest use
            // RemoveAllListeners, which clears every runtime listener on those buttons, including
            // any added by other code.
            if (m_LeaveButton != null)
                m_LeaveButton.onClick.RemoveListener(this.onClickLeave);

            if (m_MusicButton != null)
                m_MusicButton.onClick.RemoveListener(this.OnClickMute);

            if (m_BankButton != null)
                m_BankButton.onClick.RemoveListener(OnClickMachineBank);

            if (m_GambleButton != null)
                m_GambleButton.onClick.RemoveListener(onClickGamble);

            if (m_BetAddButton != null)
                m_BetAddButton.onClick.RemoveAllListeners();

            if (m_BetCutButton != null)
                m_BetCutButton.onClick.RemoveAllListeners();


            if (m_BetMenuButton != null)
                m_BetMenuButton.onClick.RemoveAllListeners();

            if (m_SpinButton != null)
                m_SpinButton.onClick.RemoveAllListeners();

            if (m_FreeGameButton != null)
                m_FreeGameButton.onClick.RemoveAllListeners();

            if (m_AutoButton != null)
                m_AutoButton.onClick.RemoveAllListeners();

            if (m_Auto50Button != null)
                m_Auto50Button.onClick.RemoveAllListeners();

            if (m_Auto100Button != null)
                m_Auto100Button.onClick.RemoveAllListeners();

            if (m_Auto200Button != null)
                m_Auto200Button.onClick.RemoveAllListeners();

            if (m_Auto500Button != null)
                m_Auto500Button.onClick.RemoveAllListeners();

            if (m_AutoStartButton != null)
                m_AutoStartButton.onClick.RemoveAllListeners();

            if (m_AutoStopButton != null)
                m_AutoStopButton.onClick.RemoveAllListeners();

            if (m_RuleOpenButton != null)
                m_RuleOpenButton.onClick.RemoveAllListeners();

            if (m_SpecialForSkipAniButton != null)
                m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// onClick 規則開關
        /// </summary>
        private void onClickOpenRule()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            UIGame17Root.Get().switchRuleInfo();
        }

        /// <summary>
        /// 建立押注選單按鈕
        /// </summary>
        /// <param name="bets"></param>
        internal void InitBetMenu(int[] bets)
        {
            // Clearing first stops repeated calls from stacking buttons. For null or empty bets,
            // or a missing prefab, the menu stays empty and the array stays null.
            ClearBetMenuButton();
            if (bets == null || bets.Length == 0)
                return;

            if (m_BetMenuButtonPrefab == null)
                return;

            _BetMenuButtons = new Button[bets.Length];
            // Iterating downward with sibling index bets.Length - i puts later bets ahead of
            // earlier ones. Example with 3 bets: bets[2] gets index 1, bets[1] gets index 2 and
            // bets[0] gets index 3.
            for (int i = bets.Length - 1; i >= 0; i--)
            {
                // The copy is needed because a for loop shares one variable across iterations;
                // without it every lambda would see the final value of i.
                int index = i;
                GameObject go = Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                // The object is named after its array position, matching the index its click
                // sends.
                go.name = i.ToString();
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.SetSiblingIndex(bets.Length - i);

                Button button = go.GetComponent<Button>();
                if (button == null)
                {
                    // When the prefab has no Button, the copy is destroyed.
                    Destroy(go);
                }
                else
                {
                    button.onClick.AddListener(() => onClickSelectMenuBet(index));
                    // The label shows the bet divided by 10 as a float, so 25 shows "2.5" and 100
                    // shows "10".
                    button.GetComponentInChildren<Text>().text = (bets[i] / 10f).ToString();
                    _BetMenuButtons[i] = button;
                }
            }
        }

        /// <summary>
        /// 轉軸按鈕 狀態 正常狀態
        /// </summary>
        internal void SetSpinBtnStateNormal()
        {
            // Hides the gray mask and restores interactable; it is the inverse of
            // SetSpinBtnStateGray.
            if (m_SpinButton != null)//改轉軸按鈕的狀態
            {
                try
                {
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    m_SpinButton.interactable = true;
                }
                catch (System.Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        /// <summary>
        /// 押注按鈕不可按
        /// </summary>
        internal void DisableStep()
        {
            // Locks the bet menu, plus and minus buttons together; the spin button is not
            // affected.
            SetStepMoreOrLess(false);
        }

        /// <summary>
        /// 轉軸按鈕 狀態 灰階
        /// </summary>
        internal void SetSpinBtnStateGray()
        {
            if (m_SpinButton != null)//改轉軸按鈕的狀態
            {
                try
                {
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
                    m_SpinButton.interactable = false;
                }
                catch (System.Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        /// <summary>
        /// 押注按鈕是否可按
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetStepMoreOrLess(bool isEnable)
        {
            // EnableStep and DisableStep both go through this method, so these three buttons
            // always share one interactable state.
            if (m_BetMenuButton != null)
                m_BetMenuButton.interactable = isEnable;

            if (m_BetCutButton != null)
                m_BetCutButton.interactable = isEnable;

            if (m_BetAddButton != null)
                m_BetAddButton.interactable = isEnable;
        }

        /// <summary>
        /// 押注UI顯示
        /// </summary>
        /// <param name="isActive"></param>
        internal void SetBetMenuRootActive(bool isActive)
        {
            // Shows or hides only the button that opens the menu, not the menu panel itself.
            if (m_BetMenuButton != null)
                m_BetMenuButton.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// onClick 關自動局數
        /// </summary>
        private void onClickStopAuto()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // Stopping auto play is left entirely to the root; this class changes button state
            // only when the root calls back.
            UIGame17Root.Get().stopAutoStart();
        }

        /// <summary>
        /// 切換左下角選單
        /// </summary>
        /// <param name="isNowDisable">強行關閉</param>
        internal void switchLeftButton(bool isNowDisable = false)
        {
            if (m_AutoRootGo != null)
            {
                // With isNowDisable true the panel always closes; otherwise the call toggles it,
                // so an open panel closes and a closed one opens.
                if (m_AutoRootGo.activeSelf || isNowDisable)
                {
                    m_AutoRootGo.SetActive(false);
                }
                else
                {
                    m_AutoRootGo.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 隱藏刷新按鈕
        /// </summary>
        /// <param name="isBtnShow"></param>
        internal void setRefreshButtonVisble(bool isBtnShow)
        {
            // Also drives the bank button, so this call replaces the visibility that MyStart set
            // from the login state.
            if (m_BankButton != null)
                m_BankButton.gameObject.SetActive(isBtnShow);
            if (m_RefreshButton != null)
                m_RefreshButton.gameObject.SetActive(isBtnShow);
        }

        /// <summary>
        /// 自動局數
        /// </summary>
        private void onClickAuto500()
        {
            onClickSelectAutoRounds(500);
        }

        /// <summary>
        /// 自動局數
        /// </summary>
        private void onClickAuto200()
        {
            onClickSelectAutoRounds(200);
        }

        /// <summary>
        /// onClick 刷新錢包金額
        /// </summary>
        private void OpRefreshWalletButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // Sound first, then the root reloads the wallet for the client.
            UIGame17Root.Get().RecoveryForClient();
        }

        /// <summary>
        /// 押注按鈕可按
        /// </summary>
        internal void EnableStep()
        {
            SetStepMoreOrLess(true);
        }

        /// <summary>
        /// 自動局數
        /// </summary>
        private void onClickAuto100()
        {
            onClickSelectAutoRounds(100);
        }

        /// <summary>
        /// onClick 比倍按鈕
        /// </summary>
        private void onClickGamble()
        {
            if (UIGame17Root.Get().canStartSpin())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
                // Enters the ratio mode only while a spin is allowed.
                UIGame17Root.Get().getInRatioModeForClient();
            }
        }

        /// <summary>
        /// 設定轉軸按鈕
        /// </summary>
        /// <param name="isAnim"></param>
        /// <param name="autoIndex"></param>
        /// <param name="fUseAnim"></param>
        internal void SetSpinAndAutoButtons(bool isAnim, int autoIndex, bool fUseAnim)
        {
            // Each helper has its own try/catch, so a failure in the spin button update does not
            // skip the auto button update.
            SetSpinButton(isAnim, autoIndex, fUseAnim);
            SetBasicButtonVisble(isAnim, autoIndex);
        }

        /// <summary>
        /// 遊戲外按鈕狀態顯示
        /// </summary>
        /// <param name="isAnim"></param>
        /// <param name="autoNum"></param>
        private void SetBasicButtonVisble(bool isAnim, int autoNum = 0)
        {
            try
            {
                // Example: autoNum 50 shows both start and stop, and the start button's
                // text_unknow child reads "(50)"; autoNum 0 hides both.
                m_AutoStopButton.gameObject.SetActive(autoNum > 0);
                m_AutoStartButton.gameObject.SetActive(autoNum > 0);
                m_AutoStartButton.transform.Find("text_unknow").GetComponent<Text>().text = "(" + autoNum.ToString() + ")";

                // The auto button reads the localized stop text while animating and the auto text
                // otherwise.
                m_AutoButton.GetComponentInChildren<Text>().text = isAnim ? LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_STOP) : LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME17_BUTTON_AUTO);
            }
            catch (System.Exception e)
            {
                Debug.LogError("set auto button error! " + e.Message);
            }
        }

        /// <summary>
        /// 押注UI隱藏
        /// </summary>
        internal void closeBetRoot()
        {
            // Closes the bet panel without checking whether it is open, unlike the toggle in
            // onClickShowBetMenu.
            if (m_BetRootGo != null)
                m_BetRootGo.SetActive(false);
        }

        /// <summary>
        /// onClick 自動局數
        /// </summary>
        private void onClickAuto()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            // Toggles the auto panel without forcing it closed.
            switchLeftButton();
        }

        /// <summary>
        /// onClick 開始自動局數
        /// </summary>
        private void onClickStartAuto()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK));
            UIGame17Root.Get().startAutoStart();
        }

        /// <summary>
        /// onClick 轉軸
        /// </summary>
        private void onClickSpin()
        {
            // The spin sound, which differs from the normal click, plays only when the root
            // reports that StartSpin succeeded.
            if (UIGame17Root.Get().StartSpin())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game17Sound.FIVEDRAGON_CLICK_SPIN));
            }
        }
    }
}
