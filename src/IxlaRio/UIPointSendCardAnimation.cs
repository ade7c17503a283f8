using UnityEngine;

namespace IxlaRio
{
    /// <summary>The animation of tiles dealt to a seat in the table's UI.</summary>
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        [SerializeField] private Animator mAnimator;

        public void PlaySendCard()
        {
            gameObject.SetActive(true);
            mAnimator.Play("SendCard");
        }

        public void StopSendCard()
        {
            gameObject.SetActive(false);
        }
    }
}
