using UnityEngine;

namespace Game21
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame21Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame21Root Get()
        {
            return FindObjectOfType<UIGame21Root>();
        }

        public int getLogicSeq()
        {
            return logicSeq;
        }
    }
}
