/*
 * Shows one player's avatar, name and chip balance in two parallel widget sets, a landscape and a
 * portrait one, and keeps both in step from the same fields. Init fills everything and shows the
 * balance at once. AddChipsWithJump and ReduceChips change the local count and roll the labels
 * from the number on screen to the new one. AddChipsQuietly and SetServerChips only store values
 * until RefreshChips or SyncChipsFromServer puts them on the labels. Labels show the count divided
 * by the root's chips rate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    internal sealed class UIGame21PlayerInfo : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField] private GameObject m_PlayerRoot;
        [SerializeField] private GameObject m_PlayModeRoot;
        [SerializeField] private GameObject m_ViewModeRoot;
        [SerializeField] private Image m_PlayerHeadImg;
        [SerializeField] private Text m_PlayerChipsText;
        [SerializeField] private Text m_PlayerNameText;
        [SerializeField] private Text m_PlayerNameInViewModeText;

        [Header("Vertical")]
        [SerializeField] private GameObject m_PlayerRootV;
        [SerializeField] private GameObject m_PlayModeRootV;
        [SerializeField] private GameObject m_ViewModeRootV;
        [SerializeField] private Image m_PlayerHeadImgV;
        [SerializeField] private Text m_PlayerChipsTextV;
        [SerializeField] private Text m_PlayerNameTextV;
        [SerializeField] private Text m_PlayerNameInViewModeTextV;
        
        private string _curIcon = string.Empty;
        /// <summary>
        /// Server balance is only cached here. It replaces the local count only when
        /// SyncChipsFromServer is called.
        /// </summary>
        private long _curChipsCountFromServer;
        /// <summary>
        /// Local balance in raw units, before dividing by the chips rate; ReduceChips keeps it from
        /// going below zero.
        /// </summary>
        private long _curChipsCount;
        /// <summary>
        /// Balance as displayed, for example 12345 with a rate of 100 gives 123 after integer
        /// division; the completion callbacks write this value as the final text.
        /// </summary>
        private long _chipsCountForShow;

        /// <summary>
        /// Kept so a new roll or an immediate refresh can kill the running one first; each is
        /// cleared in its completion callback.
        /// </summary>
        private Tweener _textJumpTweener;
        private Tweener _textJumpTweenerV;


        
        internal void AddChipsWithJump(long amount)
        {
            Debug.Log(LogFormat.Tag(1, "before add chips count is " + amount + " total is " + _curChipsCount));

            // Zero or negative amounts are only logged, and the label is left alone.
            if (amount > 0)
            {
                _curChipsCount += amount;
                PlayChipsJump();
            }
            
            Debug.Log(LogFormat.Tag(2, "after add chips count is " + amount + " total is " + _curChipsCount));
        }

        internal void SetHeadIcon(string icon)
        {
            int num = 0;
            // A null or empty icon falls back to head index 0; any other string must parse as an
            // integer or int.Parse throws.
            if (icon == null || (icon != null && icon.Length == 0)) num = 0;
            else num = int.Parse(icon);

            Sprite sprite = PageManager.GetHeadSprite(num);
            // The portrait image is only set when a sprite was found and the landscape image
            // exists.
            if (sprite != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = sprite;

                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = sprite;
                }
            }
        }

        /// <summary>
        /// All four roots are used without null checks, so each must be assigned before this is
        /// called.
        /// </summary>
        internal void SetPlayMode(bool isPlaying)
        {
            m_PlayModeRoot.gameObject.SetActive(isPlaying);
            m_PlayModeRootV.gameObject.SetActive(isPlaying);
            
            m_ViewModeRoot.gameObject.SetActive(!isPlaying);
            m_ViewModeRootV.gameObject.SetActive(!isPlaying);
        }

        internal void Show()
        {
            if (m_PlayerRoot != null)
            {
                m_PlayerRoot.SetActive(true);
            }

            if (m_PlayerRootV != null)
            {
                m_PlayerRootV.SetActive(true);
            }
        }

        internal void SetServerChips(long chips)
        {
            _curChipsCountFromServer = chips;
        }

        private void ShowChipsImmediately()
        {
            // The chips rate must be nonzero, since integer division by zero throws.
            _chipsCountForShow = _curChipsCount / UIGame21Root.Get().GetChipsRate();

            // Killing a roll this way does not fire its OnComplete, so an old roll cannot later
            // overwrite the text written below.
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }
            
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }

            if (m_PlayerChipsText != null)
            {
                m_PlayerChipsText.text = UtilityMethodCollection.ToMoneyString((double)_chipsCountForShow);
            }
            
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = UtilityMethodCollection.ToMoneyString((double)_chipsCountForShow);
            }
        }

        internal void Hide()
        {
            if (m_PlayerRoot != null)
            {
                m_PlayerRoot.SetActive(false);
            }
            
            if (m_PlayerRootV != null)
            {
                m_PlayerRootV.SetActive(false);
            }
        }

        /// <summary>
        /// Changes the count without touching the label. Call RefreshChips later to show it.
        /// </summary>
        internal void AddChipsQuietly(long amount)
        {
            Debug.Log(LogFormat.Tag(1, "before add chips count is " + amount + " total is " + _curChipsCount));

            if (amount > 0)
            {
                _curChipsCount += amount;
            }
            
            Debug.Log(LogFormat.Tag(2, "after add chips count is " + amount + " total is " + _curChipsCount));
        }

        internal bool HasEnoughChips(long amount)
        {
            // A negative amount counts as not enough, while an amount equal to the balance passes:
            // with 500 chips, 500 returns true and 501 returns false.
            if (amount < 0 || amount > _curChipsCount) return false;
            return true;
        }

        internal void ReduceChips(long amount)
        {
            Debug.Log(LogFormat.Tag(1, "before reduce chips count is " + amount + " total is " + _curChipsCount));

            if (amount > 0)
            {
                _curChipsCount -= amount;
                // Clamps an overdraw, so a balance of 300 reduced by 500 ends at 0, not -200.
                if (_curChipsCount < 0)
                {
                    _curChipsCount = 0;
                }
                PlayChipsJump();
            }
            
            Debug.Log(LogFormat.Tag(2, "after reduce chips count is " + amount + " total is " + _curChipsCount));
        }

        /// <summary>
        /// The default writes the text at once with no roll.
        /// </summary>
        internal void RefreshChips(bool animate = false)
        {
            if (animate)
            {
                PlayChipsJump();
            }
            else
            {
                ShowChipsImmediately();
            }
        }

        /// <summary>
        /// Show runs first, then the icon, the names and an unanimated refresh, so the starting
        /// balance appears without rolling from the old text. Both landscape name texts and the
        /// portrait view-mode text are written without null checks.
        /// </summary>
        internal void Init(string icon, long chips, string playerName)
        {
            Show();

            _curIcon = icon;
            _curChipsCount = chips;
            SetHeadIcon(_curIcon);
            m_PlayerNameText.text = playerName;
            
            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = playerName;
            }
            
            m_PlayerNameInViewModeText.text = playerName;
            m_PlayerNameInViewModeTextV.text = playerName;
            RefreshChips();
        }

        /// <summary>
        /// Writes the exact formatted target once the roll ends, and clears the field so later
        /// calls skip killing it.
        /// </summary>
        private void OnChipsJumpVComplete()
        {
            _textJumpTweenerV = null;
            m_PlayerChipsTextV.text = UtilityMethodCollection.ToMoneyString((double)_chipsCountForShow);
        }

        private void OnChipsJumpComplete()
        {
            _textJumpTweener = null;
            m_PlayerChipsText.text = UtilityMethodCollection.ToMoneyString((double)_chipsCountForShow);
        }

        internal void SyncChipsFromServer(bool animate)
        {
            // Drops any local changes made since the last SetServerChips; if that was never
            // called, the balance becomes 0.
            _curChipsCount = _curChipsCountFromServer;
            RefreshChips(animate);
        }

        private void PlayChipsJump()
        {
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }
            
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }

            // The target is computed before the old text is read, and both rolls head for this
            // same value.
            _chipsCountForShow = _curChipsCount / UIGame21Root.Get().GetChipsRate();
            
            // The old value is read back from the landscape text (the portrait one when there is
            // none) with commas stripped, so the roll starts from what is on screen. If parsing
            // fails, chipsNum is 0 and the roll starts from zero. Both texts roll from this value.
            long.TryParse((m_PlayerChipsText ? m_PlayerChipsText : m_PlayerChipsTextV).text.Replace(",", string.Empty), System.Globalization.NumberStyles.Number, null, out var chipsNum);
            if (m_PlayerChipsText)
            {
                // The callback is attached to each tweener separately, so each text gets its final
                // value when its own roll finishes.
                _textJumpTweener = m_PlayerChipsText.DoTextNumber(chipsNum, _chipsCountForShow).OnComplete(new TweenCallback(OnChipsJumpComplete));
            }

            if (m_PlayerChipsTextV)
            {
                _textJumpTweenerV = m_PlayerChipsTextV.DoTextNumber(chipsNum, _chipsCountForShow).OnComplete(new TweenCallback(OnChipsJumpVComplete));
            }
        }
    }
}
