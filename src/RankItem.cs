using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the four text fields of one leaderboard row.
/// </summary>
public class RankItem : MonoBehaviour {
    public Text Ranking;
    public Text rankId;
    public Text rankWave;
    public Text rankScore;
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
/// <summary>
/// Empty type with no members.
/// </summary>
public class RankitemInfo
{

}
