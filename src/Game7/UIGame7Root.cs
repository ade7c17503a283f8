using UnityEngine;

namespace Game7
{
    /// <summary>The root of the roulette table scene, as the heartbeat asks it for its logic sequence.</summary>
    public class UIGame7Root : MonoBehaviour
    {
        public static UIGame7Root Instance
        {
            get { return FindObjectOfType<UIGame7Root>(); }
        }

        public int LogicSeq { get; private set; }
    }
}
