/*
 * Extends the chips switch so a target Image also swaps sprite and image type between a normal and
 * a chips version. The change is applied once in Start through the base class and again from
 * Update a few frames later, both times using the same stored _isChange flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SpecialForUI
{
    public class UISpecialChangeBGScp : UISpecialChangeScp
    {
        [SerializeField]
        private Image m_TargetImg;

        [SerializeField]
        private Sprite m_NormalBGImgSpt;
        [SerializeField]
        private Image.Type m_NormalBGImgSptType;

        [SerializeField]
        private Sprite m_ChangeBGImgSpt;
        [SerializeField]
        private Image.Type m_ChangeBGImgSptType;

        private int _invokeTime;

        protected override void Start()
        {
            base.Start();
            // Plans a second ApplyChange after frame start+3, so it runs on the first frame past that,
            // for example frame 104 if Start ran on frame 100.
            _invokeTime = Time.frameCount + 3;
        }

        private void Update()
        {
            // A value of 0 means no reapply is pending, and clearing it before the call keeps the
            // second ApplyChange to one run.
            if(_invokeTime != 0 && _invokeTime < Time.frameCount)
            {
                _invokeTime = 0;
                ApplyChange();
            }
        }

        protected override void ApplyChange()
        {
            base.ApplyChange();

            // If the image or either sprite is unassigned, only the base show/hide lists change.
            if(m_TargetImg ==null || m_NormalBGImgSpt == null || m_ChangeBGImgSpt == null)
            {
                return;
            }

            m_TargetImg.sprite = _isChange ? m_ChangeBGImgSpt : m_NormalBGImgSpt;
            // The image type follows the same flag as the sprite, so each sprite is drawn with its
            // own configured type.
            m_TargetImg.type = _isChange ? m_ChangeBGImgSptType : m_NormalBGImgSptType;
        }
    }
}
