/*
 * Drives the Game21 HUD in two parallel layouts, horizontal and vertical, and writes most texts,
 * toggles and animations to both copies at once. The owner calls Init, pushes state in through the
 * setters (room, periode, bet, win, level info, free-game counts) and runs the coroutines for the
 * level cross-fade, the free-game trigger, the free-game win and the level light sequence. Button
 * clicks go back out through the onBackEvent, onBetChangeByMenuEvent and onBetChangeBySideBtnEvent
 * delegates. Coroutine tweens are collected in _aniTwLst so Clear can kill them, while the win
 * counter tween is held apart in _winTextTw. Public level numbers are 1-based and the
 * ImageShowForLevel lists are indexed from 0.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
namespace Game21
{
    class UIGame21ForUI : MonoBehaviour
    {
        /// <summary>
        /// One level's background images plus its optional root, sprite and light objects. Entries
        /// at the same index in m_ImageForLevel and m_ImageForLevelV describe the same level in the
        /// two layouts.
        /// </summary>
        [Serializable]
        public class ImageShowForLevel
        {
            /// <summary>
            /// Must be non-null: SetShow, SetHide, ActShow and ActHide iterate it with no null
            /// check. The three objects below are null-checked here, but MoveLineStart uses the
            /// sprite and the light unchecked.
            /// </summary>
            public List<Image> m_BgImg;
            public GameObject m_LevelRootGo;
            public GameObject m_LevelSpriteGo;
            public GameObject m_LevelLightGo;

            /// <summary>
            /// Resets the level to the pose that MoveLineStart animates from. The sprite returns to
            /// scale 1, and the light returns to zero scale and no rotation so it grows from
            /// nothing. Background colors are left untouched.
            /// </summary>
            public void AniHideAct()
            {
                if (m_LevelRootGo != null)
                {
                    m_LevelRootGo.gameObject.SetActive(true);
                }

                if (m_LevelSpriteGo != null)
                {
                    m_LevelSpriteGo.SetActive(true);
                    m_LevelSpriteGo.transform.localScale = Vector3.one;
                }

                if (m_LevelLightGo != null)
                {
                    m_LevelLightGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    m_LevelLightGo.transform.localScale = Vector3.zero;
                }
            }

            /// <summary>
            /// Changes colors only and leaves the root's active state alone. The level is visible
            /// only if ShowLevelBg or AniHideAct has already activated its root.
            /// </summary>
            public void SetShow(Color a_BackGroundColor)
            {
                m_BgImg.ForEach(x => x.color = a_BackGroundColor);
            }

            /// <summary>
            /// Fades nothing: the colors snap at once and the root is then deactivated, which hides
            /// the sprite and the light with it.
            /// </summary>
            public void SetHide(Color a_BackGroundColor)
            {
                m_BgImg.ForEach(x => x.color = a_BackGroundColor);

                if (m_LevelRootGo != null)
                {
                    m_LevelRootGo.gameObject.SetActive(false);
                }
            }

            /// <summary>
            /// Sets the images to a_HideColor at once and fades them to a_ShowColor over
            /// m_UIChangeTime. The returned tweens go to the caller for tracking.
            /// </summary>
            public Tweener[] ActShow(Color a_ShowColor, Color a_HideColor)
            {
                // Creates one tween per image in m_BgImg order. An empty image list gives an empty
                // array.
                Tweener[] tws = new Tweener[m_BgImg.Count];
                for (int i = 0; i < m_BgImg.Count; ++i)
                {
                    m_BgImg[i].color = a_HideColor;
                    tws[i] = m_BgImg[i].DOColor(a_ShowColor, Game21Config.m_UIChangeTime);
                }
                return tws;
            }

            /// <summary>
            /// Mirrors ActShow: it snaps to the show color and fades to the hide color. The root
            /// stays active, so the faded-out images remain in the hierarchy.
            /// </summary>
            public Tweener[] ActHide(Color a_ShowColor, Color a_HideColor)
            {
                Tweener[] tws = new Tweener[m_BgImg.Count];
                for (int i = 0; i < m_BgImg.Count; ++i)
                {
                    m_BgImg[i].color = a_ShowColor;
                    tws[i] = m_BgImg[i].DOColor(a_HideColor, Game21Config.m_UIChangeTime);
                }
                return tws;
            }
        }

        [Header("Resource")]
        [SerializeField]
        private Color m_BGShowCol = Color.white;
        [SerializeField]
        private Color m_BGHideCol = new Color(1, 1, 1, 0);
        [SerializeField]
        private List<ImageShowForLevel> m_ImageForLevel = new List<ImageShowForLevel>();
        [SerializeField]
        private List<ImageShowForLevel> m_ImageForLevelV = new List<ImageShowForLevel>();

        ////////////////////////////////////////////////////////////////////////
        #region 横版
        [Header("Horizontal")]
        [SerializeField]
        private UISpriteAnimation m_LevelEliminateAni;//Unity Coding Required
        [SerializeField]
        private UISpriteAnimation m_FreeTriggerAni;//Unity Coding Required

        [SerializeField]
        private GameObject[] m_RootForPlayerMode;
        [SerializeField]
        private GameObject[] m_RootForViewMode;
        [SerializeField]
        private GameObject m_RootForFreeTrigger;
        [SerializeField]
        private GameObject m_RootForFreeGame;
        [SerializeField]
        private GameObject m_RootForFreeGameWin;
        [SerializeField]
        private GameObject m_BetMenuRoot;
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;
        [SerializeField]
        private GameObject m_BetMenuButtonGo;

        [SerializeField]
        private Text m_PeriodeIdText;
        [SerializeField]
        private Text m_RoomIdText;
        [SerializeField]
        private Text m_WinText;
        [SerializeField]
        private Text m_LevelInfoText;
        [SerializeField]
        private Text m_BetText;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeTriggerText;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeMultiText;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameCurText;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameTotalText;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameWinText;

        [SerializeField]
        private Button m_BackBtn;
        [SerializeField]
        private Button m_MusicBtn;
        [SerializeField]
        private Button m_RuleBtn;
        [SerializeField]
        private Button m_BetMenuRootBtn;
        [SerializeField]
        private Button m_BetReduceBtn;
        [SerializeField]
        private Button m_BetRaiseBtn;

        [SerializeField]
        private RectTransform m_FreeTriggerMoveRt;
        [SerializeField]
        private RectTransform m_FreeTriggerGrayRt;
        [SerializeField]
        private RectTransform m_FreeWinScaleRootRt;
        [SerializeField]
        private RectTransform m_FreeMulitTextLightRt;

        /// <summary>
        /// Starts empty. DestroyBetMenuButton sets it to null and SetBetMenuButtons rebuilds it
        /// with one slot per bet value.
        /// </summary>
        private Button[] _BetMenuButtons = new Button[0];
        /// <summary>
        /// Slot 0 holds the horizontal endless rotation and slot 1 the vertical one. Both are
        /// started by MoveLevelAction and killed at the start of its next call. Clear does not
        /// touch them.
        /// </summary>
        private Tweener[] _freeMultiLightTw = new Tweener[2];
        /// <summary>
        /// Holds tweens started by the coroutines so Clear can kill them midway. Each coroutine
        /// clears the list without killing anything once its own wait ends, which also drops tweens
        /// that another coroutine is still running.
        /// </summary>
        private List<Tweener> _aniTwLst = new List<Tweener>();

        /// <summary>
        /// Used as the grow target for both the light and the sprite in MoveLineStart.
        /// </summary>
        private Vector3 _lightMaxBig = new Vector3(1.2f, 1.2f, 1.2f);
        /// <summary>
        /// Anchored position, while DoFreeTrigger sets the mover's start in world space through
        /// position.
        /// </summary>
        private Vector2 _freemoveEndPst = new Vector2(3, 52);//转移位置
        private Vector3 _freemoveEndScale = new Vector3(2.5f, 2.5f, 2.5f); //转移后缩放
        private float _freeMoveTime = 1f; //转移时间
        private float _freeWinTextJumpTime = 2f; //赢钱跳动时间
        #endregion

        ////////////////////////////////////////////////////////////////////////
        #region 竖版
        [Space(10)]
        [Header("Vertical")]
        [SerializeField]
        private UISpriteAnimation m_LevelEliminateAniV;//Unity Coding Required
        [SerializeField]
        private UISpriteAnimation m_FreeTriggerAniV;//Unity Coding Required

        [SerializeField]
        private GameObject[] m_RootForPlayerModeV;
        [SerializeField]
        private GameObject[] m_RootForViewModeV;
        [SerializeField]
        private GameObject m_RootForFreeTriggerV;
        [SerializeField]
        private GameObject m_RootForFreeGameV;
        [SerializeField]
        private GameObject m_RootForFreeGameWinV;
        [SerializeField]
        private GameObject m_BetMenuRootV;
        [SerializeField]
        private GameObject m_BetMenuButtonPrefabV;
        [SerializeField]
        private GameObject m_BetMenuButtonGoV;

        [SerializeField]
        private Text m_PeriodeIdTextV;
        [SerializeField]
        private Text m_RoomIdTextV;
        [SerializeField]
        private Text m_WinTextV;
        [SerializeField]
        private Text m_LevelInfoTextV;
        [SerializeField]
        private Text m_BetTextV;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeTriggerTextV;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeMultiTextV;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameCurTextV;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameTotalTextV;
        [SerializeField]
        private Game17.UIGame17ImageNumberText m_FreeGameWinTextV;

        [SerializeField]
        private Button m_BackBtnV;
        [SerializeField]
        private Button m_MusicBtnV;
        [SerializeField]
        private Button m_RuleBtnV;
        [SerializeField]
        private Button m_BetMenuRootBtnV;
        [SerializeField]
        private Button m_BetReduceBtnV;
        [SerializeField]
        private Button m_BetRaiseBtnV;

        [SerializeField]
        private RectTransform m_FreeTriggerMoveRtV;
        [SerializeField]
        private RectTransform m_FreeTriggerGrayRtV;
        [SerializeField]
        private RectTransform m_FreeWinScaleRootRtV;
        [SerializeField]
        private RectTransform m_FreeMulitTextLightRtV;

        private Button[] _BetMenuButtonsV = new Button[0];
        #endregion

        /// <summary>
        /// Adds listeners without removing old ones. Calling this more than once makes each click
        /// fire its handler that many times.
        /// </summary>
        internal void Init()
        {
            // The integer literal binds to the long overload, so the text becomes "WIN " plus the
            // formatted zero. JumpCoin later parses this text and relies on the four-character
            // prefix.
            SetWin(0);
            // The mute icon is shown when music is off. OnMusicBtnClick keeps the same rule.
            SetMusicImage(!Game21Config.GetMusicOn());
            // The eliminate animations stay hidden until MoveLineStart turns them on.
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);

            m_BackBtn.onClick.AddListener(OnBackBtnClick);
            m_BackBtnV.onClick.AddListener(OnBackBtnClick);
            m_MusicBtn.onClick.AddListener(OnMusicBtnClick);
            m_MusicBtnV.onClick.AddListener(OnMusicBtnClick);
            m_RuleBtn.onClick.AddListener(OnRuleBtnClick);
            m_RuleBtnV.onClick.AddListener(OnRuleBtnClick);
            m_BetReduceBtn.onClick.AddListener(OnBetReduceBtnClick);
            m_BetReduceBtnV.onClick.AddListener(OnBetReduceBtnClick);
            m_BetRaiseBtn.onClick.AddListener(OnBetRaiseBtnClick);
            m_BetRaiseBtnV.onClick.AddListener(OnBetRaiseBtnClick);
            m_BetMenuRootBtn.onClick.AddListener(OnBetMenuRootBtnClick);
            m_BetMenuRootBtnV.onClick.AddListener(OnBetMenuRootBtnClick);
        }

        private void OnBetMenuRootBtnClick()
        {
            // Both menus follow the horizontal menu's state. If the two have drifted apart, one
            // click brings them back into step.
            bool t_IsActive = m_BetMenuRoot.activeSelf;
            m_BetMenuRoot.SetActive(!t_IsActive);
            m_BetMenuRootV.SetActive(!t_IsActive);
        }

        /// <summary>
        /// Every raise below is null-checked, so an unset delegate makes its click a no-op.
        /// </summary>
        internal System.Action onBackEvent;
        private void OnBackBtnClick()
        {
            if (onBackEvent != null)
            {
                onBackEvent();
            }
        }

        /// <summary>
        /// Receives the button's position in the array passed to SetBetMenuButtons, not the bet
        /// value shown on its label.
        /// </summary>
        internal System.Action<int> onBetChangeByMenuEvent;
        private void OnBetChangeByMenu(int a_Mut)
        {
            if (onBetChangeByMenuEvent != null)
            {
                onBetChangeByMenuEvent(a_Mut);
            }
        }

        /// <summary>
        /// Receives -1 from the reduce button and +1 from the raise button.
        /// </summary>
        internal System.Action<int> onBetChangeBySideBtnEvent;
        private void OnBetChangeBySideBtn(int a_Sign)
        {
            if (onBetChangeBySideBtnEvent != null)
            {
                onBetChangeBySideBtnEvent(a_Sign);
            }
        }

        internal void Clear()
        {
            // Kill without completion leaves each tweened value where it stopped. Coroutines are
            // not stopped here, so a running one resumes after its wait and keeps toggling
            // objects.
            _aniTwLst.ForEach(x => x.Kill());
            _aniTwLst.Clear();
            if (_winTextTw != null)
            {
                // Kill fires the OnKill callback, which already nulls the field. The next line
                // nulls it again in any case.
                _winTextTw.Kill(false);
                _winTextTw = null;
            }

            m_LevelEliminateAni.Stop();
            m_LevelEliminateAniV.Stop();
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
            m_RootForFreeGameWin.SetActive(false);
            m_RootForFreeGameWinV.SetActive(false);
        }

        private void DestroyBetMenuButton()
        {
            // Buttons are found through the live children of both roots, not the stored arrays.
            // Destroy takes effect at end of frame, so the old buttons stay in the hierarchy until
            // then.
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            // GetComponentsInChildren with the default includeInactive of false collects buttons
            // on active objects only, and includes a Button on the root itself if one is there.
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; ++i)
                {
                    Destroy(_BetMenuButtons[i].gameObject);
                }
            }
            _BetMenuButtons = null;
            _BetMenuButtonsV = m_BetMenuRootV.GetComponentsInChildren<Button>();
            for (int i = 0; i < _BetMenuButtonsV.Length; ++i)
            {
                Destroy(_BetMenuButtonsV[i].gameObject);
            }
            _BetMenuButtonsV = null;
        }

        internal void HideBetMenuRoot()
        {
            m_BetMenuRoot.gameObject.SetActive(false);
            m_BetMenuRootV.gameObject.SetActive(false);
        }

        internal void SetRoomId(string a_Message)
        {
            // The vertical copy reads the horizontal text, so both show "Room: " followed by the
            // id.
            m_RoomIdText.text = "Room: " + a_Message;
            m_RoomIdTextV.text = m_RoomIdText.text;
        }

        private void OnBetReduceBtnClick()
        {
            OnBetChangeBySideBtn(-1);
        }

        internal void SetPlayMode(bool a_IsPlayMode)
        {
            // The vertical arrays are indexed by the horizontal lengths, so each needs at least as
            // many entries as its horizontal partner.
            for (int i = 0; i < m_RootForPlayerMode.Length; ++i)
            {
                m_RootForPlayerMode[i].SetActive(a_IsPlayMode);
                m_RootForPlayerModeV[i].SetActive(a_IsPlayMode);
            }
            for (int i = 0; i < m_RootForViewMode.Length; ++i)
            {
                m_RootForViewMode[i].SetActive(!a_IsPlayMode);
                m_RootForViewModeV[i].SetActive(!a_IsPlayMode);
            }

            // Play mode shows the player roots and the bet menu button and enables the bet
            // steppers. View mode shows the view roots and turns all of these off.
            m_BetMenuButtonGo.SetActive(a_IsPlayMode);
            m_BetMenuButtonGoV.SetActive(a_IsPlayMode);

            m_BetReduceBtn.interactable = a_IsPlayMode;
            m_BetReduceBtnV.interactable = a_IsPlayMode;
            m_BetRaiseBtn.interactable = a_IsPlayMode;
            m_BetRaiseBtnV.interactable = a_IsPlayMode;
        }

        internal void MoveLevelAction(Game21ViewState a_ViewState, int a_ShowId)
        {
            // Every level is first reset to the hide color with its root off, the free-game roots
            // are turned off and the rotating lights are killed. ShowLevelBg then reactivates the
            // root of level a_ShowId.
            m_ImageForLevel.ForEach(x => x.SetHide(m_BGHideCol));
            m_ImageForLevelV.ForEach(x => x.SetHide(m_BGHideCol));
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
            m_RootForFreeGame.SetActive(false);
            m_RootForFreeGameV.SetActive(false);
            if (_freeMultiLightTw[0] != null)
            {
                _freeMultiLightTw[0].Kill(false);
                _freeMultiLightTw[0] = null;
            }
            if (_freeMultiLightTw[1] != null)
            {
                _freeMultiLightTw[1].Kill(false);
                _freeMultiLightTw[1] = null;
            }

            ShowLevelBg(a_ShowId);
            switch (a_ViewState)
            {
                case Game21ViewState.enGameState_Init:
                case Game21ViewState.enGameState_In_CommonGame:
                    // Converts the 1-based level to an index, so a_ShowId 3 colors entry 2. A
                    // value of 0 would give -1 and throw.
                    m_ImageForLevel[a_ShowId - 1].SetShow(m_BGShowCol);
                    m_ImageForLevelV[a_ShowId - 1].SetShow(m_BGShowCol);
                    SetSideBarBtnsActive(true);
                    break;
                case Game21ViewState.enGameState_In_SmallGame:
                    // Indexes the lists directly with m_FreeGameId, with no -1 adjustment, while
                    // the root reactivated above is still that of a_ShowId.
                    m_ImageForLevel[Game21Config.m_FreeGameId].SetShow(m_BGShowCol);
                    m_ImageForLevelV[Game21Config.m_FreeGameId].SetShow(m_BGShowCol);
                    SetSideBarBtnsActive(false);
                    m_RootForFreeGame.SetActive(true);
                    m_RootForFreeGameV.SetActive(true);
                    Vector3 t_RotateEnd = new Vector3(0, 0, 180);
                    m_FreeMulitTextLightRt.localRotation = Quaternion.Euler(Vector3.zero);
                    m_FreeMulitTextLightRtV.localRotation = Quaternion.Euler(Vector3.zero);
                    // Rotates from 0 to 180 degrees on Z in 3 seconds at constant speed. A loop
                    // count of -1 repeats forever, restarting from 0 each loop, until the next
                    // MoveLevelAction kills it.
                    _freeMultiLightTw[0] = m_FreeMulitTextLightRt.DORotate(t_RotateEnd, 3f).SetEase(Ease.Linear).SetLoops(-1);
                    _freeMultiLightTw[1] = m_FreeMulitTextLightRtV.DORotate(t_RotateEnd, 3f).SetEase(Ease.Linear).SetLoops(-1);
                    break;
                default:
                    break;
            }
        }

        internal void SetLevelInfo(int a_State, int a_ShowId)
        {
            // Example: a_State 2 and a_ShowId 5 give "2 / 5" in both layouts.
            string t_Message = string.Format("{0} / {1}", a_State, a_ShowId);
            m_LevelInfoText.text = t_Message;
            m_LevelInfoTextV.text = t_Message;
        }

        internal void SetWin(long a_Win)
        {
            // Writes the "WIN " prefix, which is exactly the four characters that JumpCoin strips
            // before parsing.
            m_WinText.text = "WIN " + UtilityMethodCollection.ToMoneyString((double)a_Win);
            m_WinTextV.text = m_WinText.text;
        }

        /// <summary>
        /// Serves as the per-step setter of the JumpCoin tween. It converts the float through
        /// Game21Config.GetLongValue before formatting.
        /// </summary>
        private void SetWin(float a_Win)
        {
            SetWin(Game21Config.GetLongValue(a_Win));
        }

        private void OnBetRaiseBtnClick()
        {
            OnBetChangeBySideBtn(1);
        }

        private void SetSideBarBtnsActive(bool a_IsEnable)
        {
            // Disabling the buttons also closes both bet menus. Enabling them does not reopen the
            // menus.
            m_BetMenuRootBtn.interactable = a_IsEnable;
            m_BetMenuRootBtnV.interactable = a_IsEnable;
            if (!a_IsEnable)
            {
                m_BetMenuRoot.SetActive(false);
                m_BetMenuRootV.SetActive(false);
            }
            m_BetReduceBtn.interactable = a_IsEnable;
            m_BetReduceBtnV.interactable = a_IsEnable;
            m_BetRaiseBtn.interactable = a_IsEnable;
            m_BetRaiseBtnV.interactable = a_IsEnable;
        }

        private void SetMusicImage(bool a_IsMute)
        {
            try
            {
                // Child 1 of each music button is taken as the mute icon. A missing child throws
                // and is only logged, and if the horizontal button throws, the vertical one is not
                // updated.
                m_MusicBtn.transform.GetChild(1).gameObject.SetActive(a_IsMute);
                m_MusicBtnV.transform.GetChild(1).gameObject.SetActive(a_IsMute);
            }
            catch (Exception ex)
            {
                Debug.LogError("change mute button image error ." + ex.Message);
            }
        }

        /// <summary>
        /// Reset to null by the OnKill callback. DOTween also fires OnKill when a tween auto-kills
        /// on completion, so the field returns to null once a count ends.
        /// </summary>
        private Tweener _winTextTw;
        private void SetWinTextTw2Zero()
        {
            _winTextTw = null;
        }

        /// <summary>
        /// a_CurLevel is 1-based. The matching level is reset to its pre-animation pose: root and
        /// sprite shown, light collapsed to zero scale and no rotation. Every other level is
        /// hidden. MoveLevelAction calls it before its switch, so the chosen level's
        /// root is active before its background color is set.
        /// </summary>
        internal void ShowLevelBg(int a_CurLevel)
        {
            // Converts to an index, for example level 3 becomes index 2. A level outside the
            // list's range matches no entry, so every level is hidden.
            a_CurLevel--;
            for (int i = 0; i < m_ImageForLevel.Count; ++i)
            {
                if (i == a_CurLevel)
                {
                    m_ImageForLevel[i].AniHideAct();
                    m_ImageForLevelV[i].AniHideAct();
                }
                else
                {
                    m_ImageForLevel[i].SetHide(m_BGHideCol);
                    m_ImageForLevelV[i].SetHide(m_BGHideCol);
                }
            }
        }

        /// <summary>
        /// Cross-fades two levels over m_UIChangeTime. Both levels are 1-based. The new level's
        /// images go from m_BGHideCol to m_BGShowCol and the old one's the other way.
        /// </summary>
        internal IEnumerator CrossFadeLevelBg(int a_CurLevel, int a_OldLevel)
        {
            a_CurLevel--;
            a_OldLevel--;
            // Example: a_CurLevel 2 and a_OldLevel 1 fade index 1 in and index 0 out. The tweens
            // go into _aniTwLst so Clear can cut the fade short.
            _aniTwLst.AddRange(m_ImageForLevel[a_CurLevel].ActShow(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevelV[a_CurLevel].ActShow(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevel[a_OldLevel].ActHide(m_BGShowCol, m_BGHideCol));
            _aniTwLst.AddRange(m_ImageForLevelV[a_OldLevel].ActHide(m_BGShowCol, m_BGHideCol));
            // Waits exactly the tween time and then drops the references without killing them.
            yield return new WaitForSeconds(Game21Config.m_UIChangeTime);
            _aniTwLst.Clear();
        }

        internal IEnumerator DoFreeTrigger(int a_ShowNum, Vector3 a_ShowPos, Vector3 a_ShowGrayPos)
        {
            // The horizontal mover and gray marker are placed at a_ShowPos and the vertical ones
            // at a_ShowGrayPos, both in world space.
            m_RootForFreeTrigger.SetActive(true);
            m_RootForFreeTriggerV.SetActive(true);
            m_FreeTriggerGrayRt.position = a_ShowPos;
            m_FreeTriggerGrayRt.gameObject.SetActive(true);
            m_FreeTriggerGrayRtV.position = a_ShowGrayPos;
            m_FreeTriggerGrayRtV.gameObject.SetActive(true);
            m_FreeTriggerMoveRt.position = a_ShowPos;
            m_FreeTriggerMoveRt.localScale = Vector3.one;
            m_FreeTriggerMoveRt.gameObject.SetActive(true);
            m_FreeTriggerMoveRtV.position = a_ShowGrayPos;
            m_FreeTriggerMoveRtV.localScale = Vector3.one;
            m_FreeTriggerMoveRtV.gameObject.SetActive(true);
            m_FreeTriggerAni.gameObject.SetActive(false);
            m_FreeTriggerAniV.gameObject.SetActive(false);
            m_FreeTriggerText.gameObject.SetActive(false);
            m_FreeTriggerTextV.gameObject.SetActive(false);
            // The mover travels to _freemoveEndPst and grows from 1 to 2.5 over _freeMoveTime,
            // which defaults to 1 second. The coroutine waits the same time before swapping the
            // mover for the trigger animation and the number.
            _aniTwLst.Add(m_FreeTriggerMoveRt.DOAnchorPos(_freemoveEndPst, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRt.DOScale(_freemoveEndScale, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRtV.DOAnchorPos(_freemoveEndPst, _freeMoveTime));
            _aniTwLst.Add(m_FreeTriggerMoveRtV.DOScale(_freemoveEndScale, _freeMoveTime));
            yield return new WaitForSeconds(_freeMoveTime);
            m_FreeTriggerMoveRt.gameObject.SetActive(false);
            m_FreeTriggerMoveRtV.gameObject.SetActive(false);
            m_FreeTriggerAni.gameObject.SetActive(true);
            m_FreeTriggerAni.Init(true);
            m_FreeTriggerAniV.gameObject.SetActive(true);
            m_FreeTriggerAniV.Init(true);
            m_FreeTriggerText.text = a_ShowNum.ToString();
            m_FreeTriggerTextV.text = m_FreeTriggerText.text;
            m_FreeTriggerText.gameObject.SetActive(true);
            m_FreeTriggerTextV.gameObject.SetActive(true);
            // The free multiplier display takes the trigger number, so the free game starts out
            // showing that value.
            m_FreeMultiText.text = m_FreeTriggerText.text;
            m_FreeMultiTextV.text = m_FreeTriggerText.text;
            // Holds for 3 seconds. With the defaults the whole trigger sequence lasts 4 seconds,
            // after which both trigger roots are hidden.
            yield return new WaitForSeconds(3f);
            _aniTwLst.Clear();
            m_RootForFreeTrigger.SetActive(false);
            m_RootForFreeTriggerV.SetActive(false);
        }

        internal void JumpCoin(long a_endValue)
        {
            // Killing the previous counter keeps two tweens from writing the win text at once. Its
            // OnKill callback nulls the field before it is reassigned below.
            if (_winTextTw != null)
            { _winTextTw.Kill(false); }
            StringBuilder t_BdStr = new StringBuilder(m_WinText.text);
            // Strips "WIN " and the thousands commas before parsing, so "WIN 1,234" becomes
            // "1234", which gives 1234. If parsing fails, t_StartValue is 0 and the count starts
            // from zero.
            t_BdStr.Remove(0, 4);
            t_BdStr.Replace(",", string.Empty);
            long t_StartValue = 0;
            long.TryParse(t_BdStr.ToString(), System.Globalization.NumberStyles.Number, null, out t_StartValue);
            // Counts as a float from the shown value to a_endValue over m_WinJumpTime. Each step
            // is written through SetWin(float) to both layouts.
            _winTextTw = DOTween.To(x => SetWin(x), (float)t_StartValue, (float)a_endValue, Game21Config.m_WinJumpTime).OnKill(SetWinTextTw2Zero);
        }

        internal void SetBetMenuButtons(int[] a_BetMenuButtonValues)
        {
            // Old buttons are destroyed before the input is checked, so a null or empty array
            // leaves the menu empty.
            DestroyBetMenuButton();
            if (a_BetMenuButtonValues == null || a_BetMenuButtonValues.Length == 0)
            {
                return;
            }

            if (m_BetMenuButtonPrefab == null)
            {
                return;
            }

            _BetMenuButtons = new Button[a_BetMenuButtonValues.Length];
            _BetMenuButtonsV = new Button[a_BetMenuButtonValues.Length];
            // Runs from the last value to the first. Example with three values and one other child
            // at index 0: i=2 gets sibling index 1, i=1 index 2 and i=0 index 3, so the last value
            // is listed first. Destroyed buttons still count as siblings until the end of the
            // frame.
            for (int i = a_BetMenuButtonValues.Length - 1; i >= 0; --i)
            {
                // The for variable is shared across iterations, so each listener captures this
                // per-iteration copy. Without it every button would report the final value of i.
                int index = i;
                GameObject t_Go = Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                t_Go.name = i.ToString();
                t_Go.SetActive(true);
                t_Go.transform.localScale = Vector3.one;
                t_Go.transform.SetSiblingIndex(a_BetMenuButtonValues.Length - i);
                Button t_Btn = t_Go.GetComponent<Button>();
                if (t_Btn == null)
                {
                    Destroy(t_Go);
                    // continue also skips the vertical copy, leaving both array slots for this
                    // value null.
                    continue;
                }

                t_Btn.onClick.AddListener(() => OnBetChangeByMenu(index));
                // The label shows the bet value, while the click reports index.
                t_Btn.GetComponentInChildren<Text>().text = a_BetMenuButtonValues[i].ToString();
                _BetMenuButtons[i] = t_Btn;

                // The portrait copy is made only when the portrait prefab slot is set.
                if (m_BetMenuButtonPrefabV != null)
                {
                    t_Go = Instantiate(m_BetMenuButtonPrefabV, m_BetMenuRootV.transform);
                    t_Go.name = i.ToString();
                    t_Go.SetActive(true);
                    t_Go.transform.localScale = Vector3.one;
                    t_Go.transform.SetSiblingIndex(a_BetMenuButtonValues.Length - i);
                    t_Btn = t_Go.GetComponent<Button>();
                    if (t_Btn == null)
                    {
                        Destroy(t_Go);
                        continue;
                    }

                    t_Btn.onClick.AddListener(() => OnBetChangeByMenu(index));
                    t_Btn.GetComponentInChildren<Text>().text = a_BetMenuButtonValues[i].ToString();
                    _BetMenuButtonsV[i] = t_Btn;
                }
            }
        }

        internal IEnumerator JumpFreeGameWin(long a_EndValue)
        {
            // Clear kills pending coroutine tweens and the win counter, and hides the trigger and
            // win roots before they are shown again.
            Clear();
            m_RootForFreeGameWin.SetActive(true);
            m_RootForFreeGameWinV.SetActive(true);
            m_FreeGameWinText.gameObject.SetActive(false);
            m_FreeGameWinTextV.gameObject.SetActive(false);
            m_FreeWinScaleRootRt.localScale = Vector3.zero;
            m_FreeWinScaleRootRtV.localScale = Vector3.zero;
            // The win panel grows from 0 to full scale in 1 second. The number then counts from 0
            // to a_EndValue over _freeWinTextJumpTime, which defaults to 2 seconds, and holds for
            // 3 seconds, for about 6 seconds in all.
            _aniTwLst.Add(m_FreeWinScaleRootRt.DOScale(Vector3.one, 1));
            _aniTwLst.Add(m_FreeWinScaleRootRtV.DOScale(Vector3.one, 1));
            yield return new WaitForSeconds(1);
            m_FreeGameWinText.gameObject.SetActive(true);
            m_FreeGameWinTextV.gameObject.SetActive(true);
            m_FreeGameWinText.text = "0";
            m_FreeGameWinTextV.text = "0";
            _aniTwLst.Add(m_FreeGameWinText.DoImageNumber(0, a_EndValue, _freeWinTextJumpTime));
            _aniTwLst.Add(m_FreeGameWinTextV.DoImageNumber(0, a_EndValue, _freeWinTextJumpTime));
            yield return new WaitForSeconds(_freeWinTextJumpTime);
            _aniTwLst.Clear();
            yield return new WaitForSeconds(3);
            m_RootForFreeGameWin.SetActive(false);
            m_RootForFreeGameWinV.SetActive(false);
        }

        internal void SetPeriodeId(long a_PeriodeId)
        {
            // Both layouts show "Periode: " followed by the id.
            m_PeriodeIdText.text = "Periode: " + a_PeriodeId.ToString();
            m_PeriodeIdTextV.text = m_PeriodeIdText.text;
        }

        internal void SetFreeMultiText(int a_Multi)
        {
            m_FreeMultiText.text = a_Multi.ToString();
            m_FreeMultiTextV.text = a_Multi.ToString();
        }

        internal void SetFreeGameCount(int a_Cur, int a_Total)
        {
            // Example: a_Cur 3 and a_Total 10 fill the current and total counters in both layouts.
            // Nothing checks that a_Cur stays within a_Total.
            m_FreeGameCurText.text = a_Cur.ToString();
            m_FreeGameCurTextV.text = a_Cur.ToString();
            m_FreeGameTotalText.text = a_Total.ToString();
            m_FreeGameTotalTextV.text = a_Total.ToString();
        }

        private void OnMusicBtnClick()
        {
            // Music on leads to banning it and showing the mute icon. Music off lifts the ban and
            // hides the icon.
            if (Game21Config.GetMusicOn())
            {
                Game21Config.SetMusicBan(true);
                SetMusicImage(true);
            }
            else
            {
                Game21Config.SetMusicBan(false);
                SetMusicImage(false);
            }
        }

        private void OnDestroy()
        {
            // Back, music and rule lose only this class's handlers. The bet stepper and menu root
            // buttons lose every listener, including any added elsewhere. The bet menu buttons
            // keep theirs.
            m_BackBtn.onClick.RemoveListener(OnBackBtnClick);
            m_BackBtnV.onClick.RemoveListener(OnBackBtnClick);
            m_MusicBtn.onClick.RemoveListener(OnMusicBtnClick);
            m_MusicBtnV.onClick.RemoveListener(OnMusicBtnClick);
            m_RuleBtn.onClick.RemoveListener(OnRuleBtnClick);
            m_RuleBtnV.onClick.RemoveListener(OnRuleBtnClick);
            _BetMenuButtons = null;
            _BetMenuButtonsV = null;
            m_BetReduceBtn.onClick.RemoveAllListeners();
            m_BetReduceBtnV.onClick.RemoveAllListeners();
            m_BetRaiseBtn.onClick.RemoveAllListeners();
            m_BetRaiseBtnV.onClick.RemoveAllListeners();
            m_BetMenuRootBtn.onClick.RemoveAllListeners();
            m_BetMenuRootBtnV.onClick.RemoveAllListeners();
        }

        private void OnRuleBtnClick()
        {
            // Plays the click sound through the sound and localization singletons, then opens the
            // rule page.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.LMString.BIRDSPARTY_BUTTON_CLICL));
            PageManager.OpenPage(PageManager.UIGame21RulePageName, false);
        }

        internal void SetBet(float a_Value)
        {
            // float.ToString uses the current culture, so the decimal separator depends on the
            // device.
            m_BetText.text = a_Value.ToString();
            m_BetTextV.text = m_BetText.text;
        }

        /// <summary>
        /// Starts from the pose AniHideAct sets. The light turns 0 to 180 degrees over the whole
        /// a_Time, while the light and sprite grow to 1.2 over m_UILevelScaleTime. Both then hold
        /// for m_UIShowLevelPlayTime and shrink to zero while the eliminate animation plays.
        /// m_LevelLightGo and m_LevelSpriteGo must be set for the level.
        /// </summary>
        internal IEnumerator MoveLineStart(int a_LevelIndex, float a_Time)
        {
            a_LevelIndex -= 1;
            float t_LeftTime = a_Time;
            _aniTwLst.Add(m_ImageForLevel[a_LevelIndex].m_LevelLightGo.transform.DOLocalRotate(new Vector3(0, 0, 180), a_Time));
            _aniTwLst.Add(m_ImageForLevelV[a_LevelIndex].m_LevelLightGo.transform.DOLocalRotate(new Vector3(0, 0, 180), a_Time));
            _aniTwLst.Add(m_ImageForLevel[a_LevelIndex].m_LevelLightGo.transform.DOScale(_lightMaxBig, Game21Config.m_UILevelScaleTime));
            _aniTwLst.Add(m_ImageForLevelV[a_LevelIndex].m_LevelLightGo.transform.DOScale(_lightMaxBig, Game21Config.m_UILevelScaleTime));
            _aniTwLst.Add(m_ImageForLevel[a_LevelIndex].m_LevelSpriteGo.transform.DOScale(_lightMaxBig, Game21Config.m_UILevelScaleTime));
            _aniTwLst.Add(m_ImageForLevelV[a_LevelIndex].m_LevelSpriteGo.transform.DOScale(_lightMaxBig, Game21Config.m_UILevelScaleTime));
            // t_LeftTime is what remains of a_Time after the grow and the hold. Example: a_Time 5,
            // scale 0.5 and play 2 leave 2.5, so the shrink and the eliminate animation start at
            // 2.5 seconds and the animation stops at 5.
            t_LeftTime -= Game21Config.m_UILevelScaleTime;
            yield return new WaitForSeconds(Game21Config.m_UILevelScaleTime);
            t_LeftTime -= Game21Config.m_UIShowLevelPlayTime;
            yield return new WaitForSeconds(Game21Config.m_UIShowLevelPlayTime);
            _aniTwLst.Add(m_ImageForLevel[a_LevelIndex].m_LevelLightGo.transform.DOScale(Vector3.zero, Game21Config.m_UILevelScaleTime));
            _aniTwLst.Add(m_ImageForLevelV[a_LevelIndex].m_LevelLightGo.transform.DOScale(Vector3.zero, Game21Config.m_UILevelScaleTime));
            _aniTwLst.Add(m_ImageForLevel[a_LevelIndex].m_LevelSpriteGo.transform.DOScale(Vector3.zero, Game21Config.m_UILevelScaleTime));
            _aniTwLst.Add(m_ImageForLevelV[a_LevelIndex].m_LevelSpriteGo.transform.DOScale(Vector3.zero, Game21Config.m_UILevelScaleTime));
            m_LevelEliminateAni.gameObject.SetActive(true);
            m_LevelEliminateAniV.gameObject.SetActive(true);
            m_LevelEliminateAni.Init(true);
            m_LevelEliminateAniV.Init(true);
            // The shrink lasts m_UILevelScaleTime, so the sprite and light finish shrinking before
            // the stop only when the remainder is at least that long.
            yield return new WaitForSeconds(t_LeftTime);
            m_LevelEliminateAni.Stop();
            m_LevelEliminateAniV.Stop();
            m_LevelEliminateAni.gameObject.SetActive(false);
            m_LevelEliminateAniV.gameObject.SetActive(false);
        }
    }
}
