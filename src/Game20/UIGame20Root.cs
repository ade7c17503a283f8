using UnityEngine;

namespace Game20
{
    /// <summary>The root of the game's table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame20Root : MonoBehaviour
    {
        private int logicSeq;

        public static UIGame20Root Get()
        {
            return FindObjectOfType<UIGame20Root>();
        }

        public int GetLogicSeq()
        {
            return logicSeq;
        }
    }
}
