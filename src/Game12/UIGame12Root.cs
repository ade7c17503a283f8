using UnityEngine;

namespace Game12
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame12Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame12Root Get()
        {
            return FindObjectOfType<UIGame12Root>();
        }

        public int GetLogicSeq()
        {
            return logicSeq;
        }
    }
}
