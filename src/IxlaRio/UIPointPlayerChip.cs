using UnityEngine;

namespace IxlaRio
{
    /// <summary>A seat's chips in the table's UI.</summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        /// <summary>Where a seat's chips fly: into the pot, or back to the seat.</summary>
        public enum FlyTarget
        {
            Pot,
            Seat,
        }
    }
}
