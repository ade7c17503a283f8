using UnityEngine;

namespace Game13
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame13Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame13Root Get()
        {
            return FindObjectOfType<UIGame13Root>();
        }

        public int GetLogicSeq()
        {
            return logicSeq;
        }
    }
}
