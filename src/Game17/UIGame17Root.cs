using UnityEngine;

namespace Game17
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame17Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame17Root Get()
        {
            return FindObjectOfType<UIGame17Root>();
        }

        public int getLogicSeq()
        {
            return logicSeq;
        }
    }
}
