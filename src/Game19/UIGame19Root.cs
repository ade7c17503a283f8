using UnityEngine;

namespace Game19
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame19Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame19Root Get()
        {
            return FindObjectOfType<UIGame19Root>();
        }

        public int GetLogicSeq()
        {
            return logicSeq;
        }
    }
}
