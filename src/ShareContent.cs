/*
 * Holds one share item's captured image and message, showing each in its UI element and keeping
 * the raw values for GetTexture and GetText.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShareContent : MonoBehaviour
{
    // general
    public string ID;

    public Image shareImage;
    public TextMeshProUGUI shareText;

    public TMP_FontAsset defaultFont;
    public TMP_FontAsset cjkFont;

    Texture2D _shareTexture;
    string _shareText;

    public void SetTexture(Texture2D texture)
    {
        // Only the first texture is kept and later calls are ignored; the sprite covers the whole
        // texture with a centered pivot.
        if (_shareTexture == null)
        {
            _shareTexture = texture;
            shareImage.sprite = Sprite.Create(_shareTexture, new Rect(0, 0, _shareTexture.width, _shareTexture.height), new Vector2(0.5f, 0.5f));
        }
    }

    public Texture2D GetTexture()
    {
        return _shareTexture;
    }

    public void SetText(string text)
    {
        // The three languages listed use cjkFont, and every other language uses defaultFont.
        bool isCJK =
            LocalizationManager.CurrentLanguage == "Russian" ||
            LocalizationManager.CurrentLanguage == "Chinese (Simplified)" ||
            LocalizationManager.CurrentLanguage == "Japanese";

        if (shareText != null)
        {
            shareText.font = (isCJK) ? cjkFont : defaultFont;
            shareText.text = text;
        }

        // The text is stored even when no label is assigned, so GetText still returns it.
        _shareText = text;
    }

    public string GetText()
    {
        return _shareText;
    }
}
