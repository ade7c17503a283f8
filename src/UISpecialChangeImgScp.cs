/*
 * Replaces up to five scene images with sprites fetched for a game id from Boot. This happens once
 * in Start and only if login has already succeeded. When the game id is left empty, the active
 * scene's name is used instead.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class UISpecialChangeImgScp : MonoBehaviour
{
    [SerializeField]
    private string m_GameId = string.Empty;

    [Header("horizontal")]
    [SerializeField]
    private Image m_ChangeBgImg;
    [SerializeField]
    private Image m_ChangeTable0Img;
    [SerializeField]
    private Image m_ChangeTable1Img;
    [SerializeField]
    private Image m_ChangeChairImg;

    [Header("Vertical")]
    [SerializeField]
    private Image m_ChangeBgImgV;


    private void Start()
    {
        if (string.IsNullOrEmpty(m_GameId))
        {
            // With an empty id, the scene name becomes the key passed to GetHpSprite.
            m_GameId = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        // Without a successful login nothing is applied, and this class does not try again later.
        if (LMMonoSingleton<LoginManager>.GetInstance().LoginSucceed())
        {
            ApplySprites();
        }
    }

    private void ApplySprites()
    {
        // Fixed slots: 0 background, 1 and 2 tables, 3 chair, 4 vertical background. The array
        // needs at least five entries or indexing throws, and a null slot or unassigned image
        // keeps its current sprite.
        Sprite[] tSprts = LMMonoSingleton<Boot>.GetInstance().GetHpSprite(m_GameId);
        if (m_ChangeBgImg != null && tSprts[0] != null)
        {
            m_ChangeBgImg.sprite = tSprts[0];
        }

        if (m_ChangeTable0Img != null && tSprts[1] != null)
        {
            m_ChangeTable0Img.sprite = tSprts[1];
        }

        if (m_ChangeTable1Img != null && tSprts[2] != null)
        {
            m_ChangeTable1Img.sprite = tSprts[2];
        }

        if (m_ChangeChairImg != null && tSprts[3] != null)
        {
            m_ChangeChairImg.sprite = tSprts[3];
        }

        if (m_ChangeBgImgV != null && tSprts[4] != null)
        {
            m_ChangeBgImgV.sprite = tSprts[4];
        }

        return;
    }
}
