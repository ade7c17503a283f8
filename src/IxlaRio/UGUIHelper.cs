/*
 * Keeps the ixlario page prefab references assigned in the Inspector and returns each one through
 * its own getter. Callers pass a returned prefab to InstantiateObject, which hands it to
 * PageManager.InstantiatePage, and can then make the resulting object visible with SetActive.
 */
using UnityEngine;

namespace IxlaRio
{
    /// <summary>
    /// Scene singleton that holds the ixlario page prefabs assigned in the Inspector.
    /// </summary>
    public class UGUIHelper : LMMonoSingleton<UGUIHelper>
    {

        /// <summary>
        /// Each getter returns the serialized reference as it is, so a slot left empty in the
        /// Inspector comes back as null.
        /// </summary>
        [SerializeField]
        private GameObject m_IxlaRioPagePrefab;
        public GameObject GetUIIxlaRioPage() { return m_IxlaRioPagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioChatPagePrefab;
        public GameObject GetUIIxlaRioChatPage() { return m_IxlaRioChatPagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioConfirmPagePrefab;
        public GameObject GetUIIxlaRioConfirmPage() { return m_IxlaRioConfirmPagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioHistoryPagePrefab;
        public GameObject GetUIIxlaRioHistoryPage() { return m_IxlaRioHistoryPagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioJackpotPagePrefab;
        public GameObject GetUIIxlaRioJackpotPage() { return m_IxlaRioJackpotPagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioProfilePagePrefab;
        public GameObject GetUIIxlaRioProfilePage() { return m_IxlaRioProfilePagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioTopTipPagePrefab;
        public GameObject GetUIIxlaRioTopTipPage() { return m_IxlaRioTopTipPagePrefab; }

        [SerializeField]
        private GameObject m_IxlaRioRulesPagePrefab;
        public GameObject GetUIIxlaRioRulesPage() { return m_IxlaRioRulesPagePrefab; }

        /// <summary>
        /// 动态实例化
        /// </summary>
        public static GameObject InstantiateObject(GameObject prefab) =>  PageManager.InstantiatePage(prefab);
        /// <summary>
        /// This only switches an object on and has no way to switch it off. A null argument throws
        /// a NullReferenceException.
        /// </summary>
        public static void SetActive(GameObject go) => go.SetActive(true);

        #region 以前的代码
        /// <summary>
        /// Name string for the ixlario room page, kept in the region of older code.
        /// </summary>
        public static string S_ROOMPAGE_IXLARIO = "IxlaRioRoomPage";
        #endregion
    }
}
