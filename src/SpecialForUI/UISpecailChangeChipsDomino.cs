
/*
 * Switches a set of UI objects between a chips look and a normal look, based on a saved coin-mode
 * preference. In chips mode it also asks the domino room page to pick a custom coin. Start reads
 * the preference once through CheckIsChange and stores it in _isChange. ApplyChange then acts on
 * that stored flag, and both steps are virtual so a subclass can replace either one.
 */
namespace SpecialForUI
{
    using System.Collections.Generic;
    using UnityEngine;
    public class UISpecailChangeChipsDomino : MonoBehaviour
    {
        public UIRoomDuominoPage dominoRoomPage;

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
            // The two lists mirror each other: show-list objects are active only in chips mode,
            // and hide-list objects only outside it.
            m_ShowLst.ForEach(a => { a.SetActive(_isChange); });
            m_HideLst.ForEach(a => { a.SetActive(!_isChange); });

            // The coin click happens only in chips mode with a page assigned; without a page, the
            // visibility toggle above still runs.
            if (_isChange&& dominoRoomPage!= null)
            {
                dominoRoomPage.OnCustomCoinClick("5");
            }
        }

        protected virtual bool CheckIsChange()
        {
            // Starts false, so any ChangeType value without a branch leaves the UI in its normal
            // state.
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
            // With no stored value, the default equals GameConst.COIN_MODE_COINS (coins), so an unset key
            // counts as the switch being off.
            int val = PlayerPrefs.GetInt(GameConst.KEY_COIN_MODE, GameConst.COIN_MODE_COINS);
            return val == GameConst.COIN_MODE_CHIPS;
        }
    }
}
