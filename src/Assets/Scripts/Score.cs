/*
 * Shows the score. The text turns red when the score fell since the last frame and green when it
 * rose, then eases 20% of the way back to its normal color each frame. Negative scores are clamped
 * to 0 before display.
 */
using UnityEngine;

public class Score : MonoBehaviour {
    public int score;
    int lastScore;
    Color normalColor;

	// Use this for initialization
	void Start () {
        UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
        normalColor = text.color;
	}
	
	// Update is called once per frame
	void Update () {
        UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();

        if (score < lastScore)
        {
            text.color = Color.red;
        }

        if(score > lastScore)
        {
            text.color = Color.green;
        }

        text.color = Color.Lerp(text.color, normalColor, 0.2f);

        if (score < 0)
        {
            score = 0;
        }

        text.text = "Score: " + score;
        lastScore = score;
	}
}
