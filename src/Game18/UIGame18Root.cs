using UnityEngine;

namespace Game18
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame18Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame18Root Get()
        {
            return FindObjectOfType<UIGame18Root>();
        }

        public int getLogicSeq()
        {
            return logicSeq;
        }
    }
}
