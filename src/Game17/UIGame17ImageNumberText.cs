/*
 * Shows a non-negative number as a row of child Images, using each character's digit value as an
 * index into the sprite array. The text setter right-aligns the digits, hides unused leading
 * places and toggles two comma objects by digit count. The paddedText setter fills every place,
 * padding with leading zeros. Both setters store the raw string, which both getters return.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    sealed class UIGame17ImageNumberText : MonoBehaviour
    {
        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                SetValueRightAligned(value);
                // The string is stored even when the draw call returned early, so the getter can
                // differ from what is shown.
                _text = value;
            }
        }
        public string paddedText
        {
            get
            {
                return _text;
            }
            set
            {
                SetValue(value);
                _text = value;
            }
        }
        [SerializeField] Image[] m_TextImgChilds = null;
        [SerializeField] Sprite[] m_TextImageSpts = null;
        [SerializeField] GameObject m_CommaLeftGo = null;
        [SerializeField] GameObject m_CommaRightGo = null;
        string _text = string.Empty;

        public void SetValue(long value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null)
                return;

            if (value < 0)
                return;

            SetValue(value.ToString());
        }
        public void SetValue(string value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null)
                return;

            if (string.IsNullOrEmpty(value))
                return;

            // 음수 분기
            if (value.StartsWith("-"))
                value = string.Empty;

            // A negative string was cleared above, so PadLeft turns it into all zeros here.
            int maxPlaceCount = m_TextImgChilds.Length;
            // With 4 places, "42" becomes "0042". A longer string is not cut, so only its leftmost
            // maxPlaceCount characters are drawn.
            value = value.PadLeft(maxPlaceCount, '0');

            for (int i = 0; i < maxPlaceCount; ++i)
            {
                int number = value[i] - '0';
                // A non-digit character falls outside this range and leaves that place's earlier
                // sprite unchanged.
                if (0 <= number && number < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[number];
                }
            }
        }

        public void SetValueRightAligned(string value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null)
                return;

            if (string.IsNullOrEmpty(value))
                return;

            // 음수 분기
            if (value.StartsWith("-"))
                value = string.Empty;

            // A cleared negative string gives remainCnt 0, which hides every place and both
            // commas.
            int maxPlaceCount = m_TextImgChilds.Length;
            int remainCnt = value.Length;
            if (m_CommaLeftGo != null)
            {
                // "1234" shows only the right comma, and "1234567" shows both.
                m_CommaLeftGo.SetActive(value.Length >= 7);
            }
            if (m_CommaRightGo != null)
            {
                m_CommaRightGo.SetActive(value.Length >= 4);
            }

            // With 5 places and "123", places 4, 3 and 2 get 3, 2 and 1, and places 1 and 0 are
            // hidden. Extra leading characters are dropped.
            for (int i = maxPlaceCount - 1; 0 <= i; --i)
            {
                if (remainCnt <= 0)
                {
                    m_TextImgChilds[i].gameObject.SetActive(false);
                }
                else
                {
                    m_TextImgChilds[i].gameObject.SetActive(true);

                    int number = value[remainCnt - 1] - '0';
                    if (0 <= number && number < m_TextImageSpts.Length)
                    {
                        m_TextImgChilds[i].sprite = m_TextImageSpts[number];
                    }
                    --remainCnt;
                }
            }
        }

    } // class UIGame17ImageNumberText
} // namespace Game17
