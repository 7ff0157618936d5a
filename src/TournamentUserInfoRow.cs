/*
 * Pooled leaderboard row that shows one player's rank, name and star count, highlights the current
 * player and adds a badge instance.
 */
using UnityEngine;
using TMPro;
using BrataRen.ALDATIA;

public class TournamentUserInfoRow : MonoBehaviour
{
    public GameObject rank;
    public GameObject username;
    public GameObject BadgePrefab;
    public GameObject starCount;
    public GameObject coloredBackground;

    private GameObject _badge;

    /// <summary>
    /// Reset runs first because pooled rows are reused. It blanks the texts, hides the highlight
    /// and destroys the badge from the previous use, so each Init leaves one badge.
    /// </summary>
    public void Init(TournamentUserData data)
    {
        Reset();

        rank.GetComponent<TextMeshProUGUI>().text = data.Rank.ToString();
        username.GetComponent<TextMeshProUGUI>().text = data.Username;
        starCount.GetComponent<TextMeshProUGUI>().text = data.StarCount.ToString();
        coloredBackground.SetActive(data.IsItMe);

        _badge = UnityEngine.Object.Instantiate(BadgePrefab);
        _badge.GetComponent<BadgeViewController>().Init(data.Badge);
        // The badge is still at the root here, so SetParent with worldPositionStays false keeps
        // (-225, 0, 0) as its local position in the row.
        _badge.transform.position = new UnityEngine.Vector3(-225, 0, 0);
        _badge.transform.SetParent(transform, false);
    }

    private void Reset()
    {
        rank.GetComponent<TextMeshProUGUI>().text = string.Empty;
        username.GetComponent<TextMeshProUGUI>().text = string.Empty;
        starCount.GetComponent<TextMeshProUGUI>().text = string.Empty;
        coloredBackground.SetActive(false);
        Destroy(_badge);
    }
}
