using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>The player's own row on the leaderboard: picture and rank.</summary>
public class TextSetPlayer : MonoBehaviour
{
    public TextMeshProUGUI rankText;
    public Image avatarImage;

    /// <summary>Downloads the picture at url and shows it; on an error the picture stays.</summary>
    public IEnumerator setImage(string url)
    {
        using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(url))
        {
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success) yield break;
            Texture2D texture = DownloadHandlerTexture.GetContent(request);
            avatarImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    /// <summary>No rank yet.</summary>
    public void setdefault() => rankText.text = "--";

    public void SetUI(int rank) => rankText.text = rank > 0 ? rank.ToString() : "--";
}
