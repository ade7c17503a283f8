/*
 * Shows or hides two lists of GameObjects depending on whether the saved coin mode is chips. Start
 * computes _isChange once through CheckIsChange and then calls ApplyChange. Both methods are
 * virtual, and UISpecialChangeBGScp overrides ApplyChange and reuses the stored flag. The
 * preference is read only in Start, so changing it later has no effect on an instance that has
 * already started.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpecialForUI
{
    public class UISpecialChangeScp : MonoBehaviour
    {
        /// <summary>
        /// 转变类型
        /// </summary>
        public enum ChangeType
        {
            Type_Chips,     //筹码
        }

        [SerializeField]
        private ChangeType m_ChangeType;

        [SerializeField]
        private List<GameObject> m_ShowLst = new List<GameObject>();

        [SerializeField]
        private List<GameObject> m_HideLst = new List<GameObject>();

        protected bool _isChange;

        protected virtual void Start()
        {
            _isChange = CheckIsChange();
            ApplyChange();
        }

        protected virtual void ApplyChange()
        {
            // Each object in the show list gets the flag and each in the hide list gets its
            // inverse, so exactly one of the two groups is visible.
            m_ShowLst.ForEach(a => { a.SetActive(_isChange); });
            m_HideLst.ForEach(a => { a.SetActive(!_isChange); });
        }

        protected virtual bool CheckIsChange()
        {
            // Defaults to false, so a ChangeType without a branch keeps the normal state.
            bool result = false;
            if (m_ChangeType == ChangeType.Type_Chips)
            {
                result = CheckChipsIsOpen();
            }

            return result;
        }

        /// <summary>
        /// 筹码转换是否打开
        /// </summary>
        /// <returns></returns>
        protected virtual bool CheckChipsIsOpen()
        {
            int val = PlayerPrefs.GetInt(GameConst.KEY_COIN_MODE, GameConst.COIN_MODE_COINS);
            // The result is true when the stored value equals GameConst.COIN_MODE_CHIPS (chips); a missing key reads
            // as GameConst.COIN_MODE_COINS (coins), the switch being off.
            return val == GameConst.COIN_MODE_CHIPS;
        }
    }
}
