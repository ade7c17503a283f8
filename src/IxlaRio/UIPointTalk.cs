using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>A seat's chat bubble: a phrase, or an emote when the text is the number of one of the faces.</summary>
    public class UIPointTalk : MonoBehaviour
    {
        [SerializeField] private Text mText;
        [SerializeField] private Image mFace;

        public void ShowTalk(bool show, string text, Sprite[] faces)
        {
            gameObject.SetActive(show);
            int face = -1;
            bool isFace = faces != null && int.TryParse(text, out face) && face >= 0 && face < faces.Length;
            mFace.gameObject.SetActive(isFace);
            if (isFace)
            {
                mFace.sprite = faces[face];
            }
            mText.text = isFace ? string.Empty : text;
        }
    }
}
